/*
 * Checks the menu screens, both ways of asking the engine to quit, the end of a game at zero
 * health, the score, the start label's hover colour and the time scale. Each test begins from a
 * fresh Play.Start().
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenusShowTheirScreensAndQuitAsksTheEngine()
    {
        Scene scene = Play.Start();
        Assert.True(scene.titleScreen.activeSelf);
        scene.controller.StartGame();
        Assert.False(scene.titleScreen.activeSelf || scene.controlsScreen.activeSelf || scene.creditsScreen.activeSelf);
        Play.Key(KeyCode.Escape);
        Assert.True(scene.controlsScreen.activeSelf);
        scene.controller.Back();
        Assert.True(scene.titleScreen.activeSelf);
        Assert.False(scene.controlsScreen.activeSelf);
        scene.controller.Quit();
        Assert.True(Application.quitRequested);
        // The flag is reset so the next check proves doExitGame sets it by itself.
        Application.quitRequested = false;
        scene.exitGame.doExitGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void NoCastleHealthShowsTheCreditsAndStopsSpawning()
    {
        Scene scene = Play.Start();
        scene.controller.StartGame();
        scene.healthBar.health = 0;
        // Forty seconds at zero health must bring up the credits and leave no rock, ram or claw.
        Play.Seconds(40);
        Assert.True(scene.creditsScreen.activeSelf);
        Assert.Empty(Play.All<Rock>());
        Assert.Empty(Play.All<BatteringRam>());
        Assert.Empty(Play.All<Claw>());
    }

    [Fact]
    public void ScoreIsTwiceTheWholeSecondsPlayed()
    {
        Scene scene = Play.Start();
        Play.Seconds(1);
        scene.controller.StartGame();
        // 3.1 seconds of play hold 3 whole seconds, and twice that is 6. The second before
        // StartGame is not counted.
        Play.Seconds(3.1f);
        Assert.Equal("6", scene.score.text);
    }

    [Fact]
    public void StartLabelTurnsRedUnderTheMouse()
    {
        Scene scene = Play.Start();
        Input.mousePosition = new Vector3(0, 100, 0);
        Play.Seconds(0.04f);
        Assert.Equal(Color.red, scene.startLabel.color);
        Input.mousePosition = new Vector3(0, 50, 0);
        Play.Seconds(0.04f);
        Assert.Equal(Color.white, scene.startLabel.color);
    }

    [Fact]
    public void HalfTimeScaleRunsGameTimeAtHalfSpeed()
    {
        Scene scene = Play.Start();
        scene.setTime.timeSet = 0.5f;
        Play.Seconds(0.02f);
        // The 0.02 seconds before this let a frame pass with the new scale in place, so start is
        // read under it.
        float start = Time.time;
        Play.Seconds(1);
        // One second of frames at timeSet 0.5 must add half a second to Time.time, to three
        // decimal places.
        Assert.Equal(0.5f, Time.time - start, 3);
    }
}
