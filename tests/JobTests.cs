/*
 * Drives the game from the main menu through Play.Type, one player scenario per test, and checks
 * the scene, player state, objects by name and the printed audio log. Type returns everything
 * printed since the test began, so a Contains check can match earlier output; where order matters
 * the string is first cut at the last marker. Health figures rest on a full health of 200, which
 * the 40-damage check showing "160" confirms.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, typed as a player would.</summary>
public class JobTests : Play
{
    [Fact]
    public void MainMenuStartsTheGameWithItsTheme()
    {
        string said = Type("Return 2");
        Assert.Equal("GameScene", Engine.Scene);
        Assert.Contains("play menuTheme", said);
        Assert.Contains("stop menuTheme", said);
        Assert.Contains("play theme", said);
    }

    [Fact]
    public void PauseMenuSlidersSetVolumeAndSensitivity()
    {
        // Escape during play opens the pause menu and freezes time, so Time.timeScale reads 0.
        Type("Return", "Escape");
        Assert.Equal(0, Time.timeScale);
        Type("S", "Return", "UpArrow", "Return", "S", "Return", "DownArrow");
        // One UpArrow on the first slider and one DownArrow on the next are expected to give
        // exactly these three values.
        Assert.Equal(0.6f, AudioManager.instance.globalVolume, 0.001f);
        Assert.Equal(0.21f, AudioManager.instance.GetClip("theme").volume, 0.001f);
        Assert.Equal(130f, PlayerManager.instance.playerLook.mouseSens, 0.001f);
    }

    [Fact]
    public void WalkingMovesThePlayerOnTheGround()
    {
        Type("Return", "W 30");
        // y staying at 1 shows walking keeps the player on the ground.
        Assert.Equal(new Vector3(16, 1, 14), Player.position);
        Assert.True(PlayerManager.instance.playerMovement.isWalking);
    }

    [Fact]
    public void MouseTurnsThePlayer()
    {
        Type("Return", "mouse 36");
        // "mouse 36" turns the player to face +x exactly; the wall-shot rule test starts from this
        // heading.
        Assert.Equal(new Vector3(1, 0, 0), Player.forward);
    }

    [Fact]
    public void ShotsHurtAndKillTheEnemy()
    {
        string said = Type("Return", "Mouse0 31");
        // Only the clip-name prefix is matched, so any clip whose name starts with it counts.
        Assert.Contains("enemyDamage_", said);
        Assert.NotNull(Find("Blood(Clone)"));
        said = Type("Mouse0 31");
        Assert.Contains("enemyDie_", said);
        // The second burst of fire kills: the live Enemy is gone and a Dead Enemy clone stands in
        // its place.
        Assert.Null(Find("Enemy"));
        Assert.NotNull(Find("Dead Enemy(Clone)"));
    }

    [Fact]
    public void EnemyNoticesTheNearPlayerAndFires()
    {
        string said = Type("Return", "W 55", "10");
        EnemyScript enemy = Find("Enemy").GetComponent<EnemyScript>();
        Assert.True(enemy.seenPlayer);
        Assert.Contains("enemyShoot", said);
        Assert.NotNull(Find("Enemy Bullet(Clone)"));
        // Paused in the frame it may fire again: its next cooldown does not run out while paused.
        said = Type("190", "Escape", "60");
        // Counting only from the last "Game Paused" keeps shots printed before the pause out of
        // the total.
        Assert.Equal(1, Count(said.Substring(said.LastIndexOf("Game Paused")), "enemyShoot"));
    }

    [Fact]
    public void EnemyBulletHitsThePlayer()
    {
        Type("Return", "W 55", "40");
        // 200 - 185 = 15 damage from one enemy bullet, which is destroyed on hitting.
        Assert.Equal(185, Health.playerHealth);
        Assert.Null(Find("Enemy Bullet(Clone)"));
    }

    [Fact]
    public void ArrowHitsThePlayerAndExplodes()
    {
        Type("Return", "D 30", "W 35", "90");
        // 200 - 135 = 65 damage from the arrow, which is gone afterwards.
        Assert.Equal(135, Health.playerHealth);
        Assert.Null(Find("Archer Bullet(Clone)"));
    }

    [Fact]
    public void EnemySpriteFacesThePlayer()
    {
        Type("Return", "D 30");
        Transform sprite = Find("Enemy Sprite").transform;
        Vector3 toPlayer = Player.position - sprite.position;
        // Compared against the unit vector to the player, so the sprite must point exactly at the
        // player, height included.
        Assert.Equal(toPlayer / toPlayer.magnitude, sprite.forward);
    }

    [Fact]
    public void DamageShowsOnTheBarAndKillingDamageEndsTheGame()
    {
        string said = Type("Return 2");
        Assert.Contains("startGame_", said);
        Health.TakeDamage(40);
        // 200 - 40 = 160, shown as plain text on the bar.
        Assert.Equal("160", Find("Health Text").GetComponent<TMPro.TextMeshProUGUI>().text);
        Health.TakeDamage(160);
        // The remaining 160 points bring health to zero; the death sound and DeathScene show up
        // only after the further "2" line.
        said = Type("2");
        Assert.Contains("playerDeath_", said);
        Assert.Equal("DeathScene", Engine.Scene);
    }

    [Fact]
    public void HealthPackHealsUpToTheCap()
    {
        Type("Return 2");
        Health.TakeDamage(30);
        string said = Type("S 20");
        Assert.Contains("eatFood", said);
        // 170 after the damage, and the pack leaves health at 200 exactly, the cap.
        Assert.Equal(200, Health.playerHealth);
        Assert.Null(Find("Health Pack"));
    }

    [Fact]
    public void KeyOpensItsDoor()
    {
        Type("Return 2");
        Assert.Equal(Color.red, Find("Red Door").transform.GetChild(0).GetComponent<SpriteRenderer>().color);
        string said = Type("A 20", "W 20", "40");
        Assert.Contains("keyPickup", said);
        Assert.Null(Find("Red Key"));
        Assert.Single(PlayerInteract.instance.keys);
        Assert.Contains("doorOpen", said);
        // The door slides down to y -2 from its shut height of 2 once the key is held.
        Assert.Equal(-2f, Find("Red Door").transform.position.y, 0.001f);
    }

    [Fact]
    public void DeathScreenRestartsTheGame()
    {
        Type("Return 2");
        Health.TakeDamage(200);
        string said = Type("2");
        Assert.Contains("play deathTheme", said);
        said = Type("Space");
        Assert.Equal("GameScene", Engine.Scene);
        Assert.Contains("stop deathTheme", said);
        // Looking only past the last "stop deathTheme" proves the game theme started after the
        // death music stopped, not at the first start.
        Assert.Contains("play theme", said.Substring(said.LastIndexOf("stop deathTheme")));
        Type("2");
        // Exactly one playing source after the restart means no music from before the death is
        // still running.
        Assert.Single(AudioManager.instance.gameObject.GetComponents<AudioSource>(), s => s.isPlaying);
    }

    [Fact]
    public void CreditsGoBackToTheMenu()
    {
        string said = Type("S", "Return 2");
        Assert.Equal("CreditsScene", Engine.Scene);
        Assert.Contains("stop menuTheme", said);
        said = Type("Escape 2");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Contains("play menuTheme", said.Substring(said.LastIndexOf("stop menuTheme")));
    }

    [Fact]
    public void OneAudioManagerLoadsEveryClip()
    {
        Type("S", "Return", "Escape 2");
        Assert.Single(Engine.Objects, o => o.GetComponent<AudioManager>() != null);
        // 29 clips are loaded onto the single manager, and the menu theme loops.
        Assert.Equal(29, AudioManager.instance.audioClipObjects.Count);
        Assert.True(AudioManager.instance.GetClip("menuTheme").loop);
        int sources = AudioManager.instance.gameObject.GetComponents<AudioSource>().Length;
        Type("S", "W", "S", "W");
        // Moving the menu pointer must not add AudioSource components to the manager.
        Assert.Equal(sources, AudioManager.instance.gameObject.GetComponents<AudioSource>().Length);
    }

    [Fact]
    public void MapHasACubeForEachBlackPixel()
    {
        Type("Return 2");
        MapGenerator map = Find("Map").GetComponent<MapGenerator>();
        // Black pixels are listed x outer, y inner, at (x, 0, y), so the ordered comparison needs
        // the child cubes created in that same order and at height 0.
        var black = from x in Enumerable.Range(0, map.mapImage.width) from y in Enumerable.Range(0, map.mapImage.height)
                    where map.mapImage.GetPixel(x, y).Equals(Color.black) select new Vector3(x, 0, y);
        var cubes = Enumerable.Range(0, map.transform.childCount).Select(i => map.transform.GetChild(i).position);
        Assert.Equal(black.ToList(), cubes.ToList());
        // Guards against the comparison passing with both lists empty.
        Assert.NotEmpty(cubes);
    }
}
