/*
 * Drives the splash and main menu scenes as a user would, through the helpers of Play. Each test
 * loads a scene with Program.Start, then passes Do typed commands ("wait seconds", "click x y",
 * "key name"). It then asserts on the loaded level name, counts of engine log lines, "key=value"
 * lines saved to PlayerPrefs, drawn items and AudioListener.volume. Play's constructor gives each
 * test an empty prefs file and a cleared log.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashLoadsScene1AfterOneSecond()
    {
        Program.Start("splash");
        // Waits of 0.9 and then 0.2 seconds bracket the one-second switch: splash is still loaded
        // at 0.9 s, and scene1 is loaded by 1.1 s.
        Do("wait 0.9");
        Assert.Equal("splash", Application.loadedLevelName);
        Do("wait 0.2");
        Assert.Equal("scene1", Application.loadedLevelName);
    }

    [Fact]
    public void PlayShowsTheActivityIndicatorAndLoadsScene1()
    {
        Program.Start("MainMenu");
        // 1196 80 and 1068 80 are the music and sound buttons used in the tests below. They are
        // clicked before the play click at 1080 560.
        Do("wait 1", "click 1196 80", "click 1068 80", "click 1080 560", "wait 0.02");
        Assert.Equal(1, Logged("activity indicator style Large"));
        Assert.Equal(1, Logged("activity indicator started"));
        Assert.Equal("scene1", Application.loadedLevelName);
        // The level keeps the music and the sound switched off in the menu.
        Assert.Equal(0, Logged("play game music"));
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void SoundButtonsSaveTheSetting()
    {
        Program.Start("MainMenu");
        Do("wait 0.1");
        // Saved returns the whole matching line, so the expected value includes the key.
        Assert.Equal("SoundOn=True", Saved("SoundOn"));
        Do("click 1068 80");
        Assert.Equal("SoundOn=False", Saved("SoundOn"));
        // A short wait lets a frame draw before Drawn is checked.
        Do("wait 0.02");
        Assert.Single(Drawn("button sound off"));
        Assert.Empty(Drawn("button sound on"));
        Do("click 1068 80");
        Assert.Equal("SoundOn=True", Saved("SoundOn"));
    }

    [Fact]
    public void MusicButtonsStopAndPlayTheMenuMusic()
    {
        Program.Start("MainMenu");
        Do("wait 0.1", "click 1196 80");
        Assert.Equal(1, Logged("stop menu music"));
        Assert.Equal("MusicOn=False", Saved("MusicOn"));
        Do("wait 0.02");
        Assert.Equal(0, AudioListener.volume);
        Do("click 1196 80", "wait 0.02");
        // Logged counts every matching line since the test began, so this total includes any play
        // logged before the first click.
        Assert.Equal(2, Logged("play menu music"));
        Assert.Equal("MusicOn=True", Saved("MusicOn"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void MoreGamesOpensTheStore()
    {
        Program.Start("MainMenu");
        Do("wait 0.1", "click 170 378");
        Assert.Equal(1, Logged("open URL https://play.google.com/store/apps/developer?id=Example+Studio"));
    }

    [Fact]
    public void QuitDialogueClosesOnNoAndQuitsOnYes()
    {
        Program.Start("MainMenu");
        Do("wait 0.1", "key Escape");
        Assert.Single(Drawn("texture DialogueQuit"));
        // 760 443 is the No button and 518 443 the Yes button.
        Do("click 760 443", "wait 0.02");
        Assert.Empty(Drawn("texture DialogueQuit"));
        Assert.False(Engine.quit);
        Do("key Escape", "click 518 443");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapeClosesTheBlackOverlayBeforeTheQuitDialogue()
    {
        Program.Start("MainMenu");
        Do("wait 0.1");
        // Sets the overlay flag directly on the Menu object's MainMenu component.
        GameObject.Find("Menu").GetComponent<MainMenu>().isBgshow = true;
        Do("wait 0.02");
        Assert.Single(Drawn("texture blackimage"));
        // The first Escape closes only the overlay. The quit dialogue opens on the second Escape.
        Do("key Escape", "wait 0.02");
        Assert.Empty(Drawn("texture blackimage"));
        Assert.Empty(Drawn("texture DialogueQuit"));
        Do("key Escape");
        Assert.Single(Drawn("texture DialogueQuit"));
    }
}
