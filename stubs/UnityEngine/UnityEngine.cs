// Stand-in for the Unity engine, which this machine lacks: the members the game's scripts call, and a
// player loop for the host (Application.RunFrame, Application.Quit). Not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

  public static class Debug
  {
    public static void Log(object message)
    {
      Console.Out.WriteLine(message);
    }

    public static void LogError(object message)
    {
      Console.Error.WriteLine(message);
    }
  }

  public class MonoBehaviour
  {
    internal bool started;
    internal readonly List<Repeating> invokes = new List<Repeating>();

    public GameObject gameObject { get; internal set; }

    // Calls methodName after time seconds, then every repeatRate seconds, by real time.
    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
      invokes.Add(new Repeating { method = methodName, due = Application.time + time, rate = repeatRate });
    }

    public static MonoBehaviour FindObjectOfType(Type type)
    {
      return GameObject.scene.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
    }

    // Calls a message method, private ones too, as the engine does; one without parameters ignores value.
    internal void Message(string methodName, object value = null)
    {
      MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (method != null)
      {
        method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
      }
    }
  }

  internal class Repeating
  {
    public string method;
    public float due, rate;
  }

  public class GameObject
  {
    internal static readonly List<GameObject> scene = new List<GameObject>();
    internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
    public GameObject(string name)
    {
      scene.Add(this);
    }

    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
      T component = new T();
      component.gameObject = this;
      components.Add(component);
      component.Message("Awake");
      return component;
    }

    public T GetComponent<T>()
    {
      return components.OfType<T>().FirstOrDefault();
    }

    public void SendMessage(string methodName, object value = null)
    {
      foreach (MonoBehaviour component in components.ToList())
      {
        component.Message(methodName, value);
      }
    }
  }

  public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

  public static class Application
  {
    private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

    public static float time { get { return (float)clock.Elapsed.TotalSeconds; } }

    public static RuntimePlatform platform
    {
      get
      {
        RuntimePlatform platform;
        return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out platform) ? platform : RuntimePlatform.LinuxPlayer;
      }
    }

    public static string persistentDataPath
    {
      get
      {
        string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
          ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d");
        Directory.CreateDirectory(path);
        return path;
      }
    }

    // The device's answer comes from the variables named after the iOS bindings.
    public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
    {
      AndroidJavaClass device = new AndroidJavaClass("device");
      delegateMethod(device.CallStatic<string>("getAdvertisingIdentifier"), !device.CallStatic<bool>("limitAdTracking"), null);
      return true;
    }

    // The host's player loop, one frame: Start once before a component's first Update, then Update,
    // then the InvokeRepeating calls that are due.
    public static void RunFrame()
    {
      foreach (MonoBehaviour component in GameObject.scene.SelectMany(o => o.components).ToList())
      {
        if (!component.started)
        {
          component.started = true;
          component.Message("Start");
        }
        component.Message("Update");
        foreach (Repeating invoke in component.invokes.Where(i => i.due <= time).ToList())
        {
          invoke.due += invoke.rate;
          component.Message(invoke.method);
        }
      }
    }

    // Sends OnApplicationQuit to every GameObject, then unloads the scene.
    public static void Quit()
    {
      foreach (GameObject gameObject in GameObject.scene.ToList())
      {
        gameObject.SendMessage("OnApplicationQuit");
      }
      GameObject.scene.Clear();
    }
  }

  public class TextAsset
  {
    public string text;
  }

  public static class Resources
  {
    // Reads Resources/<path>.txt beside the program; null where there is none.
    public static object Load(string path, Type systemTypeInstance)
    {
      string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
      return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
    }
  }

  public static class PlayerPrefs
  {
    public static void DeleteAll()
    {
      File.Delete(Path.Combine(Application.persistentDataPath, "playerprefs"));
    }
  }

  // The Android device: each static call answers from the environment variable named after the
  // method; unset means empty, 0 or false.
  public class AndroidJavaClass
  {
    public AndroidJavaClass(string className)
    {
    }

    public T CallStatic<T>(string methodName, params object[] args)
    {
      string value = Environment.GetEnvironmentVariable(methodName) ?? "";
      int number;
      if (typeof(T) == typeof(bool))
      {
        return (T)(object)(value == "1" || value == "true");
      }
      if (typeof(T) == typeof(int))
      {
        return (T)(object)(int.TryParse(value, out number) ? number : 0);
      }
      return (T)(object)value;
    }
  }
}
