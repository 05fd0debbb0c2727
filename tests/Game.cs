using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes and commands, as a user types them.
static class Game
{
    static StringWriter output;
    static int shown;

    // A fresh device: no PlayerPrefs, ads not removed, a fixed seed; console output captured.
    public static void Reset()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Advertisements.Instance.RemoveAds(false);
        output = new StringWriter();
        shown = 0;
        Console.SetOut(output);
    }

    public static string Start(string scene, params string[] commands)
    {
        Program.Start(Array.IndexOf(Program.Scenes, scene));
        return Run(commands);
    }

    public static string Play(string scene, params string[] commands)
    {
        Reset();
        return Start(scene, commands);
    }

    // GamePlay with time running: a first game's hint is closed with the pause menu's resume.
    public static string Playing(params string[] commands)
    {
        Start("GamePlay", "wait 0.1", "click PauseManager deActivatePauseMenu");
        return Run(commands);
    }

    // Types the commands; returns what was printed since the last call.
    public static string Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
        string printed = output.ToString().Substring(shown);
        shown += printed.Length;
        return printed;
    }

    public static GameObject Obj(string name) { return Engine.Find(name); }

    public static string Text(string name) { return Obj(name).GetComponent<Text>().text; }

    public static int Check(string name) { return Obj(name).GetComponent<Animator>().GetInteger("check"); }
}
