using GalneZa.Pebble.GameServerNotifications.Messages;
using Newtonsoft.Json;
using System;
using System.IO;
using UnityEngine;

namespace GalneZa.Pebble.Client.State
{
  /// <summary>
  /// Keeps the save message as JSON in gamestate.json under Application.persistentDataPath.
  /// </summary>
  public static class GameStatePersistence
  {
    private static string FilePath
    {
      get { return Path.Combine(Application.persistentDataPath, "gamestate.json"); }
    }

    public static bool LoadState(GameState state)
    {
      // A missing file, bad JSON or a failing constructor is logged and returns false. State.User
      // may already be replaced if a later step throws.
      try
      {
        SaveGameState save = JsonConvert.DeserializeObject<SaveGameState>(File.ReadAllText(FilePath));
        state.User = new User(save.UserInfo, save.UserExtra);
        state.StarterEmpire = new BusinessEmpire(save.Starter);
        return true;
      }
      catch (Exception e)
      {
        Debug.LogError("Could not read the saved game: " + e.Message);
        return false;
      }
    }

    public static void SaveState(GameState state)
    {
      // Overwrites the whole file. Unlike LoadState, failures are not caught here.
      File.WriteAllText(FilePath, JsonConvert.SerializeObject(ClientNetworkStateConverter.getSaveData(state)));
    }
  }
}
