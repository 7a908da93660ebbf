/*
 * Holds the saved player progress in one static TempleDeathData instance and moves it to and from
 * storage through Serializer, under a fixed folder and file name. OnEnteringGame must run first,
 * because every other method here uses ms_gamerProgression. It loads the data, or creates new data
 * and initialises its options when nothing is returned. Option changes copy the music volume into
 * the data and save it straight away.
 */
namespace TempleDeath
{
  using Base;
  using PlatformanceBase;

  using GamerServices = Microsoft.Xna.Framework.GamerServices;
  using Microsoft.Xna.Framework.Media;

  public static class    GamerProgression
  {
    // Creates our save game container name
    public const string mc_dataFolder = "TempleDeathData";
    public const string mc_dataFile = "TempleDeath.dat";

    public static TempleDeathData ms_gamerProgression;

    public static void    OnEnteringGame () 
    {
      Serializer _serializer = new Serializer ();

      object _holder = _serializer.Deserialize (typeof (TempleDeathData), mc_dataFolder, mc_dataFile);
      if (_holder == null)
      {
        ms_gamerProgression = new TempleDeathData ();
        InitOptionsParams ();
      }
      else
      {
        ms_gamerProgression = (TempleDeathData)_holder;
      }
    }

    public static void    SetOptionsParams ()
    {
      // Assigning CurrentVolume runs its setter, which calls OnOptionsChanged, so applying the
      // stored volume also writes the data back to storage.
      MusicMenuEntry.CurrentVolume = ms_gamerProgression.Options.Volume;
    }

    public static void    OnExitingGame () 
    {
    }

    public static void    Save () 
    {
      Serializer _serializer = new Serializer ();
      _serializer.Serialize (ms_gamerProgression, mc_dataFolder, mc_dataFile);
    }

    public static void    OnOptionsChanged ()
    {
      // The getter reads the live player volume, so the saved value is On or Off according to how
      // the player currently sounds.
      ms_gamerProgression.Options.Volume = MusicMenuEntry.CurrentVolume;
      Save ();
    }

    public static void    OnExitingGameSequence ()
    {
      Save ();
    }

    public static void    InitOptionsParams ()
    {
      ms_gamerProgression.InitOptionsParams ();
    }

    public static void    ResetGameAndGamerParams ()
    {
      ms_gamerProgression.ResetGameAndGamerParams ();
    }
  }
}
