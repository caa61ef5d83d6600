/*
 * Holds the root canvas and a name-keyed cache of panels loaded from Resources, creating each
 * panel prefab on first request and reusing it afterwards. GetPanel instantiates UI/Panel/<name>
 * when no live cached panel exists and registers it through AddPanel. On every call it then
 * reparents the panel under rootCanvas and resets its transform before casting it to the requested
 * type. AddPanel and RemovePanel keep one entry per name and destroy the old panel's GameObject
 * when an entry is replaced. Start picks a portrait or landscape reference resolution for the
 * CanvasScaler from the current screen shape.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// Keyed by prefab name; an entry may still point to a destroyed panel, which GetPanel detects
    /// and replaces.
    /// </summary>
    public Dictionary<string, BasePanelUI> panelDic = new Dictionary<string, BasePanelUI>();

    public CanvasScaler canvasScaler;

    public Canvas rootCanvas;

    //新增的广告数据
    [HideInInspector]
    public AdsPanelData[] adsDataArray = {
        new AdsPanelData(ETipType.OPEN_URL,EGameType.WarOfHill,"AppleID",
        "https://www.taptap.com/app/63799","GuShanYuanZheng"),
        new AdsPanelData(ETipType.QUN, EGameType.None,"null",
        "https://jq.qq.com/?_wv=1027&k=5gPOOtg","QQ")
    };

    void Start()
    {
        // Taller than wide gives portrait 750 by 1334; otherwise, including a square screen, it
        // uses the swapped 1334 by 750.
        if(Screen.height> Screen.width)
        {
            this.canvasScaler.referenceResolution = new Vector2(750, 1334);
        }
        else
        {
            this.canvasScaler.referenceResolution = new Vector2(1334, 750);
        }
    }

    /// <summary>
    /// 获得UI根面板的RectTransform
    /// </summary>
    /// <returns></returns>
    public RectTransform GetRectTransform()
    {
        RectTransform rectTran = this.GetComponent<RectTransform>();
        // A missing RectTransform is only logged, and null is returned, so callers have to handle
        // null.
        if (null == rectTran)
        {
            Debug.LogError("GetManagerRecttransform is null");
        }
        return rectTran;
    }

    public MessageBoxUI GetMessageBoxUI()
    {
        // Each call creates a new message box with no caching; a zero sizeDelta makes its size
        // equal to the span of its anchors within rootCanvas.
        var messageBoxUI = Instantiate(Resources.Load("UI/Panel/MessageBoxUI") as GameObject).GetComponent<MessageBoxUI>();
        messageBoxUI.rootRect.SetParent(rootCanvas.transform);
        messageBoxUI.rootRect.localPosition = Vector3.zero;
        messageBoxUI.rootRect.localScale = Vector3.one;
        messageBoxUI.rootRect.sizeDelta = Vector3.zero;
        return messageBoxUI;
    }

    public SelviLinGameItem GetGameItem(Transform parentTsf)
    {
        // Also not cached; the item is placed at the origin of parentTsf with unit scale.
        var selviLinGameItem = Instantiate(Resources.Load("UI/Item/SelviLinGameItem") as GameObject).GetComponent<SelviLinGameItem>();
        selviLinGameItem.transform.SetParent(parentTsf);
        selviLinGameItem.transform.localScale = Vector3.one;
        selviLinGameItem.transform.localPosition = Vector3.zero;
        return selviLinGameItem;
    }

    /// <summary>
    /// 通过泛型方法，获得所有的Panel
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="prefabName">泛型的类名。panel预制体名</param>
    /// <returns></returns>
    public T GetPanel<T>(string prefabName)
    {
        BasePanelUI panel = null;
        // A cached entry is reused only if it and its GameObject still exist; Unity's overloaded
        // null check treats a destroyed object as null.
        if (panelDic.ContainsKey(prefabName) && null != panelDic[prefabName] && null != panelDic[prefabName].gameObject)
        {
            panel = panelDic[prefabName];
        }
        else
        {
            // Otherwise the prefab path is "UI/Panel/" plus the name, for example
            // "UI/Panel/ShopUI" for "ShopUI"; AddPanel replaces and destroys any stale entry under
            // that key.
            var panelGo = Resources.Load("UI/Panel/" + prefabName) as GameObject;
            panel = Instantiate(panelGo).GetComponent<BasePanelUI>();
            panel.gameObject.SetActive(true);
            AddPanel(prefabName, panel);
        }
        // Runs for cached and new panels alike, so every call resets the panel's parent, position,
        // scale and size.
        panel.CurRectTransform.SetParent(this.rootCanvas.transform);
        panel.CurRectTransform.localPosition = Vector3.zero;
        panel.CurRectTransform.localScale = Vector3.one;
        panel.CurRectTransform.sizeDelta = Vector3.zero;

        T retItem = default(T);

        // If the panel's component is not a T, default(T) is returned (null for a class type), yet
        // the panel stays created and cached.
        if(panel is T)
        {
            retItem = (T)(object)panel;
        }

        return retItem;

    }
    //如果panel是MonoBehaviour可清除的，可以注销这个接口
    public void AddPanel(string prefabName, BasePanelUI panel)
    {
        //检查，是否已经有这个panel
        if (false == panelDic.ContainsKey(prefabName))
        {
            panelDic.Add(prefabName, panel);
        }
        else
        {
            RemovePanel(prefabName);
            AddPanel(prefabName, panel);
        }
    }

    public void RemovePanel(string prefabName)
    {
        BasePanelUI panel = null;
        if (panelDic.ContainsKey(prefabName))
        {
            panel = panelDic[prefabName];
            panelDic.Remove(prefabName);
        }
        //新增判空
        if (panel != null && panel.gameObject != null)
            Destroy(panel.gameObject);
    }

    public Sprite GetGameIcon(string _iconName)
    {
        // Loads from UConst.SelviLinGameIconPath followed by the name; a missing sprite is logged
        // and null is returned.
        Sprite iconSprite = Resources.Load<Sprite>(UConst.SelviLinGameIconPath + _iconName);
        if (null == iconSprite)
        {
            Debug.LogError("获取ICON 失败，icon名字 ： " + _iconName);
        }
        return iconSprite;
    }

    /// <summary>
    /// 隐藏除了面板名之外的所有面板
    /// </summary>
    public void HideAllPanelWithout(string withoutPanelName = "")
    {
        // Hides every cached panel that is showing except the one keyed by withoutPanelName; with
        // the default empty name, all are hidden unless a panel is keyed by "".
        foreach (var v in panelDic)
        {
            if (v.Key != withoutPanelName)
            {
                if (v.Value.IsShow())
                {
                    v.Value.Hide();
                }
            }
        }
    }

}



/// <summary>
/// 游戏的数据的类型定义，因为好盒的三个游戏都是相同的数据，并且在售卖的时候，是单个游戏单包体进行售卖，所以在这里定义，可修改值保存，保存可变，但是不被影响
/// </summary>
[Serializable]
public class SelviLinGameData
{
    /// <summary>
    /// Serializable so Unity can store and show these fields in the inspector.
    /// </summary>
    public EGameType gameType;
    public string name;
    public string introduce;
    public string appleId;
    public string androidUrl;
    public string android_TAP_URL;
    public string android_3839_URL;
    public string android_COOL_URL;
    public string iconName;
    public string imagePath;
}
