/*
 * Plays scene1 through typed commands and checks the game's rules. These cover the health HUD,
 * zombie and vampire attacks, gaze shots, the enemy waves, game over and reload, pausing, the
 * Escape quit rule, the hover-sized pause button, walking toggled by the bridge, and the
 * PlayerPrefs choice of rig. The constructor starts scene1 anew for every test, and Engine.Load
 * clears the objects, pending Invokes and Destroys that an earlier test left. Waits count frames
 * of 1/60 s, rounded, so wait 0.02 is one frame (0.02 × 60 = 1.2) and wait 0.1 is six.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    public LevelTests() => Program.Start("scene1");

    static GameObject Find(string name) => GameObject.Find(name);

    // Shoots both zombies of Wave1, facing ahead again; the vampire appears 2 s later.
    static void ClearWave1()
    {
        Do("wait 0.1");
        Assert.Equal("hit UNDEADfront", Shoot());
        Do("look 0 180");
        Assert.Equal("hit UNDEADback", Shoot());
        Do("look 0 0");
    }

    /// <summary>
    /// The crate is 0.2 deep, spanning z ± 0.1 around the given z and y −2 to 2. At z 1.5 it stands
    /// between the player at the origin and an enemy at z 2.5 or 2.8.
    /// </summary>
    static void Block(float z)
    {
        var crate = new GameObject("Crate").AddComponent<BoxCollider>();
        crate.transform.position = new Vector3(0, 0, z);
        crate.size = new Vector3(2, 4, .2f);
    }

    [Fact]
    public void HudDrawsTwoHealthBarsFollowingHealth()
    {
        Do("wait 0.1");
        Assert.Equal(2, Drawn("texture clockBG").Length);
        // The expected widths are a fraction × 240 / 1.23. 102/100 gives about 199.02, and after
        // MAX_HEALTH becomes 500, 500/1000 gives about 97.56 on both bars.
        Assert.Equal(102f / 100 * 240 / 1.23f, Drawn("texture clockFG")[1].width, 3);
        GameManager.MAX_HEALTH = 500;
        Do("wait 0.02");
        Assert.All(Drawn("texture clockFG"), fill => Assert.Equal(500f / 1000 * 240 / 1.23f, fill.width, 3));
    }

    [Fact]
    public void ZombieChasesStopsShortAndAttacks()
    {
        Do("wait 0.5");
        var zombie = Find("UNDEADfront");
        float z = zombie.transform.position.z;
        Assert.True(zombie.GetComponent<Animation>().IsPlaying("move"));
        Do("wait 0.1");
        Assert.True(zombie.transform.position.z < z && z < 12);
        Do("wait 3");
        // Closing from 12 to 2.8 at the agent's 3.5 a second takes about 2.6 s (9.2 / 3.5), well
        // inside the 3.6 s waited so far. In the 0.1 s before, it gains about 0.35.
        Assert.Equal(2.8f, zombie.transform.position.z, 3);
        Assert.True(zombie.GetComponent<Animation>().IsPlaying("attack"));
        float health = GameManager.MAX_HEALTH;
        Engine.log.Clear();
        Do("wait 1");
        Assert.Equal(health - 2, GameManager.currentHealth, .01);
        Do("wait 2.5");
        // The log was cleared before the last two waits, so these counts cover only those 3.5 s of
        // attacking.
        Assert.InRange(Logged("play zombie hit at (0, 0, 2.8)"), 2, 3);
        Assert.InRange(Logged("play player hit at (0, 0, 2.8)"), 2, 3);
    }

    [Fact]
    public void VampireFacesAndBitesOrRoarsWhenBlocked()
    {
        ClearWave1();
        Do("wait 2.5");
        var vampire = Find("Vampire");
        // From z 2.5 toward the player at the origin is straight down −z, a yaw of 180.
        Assert.Equal(180, vampire.transform.eulerAngles.y, 1);
        Assert.True(vampire.GetComponent<Animation>().IsPlaying("attack"));
        float health = GameManager.MAX_HEALTH;
        Do("wait 1");
        Assert.Equal(health - 2.5f, GameManager.MAX_HEALTH, .01);
        Do("click 40 40", "wait 0.02");
        Assert.True(vampire.GetComponent<Animation>().IsPlaying("idle"));
        Assert.False(vampire.GetComponent<Animation>().IsPlaying("attack"));
        Do("click 880 400");
        health = GameManager.MAX_HEALTH;
        Block(1.5f);
        Do("wait 0.02");
        Assert.True(vampire.GetComponent<Animation>().IsPlaying("roar"));
        Assert.Equal(health, GameManager.MAX_HEALTH);
    }

    [Fact]
    public void ZombieBehindAColliderDoesNotAttack()
    {
        // After 3.5 s the zombie stands at z 2.8, attacking. The crate at 1.5 sits between it and
        // the player, so the next half second costs no health.
        Do("wait 3.5");
        Block(1.5f);
        float health = GameManager.MAX_HEALTH;
        Do("wait 0.5");
        Assert.Equal(health, GameManager.MAX_HEALTH);
    }

    [Fact]
    public void GazeShotKillsZombieAndVampire()
    {
        Do("wait 0.1");
        var zombie = Find("UNDEADfront");
        // The shot leaves the head at y 1.6 straight along +z and meets UNDEADfront's collider
        // box, which spans y 0 to 2.
        Assert.Equal("hit UNDEADfront", Shoot());
        Assert.False(zombie.GetComponent<CapsuleCollider>().enabled);
        Assert.True(zombie.GetComponent<Animation>().IsPlaying("death"));
        Assert.Equal(1, Logged("play once death sound at volume 1"));
        Do("wait 1.45");
        Assert.NotNull(Find("UNDEADfront"));
        Do("wait 0.1");
        Assert.Null(Find("UNDEADfront"));

        Do("look 0 180");
        Assert.Equal("hit UNDEADback", Shoot());
        Do("look 0 0", "wait 2.1");
        // Left on, enemysets would take the vampire with its cleared wave on the next frame.
        Find("Zombies").GetComponent<enemysets>().enabled = false;
        Assert.Equal("hit Vampire", Shoot());
        Do("wait 2.15");
        Assert.NotNull(Find("Vampire"));
        Do("wait 0.1");
        Assert.Null(Find("Vampire"));
    }

    [Fact]
    public void ClearedWavesBringTheNext()
    {
        ClearWave1();
        Do("wait 0.02");
        // Wave1 is gone one frame after its last zombie dies. Wave2 and checkpointclear come
        // between 115 and 121 frames (1.92 to 2.02 s) after the last shot.
        Assert.Null(Find("Wave1"));
        Do("wait 1.9");
        Assert.Null(Find("Wave2"));
        Assert.False(enemysets.checkpointclear);
        Do("wait 0.1");
        Assert.NotNull(Find("Vampire"));
        Assert.True(enemysets.checkpointclear);
        Assert.Equal("hit Vampire", Shoot());
        Do("wait 2.1");
        Assert.NotNull(Find("UNDEAD"));
    }

    [Fact]
    public void GameOverShowsTheTextsAndReloadsAfterThreeSeconds()
    {
        Do("wait 0.1");
        GameManager.MAX_HEALTH = -2;
        Do("wait 0.02");
        Assert.True(GameManager.GameOver);
        Assert.Equal(2, Drawn("texture missionfailtext").Length);
        Assert.Equal(2, Drawn("texture reloadingtext").Length);
        Assert.Null(Find("CrossAim"));
        Assert.False(Find("GunBody").GetComponent<MeshRenderer>().enabled);
        Assert.Equal(0, AudioListener.volume);
        // Game over shows by frame 7 (six frames, then one). 177 more frames (2.95 s) bring no
        // reload, only the opening load, and 3 more make exactly 3 s and the second load.
        Do("wait 2.95");
        Assert.Equal(1, Logged("load scene1"));
        Do("wait 0.05");
        Assert.Equal(2, Logged("load scene1"));
        Do("wait 0.02");
        Assert.Equal(102, GameManager.currentHealth);
        Assert.Equal(1000, GameManager.MAX_HEALTH);
    }

    [Fact]
    public void PauseDialogHoldsTheGameAndResumes()
    {
        Do("wait 3.5", "click 40 40");
        Assert.True(GameManager.isPause);
        // With timeScale 0 each frame adds no time, so the 60 frames of wait 1 cost no health and
        // bring no timed call due.
        Assert.Equal(0, Time.timeScale);
        Assert.Single(Drawn("texture pausebg"));
        float health = GameManager.MAX_HEALTH;
        Do("wait 1");
        Assert.True(Find("UNDEADfront").GetComponent<Animation>().IsPlaying("idle2"));
        Assert.Equal(health, GameManager.MAX_HEALTH);
        Do("click 880 400");
        Assert.False(GameManager.isPause);
        Assert.Equal(2, Logged("play game music"));
        Assert.True(Find("GunBody").GetComponent<MeshRenderer>().enabled);
        Assert.NotNull(Find("CrossAim"));
        Do("wait 0.02");
        Assert.Single(Drawn("button pause"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Theory]
    [InlineData(640, "MainMenu")]
    [InlineData(390, "scene1")]
    public void PauseDialogLoadsMenuOrRestarts(float x, string level)
    {
        Do("wait 0.1");
        Engine.log.Clear();
        Do("click 40 40", $"click {x} 400");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Logged("load " + level));
        Assert.Equal(level, Application.loadedLevelName);
    }

    [Fact]
    public void SecondEscapeWithinTwoSecondsQuits()
    {
        Do("wait 0.1", "key Escape");
        Assert.NotNull(Find("QuitPanel"));
        Do("wait 1.5");
        Assert.Null(Find("QuitPanel"));
        // The Escape 2.5 s after the first is too late to quit and starts over, so the Escape 0.5
        // s after it is the one that quits.
        Do("wait 1", "key Escape", "wait 0.5", "key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void HealthAndEscapeRulesForGameOver()
    {
        Do("wait 0.1");
        GameManager.MAX_HEALTH = 1;
        Do("wait 0.02");
        Assert.False(GameManager.GameOver);
        Assert.Empty(Drawn("texture missionfailtext"));
        // 2.1 s between Escapes is too long to quit. After game over, Escape neither shows
        // QuitPanel nor quits, even twice in a row.
        Do("key Escape", "wait 2.1", "key Escape");
        Assert.False(Engine.quit);
        GameManager.MAX_HEALTH = -2;
        Do("wait 1.6", "key Escape", "key Escape");
        Assert.True(GameManager.GameOver);
        Assert.Null(Find("QuitPanel"));
        Assert.False(Engine.quit);
    }

    [Fact]
    public void PauseButtonGrowsOnlyOverItsSmallRect()
    {
        // The point (8, 5) is outside the button's rect, which is placed at 1% of 1280 and 1% of
        // 720 with a side of 6% of 1280 (12.8, 7.2, 76.8). Over it at (40, 40) the rect becomes
        // 0.5%, 0.5% and 7% (6.4, 3.6, 89.6).
        Do("wait 0.1", "mouse 8 5", "wait 0.02");
        Assert.Equal("(12.8, 7.2, 76.8, 76.8)", Drawn("button pause")[0].ToString());
        Do("mouse 40 40", "wait 0.02");
        Assert.Equal("(6.4, 3.6, 89.6, 89.6)", Drawn("button pause")[0].ToString());
    }

    [Fact]
    public void LookingDownAtTheBridgeTogglesWalking()
    {
        var walk = Find("Head").GetComponent<walknstop>();
        // Pitching 45° down puts the view on the bridge at z 1.5, and the first look stops
        // walking. The rings then alternate while the view stays there and both hide once it
        // leaves. The next look restarts walking with the rings swapping every 0.4 s.
        Do("wait 0.1", "look 45 0", "wait 0.02");
        Assert.False(walknstop.isMove);
        Assert.True(walk.myPlane.activeSelf);
        Do("wait 0.55");
        Assert.False(walk.myPlane2.activeSelf);
        Do("wait 0.1");
        Assert.True(walk.myPlane2.activeSelf && !walk.myPlane.activeSelf);
        Do("look 0 0", "wait 0.05");
        Assert.False(walk.myPlane.activeSelf || walk.myPlane2.activeSelf);
        Do("look 45 0", "wait 0.02");
        Assert.True(walknstop.isMove);
        Assert.True(walk.myPlane2.activeSelf && !walk.myPlane.activeSelf);
        Do("wait 0.4");
        Assert.True(walk.myPlane.activeSelf && !walk.myPlane2.activeSelf);
        Do("wait 0.4");
        Assert.False(walk.myPlane.activeSelf || walk.myPlane2.activeSelf);
    }

    [Theory]
    [InlineData("True", true)]
    [InlineData("False", false)]
    [InlineData(null, false)]
    public void DualModeChoosesTheFpsRig(string dualMode, bool multiplayer)
    {
        // Only "True" picks the multiplayer rig and hides the joystick. "False" or no key leaves
        // the singleplayer rig.
        if (dualMode != null) PlayerPrefs.SetString("DualMode", dualMode);
        Do("wait 0.02");
        Assert.Equal(multiplayer, Find("MultiplayerFPS") != null);
        Assert.Equal(!multiplayer, Find("SingleplayerFPS") != null);
        Assert.Equal(!multiplayer, Find("Joystick") != null);
    }

    [Fact]
    public void VampirePlaysItsSoundOnceWhenItAppears()
    {
        ClearWave1();
        Do("wait 1.9");
        Assert.Equal(0, Logged("play once vampire sound at volume 2"));
        Do("wait 1");
        Assert.Equal(1, Logged("play once vampire sound at volume 2"));
    }

    [Fact]
    public void VampireTurnsUprightToThePlayer()
    {
        ClearWave1();
        Find("Player").transform.position = new Vector3(-3, 3, -4);
        Do("wait 3");
        var turned = Find("Vampire").transform.eulerAngles;
        // From the vampire at (0, 0, 2.5) to the player at (−3, 3, −4) is (−3, 3, −6.5). Yaw is
        // atan2(−3, −6.5) ≈ −155.2°, read as 204.8°, while pitch and roll stay 0 despite the
        // height.
        Assert.Equal(360 + Math.Atan2(-3, -6.5) * 180 / Math.PI, turned.y, 1);
        Assert.Equal(0, turned.x);
        Assert.Equal(0, turned.z);
    }
}
