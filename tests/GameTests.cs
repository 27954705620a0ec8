/*
 * Plays the game end to end on the stub engine, feeding it clicks, arrow presses and simulated
 * seconds through Engine, then checking the managers through their static instances. xUnit builds
 * a new GameTests for each test, so the constructor starts a new scene every time. Helpers read
 * the arrow the volcano wants from the front of the sacrifice queue, count objects tagged Cuspido,
 * and step frames until a condition holds. Engine and AudioListener keep static state between
 * tests, so the constructor resets it before starting.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The game's jobs, through TestScene as the program loads it, driving frames and input.</summary>
public class GameTests
{
    public GameTests()
    {
        // A new random file per test keeps high scores and the sound setting from carrying over
        // between tests or from the real preferences.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // Both values are static, so an earlier test's Escape press or sound switch would
        // otherwise still be in effect.
        Engine.quit = false;
        AudioListener.volume = 1;
        TestScene.Start();
        Engine.Run(0.1f);
    }

    static UIManager Ui => UIManager.instance;
    static AudioManager Audio => AudioManager.instance;

    /// <summary>The arrow key of the tribe that the volcano wants next.</summary>
    static KeyCode Next => (VulcaoManager.Sacrificios)FilaSacrificioManager.Instance.ProximosSacrificios.Peek() == VulcaoManager.Sacrificios.TriboEsquerda
        ? KeyCode.LeftArrow : KeyCode.RightArrow;

    static KeyCode Wrong => Next == KeyCode.LeftArrow ? KeyCode.RightArrow : KeyCode.LeftArrow;

    /// <summary>
    /// The count includes jumping members as well as debris: a wrong press alone gives a count of
    /// one in the judging test.
    /// </summary>
    static int InTheAir => GameObject.FindGameObjectsWithTag("Cuspido").Length;

    static void Play()
    {
        // A click here starts the game, while the clicks in the off-button test do not. The 0.6 s
        // wait covers the menu animation, since the gameplay canvas is still hidden 0.4 s after
        // the click but shown by 0.6 s.
        Engine.Click(400, 420);
        Engine.Run(0.6f);
    }

    static void RunUntil(Func<bool> done)
    {
        // The 6000-frame cap ends a wait for a condition that never comes true, so the test fails
        // on its next assertion instead of hanging.
        for (int i = 0; i < 6000 && !done(); i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>Plays, makes that many right sacrifices and waits for the time to run out.</summary>
    static void LoseWithScore(int score)
    {
        Play();
        for (int i = 0; i < score; i++)
        {
            Engine.Press(Next);
            // Half a second lets each jumper reach Destroy before the next press, as the burning
            // test shows.
            Engine.Run(0.5f);
        }
        RunUntil(() => Ui.gameOver.activeSelf);
    }

    [Fact]
    public void PlayShowsTheGameplayAfterTheMenuAnimation()
    {
        Assert.True(Audio.intro.isPlaying);
        Engine.Click(400, 420);
        Engine.Run(0.4f);
        Assert.False(Ui.gameplayCanvas.activeSelf);
        Engine.Run(0.2f);
        Assert.True(Ui.gameplayCanvas.activeSelf);
        Assert.Equal(3, FilaSacrificioManager.Instance.ProximosSacrificios.Count);
        Assert.False(Audio.intro.isPlaying);
        Assert.False(Audio.lowIntensity.mute);
        Assert.True(Audio.mediumIntensity.mute);
    }

    [Fact]
    public void ClicksOffThePlayButtonDoNothing()
    {
        Engine.Click(10, 10);
        Engine.Click(280, 180);
        Engine.Run(1);
        Assert.False(Ui.gameplayCanvas.activeSelf);
        Assert.True(Ui.menuAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }

    [Fact]
    public void APressWalksTheLineOnAndAddsAMemberAtItsStart()
    {
        Play();
        GameManager gm = GameManager.Instance;
        GameObject first = gm.ListaEsquerda[0];
        Engine.Press(KeyCode.LeftArrow);
        Engine.Run(0.5f);
        // After one step the front member stands at x = -5, give or take 0.05. The left list is
        // back to four members, its last one at EsquerdaStartPoint, and the right list is left at
        // four.
        Assert.Equal(-5, first.transform.position.x, 0.05);
        Assert.Equal(4, gm.ListaEsquerda.Count);
        Assert.Equal(gm.EsquerdaStartPoint.x, gm.ListaEsquerda[3].transform.position.x);
        Assert.Equal(4, gm.ListaDireita.Count);
    }

    [Fact]
    public void TheFrontMemberJumpsAndIsJudged()
    {
        Play();
        Timer timer = Timer.instance;
        Engine.Press(Wrong);
        Assert.InRange(timer.currentTime, 7.9f, 8f);
        Assert.Equal(0, VulcaoManager.Instance.Score);
        // A wrong arrow still sends the member into the air, but the score stays at zero and the
        // volcano's animator shows Zangado.
        Assert.True(VulcaoManager.Instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Zangado"));
        Assert.Equal(1, InTheAir);
        Engine.Run(1.5f);
        Assert.Equal(0, InTheAir);

        float before = timer.currentTime;
        Engine.Press(Next);
        // A right arrow puts between 0.9 and 1 second back on the timer and shows the new score on
        // the gameplay text.
        Assert.InRange(timer.currentTime, before + 0.9f, before + 1);
        Assert.Equal(1, VulcaoManager.Instance.Score);
        Assert.Equal("1", Ui.ScoreGamePlay.text);
    }

    [Fact]
    public void ASecondPressDoesNotSacrificeAMemberTwice()
    {
        Play();
        GameObject jumper = GameManager.Instance.ListaEsquerda[3];
        GameObject next = GameManager.Instance.ListaEsquerda[2];
        Engine.Press(KeyCode.LeftArrow);
        Engine.Run(0.05f);
        Engine.Press(KeyCode.LeftArrow);
        Assert.True(jumper != null);
        // Score plus objects in the air must total exactly two after two presses, so no member was
        // both scored and counted again.
        Assert.Equal(2, VulcaoManager.Instance.Score + InTheAir);
        // The next member entered the jump zone with a step of the first press still pending.
        Engine.Run(0.3f);
        Assert.True(next == null);
    }

    [Fact]
    public void AJumperThatReachesDestroyBurnsAndLeavesItsList()
    {
        Play();
        GameObject jumper = GameManager.Instance.ListaDireita[3];
        Engine.Press(KeyCode.RightArrow);
        // The burning sound waits for the jumper to reach Destroy; it does not start at the press.
        Assert.False(Audio.burningSound.isPlaying);
        Engine.Run(0.5f);
        Assert.True(jumper == null);
        Assert.DoesNotContain(jumper, GameManager.Instance.ListaDireita);
        Assert.True(Audio.burningSound.isPlaying);
    }

    [Fact]
    public void TheTimerRunsDownFasterAsTheGameGoesOn()
    {
        Play();
        Timer timer = Timer.instance;
        Engine.Press(Next);
        float start = timer.currentTime;
        Engine.Run(1);
        float early = start - timer.currentTime;
        Engine.Run(3);
        float later = timer.currentTime;
        Engine.Run(1);
        // The second measured after four seconds must drain more than 1.4 times as much time as
        // the first second did.
        Assert.True(later - timer.currentTime > 1.4f * early);
    }

    [Fact]
    public void TheMusicTracksFollowTheTimeLeft()
    {
        Play();
        Engine.Press(Next);
        RunUntil(() => !Audio.mediumIntensity.mute);
        // The medium track unmutes as the timer crosses 5 and the high track as it crosses 2.5.
        // The low track is still unmuted after both.
        Assert.InRange(Timer.instance.currentTime, 4.9f, 5f);
        Assert.True(Audio.highIntensity.mute);
        RunUntil(() => !Audio.highIntensity.mute);
        Assert.InRange(Timer.instance.currentTime, 2.4f, 2.5f);
        Assert.False(Audio.lowIntensity.mute);
    }

    [Fact]
    public void TheVolcanosFaceFollowsTheTimeLeft()
    {
        Play();
        SpriteRenderer face = VulcaoManager.Instance.GetComponent<SpriteRenderer>();
        Engine.Press(Next);
        // One frame after each check lets the face catch up. It shows Expressao4 just after a
        // sacrifice, Expressao1 below 4 s and Expressao0 below 1 s.
        Engine.Frame();
        Assert.Equal("Expressao4", face.sprite.name);
        RunUntil(() => Timer.instance.currentTime < 4);
        Engine.Frame();
        Assert.Equal("Expressao1", face.sprite.name);
        RunUntil(() => Timer.instance.currentTime < 1);
        Engine.Frame();
        Assert.Equal("Expressao0", face.sprite.name);
    }

    [Fact]
    public void TheTimerAtZeroEndsTheGameWithTheScoreAndTheKeptTopScore()
    {
        LoseWithScore(2);
        Assert.False(Ui.gameplayCanvas.activeSelf);
        Assert.Equal("2", Ui.score.text);
        Assert.Equal("TOP 2", Ui.topScore.text);
        Assert.True(Audio.gameOver.isPlaying);

        // The extra 0.1 s is needed because LoadScene only rebuilds the scene at the end of a
        // frame.
        Ui.RestartGame();
        Engine.Run(0.1f);
        LoseWithScore(1);
        Assert.Equal("1", Ui.score.text);
        Assert.Equal("TOP 2", Ui.topScore.text);
        // A lower second score leaves the stored Highscore and the TOP text at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void TheGameOverMusicSoundsAlone()
    {
        LoseWithScore(1);
        Engine.Run(0.5f);
        // Half a second after game over, all three intensity tracks are muted and only the
        // game-over track plays.
        Assert.True(Audio.lowIntensity.mute && Audio.mediumIntensity.mute && Audio.highIntensity.mute);
        Assert.True(Audio.gameOver.isPlaying);
    }

    [Fact]
    public void ARightSacrificeThrowsOutDebrisASecondLater()
    {
        Play();
        Engine.Press(Next);
        Engine.Run(0.3f);
        // Debris appears between 0.3 and 0.4 s after a right press and is gone within the next 1.5
        // s.
        Assert.Equal(0, InTheAir);
        Engine.Run(0.1f);
        Assert.Equal(1, InTheAir);
        Engine.Run(1.5f);
        Assert.Equal(0, InTheAir);
    }

    [Fact]
    public void TimeIsCappedAtMaxTimeAndFlooredAtZero()
    {
        Play();
        Timer timer = Timer.instance;
        // Adding time is capped at maxTime, and taking away more than is left stops at zero.
        timer.IncreaseTimer(5);
        Assert.Equal(timer.maxTime, timer.currentTime);
        timer.DecreaseTimer(50);
        Assert.Equal(0, timer.currentTime);
    }

    [Fact]
    public void TheSoundSwitchSetsTheVolumeIsSavedAndANewStartAppliesIt()
    {
        Play();
        Audio.SwitchAudio();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicOff"));
        Assert.Equal("musicOff", Ui.musicButtonGameplay.sprite.name);

        // The volume is set back to 1 before the new start, so reading 0 afterwards proves the
        // start applied the saved MusicOff preference.
        AudioListener.volume = 1;
        TestScene.Start();
        Engine.Run(0.1f);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("musicOff", Ui.musicButtonGameOver.sprite.name);

        Audio.SwitchAudio();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOff"));
    }

    [Fact]
    public void RestartBuildsTheSceneAgain()
    {
        Play();
        Engine.Press(KeyCode.LeftArrow);
        UIManager old = Ui;
        Ui.RestartGame();
        Engine.Run(0.1f);
        // The old manager now compares equal to null, and a different instance has taken its place
        // with the menu showing.
        Assert.True(old == null);
        Assert.NotSame(old, Ui);
        Assert.False(Ui.gameplayCanvas.activeSelf);
        Assert.True(Ui.tapUI.activeSelf);
        Assert.Equal(4, GameManager.Instance.ListaEsquerda.Count);
        Assert.True(Audio.intro.isPlaying);
    }

    [Fact]
    public void EscapeQuits()
    {
        Engine.Press(KeyCode.Escape);
        // Quitting happens during the press itself, before any frame runs.
        Assert.True(Engine.quit);
    }
}
