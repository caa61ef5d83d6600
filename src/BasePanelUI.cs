using UnityEngine;

/// <summary>
/// 面板基类：醒来时初始化并注册按钮事件，Show/Hide 控制面板显隐
/// </summary>
public class BasePanelUI : MonoBehaviour
{
    /// <summary>
    /// 面板自身的RectTransform
    /// </summary>
    public RectTransform CurRectTransform
    {
        get { return GetComponent<RectTransform>(); }
    }

    void Awake()
    {
        Init();
        BtnEvent();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// 注册按钮事件
    /// </summary>
    public virtual void BtnEvent()
    {
    }

    /// <summary>
    /// 显示面板
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏面板
    /// </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 面板是否显示
    /// </summary>
    public bool IsShow()
    {
        return gameObject.activeSelf;
    }
}
