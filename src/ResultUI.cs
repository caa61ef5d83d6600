/*
 * Shows the end-of-round panel. It records the score as a best score, writes the score and the
 * best into scoreText, sets resultText from the win flag, and shows the shared button UI for this
 * panel type. In Normal mode the best is kept per current level; otherwise a single challenge best
 * is kept.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算UI
/// </summary>
public class ResultUI : BasePanelUI
{
    /// <summary>
    /// 结果Text
    /// </summary>
    public Text resultText;

    /// <summary>
    /// 分数Text
    /// </summary>
    public Text scoreText;

    /// <summary>
    /// 当前UI类型
    /// </summary>
    [HideInInspector]
    public UIType curUIType = UIType.ResultUI;

    /// <summary>
    /// 挑战结果
    /// </summary>
    public bool result;

    /// <summary>
    /// 显示展示UI
    /// </summary>
    public void Show(bool _result, int score)
    {
        Debug.Log("show result" + _result);
        if (GameCtrl.Instance.curGameType == GameType.Normal)
        {
            GameCtrl.Instance.UpdateLevelMaxScore(GameCtrl.Instance.curLevel, score);
            int maxScore = GameCtrl.Instance.GetLevelMaxScore(GameCtrl.Instance.curLevel);

            scoreText.text = string.Format("分数:{0}\n", score);
            scoreText.text += string.Format("最高分数:{0}", maxScore);
        }
        else {
            GameCtrl.Instance.UpdateChanllengeMaxScore(score);
            scoreText.text = string.Format("分数:{0}\n", score);
            scoreText.text += string.Format("最高分数:{0}", GameCtrl.Instance.challengeMaxScore);
        }


        result = _result;
        if (result)
        {
            resultText.text = "恭喜过关";
            // Only a win records the current level through UpdateMaxLevel.
            GameCtrl.Instance.UpdateMaxLevel(GameCtrl.Instance.curLevel);
        }
        else
        {
            resultText.text = "挑战失败";
        }

        base.Show();

        UICtrl.Instance.publicButtonUI.Show(curUIType);
        // showAdTimes counts down between interstitial ads. Starting at 2, the first two results
        // only decrement it to 1 and then 0. The third shows an ad and resets it to 1, so after
        // that an ad appears on every second result.
        if (showAdTimes < 1)
        {
            SDKManager.Instance.ShowInterAd();
            showAdTimes = 1;
        }
        else {
            showAdTimes--;
        }
        
    }

    private int showAdTimes = 2;

    /// <summary>
    /// 关闭UI
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }
}
