/*
 * Checks the edges behind the scenarios: menu pointer limits, pause behaviour, the gun cooldown,
 * enemy sight range and walls, where bullets and arrows end, the health floor and cap, doors and
 * audio lookups. Several tests set the state directly, turning the enemy toward the player or
 * moving the wall to (16, 1, 18), then type an empty line so one more frame reacts. Output builds
 * up over the whole test, as in every Play test.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void MainMenuPointerStaysOnItsFourOptions()
    {
        MainMenu menu = Find("Main Menu").GetComponent<MainMenu>();
        Type("UpArrow");
        // UpArrow on the top option keeps the pointer at 0.
        Assert.Equal(0, menu.currentPointIndex);
        Type("S", "S", "S", "S", "Return");
        // Four downs from 0 would reach 4, but the pointer stops at 3, the last of four options,
        // and Return there asks to quit.
        Assert.Equal(3, menu.currentPointIndex);
        Assert.True(Engine.QuitAsked);
    }

    [Fact]
    public void MainMenuThirdOptionOpensControls()
    {
        Type("S", "S", "Return");
        // Two downs reach option 2, which loads the controls scene.
        Assert.Equal("ControlsScene", Engine.Scene);
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("Return")]
    public void PauseEndsOnEscapeOrTheFirstOption(string key)
    {
        Type("Return", "Escape", "W 30", "Mouse0");
        // While paused, neither walking nor firing has any effect, so the player is still at the
        // start.
        Assert.Equal(Scenes.PlayerStart, Player.position);
        Type(key, "W 30");
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(Scenes.PlayerStart, Player.position);
        // Type() with no lines only reads the output; no gun sound may appear at all, including
        // from the Mouse0 typed while paused.
        Assert.DoesNotContain("gunShoot", Type());
    }

    [Fact]
    public void PauseMenuPointerAndSliderStopAtTheirEnds()
    {
        Type("Return", "Escape", "S", "Return", "UpArrow", "UpArrow", "UpArrow", "UpArrow", "UpArrow", "UpArrow");
        // Six ups still leave global volume at 1, its top.
        Assert.Equal(1f, AudioManager.instance.globalVolume, 0.001f);
        // After leaving the slider, one up and five downs end on the pause menu's last option,
        // which goes to the main menu; the menu theme must start after the game theme stops.
        string said = Type("Return", "UpArrow", "S", "S", "S", "S", "S", "Return 2");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Contains("play menuTheme", said.Substring(said.LastIndexOf("stop theme")));
    }

    [Fact]
    public void GunWaitsHalfASecondBetweenShots()
    {
        Type("Return", "Mouse0 30");
        Assert.Equal("gunShoot", Find("Gun").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(1, Count(Type("Mouse0"), "play gunShoot"));
        // Output accumulates, so these counts are totals: one shot across the first two lines, a
        // second on the next.
        Assert.Equal(2, Count(Type("Mouse0"), "play gunShoot"));
    }

    [Fact]
    public void WallShotLeavesDebrisAndTheFifthNukeHitWins()
    {
        // Facing +x, the burst hits a wall and leaves debris.
        Type("Return", "mouse 36", "Mouse0 31");
        Assert.NotNull(Find("Debris(Clone)"));
        string said = Type("mouse -72", "Mouse0 31", "Mouse0 31", "Mouse0 31", "Mouse0 31");
        // Four hits on the nuke are heard, but the game stays in GameScene.
        Assert.Equal(4, Count(said, "nukeHurt"));
        Assert.Equal("GameScene", Engine.Scene);
        said = Type("Mouse0 2");
        Assert.Contains("play nukeExplode", said);
        Assert.Contains("music victoryTheme", Type("show"));
        // The fifth hit plays the explosion; the victory music and NukeScene follow after a
        // further "show" line.
        Assert.Equal("NukeScene", Engine.Scene);
    }

    [Fact]
    public void EnemyNoticesOnlyWithinTenUnits()
    {
        Type("Return", "W 45");
        EnemyScript enemy = Find("Enemy").GetComponent<EnemyScript>();
        Assert.False(enemy.seenPlayer);
        Type("W 10");
        // After W 45 the enemy has not noticed the player; ten more W and it has.
        Assert.True(enemy.seenPlayer);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EnemyConeSeesThePlayerUnlessAWallIsBetween(bool wallBetween)
    {
        Type("Return 2");
        GameObject enemy = Find("Enemy");
        // Aiming the enemy straight at the player puts the player in its view cone, so only the
        // wall decides the result.
        enemy.transform.rotation = Quaternion.LookRotation(Player.position - enemy.transform.position);
        // (16, 1, 18) puts the wall on the line between the two.
        if (wallBetween) Find("Wall").transform.position = new Vector3(16, 1, 18);
        Type("");
        Assert.Equal(!wallBetween, enemy.GetComponent<EnemyScript>().seenPlayer);
    }

    [Fact]
    public void EnemyChasesToTenUnitsAndForgetsBeyondTwenty()
    {
        Type("Return 2");
        GameObject enemy = Find("Enemy");
        enemy.transform.rotation = Quaternion.LookRotation(Player.position - enemy.transform.position);
        Type("60");
        float distance = Vector3.Distance(enemy.transform.position, Player.position);
        // The chase stops with the enemy 10 to 11 units from the player.
        Assert.InRange(distance, 10f, 11f);
        Player.position = new Vector3(16, 1, -20);
        Type("");
        // Moving the player to (16, 1, -20) must clear seenPlayer within one more frame.
        Assert.False(enemy.GetComponent<EnemyScript>().seenPlayer);
    }

    [Fact]
    public void EnemyBulletStopsAtAWall()
    {
        Type("Return 2");
        GameObject enemy = Find("Enemy");
        Find("Wall").transform.position = new Vector3(16, 1, 18);
        // A bullet is spawned by hand at the enemy, with the wall already between it and the
        // player.
        UnityEngine.Object.Instantiate(enemy.GetComponent<EnemyScript>().enemyBullet, enemy.transform.position, Quaternion.identity);
        Type("60");
        Assert.Null(Find("Enemy Bullet(Clone)"));
        // Full health shows the wall, not the player, took the bullet.
        Assert.Equal(200, Health.playerHealth);
    }

    [Fact]
    public void ArrowExplodesWhereThePlayerStoodWhenFired()
    {
        Type("Return 2");
        UnityEngine.Object.Instantiate(Find("Archer").GetComponent<EnemyScript>().enemyBullet, new Vector3(16, 1, 20), Quaternion.identity);
        Type("D 30", "80");
        // Spawned at (16, 1, 20) while the player sidesteps, the arrow still exists after the "80"
        // line and is gone after "20" more, with health untouched.
        Assert.NotNull(Find("Archer Bullet(Clone)"));
        Type("20");
        Assert.Null(Find("Archer Bullet(Clone)"));
        Assert.Equal(200, Health.playerHealth);
    }

    [Fact]
    public void DamageBelowHealthLeavesThePlayerAlive()
    {
        Type("Return 2");
        Health.TakeDamage(199);
        Type("2");
        // 200 - 199 leaves 1, above zero, so the scene stays GameScene.
        Assert.Equal(1, Health.playerHealth);
        Assert.Equal("GameScene", Engine.Scene);
    }

    [Fact]
    public void HealthPackIsLeftAtFullHealth()
    {
        string said = Type("Return", "S 20");
        Assert.NotNull(Find("Health Pack"));
        // At full health the pack stays and no eating sound plays.
        Assert.DoesNotContain("eatFood", said);
    }

    [Fact]
    public void LockedDoorWithoutItsKeyStaysShutAndSaysSoOnce()
    {
        string said = Type("Return", "A 30", "40");
        Assert.Equal(2f, Find("Red Door").transform.position.y, 0.001f);
        // Without the red key the door keeps y 2, and the locked sound prints once across all the
        // frames spent at it.
        Assert.Equal(1, Count(said, "doorLocked"));
    }

    [Fact]
    public void DoorWithoutLockClosesWhenThePlayerLeaves()
    {
        string said = Type("Return", "D 20", "W 20", "40", "S 40", "40");
        Transform door = Find("Door").transform;
        Assert.Equal(0, door.childCount);
        Assert.Contains("doorClose", said.Substring(said.IndexOf("doorOpen")));
        // After opening, the door has no children, closes again once the player leaves, and is
        // back at y 2.
        Assert.Equal(2f, door.position.y, 0.001f);
    }

    [Fact]
    public void AudioStopsEverySourceOfANameAndRefusesAnUnknownClip()
    {
        AudioManager.instance.PlayAudioClip("theme", 1, 1);
        AudioManager.instance.PlayAudioClip("theme", 1, 1);
        AudioManager.instance.StopPlayingClip("theme");
        // Two plays then one stop leave no "theme" source playing, so the stop reaches every
        // source of that name.
        Assert.DoesNotContain(AudioManager.instance.gameObject.GetComponents<AudioSource>(), s => s.clip.name == "theme" && s.isPlaying);
        // An unknown clip name makes PlayAudioClip throw NullReferenceException.
        Assert.Throws<NullReferenceException>(() => AudioManager.instance.PlayAudioClip("noSuchClip", 1, 1));
    }
}
