using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game at the main menu, as the example does, and types lines into it.</summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        Game.Start();
    }

    /// <summary>Types the lines and gives all the output so far.</summary>
    protected string Type(params string[] lines)
    {
        foreach (string line in lines) Game.Line(line);
        return output.ToString();
    }

    protected static int Count(string output, string part) => output.Split(part).Length - 1;
    protected static PlayerHealth Health => PlayerManager.instance.playerHealth;
    protected static Transform Player => PlayerManager.instance.transform;
    protected static GameObject Find(string name) => GameObject.Find(name);
}
