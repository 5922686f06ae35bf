/*
 * Runs the game's scene through the engine frame loop, one fresh scene per test, and checks what
 * the screen would show. The constructor wipes saved values and loads the scene; helpers press a
 * point and let frames pass, as a finger and a clock would. Game time only moves when a test calls
 * Frame or Run, so each assertion reads the state after a known number of frames. Engine lists,
 * input and the saved-values file are static and shared, so tests must run one at a time.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a fresh copy of the start's scene. First a test a job, then the rules.
/// </summary>
public class GameTests
{
    private readonly GameController _game;
    private HeartMove Heart => _game.MyHeart;

    /// <summary>
    /// With the file gone, GetInt returns 0, so every test starts with no best score.
    /// </summary>
    public GameTests()
    {
        File.Delete(PlayerPrefs.FilePath);
        // Load clears every earlier scene object, so nothing leaks from a previous test.
        _game = Scene.Load();
        // One frame runs Start on each active behaviour before any test looks at the screen.
        Engine.Frame(0.02f);
    }

    /// <summary>
    /// Hidden means SetActive(false); Frame also skips such objects, and OverlapPoint ignores their
    /// colliders.
    /// </summary>
    private static bool Shown(Component part) => part.gameObject.activeSelf;

    private void Tap() => Tap(Heart.transform.position);

    private static void Tap(Vector3 point)
    {
        // The press lasts for the next frame only, because Frame resets it at its end.
        Input.Press(point);
        // Math.Round(0.3 / 0.02) gives 15 frames, of which only the first sees the press.
        Engine.Run(0.3f);
    }

    // Starts a round, scores the hits and lets the clock run out.
    private void PlayRound(int hits)
    {
        // Runs hits + 1 taps because the first one starts the round; PlayRound(2) taps three times
        // for a score of 2.
        for (int i = 0; i <= hits; i++)
        {
            Tap();
        }

        // 500 frames of 0.02 s, enough for the 10 s clock to run out.
        Engine.Run(10);
    }

    private void AssertHeartAtCentre()
    {
        // Exact equality, so the heart must be set back to 0 and not merely moved near it.
        Assert.Equal(0f, Heart.transform.position.x);
        Assert.Equal(0f, Heart.transform.position.y);
    }

    [Fact]
    public void OpeningScreen()
    {
        Assert.Equal("0", _game.Score.text);
        AssertHeartAtCentre();
        Assert.Same(Heart.HeartStyle[0], Heart.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("Start", Heart.StartText.text);
        Assert.True(Shown(Heart.StartText) && Shown(_game.Steal) && Shown(_game.MyheartText) && Shown(Heart.NextBut));
        Assert.False(Shown(Heart.PreBut) || Shown(_game.TimeText) || Shown(_game.NowScore) || Shown(_game.BestScore));
    }

    [Fact]
    public void TapOnHeartStartsRound()
    {
        Tap();
        Assert.False(Shown(Heart.StartText) || Shown(_game.Steal) || Shown(_game.MyheartText) || Shown(Heart.NextBut));
        Assert.True(Shown(_game.TimeText));
        Assert.Equal("10", _game.TimeText.text);
        Assert.Equal(5, HeartMove.speed);
    }

    [Fact]
    public void TapInRoundScores()
    {
        AudioSource effect = SoundController.Instance.AudioController;
        Tap();
        Engine.Run(1);
        Assert.False(effect.isPlaying);
        Tap();
        Assert.Equal("1", _game.Score.text);
        Assert.Equal(7, HeartMove.speed);
        Assert.Equal("10", _game.TimeText.text);
        Assert.True(effect.isPlaying);
        Assert.InRange(Heart.transform.position.x, -3.2f, 3.2f);
        Assert.InRange(Heart.transform.position.y, -5.2f, 5.2f);
    }

    [Fact]
    public void ClockRunsDownAndRoundIsLost()
    {
        // One tap starts the round and the second scores, which is why both now and best read 1.
        Tap();
        Tap();
        Engine.Run(1);
        Assert.Equal("9", _game.TimeText.text);
        Engine.Run(8.5f);
        Assert.Equal("LOSE", _game.Steal.text);
        Assert.Equal("Score : 1", _game.NowScore.text);
        Assert.Equal("Best : 1", _game.BestScore.text);
        Assert.False(Shown(_game.TimeText));
        Assert.Equal("RePlay", Heart.StartText.text);
        Assert.Equal(0, HeartMove.speed);
        AssertHeartAtCentre();
    }

    [Fact]
    public void BetterRoundIsSaved()
    {
        PlayRound(2);
        Assert.Equal("Best : 2", _game.BestScore.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Best"));
    }

    [Fact]
    public void TapAfterLosingGoesBackToStart()
    {
        PlayRound(1);
        Tap();
        Assert.Equal("0", _game.Score.text);
        Assert.Equal("Steal", _game.Steal.text);
        Assert.Equal("Start", Heart.StartText.text);
        Assert.True(Shown(_game.MyheartText) && Shown(Heart.NextBut));
        Assert.False(Shown(Heart.PreBut) || Shown(_game.NowScore));
        Tap();
        Assert.True(Shown(_game.TimeText));
    }

    [Fact]
    public void HeartMovesDiagonallyAndStaysOnScreen()
    {
        Tap();
        // Two frames of 1/60 s carry x from 1.5 to about 1.67.
        Assert.Equal(1.5f, Heart.transform.position.x, 0.01f);
        Assert.Equal(1.5f, Heart.transform.position.y, 0.01f);
        Engine.Frame(1 / 60f);
        Engine.Frame(1 / 60f);
        Assert.Equal(1.67f, Heart.transform.position.x, 0.01f);
        // 150 frames of 0.02 s, three seconds of bouncing, checked after every frame.
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame(0.02f);
            Assert.InRange(Heart.transform.position.x, -3.11f, 3.11f);
            Assert.InRange(Heart.transform.position.y, -5.11f, 5.11f);
        }
    }

    [Fact]
    public void SkinButtonsStepThroughSixSkins()
    {
        SpriteRenderer skin = Heart.GetComponent<SpriteRenderer>();
        // Five clicks step from skin 0 to skin 5, the last of the six sprites.
        for (int i = 1; i <= 5; i++)
        {
            Assert.True(Shown(Heart.NextBut));
            Heart.NextBut.onClick.Invoke();
            Assert.Same(Heart.HeartStyle[i], skin.sprite);
            Assert.True(Shown(Heart.PreBut));
        }

        Assert.False(Shown(Heart.NextBut));
        Assert.True(SoundController.Instance.AudioController.isPlaying);
        for (int i = 4; i >= 0; i--)
        {
            Assert.True(Shown(Heart.PreBut));
            Heart.PreBut.onClick.Invoke();
            Assert.Same(Heart.HeartStyle[i], skin.sprite);
            Assert.True(Shown(Heart.NextBut));
        }

        Assert.False(Shown(Heart.PreBut));
    }

    [Fact]
    public void SoundPlaysAndStopsOnEachSource()
    {
        SoundController sound = SoundController.Instance;
        sound.PlayAudio(AudioKey.Tap);
        Assert.Equal("Tap", sound.AudioController.clip.name);
        sound.StopAudio();
        Assert.False(sound.AudioController.isPlaying);
        sound.PlayBackGroundAudio(AudioKey.Tap);
        Assert.True(sound.BackGroudAudio.isPlaying);
        sound.StopBackGroundAudio();
        Assert.False(sound.BackGroudAudio.isPlaying);
        sound.Destroygame();
        Assert.Null(SoundController.Instance);
    }

    [Fact]
    public void TapThatMissesTheHeartDoesNothing()
    {
        // At the centre, (2, -4) lies about 4.47 units away, far beyond the collider's 0.5 radius,
        // so the round does not start.
        Tap(new Vector3(2, -4, 0));
        Assert.False(Shown(_game.TimeText));
        Tap();
        Tap(new Vector3(-2.5f, -4.5f, 0));
        Assert.Equal("0", _game.Score.text);
    }

    [Fact]
    public void SecondTapInsideGuardDoesNotCount()
    {
        Tap();
        // This press comes 15 frames after the scoring tap; the next Tap presses again only 5
        // frames (0.1 s) later, and the score stays at 1.
        Input.Press(Heart.transform.position);
        Engine.Run(0.1f);
        Tap();
        Assert.Equal("1", _game.Score.text);
    }

    [Fact]
    public void LowerRoundKeepsSavedBest()
    {
        // Written to the file before the round, so the round's score of 1 is compared with a
        // stored 5.
        PlayerPrefs.SetInt("Best", 5);
        PlayRound(1);
        Assert.Equal("Best : 5", _game.BestScore.text);
        Assert.Equal(5, PlayerPrefs.GetInt("Best"));
    }

    [Fact]
    public void AfterLosingOnLastSkinOnlyPreviousShows()
    {
        // Leaves the heart on the last skin, where Next is hidden before the round starts.
        for (int i = 0; i < 5; i++)
        {
            Heart.NextBut.onClick.Invoke();
        }

        PlayRound(0);
        Tap();
        Assert.True(Shown(Heart.PreBut));
        Assert.False(Shown(Heart.NextBut));
    }

    [Fact]
    public void BackgroundStaysSilentWhileSoundIsOff()
    {
        SoundController.Instance.AllowSound = false;
        SoundController.Instance.PlayBackGroundAudio(AudioKey.Tap);
        Assert.False(SoundController.Instance.BackGroudAudio.isPlaying);
    }
}
