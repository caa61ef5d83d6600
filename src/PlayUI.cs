/*
 * In-game panel that shows one question with two answer buttons and runs the per-question
 * countdown, the hearts and the score. Show picks the countdown length for the mode, resets the
 * round and deals the first question; LateUpdate ticks the countdown and takes a heart on
 * time-out. A click stops the countdown, scores a point or takes a heart, and plays a tick or
 * cross animation. While hearts remain, HideAndShowOptionsBtn then deals the next question through
 * UpdateGamePlay. Normal mode also runs a 60-second level timer, started by the first click, that
 * ends in a win or fail result.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayUI : BasePanelUI
{
    public UIType curUIType = UIType.PlayUI;
    public Text questionText;

    public Text options1Text;
    public Text options2Text;

    public Button options1Btn;

    public Image rightImage1;
    public Image wrongImage11;
    public Image wrongImage12;

    public Button options2Btn;

    public Image rightImage2;
    public Image wrongImage21;
    public Image wrongImage22;

    public Text scoreText;

    public Image heartImage1;
    public Image heartImage2;

    public Image cdTimeImageText;
    public Image cdClockRing;



    /// <summary>
    /// Set to 1 or 2 by UpdateUI: the button holding the right answer for the current question.
    /// </summary>
    int rightBtnId;
    SingleLevelData singleLevelData;
    /// <summary>
    /// Kept across questions in normal mode so options are drawn without repeats; cleared by
    /// ResetData.
    /// </summary>
    MultipleLevelData multipleLevelData;


    /// <summary>
    /// True while LateUpdate is ticking the countdown; cleared on an answer, a time-out or GoHome.
    /// </summary>
    bool startCD;
    /// <summary>
    /// Seconds left on the current question, restarted at cdMaxTime by UpdateGamePlay.
    /// </summary>
    float curTime;

    /// <summary>
    /// Lives left: 2 after ResetData, with each time-out or wrong answer removing one.
    /// </summary>
    int heartCount = 2;

    /// <summary>
    /// Countdown length in whole seconds: Normal_Time (3) or Challenge_Time (5), chosen in Show.
    /// </summary>
    int cdMaxTime;

    int score;

    #region 正在进行
    /// <summary>
    /// Seconds left in a normal-mode level, counting down from LevelTime.
    /// </summary>
    float curLevelTime;
    public Text curLevelTimeText;
    public Image curLevelTimeBarImage;

    public GameObject levelTimeRoot;

    /// <summary>
    /// Set by the first answer of a round, so the level timer loop is started only once.
    /// </summary>
    bool isPlaying;

    #endregion

    private void LateUpdate()
    {
        if (!IsShow())
        {
            return;
        }
        if (startCD)
        {
            curTime -= Time.deltaTime;
            Sprite s = null;
            // Shows the ceiling of curTime as a digit: 2.4 s shows 3, and 0.2 s shows 1.
            if (curTime > 4)
            {
                s = Singleton<UICtrl>.Instance.GetNumberSprite(5);
            }
            else if (curTime > 3)
            {
                s = Singleton<UICtrl>.Instance.GetNumberSprite(4);
            }
            else if (curTime > 2)
            {
                s = Singleton<UICtrl>.Instance.GetNumberSprite(3);
            }
            else if (curTime > 1)
            {
                s = Singleton<UICtrl>.Instance.GetNumberSprite(2);
            }
            else if (curTime > 0)
            {
                s = Singleton<UICtrl>.Instance.GetNumberSprite(1);
            }
            else
            {
                // Time-out stops the countdown, takes a heart and locks the buttons. With hearts
                // left the next question follows; otherwise the fail result opens after 0.5 s.
                startCD = false;
                s = Singleton<UICtrl>.Instance.GetNumberSprite(0);

                SubHeartCount();
                OptionsButtonEnable(false);
                if (heartCount > 0)
                {
                    StartCoroutine(HideAndShowOptionsBtn());
                }
                else
                {
                    Invoke("ShowFailResult", 0.5f);
                }
            }

            // Swapping only when the sprite changes means SetNativeSize runs once per digit, and
            // the time-out sound plays once, on the switch to 0.
            if (s != cdTimeImageText.sprite)
            {
                cdTimeImageText.sprite = s;
                cdTimeImageText.SetNativeSize();

                if (curTime <= 0)
                {
                    Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_TimeOut, false, 1f);
                }

            }
            // The ring drains with the countdown: 1.5 s left of 3 gives a fill of 0.5.
            cdClockRing.fillAmount = curTime / cdMaxTime;
        }
    }

    public override void Show()
    {
        // Stops any running countdown before the mode-specific setup; UpdateGamePlay starts it
        // again.
        startCD = false;
        if (Singleton<GameCtrl>.Instance.curGameType == GameType.Normal)
        {
            cdMaxTime = UConst.Normal_Time;
            levelTimeRoot.SetActive(true);

        }
        else if (Singleton<GameCtrl>.Instance.curGameType == GameType.Challenge)
        {
            cdMaxTime = UConst.Challenge_Time;
            levelTimeRoot.SetActive(false);
        }

        base.Show();
        // ResetData must run before UpdateGamePlay, so the previous MultipleLevelData is cleared
        // and the current level's row is loaded fresh.
        ResetData();
        UpdateGamePlay();

        HideAllAnimationImage();

        UpdateScore();
        UpdateHeartImage(heartCount);

        cdClockRing.fillAmount = 1f;

        // Shows the starting digit, such as 3 in normal mode, before the first LateUpdate tick.
        cdTimeImageText.sprite = Singleton<UICtrl>.Instance.GetNumberSprite(cdMaxTime);
        cdTimeImageText.SetNativeSize();

        Singleton<UICtrl>.Instance.publicButtonUI.Show(curUIType);
    }
    /// <summary>
    /// 更新玩法
    /// </summary>
    public void UpdateGamePlay()
    {

        OptionsButtonEnable(true);
        startCD = true;
        curTime = cdMaxTime;

        if (Singleton<GameCtrl>.Instance.curGameType == GameType.Normal)
        {
            // The level's row is fetched once per round and then drained one question at a time.
            if (multipleLevelData == null)
            {
                multipleLevelData = Singleton<GameCtrl>.Instance.GetMultipleLevelData(Singleton<GameCtrl>.Instance.curLevel);
            }
            SingleLevelData s = multipleLevelData.GetSingleLevelData();
            UpdateUI(s.question, s.rightOptions, s.wrongOptions);
        }
        else if (Singleton<GameCtrl>.Instance.curGameType == GameType.Challenge)
        {
            // Challenge mode draws a new random row and new options for every question.
            singleLevelData = Singleton<GameCtrl>.Instance.GetRandomSingleLevelData();
            UpdateUI(singleLevelData.question, singleLevelData.rightOptions, singleLevelData.wrongOptions);
        }
    }

    /// <summary>
    /// 更新ui界面
    /// </summary>
    /// <param name="question"></param>
    /// <param name="rightOptions"></param>
    /// <param name="wrongOptions"></param>
    void UpdateUI(string question, string rightOptions, string wrongOptions)
    {
        questionText.text = question;

        // A coin toss places the right answer on button 1 or button 2, and rightBtnId records
        // which one for OptionsBtnPress.
        if (UnityEngine.Random.value > 0.5f)
        {
            rightBtnId = 1;
            options1Text.text = rightOptions;
            options2Text.text = wrongOptions;
        }
        else
        {
            rightBtnId = 2;
            options2Text.text = rightOptions;
            options1Text.text = wrongOptions;
        }
    }

    public override void BtnEvent()
    {
        base.BtnEvent();
        options1Btn.onClick.AddListener(() =>
        {
            OptionsBtnPress(1);

        });

        options2Btn.onClick.AddListener(() =>
        {
            OptionsBtnPress(2);
        });
    }

    /// <summary>
    /// 选项按钮点击
    /// </summary>
    /// <param name="id"></param>
    void OptionsBtnPress(int id)
    {
        // The first click of a round starts the normal-mode level timer, which then reschedules
        // itself.
        if (!isPlaying)
        {
            isPlaying = true;
            if (Singleton<GameCtrl>.Instance.curGameType == GameType.Normal)
            {
                UpdateLevelTime();
            }
        }
        // The countdown and the buttons stop at once, so neither a second click nor a time-out can
        // count during the animation.
        startCD = false;
        OptionsButtonEnable(false);
        if (rightBtnId == id)
        {

            Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_Btn, false, 1f);
            Debug.Log("回答正确加分");


            score++;
            UpdateScore();

            StartCoroutine(WinAnimation(id));
        }
        else
        {

            Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_Error, false, 1f);
            Debug.Log("回答错误扣心");


            StartCoroutine(WrongAnimation(id));
        }
    }

    /// <summary>
    /// 数据重设置
    /// </summary>
    void ResetData()
    {
        isPlaying = false;
        curLevelTime = UConst.LevelTime;
        curLevelTimeBarImage.fillAmount = 1;
        curLevelTimeText.text = Math.Round(curLevelTime, 2).ToString();


        singleLevelData = null;
        multipleLevelData = null;
        // The hearts and score are restored here, and Show draws them afterwards from these
        // values.
        heartCount = 2;
        score = 0;
    }
    /// <summary>
    /// 更新分数
    /// </summary>
    void UpdateScore()
    {
        scoreText.text = "分数:" + score;
    }

    /// <summary>
    /// 减少心数量
    /// </summary>
    void SubHeartCount()
    {
        heartCount--;
        UpdateHeartImage(heartCount);
    }
    /// <summary>
    /// 心数量更新
    /// </summary>
    /// <param name="heartCount"></param>
    void UpdateHeartImage(int heartCount)
    {
        // Hearts empty from right to left: losing the first heart animates heartImage2 to 0 over
        // 0.5 s, and losing the second animates heartImage1. Counts outside 0–2 change nothing.
        if (heartCount == 2)
        {
            heartImage1.fillAmount = 1;
            heartImage2.fillAmount = 1;
        }
        else if (heartCount == 1)
        {
            heartImage1.fillAmount = 1;
            heartImage2.DOFillAmount(0, 0.5f);
        }
        else if (heartCount == 0)
        {
            heartImage1.DOFillAmount(0, 0.5f);
            heartImage2.fillAmount = 0;
        }
    }


    /// <summary>
    /// 控制两个按钮是否可点击
    /// </summary>
    /// <param name="isEnable"></param>
    void OptionsButtonEnable(bool isEnable)
    {
        // Disabling the Button components stops them from reacting to clicks.
        options1Btn.enabled = isEnable;
        options2Btn.enabled = isEnable;
    }
    /// <summary>
    /// Called directly and by name through Invoke; opens the result panel as a loss with the
    /// current score.
    /// </summary>
    void ShowFailResult()
    {
        Singleton<UICtrl>.Instance.resultUI.Show(false, score);
        Hide();
    }

    public void GoHome()
    {
        // CancelInvoke also cancels a pending ShowFailResult and the self-rescheduling
        // UpdateLevelTime loop.
        startCD = false;
        CancelInvoke();
    }


    #region 胜利动画
    public IEnumerator WinAnimation(int optionsId)
    {
        Image rightImage = null;
        if (optionsId == 1)
        {
            rightImage = rightImage1;
        }
        else if (optionsId == 2)
        {
            rightImage = rightImage2;
        }
        rightImage.fillAmount = 0;
        rightImage.gameObject.SetActive(true);

        // The tick fills over 0.5 s, and the 0.6 s wait lets it finish before the buttons start to
        // shrink.
        rightImage.DOFillAmount(1, 0.5f);

        yield return new WaitForSeconds(0.6f);

        StartCoroutine(HideAndShowOptionsBtn());



    }
    #endregion
    #region 错误动画
    public IEnumerator WrongAnimation(int optionsId)
    {
        Image wrongImage1 = null;
        Image wrongImage2 = null;
        if (optionsId == 1)
        {
            wrongImage1 = wrongImage11;
            wrongImage2 = wrongImage12;
        }
        else if (optionsId == 2)
        {
            wrongImage1 = wrongImage21;
            wrongImage2 = wrongImage22;
        }


        wrongImage1.fillAmount = 0;
        wrongImage2.fillAmount = 0;

        wrongImage1.gameObject.SetActive(true);
        wrongImage2.gameObject.SetActive(true);

        // The two strokes of the cross fill in turn, 0.3 s each, and the heart is taken between
        // them.
        wrongImage1.DOFillAmount(1, 0.3f);

        yield return new WaitForSeconds(0.3f);

        wrongImage2.DOFillAmount(1, 0.3f);

        SubHeartCount();
        yield return new WaitForSeconds(0.3f);

        // Out of hearts, the fail result opens straight away; otherwise the next question follows.
        if (heartCount <= 0)
        {
            Debug.Log("触发失败");
            startCD = false;
            Hide();
            ShowFailResult();
        }
        else
        {
            StartCoroutine(HideAndShowOptionsBtn());
        }
    }

    /// <summary>
    /// 先收缩隐藏按钮 再生成按钮
    /// </summary>
    /// <returns></returns>
    IEnumerator HideAndShowOptionsBtn()
    {
        // Sequence: a 0.3 s pause, then the buttons shrink to 0 while the ring refills. After 0.3
        // s the marks are cleared and the next question is dealt while the buttons are hidden, and
        // then they grow back over 0.3 s.
        yield return new WaitForSeconds(0.3f);
        options1Btn.transform.DOScale(0, 0.3f);
        options2Btn.transform.DOScale(0, 0.3f);
        cdClockRing.DOFillAmount(1, 0.2f);
        yield return new WaitForSeconds(0.3f);
        HideAllAnimationImage();
        UpdateGamePlay();
        options2Btn.transform.DOScale(1, 0.3f);
        options1Btn.transform.DOScale(1, 0.3f);
    }

    /// <summary>
    /// 隐藏错误和胜利图片
    /// </summary>
    void HideAllAnimationImage()
    {
        // Marks are hidden by setting their fill to zero rather than deactivating them; the
        // animations reactivate and refill them.
        rightImage1.fillAmount = 0;
        rightImage2.fillAmount = 0;

        wrongImage11.fillAmount = 0;
        wrongImage12.fillAmount = 0;

        wrongImage21.fillAmount = 0;
        wrongImage22.fillAmount = 0;
    }


    #endregion

    #region 正在进行
    /// <summary>
    /// Self-rescheduling loop: each call subtracts the frame's Time.deltaTime and invokes itself
    /// again after 0.01 s. It stops once the panel is no longer shown or CancelInvoke runs.
    /// </summary>
    public void UpdateLevelTime()
    {
        if (!IsShow())
        {
            return;
        }
        curLevelTime -= Time.deltaTime;
        // The time is clamped at 0. In normal mode the level then ends as a win at CLEAR_SCORE or
        // more, so 20 right answers win and 19 fail.
        if (curLevelTime < 0)
        {
            curLevelTime = 0;

            if (Singleton<GameCtrl>.Instance.curGameType == GameType.Normal)
            {
                Hide();
                startCD = false;
                if (score >= UConst.CLEAR_SCORE)
                {
                    Singleton<UICtrl>.Instance.resultUI.Show(true, score);
                    Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_Win, false, 1f);
                }
                else
                {
                    ShowFailResult();
                }
            }
        }
        // Rounded to two decimals, so 41.2367 shows 41.24; the bar is the fraction left, so 30 of
        // 60 gives 0.5.
        curLevelTimeText.text = Math.Round(curLevelTime, 2).ToString();
        curLevelTimeBarImage.fillAmount = curLevelTime / UConst.LevelTime;

        Invoke("UpdateLevelTime", 0.01f);

    }

    #endregion

}
