namespace TempleDeath
{
  using Base;

#if XBOX360
  using Microsoft.Xna.Framework.Storage;
#endif // XBOX360
  using GamerServices = Microsoft.Xna.Framework.GamerServices;

  /// <summary>
  /// The main class.
  /// </summary>
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// Create the platform game specific .
    /// </summary>
    static void Main ()
    {
      using (GameStateManagementGame _gameRoot = new TempleDeathGameStateManagementGame ())
      {
        _gameRoot.Run();
      }
    }
  }
}
