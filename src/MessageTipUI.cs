/*
 * Shows a text and hides it after the given seconds; a new tip cancels the previous hide timer.
 */
using UnityEngine.UI;

/// <summary>
/// 文本提示：显示一段文字，到时间后自动隐藏
/// </summary>
public class MessageTipUI : BasePanelUI
{
    public Text tipText;

    /// <summary>
    /// 显示提示
    /// </summary>
    public void ShowTip(string text, float time)
    {
        tipText.text = text;
        Show();
        CancelInvoke();
        Invoke("Hide", time);
    }
}
