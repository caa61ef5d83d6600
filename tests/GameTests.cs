/*
 * Plays the quiz as a user would: splash to menu, the level list and its unlock rule, hearts and
 * scoring, winning a level, challenge mode, sound, saved progress, screen scaling and answer
 * drawing. Tests that need saved data write it, then restart with keepData on the same data
 * folder. ConsoleHost.Wait lets the game's timers run between checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's own jobs, played through Player's scenes as a person types them.
/// </summary>
public class GameTests
{
    [Fact]
    public void SplashScenesLeadToTheMainMenu()
    {
        Game.Start(EChannelType.None);
        ConsoleHost.Wait(3.5f);
        Assert.Equal("一分钟反应挑战", Game.Text("titleText"));
        Assert.Equal("挑战模式最高分:0", Game.Text("challengeMaxScoreText"));
        Assert.True(Game.Printed("PlayFullScreenMovie splash.mp4"));
    }

    /// <summary>
    /// A list entry shows its level's name only when the previous level has CLEAR_SCORE saved: with
    /// one less on level 0, entries 2 and 3 show numbers. Once level 0 is cleared, StartLevel(2)
    /// presses the third btn and still starts nothing, but the second button opens level 1.
    /// </summary>
    [Fact]
    public void LevelListOpensALevelOnceThePreviousOneHasTheClearScore()
    {
        Game.Start();
        PlayerPrefs.SetInt(string.Format(UConst.KEY_LEVEL_SCORE, 0), UConst.CLEAR_SCORE - 1);
        Game.Start(keepData: true);
        ConsoleHost.Click("levelButton");
        Assert.Equal(new[] { "选出水果", "2", "3" }, Game.Screen.Split('\n').Where(l => l.StartsWith("levelText")).Select(l => l.Substring(11)));

        PlayerPrefs.SetInt(string.Format(UConst.KEY_LEVEL_SCORE, 0), UConst.CLEAR_SCORE);
        Game.Start(keepData: true);
        Game.StartLevel(2);
        Assert.Null(Game.Text("questionText"));
        Assert.Equal("3", Game.Screen.Split('\n').Where(l => l.StartsWith("levelText")).Last().Substring(11));
        ConsoleHost.Click("btn", 2);
        Assert.Equal("选出动物", Game.Text("questionText"));
    }

    [Fact]
    public void RightAnswersScoreAndWrongOnesOrTimeoutsCostTheHearts()
    {
        Game.Start();
        Game.StartLevel(0);
        Assert.Equal("选出水果", Game.Text("questionText"));
        // The timer holds at 60 until the first answer is given.
        Assert.Equal("60", Game.Text("curLevelTimeText"));
        ConsoleHost.Wait(1);
        Assert.Equal("60", Game.Text("curLevelTimeText"));

        Game.Answer(true);
        ConsoleHost.Wait(1.3f);
        Assert.Equal("分数:1", Game.Text("scoreText"));
        Assert.NotEqual("60", Game.Text("curLevelTimeText"));

        // A wrong answer empties the second heart, and a 3.1-second timeout takes the first. A
        // second later the run fails with the score still 1 and no next button, and replay resets
        // both score and timer.
        Game.Answer(false);
        ConsoleHost.Wait(1.3f);
        Assert.Contains("heartImage2 <> 0", Game.Screen);
        Assert.Contains("heartImage1 <> 1", Game.Screen);

        ConsoleHost.Wait(3.1f);
        ConsoleHost.Wait(1);
        Assert.Equal("挑战失败", Game.Text("resultText"));
        Assert.Equal("分数:1", Game.Text("scoreText"));
        Assert.DoesNotContain("[nextBtn]", Game.Screen);

        ConsoleHost.Click("replayBtn");
        Assert.Equal("分数:0", Game.Text("scoreText"));
        Assert.Equal("60", Game.Text("curLevelTimeText"));
    }

    [Fact]
    public void ALevelIsWonWhenItsTimerEndsWithTheClearScore()
    {
        Game.Start();
        Game.StartLevel(0);
        int answers = 0;
        while (Game.Text("resultText") == null)
        {
            Game.Answer(true);
            ConsoleHost.Wait(1.3f);
            answers++;
        }
        // Each answer costs one 1.3-second wait, so a level of LevelTime seconds fits at most
        // LevelTime / 1.3 answers plus the one still running when time ends. A win needs at least
        // CLEAR_SCORE of them.
        Assert.True(answers >= UConst.CLEAR_SCORE);
        Assert.True(answers <= UConst.LevelTime / 1.3f + 1);
        Assert.Equal("恭喜过关", Game.Text("resultText"));
        Assert.Equal("分数:" + answers, Game.Text("scoreText"));
        Assert.Contains("[nextBtn]", Game.Screen);

        ConsoleHost.Click("nextBtn");
        Assert.Equal("选出动物", Game.Text("questionText"));
        ConsoleHost.Click("mainBtn");
        Assert.Equal("一分钟反应挑战", Game.Text("titleText"));
        ConsoleHost.Click("levelButton");
        // Clearing level 0 unlocks level 1, whose name the list now shows.
        Assert.Equal("选出动物", Game.Screen.Split('\n').Where(l => l.StartsWith("levelText")).ElementAt(1).Substring(11));
    }

    [Fact]
    public void ChallengeHasAFiveSecondCountdownAndKeepsTheBestScore()
    {
        Game.Start();
        ConsoleHost.Click("challengeButton");
        // Challenge mode shows a 5 countdown and no level timer. After two right answers the
        // second heart survives 4.5 seconds without an answer and is gone 1.5 seconds later, and
        // the score of 2 becomes the best.
        Assert.Contains("cdTimeImageText <5>", Game.Screen);
        Assert.Null(Game.Text("curLevelTimeText"));
        Game.Answer(true);
        ConsoleHost.Wait(1.3f);
        Game.Answer(true);
        ConsoleHost.Wait(1.3f);
        ConsoleHost.Wait(4.5f);
        Assert.Contains("heartImage2 <> 1", Game.Screen);
        ConsoleHost.Wait(1.5f);
        Assert.Contains("heartImage2 <> 0", Game.Screen);
        ConsoleHost.Wait(6);
        Assert.Equal("分数:2\n最高分数:2", Game.Text("scoreText") + "\n" + Game.Screen.Split('\n').First(l => l.StartsWith("最高分数")));

        ConsoleHost.Click("mainBtn");
        Assert.Equal("挑战模式最高分:2", Game.Text("challengeMaxScoreText"));
    }

    [Fact]
    public void SoundButtonMutesSoundAndMusicAndItsImageFollows()
    {
        Game.Start();
        SoundManager sound = Singleton<SoundManager>.Instance;
        // One press mutes music and every audio channel and swaps the image; a second press undoes
        // both.
        ConsoleHost.Click("soundBtn");
        Assert.True(sound.musicChannel.mute && sound.audioChannels.All(a => a.mute));
        Assert.Contains("soundImage <soundClose>", Game.Screen);
        ConsoleHost.Click("soundBtn");
        Assert.False(sound.musicChannel.mute || sound.audioChannels.Any(a => a.mute));
        Assert.Contains("soundImage <soundOpen>", Game.Screen);

        // PlayAudio hands out channels until all audioChannelCount are busy, then returns null.
        // Clearing resets pitch to 1 and drops the clips, and 0.3 seconds later a channel plays
        // again.
        for (int i = 0; i < sound.audioChannelCount; i++)
        {
            Assert.NotNull(sound.PlayAudio(UConst.Sound_Btn, false));
        }
        Assert.Null(sound.PlayAudio(UConst.Sound_Btn, false));
        sound.ChangePitch();
        Assert.All(sound.audioChannels, a => Assert.Equal(0.7f, a.pitch));
        sound.ResumePitch();
        sound.ClearAllAudioClip();
        Assert.All(sound.audioChannels, a => Assert.True(a.pitch == 1f && a.clip == null));
        ConsoleHost.Wait(0.3f);
        Assert.NotNull(sound.PlayAudio(UConst.Sound_Btn, false));
    }

    [Fact]
    public void ProgressLastsFromOneRunToTheNext()
    {
        Game.Start();
        ConsoleHost.Click("soundBtn");
        GameCtrl game = Singleton<GameCtrl>.Instance;
        // Level, level score, challenge best and the muted sound all survive a keepData restart.
        game.UpdateMaxLevel(1);
        game.UpdateLevelMaxScore(0, 25);
        game.UpdateChanllengeMaxScore(7);

        Game.Start(keepData: true);
        game = Singleton<GameCtrl>.Instance;
        Assert.Equal(1, game.maxLevel);
        Assert.Equal(25, game.GetLevelMaxScore(0));
        Assert.Equal("挑战模式最高分:7", Game.Text("challengeMaxScoreText"));
        Assert.False(Singleton<SoundManager>.Instance.SoundOpen);
        Assert.Contains("soundImage <soundClose>", Game.Screen);
    }

    [Fact]
    public void CameraAndCanvasFollowTheScreenShape()
    {
        // A landscape 1334×750 screen swaps the reference resolution and gives orthographic size
        // 5. At 1536×2048 the canvas is 1334 high and 1334 × 1536 / 2048 = 1000.5 wide. The camera
        // size is 9, so the top and bottom borders are ±9 and the left one is −9 × 0.75 = −6.75.
        Game.Start(width: 1334, height: 750);
        ConsoleHost.Step();
        Assert.Equal(new Vector2(1334, 750), Singleton<UIManager>.Instance.canvasScaler.referenceResolution);
        Assert.Equal(1f, Singleton<UIManager>.Instance.canvasScaler.matchWidthOrHeight);
        Assert.Equal(5f, Singleton<GameCamera>.Instance.curCamera.orthographicSize, 2);

        Game.Start(width: 1536, height: 2048);
        ConsoleHost.Step();
        GameCamera camera = Singleton<GameCamera>.Instance;
        UICanvasScaler scaler = Object.FindObjectOfType(typeof(UICanvasScaler)) as UICanvasScaler;
        Assert.Equal(new Vector2(750, 1334), Singleton<UIManager>.Instance.canvasScaler.referenceResolution);
        Assert.Equal(1f, Singleton<UIManager>.Instance.canvasScaler.matchWidthOrHeight);
        Assert.Equal(1334f, scaler.CanvasHeight(), 1);
        Assert.Equal(1000.5f, scaler.CanvasWidth(), 1);
        Assert.Equal(9f, camera.curCamera.orthographicSize);
        Assert.Equal(-6.75f, camera.BorderLeftX(), 2);
        Assert.Equal(9f, camera.BorderTopY(), 2);
        Assert.Equal(-9f, camera.BorderBottomY(), 2);
    }

    [Fact]
    public void MultipleLevelDataRefillsItsAnswersOnceUsedUp()
    {
        Game.Start();
        MultipleLevelData level = Singleton<GameCtrl>.Instance.GetMultipleLevelData(0);
        // Six draws give six different right answers. The seventh repeats one and leaves five in
        // each list, so the lists refill once used up.
        string[] rights = Enumerable.Range(0, 6).Select(i => level.GetSingleLevelData().rightOptions).ToArray();
        Assert.Equal(6, rights.Distinct().Count());
        SingleLevelData again = level.GetSingleLevelData();
        Assert.Contains(again.rightOptions, rights);
        Assert.Equal(5, level.rightOptionsList.Count);
        Assert.Equal(5, level.wrongOptionsList.Count);
    }
}
