/*
 * A panel with a message, an OK button and an optional cancel button. The show methods set the
 * texts and store the callbacks; each button hides the panel and then runs its stored callback, if
 * there is one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 消息框：一个或两个按钮，点击后关闭并执行对应回调
/// </summary>
public class MessageBoxUI : BasePanelUI
{
    public delegate void Callback();

    /// <summary>
    /// 消息框根节点
    /// </summary>
    public RectTransform rootRect;

    public Text contentText;
    public Button okBtn;
    public Text okText;
    public Button cancelBtn;
    public Text cancelText;

    Callback okCallBack;
    Callback cancelCallBack;

    public override void BtnEvent()
    {
        base.BtnEvent();
        okBtn.onClick.AddListener(() =>
        {
            // Because the panel hides first, a callback that opens this box again leaves it shown
            // with the new content.
            Hide();
            if (null != okCallBack)
            {
                okCallBack();
            }
        });

        cancelBtn.onClick.AddListener(() =>
        {
            Hide();
            if (null != cancelCallBack)
            {
                cancelCallBack();
            }
        });
    }

    /// <summary>
    /// 显示一个按钮的消息框
    /// </summary>
    public void ShowMessageOneBtn(string content, Callback _okCallBack, string _okText)
    {
        // This method takes the callback before the button text, while ShowMessage takes them the
        // other way round.
        ShowMessage(content, _okText, _okCallBack);
        cancelBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示两个按钮的消息框
    /// </summary>
    public void ShowMessageTwoBtn(string content, string _okText, string _cancelText, Callback _okCallBack, Callback _cancelCallBack)
    {
        ShowMessage(content, _okText, _okCallBack);
        cancelText.text = _cancelText;
        cancelCallBack = _cancelCallBack;
        cancelBtn.gameObject.SetActive(true);
    }

    void ShowMessage(string content, string _okText, Callback _okCallBack)
    {
        contentText.text = content;
        okText.text = _okText;
        okCallBack = _okCallBack;
        // This is cleared on every show, so a one-button box never keeps an earlier cancel
        // callback; ShowMessageTwoBtn sets it again right after.
        cancelCallBack = null;
        Show();
    }
}
