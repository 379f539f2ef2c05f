/*
 * Builds every scene in code. Register maps scene names to builder delegates, which the engine
 * calls on load. Each builder creates objects with Make, attaches components and fills the public
 * fields the game scripts read. GameScene places templates under an inactive Prefabs root and
 * wires up the player, camera, HUD, pause menu, map, two enemies, two doors, a key, a health pack,
 * a wall and a nuke. Sprites are only named placeholders made by Art.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Builds each scene the scripts load, with just the objects and values they look for.</summary>
public static class Scenes
{
    /// <summary>
    /// Shared by the player, its collider and the camera, which sits 0.5 above it.
    /// </summary>
    public static readonly Vector3 PlayerStart = new Vector3(16, 1, 8);

    public static void Register()
    {
        // These names must match what the scripts pass to SceneManager.LoadScene after the folder
        // part is stripped; Engine.Load indexes the dictionary, so an unknown name throws.
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("GameScene", GameScene);
        // Credits, Controls and Victory all use the same CreditsScene behaviour and differ only in
        // the object name.
        Engine.RegisterScene("CreditsScene", () => Make("Credits", Vector3.zero).AddComponent<CreditsScene>());
        Engine.RegisterScene("ControlsScene", () => Make("Controls", Vector3.zero).AddComponent<CreditsScene>());
        Engine.RegisterScene("NukeScene", () => Make("Victory", Vector3.zero).AddComponent<CreditsScene>());
        Engine.RegisterScene("DeathScene", () => Make("Death Screen", Vector3.zero).AddComponent<DeathScreen>());
    }

    static void MainMenu()
    {
        // The AudioManager object is created only in this scene.
        Make("AudioManager", Vector3.zero).AddComponent<AudioManager>();
        MainMenu menu = Make("Main Menu", Vector3.zero).AddComponent<MainMenu>();
        // Entries are placed one unit apart going down, in array order: Play at y 0, Credits at
        // -1, Controls at -2 and Quit at -3.
        menu.pointerPositions = new[] { "Play", "Credits", "Controls", "Quit" }.Select((n, i) => Make(n, new Vector3(0, -i, 0))).ToArray();
        menu.pointer = Make("Pointer", Vector3.zero);
    }

    static void GameScene()
    {
        GameObject prefabs = Make("Prefabs", Vector3.zero);
        // The root is inactive, so every prefab under it fails activeInHierarchy and gets no
        // messages; Instantiate clones each one as an active root.
        prefabs.SetActive(false);
        // A local helper that puts each template under the inactive Prefabs root.
        GameObject Prefab(string name) => Make(name, Vector3.zero, prefabs.transform);

        // The bar and the text both start at 200.
        Slider healthBar = Make("Health Bar", Vector3.zero).AddComponent<Slider>();
        (healthBar.maxValue, healthBar.value) = (200, 200);
        TextMeshProUGUI healthText = Make("Health Text", Vector3.zero).AddComponent<TextMeshProUGUI>();
        healthText.text = "200";
        Image gun = Make("Gun", Vector3.zero).AddComponent<Image>();
        gun.sprite = Art("gunIdle");

        GameObject player = Make("Player", PlayerStart, null, "Player");
        // Box makes the controller 1 wide, 2 tall and 1 deep.
        CharacterController controller = Box(player.AddComponent<CharacterController>(), 1, 2);
        // Make sets the parent before the position, so the camera stores a local offset of (0,
        // 0.5, 0) and moves with the player.
        GameObject camera = Make("Main Camera", PlayerStart + new Vector3(0, 0.5f, 0), player.transform, "MainCamera");
        camera.AddComponent<Camera>();
        Animator animator = camera.AddComponent<Animator>();
        camera.AddComponent<PlayerLook>().playerObject = player.transform;
        // A separate trigger body tagged PlayerCollider, slightly larger than the controller at
        // 1.2 by 2.2.
        Box(Make("Player Collider", PlayerStart, player.transform, "PlayerCollider").AddComponent<Collider>(), 1.2f, 2.2f);
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        (movement.controller, movement.playerSpeed, movement.cameraAnimator) = (controller, 12, animator);
        player.AddComponent<PlayerHealth>().healthText = healthText;
        // All four particle templates and the two gun sprites come from the inactive prefab root
        // or the Gun image.
        PlayerShooting shooting = player.AddComponent<PlayerShooting>();
        (shooting.debrisParticles, shooting.bloodParticles) = (Prefab("Debris"), Prefab("Blood"));
        (shooting.nukeParticles, shooting.nukeStateParticles) = (Prefab("Nuke Sparks"), Prefab("Nuke Smoke"));
        (shooting.gunTexture, shooting.gunIdle, shooting.gunShoot) = (gun, gun.sprite, Art("gunShoot"));
        player.AddComponent<PlayerInteract>();
        player.AddComponent<PlayerManager>();

        // The buttons, pointer and sliders are children of this screen, so its active state covers
        // all of them.
        GameObject screen = Make("Pause Menu", Vector3.zero);
        MenuManager menu = Make("Menu Manager", Vector3.zero).AddComponent<MenuManager>();
        menu.menuScreen = screen;
        // The same layout as the main menu: one unit apart going down, in array order.
        menu.pointerPositions = new[] { "Resume", "Volume", "Sensitivity", "Main Menu" }.Select((n, i) => Make(n, new Vector3(0, -i, 0), screen.transform)).ToArray();
        menu.pointer = Make("Pointer", Vector3.zero, screen.transform);
        // Both sliders range from 0 to 10, so each Up or Down press moves them by 1; volume starts
        // at 5 and sensitivity at 7.5. The callbacks ignore the new value and call the menu's own
        // methods.
        menu.volumeSlider = MenuSlider("Volume Slider", 5, screen, _ => menu.ChangeVolumeValue());
        menu.sensitivitySlider = MenuSlider("Sensitivity Slider", 7.5f, screen, _ => menu.ChangeSensitivityValue());

        // The texture is filled from Resources/map.png next to the executable; File.ReadAllBytes
        // throws if the file is missing.
        MapGenerator map = Make("Map", Vector3.zero).AddComponent<MapGenerator>();
        map.mapImage = new Texture2D();
        map.mapImage.LoadImage(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "map.png")));

        // The enemy bullet is a solid 0.3 box with a Rigidbody, while the archer's arrow below is
        // a 0.5 trigger box with no Rigidbody.
        GameObject bullet = Prefab("Enemy Bullet");
        Box(bullet.AddComponent<Collider>(), 0.3f, 0.3f);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<EnemyBullet>();
        // The enemy spawns at (16, 1, 28) and the archer at (28, 1, 22).
        Enemy("Enemy", new Vector3(16, 1, 28), bullet, Prefab("Dead Enemy"));
        GameObject arrow = Prefab("Archer Bullet");
        Box(arrow.AddComponent<Collider>(), 0.5f, 0.5f).isTrigger = true;
        arrow.AddComponent<ArcherBullet>();
        Enemy("Archer", new Vector3(28, 1, 22), arrow, Prefab("Dead Archer"));

        // A 1-unit trigger box; its red tint differs from white, so Show prints the colour.
        GameObject key = Make("Red Key", new Vector3(12, 1, 12));
        Box(key.AddComponent<Collider>(), 1, 1).isTrigger = true;
        Sprite(key, "key").color = Color.red;
        key.AddComponent<KeyHandler>();
        // The red door is given the key object and so requires it; the plain door gets null, so
        // requiresKey is false.
        Door("Red Door", new Vector3(8, 2, 14), key);
        Door("Door", new Vector3(24, 2, 14), null);
        GameObject food = Make("Health Pack", new Vector3(16, 1, 5));
        Box(food.AddComponent<Collider>(), 1, 1).isTrigger = true;
        food.AddComponent<HealthPack>();
        // Box first gives 1 by 3 by 1, and setting size.z afterwards makes the wall 1 wide, 3 tall
        // and 3 deep.
        Box(Make("Wall", new Vector3(26, 1, 8), null, "Wall").AddComponent<Collider>(), 1, 3).size.z = 3;
        // A 2-unit cube tagged Nuke with no script of its own.
        Box(Make("Nuke", new Vector3(6, 1, 8), null, "Nuke").AddComponent<Collider>(), 2, 2);
    }

    /// <summary>
    /// Builds an enemy root tagged Enemy with a collider and a Rigidbody, plus a child sprite
    /// object turned by EnemyTextureRotator. Art names follow the enemy's name: "Archer" gives
    /// ArcherIdle, ArcherShoot and, on the dead-body prefab, deadArcher.
    /// </summary>
    static void Enemy(string name, Vector3 position, GameObject bullet, GameObject deadBody)
    {
        GameObject enemy = Make(name, position, null, "Enemy");
        Box(enemy.AddComponent<Collider>(), 1, 2);
        enemy.AddComponent<Rigidbody>();
        GameObject sprite = Make(name + " Sprite", position, enemy.transform);
        Sprite(sprite, name + "Idle");
        sprite.AddComponent<EnemyTextureRotator>();
        EnemyScript script = enemy.AddComponent<EnemyScript>();
        (script.enemyIdleTex, script.enemyShootTex, script.enemyBullet, script.deadBody) = (Art(name + "Idle"), Art(name + "Shoot"), bullet, deadBody);
        Sprite(deadBody, "dead" + name);
    }

    /// <summary>
    /// The lock sprite sits one unit above the door and is its child.
    /// </summary>
    static void Door(string name, Vector3 position, GameObject key)
    {
        GameObject door = Make(name, position);
        Sprite(Make("Lock", position + new Vector3(0, 1, 0), door.transform), "lock");
        DoorScript script = door.AddComponent<DoorScript>();
        (script.requiresKey, script.key) = (key != null, key);
    }

    /// <summary>
    /// Returns the slider's GameObject, not the Slider itself.
    /// </summary>
    static GameObject MenuSlider(string name, float value, GameObject screen, Action<float> changed)
    {
        Slider slider = Make(name, Vector3.zero, screen.transform).AddComponent<Slider>();
        (slider.maxValue, slider.value, slider.onValueChanged) = (10, value, changed);
        return slider.gameObject;
    }

    /// <summary>
    /// The tag defaults to "Untagged". The position is in world coordinates and is converted to
    /// local coordinates under the parent.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent);
        made.transform.position = position;
        return made;
    }

    /// <summary>
    /// Width is used for both x and z, so every box has a square footprint.
    /// </summary>
    static T Box<T>(T box, float width, float height) where T : Collider
    {
        box.size = new Vector3(width, height, width);
        return box;
    }

    /// <summary>
    /// Adds a renderer whose colour starts white, with a placeholder sprite of the given name.
    /// </summary>
    static SpriteRenderer Sprite(GameObject owner, string sprite)
    {
        SpriteRenderer renderer = owner.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        return renderer;
    }

    // Art is a blank placeholder: a sprite with a name and nothing in it.
    static Sprite Art(string name) => new Sprite { name = name };
}
