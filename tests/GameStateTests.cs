using GalneZa.Pebble.Client;
using GalneZa.Pebble.Client.State;
using GalneZa.Pebble.GameServerNotifications.Messages;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameStateTests
{
  [Fact]
  public void NewPlayerGetsAFreeBankAndTheAvatarChoice()
  {
    using (Game game = new Game())
    {
      game.Launch();
      Application.RunFrame();
      BusinessEmpire empire = GameStateUpdater.GetEmpire(EmpireType.STARTER);
      Assert.True(GameStateUpdater.UsedNewGameState);
      // GetEmpire(STARTER) returns the live empire object, not a copy.
      Assert.Same(GameStateUpdater.Instance.StarterEmpire, empire);
      Assert.Equal(1, empire.Data.BasicData.Businesses[BusinessType.BANK].FreeCount);
      Assert.Contains("Choose your avatar", game.Out.ToString());
      // The first LoginEcon of a new game carries zero cash.
      Assert.Equal(0, (double)game.Sent("LoginEcon")["Starter"]["Cash"]);

      // The sleep gives the next frame elapsed time, so the free bank earns.
      Thread.Sleep(20);
      Application.RunFrame();
      Assert.True(empire.Cash > 0);
    }
  }

  [Fact]
  public void RestartCreditsTheCashMadeWhileClosed()
  {
    using (Game game = new Game())
    {
      game.Launch();
      Application.RunFrame();
      Thread.Sleep(20);
      Application.RunFrame();
      Application.Quit();
      // Ten seconds away.
      JObject save = JObject.Parse(File.ReadAllText(game.SavePath));
      // Moving LastUpdateTime back by 10000 ms makes the load see ten seconds offline.
      save["Starter"]["LastUpdateTime"] = (long)save["Starter"]["LastUpdateTime"] - 10000;
      File.WriteAllText(game.SavePath, save.ToString());

      game.Launch();
      Application.RunFrame();
      JToken econ = game.Sent("LoginEcon")["Starter"];
      Assert.False(GameStateUpdater.UsedNewGameState);
      // Ten seconds at about $1 per second gives 10; the extra 1 absorbs the time the test itself
      // takes.
      Assert.InRange((double)econ["CashSinceLastSession"], 10, 11);
      // LoginEcon reports the empire after the offline cash has been added.
      Assert.Equal(GameStateUpdater.Instance.StarterEmpire.Cash, (double)econ["Cash"]);
      Assert.Equal(GameStateUpdater.Instance.StarterEmpire.LifetimeCash, (double)econ["CashLifetime"]);
      Assert.Contains("Welcome back! You were away for 10 seconds and made $10", game.Out.ToString());
      // The avatar choice is asked once per new game.
      Assert.Single(Regex.Matches(game.Out.ToString(), "Choose your avatar"));
    }
  }

  [Fact]
  public void PauseWritesTheSaveAndSendsIt()
  {
    using (Game game = new Game())
    {
      game.Launch();
      Application.RunFrame();
      game.Scene.SendMessage("OnApplicationPause", true);
      JObject saved = JObject.Parse(File.ReadAllText(game.SavePath));
      // The paused save on disk and the sent SaveGameState are the same JSON.
      Assert.True(JToken.DeepEquals(saved, game.Sent("SaveGameState")));
      Assert.Equal(1, (int)saved["Starter"]["BasicData"]["Businesses"]["BANK"]["FreeCount"]);
    }
  }

  [Fact]
  public void BrokenSaveStartsANewPlayerAndAMissingServerIsOnlyLogged()
  {
    using (Game game = new Game())
    {
      File.WriteAllText(game.SavePath, "{not json");
      // A free port has no listener, so the send to the server fails.
      System.Environment.SetEnvironmentVariable("PEBBLE_SERVER", "http://127.0.0.1:" + Game.FreePort() + "/");
      game.Launch();
      Application.RunFrame();
      Application.RunFrame();
      Assert.True(GameStateUpdater.UsedNewGameState);
      Assert.Contains("Could not read the saved game", game.Error.ToString());
      // The failed send is only logged; the game keeps running.
      Assert.Contains("Failed to send LoginEcon", game.Error.ToString());
    }
  }
}
