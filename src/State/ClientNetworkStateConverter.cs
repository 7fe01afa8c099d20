using GalneZa.Pebble.GameServerNotifications.Messages;

namespace GalneZa.Pebble.Client.State
{
  public static class ClientNetworkStateConverter
  {
    /// <summary>
    /// A loaded player still at NO_TUT whose starter empire has made cash has been through the avatar
    /// choice, so it moves on to the next step.
    /// </summary>
    public static void checkTutorialState(GameState state)
    {
      if (state.User.MainTutorialStep == MainTutorialStep.NO_TUT && state.StarterEmpire.LifetimeCash > 0)
      {
        state.User.MainTutorialStep = MainTutorialStep.AVATAR_CHOSEN;
      }
    }

    public static SaveGameState getSaveData(GameState state)
    {
      SaveGameState save = new SaveGameState();
      save.UserInfo = state.User.Info;
      save.UserExtra = state.User.Extra;
      save.Starter = state.StarterEmpire.Data;
      return save;
    }
  }
}
