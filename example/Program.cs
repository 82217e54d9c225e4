// The host: what Unity and Android do around the scripts. Builds the scene, hands each command-line argument to
// VideoPlayerManager.SendUnityUrl as Android hands a video to the player, and runs the frame loop in real time until
// the player quits or Ctrl-C, then sends OnApplicationQuit.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        bool stop = false;
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop = true; };
        MainScene.Load();
        foreach (string url in args) VideoPlayerManager.Instance.SendUnityUrl(url);
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (!stop && !Engine.QuitRequested)
        {
            Thread.Sleep(16);
            double now = clock.Elapsed.TotalSeconds;
            Engine.Step((float)(now - last));
            last = now;
        }
        Engine.SendAll("OnApplicationQuit");
    }
}
