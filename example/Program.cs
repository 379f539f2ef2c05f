/*
 * Reads console lines and turns each into held keys, a mouse movement, a frame count and an
 * optional printout, then drives the engine one frame at a time. Start registers the scene
 * builders, loads MainMenu and runs one frame with no input, so new behaviours get Awake and Start
 * before the first typed line. Line calls Input.SetFrame before every Engine.RunFrame. Show prints
 * the active object tree and the music that is playing. Main stops at the end of input or once
 * Application.Quit sets Engine.QuitAsked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The host: starts at the main menu and runs frames on typed lines.</summary>
public static class Game
{
    public static void Main()
    {
        Console.WriteLine("Type keys (W A S D UpArrow DownArrow Return Escape Space Mouse0), 'mouse N', a frame count, 'show'.");
        Start();
        string line;
        while (!Engine.QuitAsked && (line = Console.ReadLine()) != null) Line(line);
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.Start("MainMenu");
        // Empty input for the first frame, so no key carries over from an earlier run.
        Input.SetFrame(new KeyCode[0], new KeyCode[0], 0);
        Engine.RunFrame();
    }

    /// <summary>Keys are held through the line's frames and go down in its first; `mouse N` moves Mouse X by N a frame.</summary>
    public static void Line(string line)
    {
        var keys = new List<KeyCode>();
        float mouse = 0;
        int frames = 1;
        bool show = false;
        // Empty entries are dropped, so repeated spaces or a blank line still run one frame with
        // no keys.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < words.Length; i++)
        {
            // Words are tested in this order. "mouse" takes the next word only if it parses as a
            // float; a bare integer sets the frame count, and the last one wins; anything else
            // must be a KeyCode name with matching case. For example, "W 30 show" holds W for 30
            // frames and then prints.
            if (words[i] == "show") show = true;
            else if (words[i] == "mouse" && i + 1 < words.Length && float.TryParse(words[i + 1], out mouse)) i++;
            else if (int.TryParse(words[i], out int count)) frames = count;
            else if (Enum.TryParse(words[i], out KeyCode key)) keys.Add(key);
            else Console.WriteLine("unknown word: " + words[i]);
        }
        // A count of 0 or less runs no frame, and the loop stops early once a frame asks to quit.
        for (int frame = 0; frame < frames && !Engine.QuitAsked; frame++)
        {
            // Keys count as down only in the line's first frame, so GetKeyDown fires once per line
            // while GetAxis sees them held in every frame.
            Input.SetFrame(keys, frame == 0 ? keys : new List<KeyCode>(), mouse);
            Engine.RunFrame();
        }
        if (show) Show();
    }

    /// <summary>What the screen would show, in text.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene);
        // Only active roots start a walk, and the list is copied before printing.
        foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList()) Show(root, "  ");
        // Only sources that loop and are still playing are listed as music.
        foreach (AudioSource music in AudioManager.instance.gameObject.GetComponents<AudioSource>().Where(s => s.loop && s.isPlaying))
            Console.WriteLine($"  music {music.clip.name} volume {music.volume:0.###}");
    }

    static void Show(GameObject shown, string indent)
    {
        Transform at = shown.transform;
        string line = indent + shown.name + " " + at.position;
        // Facing is printed only when it differs from world forward by more than the Vector3
        // equality tolerance.
        if (at.forward != Vector3.forward) line += " facing " + at.forward;
        foreach (Component c in shown.GetComponents<Component>())
        {
            // Each recognised component appends its state, and an Animator adds only the bools
            // that are set true.
            line += c switch
            {
                Slider s => $" value {s.value}",
                TextMeshProUGUI t => $" text \"{t.text}\"",
                Image i => $" sprite {i.sprite?.name}",
                SpriteRenderer r => $" sprite {r.sprite?.name}" + (!r.color.Equals(Color.white) ? " " + r.color : ""),
                Animator a => string.Concat(a.bools.Where(b => b.Value).Select(b => " " + b.Key)),
                MapGenerator => $" {at.childCount} cubes",
                _ => "",
            };
        }
        Console.WriteLine(line);
        // A map's cube children are summarised by the count above instead of being printed one per
        // line.
        if (shown.GetComponent<MapGenerator>() != null) return;
        for (int i = 0; i < at.childCount; i++)
            if (at.GetChild(i).gameObject.activeInHierarchy) Show(at.GetChild(i).gameObject, indent + "  ");
    }
}
