/*
 * A test driver that opens UI panels from key presses: O shows a one-button message box, T a
 * two-button box, A the ads panel and B a short tip. Each method fetches its panel from UIManager
 * by prefab name, and the button callbacks only log which button was pressed.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    private void BtnEvent()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.O))
        {
            ShowMessageBoxUIOneBtn();
        }
        
        if (Input.GetKeyDown(KeyCode.T))
        {
            ShowMessageBoxUITwoBtn();
        }
        
        if (Input.GetKeyDown(KeyCode.A))
        {
            ShowAdsPanel();
        }

        if(Input.GetKeyDown(KeyCode.B))
        {
            ShowMessageTip();
        }
    }
    
    public void ShowMessageTip()
    {
        string szTip = "123";
        // The integer Range excludes its upper bound, so values run 0 to 9 and only 6 to 9, four
        // cases in ten, replace "123" with the coin text.
        if(UnityEngine.Random.Range(0,10) > 5)
        {
            // The coin amount runs from 1 to 9999, because the upper bound is excluded.
            szTip = "好好学习天天向上，金币 + " + UnityEngine.Random.Range(1, 10000);
        }
        UIManager.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(szTip, 1.0f);
    }

    public void ShowMessageBoxUITwoBtn()
    {
        UIManager.Instance.GetPanel<MessageBoxUI>(UConst.MessageBoxUI_PrefabName).ShowMessageTwoBtn("测试测试测试测试测", "确定", "取消", ()=>
        {
            Debug.LogError("点击确定按钮");
        }, ()=>
        {
            Debug.LogError("点击取消按钮");
        });
    }

    public void ShowMessageBoxUIOneBtn()
    {
        UIManager.Instance.GetPanel<MessageBoxUI>(UConst.MessageBoxUI_PrefabName).ShowMessageOneBtn("内容", ()=>
        {
            Debug.LogError("点击好的");
        }, "好的");
    }

    public void ShowAdsPanel()
    {
        UIManager.Instance.GetPanel<AdsPanel>(UConst.AdsPanel_PrefabName).ShowAds();
    }

    public void LoadAdmob()
    {

    }

    public void ShowAdmob()
    {

    }
}
