using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

// The engine is one global state: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the engine stand-in as the host does.</summary>
static class Game
{
    public const float Frame = 1 / 60f;

    /// <summary>Starts a scene as the example builds it, with no input held.</summary>
    public static void Load(string scene)
    {
        Engine.BuildScene = Scenes.Build;
        Engine.SetAxis("Vertical", 0);
        Engine.SetAxis("Horizontal", 0);
        Engine.SetJoysticks();
        Engine.StartScene(scene);
    }

    /// <summary>The SpaceStation scene past its first frames; its player.</summary>
    public static Player Station()
    {
        Load("SpaceStation");
        Run(0.1f);
        return Find<Player>();
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
            Engine.Step(Frame);
    }

    /// <summary>Lasers arriving at the target, one a frame.</summary>
    public static void Hit(Component target, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            var laser = new GameObject("Laser") { tag = "Laser" };
            laser.AddComponent<Laser>();
            laser.AddComponent<Collider>().radius = 0.1f;
            laser.transform.position = target.transform.position;
            Run(Frame);
        }
    }

    public static T Find<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault();

    public static int Count<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Length;

    public static T Named<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>How many times the printed output holds the event.</summary>
    public static int Times(this string printed, string name) =>
        Regex.Matches(printed, "^" + name + @"\b", RegexOptions.Multiline).Count;

    /// <summary>What the run printed: the analytics events and scene loads.</summary>
    public static string Events(Action play)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
