// The start: the engine host's part. Starts a scene, then runs 60 frames a second with the devices' input.
// dotnet run --project example -- SCENE SECONDS [T:INPUT ...]
// INPUT: Vertical=1 (an axis held from T on), Fire1 (a button), P or JoystickButton1 (a key),
// gaze=NAME (the headset's gaze pointer enters the object named NAME).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

const float frame = 1 / 60f;
CultureInfo invariant = CultureInfo.InvariantCulture;
string scene = args.Length > 0 ? args[0] : "MenuScene";
float seconds = args.Length > 1 ? float.Parse(args[1], invariant) : 10;
var inputs = args.Skip(2).Select(arg => arg.Split(':', 2))
    .Select(parts => (at: float.Parse(parts[0], invariant), input: parts[1])).ToList();

Engine.BuildScene = Scenes.Build;
Engine.StartScene(scene);
for (int i = 0; i < seconds / frame; i++)
{
    foreach (var due in inputs.Where(due => due.at <= i * frame).ToList())
    {
        apply(due.input);
        inputs.Remove(due);
    }
    Engine.Step(frame);
}

void apply(string input)
{
    string[] parts = input.Split('=', 2);
    if (parts[0] == "gaze")
        GameObject.Find(parts[1])?.SendMessage("OnGazeEnter", SendMessageOptions.DontRequireReceiver);
    else if (parts.Length == 2)
        Engine.SetAxis(parts[0], float.Parse(parts[1], invariant));
    else if (Enum.TryParse(parts[0], out KeyCode key))
        Engine.PressKey(key);
    else
        Engine.PressButton(parts[0]);
}
