/*
 * These tests drive the game through Host commands, the way a player would, and check the console
 * output and the static state. Each test's constructor points the console at a fresh writer,
 * clears the audio pause and restarts at the menu. Tests run one at a time because the engine, the
 * Input state and the settings are all static and shared between tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter console = new StringWriter();

    public GameTests()
    {
        // The console is redirected before Start so that the menu's own output, such as the banner
        // lines, is captured too.
        Console.SetOut(console);
        AudioListener.pause = false;
        Host.Start();
    }

    static void Level1()
    {
        Host.Do("btnPlay_Click");
    }

    static string Score => clickdetecting.Instance.scoreText.text;

    [Fact]
    public void MenuChoosesAdPairOnceAndShowsBanner()
    {
        // A preset of 2 gives ad pair A and a preset of 3 gives pair B. A preset of 0 leaves the
        // menu to choose a value from 1 to 3, and that value must then survive a trip to level 1
        // and back.
        GlobalSetting.select = 2;
        Host.Start();
        Assert.Equal("YOUR_ADMOB_BANNER_UNIT_ID_A", MenuScript.MY_BANNERS_AD_UNIT_ID);
        Assert.Equal("YOUR_ADMOB_INTERSTITIAL_UNIT_ID_A", MenuScript.MY_INTERSTISIALS_AD_UNIT_ID);
        Assert.Contains("banner unit id YOUR_ADMOB_BANNER_UNIT_ID_A", console.ToString());
        Assert.Contains("banner shown: BANNER at UpperCenter", console.ToString());
        GlobalSetting.select = 3;
        Host.Start();
        Assert.Equal("YOUR_ADMOB_BANNER_UNIT_ID_B", MenuScript.MY_BANNERS_AD_UNIT_ID);
        Assert.Equal("YOUR_ADMOB_INTERSTITIAL_UNIT_ID_B", MenuScript.MY_INTERSTISIALS_AD_UNIT_ID);
        GlobalSetting.select = 0;
        Host.Start();
        int chosen = GlobalSetting.select;
        Assert.InRange(chosen, 1, 3);
        Level1();
        Host.Do("escape");
        Assert.Equal(chosen, GlobalSetting.select);
    }

    [Fact]
    public void MenuButtonsPlayOpenLinksAndQuit()
    {
        Host.Do("btnRate_Click");
        Host.Do("btnShareFace_Click");
        Assert.Contains("open market://details?id=gallelin.dev.bubbles", console.ToString());
        Assert.Contains("open http://www.facebook.com/sharer/sharer.php?u=", console.ToString());
        Level1();
        Assert.Equal(1, Application.loadedLevel);
        Host.Start();
        Host.Do("btnExit_Click");
        Assert.True(PlayerLoop.quit);
        Host.Start();
        Host.Do("escape");
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void GameButtonsToggleSoundHelpResetAndBack()
    {
        Level1();
        Assert.Contains("interstitial started: " + MenuScript.MY_INTERSTISIALS_AD_UNIT_ID, console.ToString());
        var game = GameObject.Find("Game").GetComponent<MainGame>();
        Host.Do("btnSound_Click");
        Assert.True(AudioListener.pause);
        Assert.False(game.btnMusic.activeSelf);
        Assert.True(game.btnMusic_off.activeSelf);
        Host.Do("btnSound_Click");
        Assert.False(AudioListener.pause);
        Assert.True(game.btnMusic.activeSelf);
        Assert.False(game.btnMusic_off.activeSelf);
        Host.Do("btnHelp_Click");
        Assert.True(game.helpPanel.activeSelf);
        Assert.False(game.container.activeSelf);
        Host.Do("btnClose_Click");
        Assert.False(game.helpPanel.activeSelf);
        Assert.True(game.container.activeSelf);
        // This tap hits red ball 1 at (0.15, 0), so something has been scored before the reset,
        // which must bring the score back to 0.
        Host.Do("tap 0.15 0");
        Host.Do("btnReset_Click");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("0", Score);
        Assert.NotSame(game, GameObject.Find("Game").GetComponent<MainGame>());
        Host.Do("escape");
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(PlayerLoop.quit);
    }

    [Fact]
    public void TapPopsGroupOrCostsForLoneBubble()
    {
        Level1();
        // The first tap hits the lone green ball. The score starts at 0 and stays 0 here, while
        // the lone tap at 30 further down drops it to 20.
        Host.Do("tap 0.15 0.15");
        Assert.Equal("0", Score);
        // Red ball 1 joins the whole red bottom row. Three reds score 30 and leave only the upper
        // row.
        Host.Do("tap 0.15 0");
        Assert.Equal("30", Score);
        var left = new System.Collections.Generic.List<string>();
        foreach (Transform ball in GameObject.Find("Container").transform) left.Add(ball.gameObject.name);
        Assert.Equal(new[] { "blue 3", "green 4", "blue 5" }, left);
        Host.Do("tap 0.15 0.15");
        Assert.Equal("20", Score);
        // The point (9, 9) is far from every ball, so the ray hits nothing and the score is
        // unchanged.
        Host.Do("tap 9 9");
        Assert.Equal("20", Score);
    }

    [Fact]
    public void ScoresByGroupSize()
    {
        Level1();
        var click = clickdetecting.Instance;
        int[] sizes = { 2, 3, 8, 9 }, points = { 0, 30, 250, 300 };
        for (int i = 0; i < sizes.Length; i++)
        {
            int before = int.Parse(Score);
            click.destroyed = sizes[i];
            var run = click.scoresCalculation();
            // Draining the enumerator by hand runs the scoring without frames. Any wait it yields
            // is simply skipped.
            while (run.MoveNext()) { }
            Assert.Equal(before + points[i], int.Parse(Score));
            Assert.Equal(0, click.destroyed);
        }
    }

    [Fact]
    public void BallSoundFadesAndVolumeUpRestarts()
    {
        Level1();
        var ball = GameObject.Find("blue 3");
        var audio = ball.GetComponent<AudioSource>();
        Assert.Contains("sound clink at volume 0.7", console.ToString());
        void Contact(float volume, bool played)
        {
            // Forty frames are about 0.67 seconds, which is longer than the 0.5 second clink, so
            // the last sound has ended. One frame away from the others ends every contact. Placing
            // the ball 0.15 from red ball 0 then starts a new contact on the following frame.
            for (int i = 0; i < 40; i++) PlayerLoop.Frame();
            ball.transform.position = new Vector3(-1, -1, 0);
            PlayerLoop.Frame();
            ball.transform.position = new Vector3(-Host.Spacing, 0, 0);
            PlayerLoop.Frame();
            Assert.Equal(volume, audio.volume);
            Assert.Equal(played, audio.isPlaying);
        }
        Contact(0.4f, true);
        Contact(0.2f, true);
        Contact(0.2f, false);
        ballsound.volumeUp = true;
        // With volumeUp set, the next contact plays again at the starting volume of 0.7, after the
        // volume had faded from 0.7 to 0.4 to 0.2 and then stopped playing.
        Contact(0.7f, true);
    }
}
