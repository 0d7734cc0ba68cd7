// The start: builds a stage scene on the stand-in engine and plays it, printing a line each
// simulated second and each scene the game asks for.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : null, shot = "tama", press = null;
        double seconds = 60, lose = -1;
        for (var i = 1; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--seconds") seconds = double.Parse(args[i + 1]);
            else if (args[i] == "--shot") shot = args[i + 1];
            else if (args[i] == "--lose") lose = double.Parse(args[i + 1]);
            else if (args[i] == "--press") press = args[i + 1];
            else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
            else scene = null;
        }
        if (Array.IndexOf(stagemaker.stages, scene) < 0 || shot != "tama" && shot != "nazotama")
        {
            Console.Error.WriteLine("usage: example SCENE [--seconds N] [--shot tama|nazotama] [--lose S] [--press KEY] [--seed N]");
            Console.Error.WriteLine("SCENE: " + string.Join(", ", stagemaker.stages));
            return 2;
        }
        Func<string, stagemaker> load = name =>
        {
            var m = stagemaker.make(name);
            m.shot = shot; m.lose = lose; m.press = press;
            return m;
        };
        var s = load(scene);
        for (double played = 0; played < seconds - 1e-6; played += Engine.step)
        {
            s.frame();
            if (Math.Round(s.time / Engine.step) % 50 == 0) Console.WriteLine(s.line());
            var next = SceneManager.requested;
            if (next == null) continue;
            Console.WriteLine($"{s.time,5:0}s {scene} loads {next}");
            if (Array.IndexOf(stagemaker.stages, next) < 0) return 0;
            s = load(scene = next);
        }
        return 0;
    }
}
