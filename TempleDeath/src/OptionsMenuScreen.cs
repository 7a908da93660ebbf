/*
 * Provides a music on/off toggle for the options menu. MusicMenuEntry reads its state from the
 * media player volume. When the state is set, it changes that volume and saves the options through
 * GamerProgression. Selecting the entry flips the state and rebuilds its label. OptionsMenuScreen
 * creates one such entry in LoadContent.
 */
namespace TempleDeath
{
  using System;

  using Base;

  using GamerServices = Microsoft.Xna.Framework.GamerServices;

  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Content;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.Input;
  using Microsoft.Xna.Framework.Media;

  public class MusicMenuEntry : MenuEntryText
  {
    public    MusicMenuEntry (SpriteFont a_font, int a_entryPadding)
      : base (GetMenuEntryText (), a_font, a_entryPadding)
    {
      // The entry wires up its own handler, so any screen that adds one gets the toggle without
      // extra setup.
      Selected += new EventHandler<PlayerIndexEventArgs> (MusicMenuEntrySelected);
    }

    private static  string GetMenuEntryText ()
    {
      // The label uses the enum member name, e.g. "Music is Off". It is computed at construction
      // and again after each toggle.
      return "Music is " + CurrentVolume.ToString ();
    }

    /// <summary>
    /// Event handler for when the screen entry is selected.
    /// </summary>
    void    MusicMenuEntrySelected (object sender, PlayerIndexEventArgs e)
    {
      if (CurrentVolume == VolumeStates.Off)
      {
        CurrentVolume  = VolumeStates.On;
      }
      else
      {
        CurrentVolume  = VolumeStates.Off;
      }

      // The label is not tied to the volume, so it must be rebuilt here after the change.
      Text = GetMenuEntryText ();
    }

    public static VolumeStates CurrentVolume
    {
      get
      {
        // Volumes from 0 to 0.000001 inclusive read as Off and anything else reads as On, so the
        // state is worked out from the player each time instead of being stored.
        if (MediaPlayer.Volume >= 0 && MediaPlayer.Volume <= 0.000001f)
        {
          return VolumeStates.Off;
        }
        else
        {
          return VolumeStates.On;
        }
      }
      set
      {
        // The enum's integer value multiplies the recorded volume, and then the options are saved.
        // OnOptionsChanged reads this getter back, so the saved state follows the new player
        // volume.
        BaseAudio.SetMediaPlayerVolume ((int) value * BaseAudio.MediaPlayerVolumeRecord);
        GamerProgression.OnOptionsChanged ();
      }
    }
  }

  /// <summary>
  /// options menu
  /// </summary>
  class OptionsMenuScreen : MenuScreen
  {
    private MusicMenuEntry           musicMenuEntry;

    /// <summary>
    /// Constructor.
    /// </summary>
    public OptionsMenuScreen (IMenuEntriesLayouter a_layouter)
      : base(a_layouter)
    {
    }

    /// <summary>
    /// Load the background for the Option screen
    /// </summary>
    public override void LoadContent()
    {
      // Load the background for the Option screen
      base.LoadContent ();

      musicMenuEntry        = new MusicMenuEntry(Content.Load<SpriteFont>("TempleDeathFONT"), 22);
      // Add entries to the menu.   
      MenuEntries.Add(musicMenuEntry);
    }
  }
}
