using GalneZa.Pebble.Client;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A launch of the game as the start joins it, on a data folder of its own, with a server of its
/// own on a loopback port that PEBBLE_SERVER names; catches what the game logs.
/// </summary>
public sealed class Game : IDisposable
{
  public readonly string DataPath = Directory.CreateTempSubdirectory().FullName;
  public readonly StringWriter Out = new StringWriter(), Error = new StringWriter();
  public GameObject Scene;
  private readonly ConcurrentQueue<Tuple<string, JObject>> messages = new ConcurrentQueue<Tuple<string, JObject>>();
  private readonly HttpListener listener = new HttpListener();
  private readonly TextWriter stdout = Console.Out, stderr = Console.Error;

  public Game(string platform = null)
  {
    string server = "http://127.0.0.1:" + FreePort() + "/";
    listener.Prefixes.Add(server);
    listener.Start();
    Task.Run(Listen);
    Environment.SetEnvironmentVariable("PEBBLE_SERVER", server);
    Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
    Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
    Console.SetOut(Out);
    Console.SetError(Error);
  }

  public static int FreePort()
  {
    TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
    probe.Start();
    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
    probe.Stop();
    return port;
  }

  /// <summary>
  /// A new process: the game's static state as at its start, then the scene that the start builds.
  /// </summary>
  public void Launch()
  {
    const BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
    typeof(GameStateUpdater).GetField("instance", statics).SetValue(null, null);
    typeof(GameStateUpdater).GetProperty("UsedNewGameState").SetValue(null, false);
    typeof(DeviceInfoHelper).GetField("email", statics).SetValue(null, null);
    typeof(DeviceInfoHelper).GetProperty("WaitingForAdvertisingId").SetValue(null, true);
    typeof(DeviceInfoHelper).GetProperty("WaitingForInstallReferrer").SetValue(null, true);
    Scene = Program.BuildScene();
  }

  public string SavePath { get { return Path.Combine(DataPath, "gamestate.json"); } }

  public int Count(string type)
  {
    return messages.Count(m => m.Item1 == type);
  }

  public JObject Sent(string type)
  {
    return messages.Last(m => m.Item1 == type).Item2;
  }

  private void Listen()
  {
    try
    {
      while (true)
      {
        HttpListenerContext context = listener.GetContext();
        string type = context.Request.Url.Segments.Last();
        messages.Enqueue(Tuple.Create(type, JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd())));
        context.Response.Close();
      }
    }
    catch (Exception)
    {
      // The listener was stopped.
    }
  }

  public void Dispose()
  {
    Application.Quit();
    listener.Stop();
    Console.SetOut(stdout);
    Console.SetError(stderr);
  }
}
