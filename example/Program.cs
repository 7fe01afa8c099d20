// The start: does the Unity player's part and no more. It builds the scene's GameObject from the game's
// classes, runs frames about ten times a second, and turns typed lines into a player's taps and the
// phone's messages: connect, pause, install <referrer>, quit (or the end of input).
using GalneZa.Pebble.Client;
using GalneZa.Pebble.Client.Tutorial;
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
  public static GameObject BuildScene()
  {
    GameObject scene = new GameObject("Main");
    scene.AddComponent<ScreenManager>();
    scene.AddComponent<TutorialHelper>();
    scene.AddComponent<GameStateUpdater>();
    scene.AddComponent<FacebookScript>();
    scene.AddComponent<PlatformCallbacks>();
    return scene;
  }

  public static void Main()
  {
    GameObject scene = BuildScene();
    BlockingCollection<string> lines = new BlockingCollection<string>();
    new Thread(() =>
    {
      for (string typed; (typed = Console.ReadLine()) != null; )
      {
        lines.Add(typed.Trim());
      }
      lines.CompleteAdding();
    }) { IsBackground = true }.Start();

    string line = "";
    while (line != "quit" && !lines.IsCompleted)
    {
      Application.RunFrame();
      if (!lines.TryTake(out line, 100))
      {
        continue;
      }
      if (line == "connect")
      {
        scene.GetComponent<FacebookScript>().Connect();
      }
      else if (line == "pause")
      {
        scene.SendMessage("OnApplicationPause", true);
      }
      else if (line.StartsWith("install "))
      {
        scene.SendMessage("OnInstall", line.Substring(8));
      }
    }
    Application.Quit();
  }
}
