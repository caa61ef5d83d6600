/*
 * Shared overlay of sound, home, replay and next buttons that other panels show with their own
 * UIType. Show records the calling panel's type, sets which buttons are visible for it and
 * refreshes the sound icon. The home button later uses that recorded type to hide the right panel
 * before showing the main menu. Replay and next restart play through GameCtrl.StartLevel with the
 * current mode and either the current level or the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PublicButtonUI : BasePanelUI
{
    public Sprite soundOpen;
    public Sprite soundClose;
    public Button soundBtn;
    public Image soundImage;
    public Button mainBtn;

    public Button replayBtn;
    public Button nextBtn;

    /// <summary>
    /// Set by Show and read by the home button to decide which panel to hide.
    /// </summary>
    UIType curShowUIType;

    public override void BtnEvent()
    {
        base.BtnEvent();


        mainBtn.onClick.AddListener(
            () =>
            {
                // Relies on curShowUIType from the last Show call; for MainUI or InfoUI no panel
                // is hidden before the menu shows.
                if (curShowUIType == UIType.LevelUI)
                {
                    Singleton<UICtrl>.Instance.levelUI.Hide();
                }
                else if (curShowUIType == UIType.PlayUI)
                {
                    Singleton<UICtrl>.Instance.playUI.Hide();
                }
                else if (curShowUIType == UIType.ResultUI)
                {
                    Singleton<UICtrl>.Instance.resultUI.Hide();
                }

                Singleton<UICtrl>.Instance.mainUI.Show();
}
        );

        soundBtn.onClick.AddListener(() =>
        {
            // Music and effects are toggled together, and the icon is then refreshed from
            // SoundOpen.
            if (Singleton<SoundManager>.Instance.SoundOpen)
            {
                Singleton<SoundManager>.Instance.StopSound();
                Singleton<SoundManager>.Instance.StopMusic();
            }
            else
            {
                Singleton<SoundManager>.Instance.ResumeMusic();
                Singleton<SoundManager>.Instance.ResumeSound();

            }

            UpdateSoundImage();
        });

        replayBtn.onClick.AddListener(delegate
        {
            Singleton<UICtrl>.Instance.resultUI.Hide();
            // Replays with the mode and level stored in GameCtrl by the last StartLevel call.
            Singleton<GameCtrl>.Instance.StartLevel(Singleton<GameCtrl>.Instance.curGameType, Singleton<GameCtrl>.Instance.curLevel);

        });

        nextBtn.onClick.AddListener(delegate
        {
            Singleton<UICtrl>.Instance.resultUI.Hide();
            // Uses curLevel + 1; Show reveals this button only when that level exists.
            Singleton<GameCtrl>.Instance.StartLevel(Singleton<GameCtrl>.Instance.curGameType, Singleton<GameCtrl>.Instance.curLevel + 1);
        });
    }


    public void Show(UIType ut)
    {
        // The icon is refreshed on every Show, so a toggle made from another panel is reflected.
        UpdateSoundImage();
        curShowUIType = ut;
        base.Show();
        switch (ut)
        {
            case UIType.MainUI:
                {
                    soundBtn.gameObject.SetActive(true);
                    mainBtn.gameObject.SetActive(false);
                    replayBtn.gameObject.SetActive(false);
                    nextBtn.gameObject.SetActive(false);
                    break;
                }

            case UIType.LevelUI:
            // LevelUI and PlayUI both get only the sound and home buttons, and both call
            // playUI.GoHome, which clears startCD and cancels PlayUI's pending Invokes.
            case UIType.PlayUI:
                {
                    soundBtn.gameObject.SetActive(true);
                    mainBtn.gameObject.SetActive(true);
                    replayBtn.gameObject.SetActive(false);
                    nextBtn.gameObject.SetActive(false);
                    Singleton<UICtrl>.Instance.playUI.GoHome();
                    break;
                }
            case UIType.ResultUI:
                {
                    soundBtn.gameObject.SetActive(false);
                    mainBtn.gameObject.SetActive(true);
                    replayBtn.gameObject.SetActive(true);

                    // Next appears only when resultUI.result is true and a following level exists:
                    // with 10 levels, curLevel 8 shows it and curLevel 9 hides it.
                    if (Singleton<UICtrl>.Instance.resultUI.result)
                    {
                        if (Singleton<GameCtrl>.Instance.curLevel + 1 < Singleton<GameCtrl>.Instance.GetLevelCount())
                        {
                            nextBtn.gameObject.SetActive(true);
                        }
                        else
                        {
                            nextBtn.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        nextBtn.gameObject.SetActive(false);
                    }

                    break;
                }
            case UIType.InfoUI:
                {
                    break;
                }

        }
    }
    /// <summary>
    /// The icon follows SoundManager.SoundOpen; this runs from Show and after each toggle.
    /// </summary>
    void UpdateSoundImage()
    {
        if (Singleton<SoundManager>.Instance.SoundOpen)
        {
            soundImage.sprite = soundOpen;
        }
        else
        {
            soundImage.sprite = soundClose;
        }
    }

}
