/*
 * Main menu panel. Init sets the title, BtnEvent wires the menu buttons, and Show displays the
 * shared button bar in main-menu mode along with the saved challenge best score. The level button
 * opens level select, the challenge button starts challenge mode, and the rate and more-games
 * buttons go through Main.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUI : BasePanelUI
{
    [HideInInspector]
    public UIType curUIType = UIType.MainUI;

    public Text titleText;
    public Text challengeMaxScoreText;

    public Button levelButton;
    public Button challengeButton;
    public Button rateUsButton;
    public Button moreGameButton;
    public Button aboutUsButton;
    public override void Init()
    {
        base.Init();
        titleText.text = "一分钟反应挑战";
    }

    public override void BtnEvent()
    {
        base.BtnEvent();
        levelButton.onClick.AddListener(() =>
        {
            Debug.Log("打开关卡界面");
            Singleton<UICtrl>.Instance.levelUI.Show();
            Hide();
        });

        challengeButton.onClick.AddListener(() =>
        {
            Debug.Log("挑战模式，直接打开游戏界面");
            // Challenge play draws random rows, so the level id passed here is only stored as
            // curLevel.
            Singleton<GameCtrl>.Instance.StartLevel(GameType.Challenge, 0);
            Hide();
        });

        rateUsButton.onClick.AddListener(() =>
        {

            Debug.Log("评价我们");
            Singleton<Main>.Instance.OpenCurGameOnMarket();
        });
        moreGameButton.onClick.AddListener(() =>
        {
            Debug.Log("更多游戏");
            Singleton<Main>.Instance.OpenGameOnMarket(Singleton<Main>.Instance.GetRandomSelviLinGameData());
        });
        aboutUsButton.onClick.AddListener(() =>
        {
            Debug.Log("关于我们");
        });

    }


    public override void Show()
    {
        base.Show();
        Singleton<UICtrl>.Instance.publicButtonUI.Show(curUIType);

        // Read on each Show, so the text reflects challengeMaxScore at the moment the menu opens.
        challengeMaxScoreText.text = string.Format("挑战模式最高分:{0}", Singleton<GameCtrl>.Instance.challengeMaxScore);
    }

}
