using GalneZa.Pebble.Client.State;
using GalneZa.Pebble.Client.Tutorial;
using GalneZa.Pebble.Client.Util;
using GalneZa.Pebble.GameServerNotifications.Messages;
using System;
using UnityEngine;

namespace GalneZa.Pebble.Client
{
  public class GameStateUpdater : MonoBehaviour
  {
    private ScreenManager screenManagerMono;

    private static GameState instance;
    public static Boolean UsedNewGameState { get; private set; }
    private TutorialHelper tutorialHelper;
    private bool firstUpdate = true;

    /// <summary>
    /// Lazily loads the saved state on first access. If loading fails, a new player starts with one
    /// free bank in the starter empire, and the prestige flags are cleared.
    /// </summary>
    public static GameState Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new GameState();
          Boolean loaded = GameStatePersistence.LoadState(instance);

          Debug.Log("GameStateUpdate: loade game state = " + loaded);
          if (!loaded)
          {
            UsedNewGameState = true;
            Debug.LogError("Failed to load game state. Using New Player Game State");
            instance.User = new User(new UserInfo(), new UserExtra());

            BusinessEmpireData starterEmpireData = new BusinessEmpireData();
            BusinessData bankData = new BusinessData();
            bankData.FreeCount = 1;
            starterEmpireData.BasicData.Businesses.Add(BusinessType.BANK, bankData);

            instance.StarterEmpire = new BusinessEmpire(starterEmpireData);

            PreferencesManager.ClearFlagsOnPrestige();
          }
          else
          {
            //The empire was loaded, so make sure the tutorial step is as expected
            ClientNetworkStateConverter.checkTutorialState(instance);
          }
        }
        return instance;
      }
    }

    public static BusinessEmpire GetEmpire(EmpireType type)
    {
      switch (type)
      {
        case EmpireType.STARTER:
          return Instance.StarterEmpire;
      }
      return null;
    }

    void OnApplicationQuit()
    {
      SaveState();
    }

    private void OnApplicationPause()
    {
      SaveState();
    }

    /// <summary>
    /// Saves locally, then sends the same state to the server; runs on quit, on pause and every 120
    /// seconds once Start has run.
    /// </summary>
    void SaveState()
    {
      if (instance != null)
      {
        GameStatePersistence.SaveState(instance);
        NetworkConnection.SendMessage(ClientNetworkStateConverter.getSaveData(instance));
      }
    }

    public void Start()
    {
      InvokeRepeating("SaveState", 120, 120);
      screenManagerMono = gameObject.GetComponent<ScreenManager>();
      tutorialHelper = gameObject.GetComponent<TutorialHelper>();
    }

    public void Update()
    {

      if (firstUpdate)
      {
        // The first Update after launch credits offline earnings; the cash difference is what was
        // made while the game was closed, and is shown and reported only when positive.
        double prevCash = Instance.StarterEmpire.Cash;
        long lastClosedTimeMs = Instance.StarterEmpire.Update();
        double cashMade = Instance.StarterEmpire.Cash - prevCash;
        if (cashMade > 0)
        {
          ScreenManager screenManager = (ScreenManager)FindObjectOfType(typeof(ScreenManager));
          screenManager.ShowWelcomeBackPopup(lastClosedTimeMs, cashMade);
        }
        // A player with no tutorial step yet is asked to choose an avatar first.
        if (Instance.User.MainTutorialStep == MainTutorialStep.NO_TUT)
        {
          ScreenManager screenManager = (ScreenManager)FindObjectOfType(typeof(ScreenManager));
          screenManager.ShowChooseAvatarPopup();
        }

        // Login economics are sent once per launch, after the offline earnings have been applied.
        var msg = new GameServerNotifications.Messages.LoginEcon();
        msg.Time = TimeUtil.GetMsTime();
        msg.Starter.Cash = Instance.StarterEmpire.Cash;
        msg.Starter.CashLifetime = Instance.StarterEmpire.LifetimeCash;
        msg.Starter.CashSinceLastSession = cashMade;
        msg.Starter.Seeds = Instance.StarterEmpire.Seed;
        msg.Starter.SeedsLifetime = Instance.StarterEmpire.LifetimeSeed;
        msg.Starter.PrestigeCount = Instance.StarterEmpire.PrestigeCount;
        NetworkConnection.SendMessage(msg);
        firstUpdate = false;
      }
      else
      {
        Instance.StarterEmpire.Update();
      }
    }
  }
}
