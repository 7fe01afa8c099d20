namespace GalneZa.Pebble.Client.State
{
  /// <summary>
  /// GameStatePersistence fills both properties from the saved message on load.
  /// </summary>
  public class GameState
  {
    public User User { get; set; }
    public BusinessEmpire StarterEmpire { get; set; }
  }
}
