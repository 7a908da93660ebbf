/*
 * Plays a looping intro scene before a level starts: a hero and a group of savages move across a
 * background while text appears below them, and a single Start entry loads the level. LoadContent
 * loads the textures and font and starts two looping cubic AnimationFloat instances. Update
 * advances those animations and the AppearingString. Draw picks one of two frames from the game
 * clock and masks both screen edges with black rectangles. Choosing Start shows a loading screen
 * with a random caption, and that screen builds a GameplayScreen for the level given to the
 * constructor.
 */
namespace TempleDeath
{
  using System;
  using System.Collections.Generic;

  using Base;
  using PlatformanceBase;

  using GamerServices = Microsoft.Xna.Framework.GamerServices;

  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Audio;
  using Microsoft.Xna.Framework.Content;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.Input;
  using Microsoft.Xna.Framework.Media;

  class IntroCinematicScreen : MenuScreen
  {
    /// <summary>
    /// INVALID is only the initial value. The constructor replaces it with the caller's level,
    /// which is passed unchanged to GameplayScreen.
    /// </summary>
    private EGamerLevel    m_selectedLevel    = EGamerLevel.INVALID;
    MenuEntryText          nextEntry;

    private Texture2D      introBackground  = null;
    private Texture2D      blackTex         = null;
    private Texture2D      animFrame01      = null;
    private Texture2D      animFrame02      = null;
    private Texture2D      heroFrame01      = null;
    private Texture2D      heroFrame02      = null;

    private SpriteFont     introFONT        = null;
    private string         introText        = null;
    private AppearingString appText1        = null;

    private AnimationFloat savagesPositionAnim  = null;
    private AnimationFloat heroPositionAnim     = null;

    /// <summary>
    /// Black masks over x 0–136 and x 1147–1283, y 130–410. They are drawn after the sprites, so
    /// any sprite crossing those areas is hidden under them.
    /// </summary>
    Rectangle              cacheLeft        = new Rectangle (0, 130, 136, 280);
    Rectangle              cacheRight       = new Rectangle (1147, 130, 136, 280);

    public IntroCinematicScreen (EGamerLevel a_selectedLevel, IMenuEntriesLayouter a_layouter)
      : base(a_layouter)
    {
      m_selectedLevel = a_selectedLevel;
    }

    public override void    LoadContent ()
    {
      base.LoadContent ();

      introBackground = Content.Load<Texture2D>("textures/backgrounds/introBackground");
      blackTex        = Content.Load<Texture2D>("textures/backgrounds/black32x32");
      animFrame01     = Content.Load<Texture2D>("textures/sprites/princess/savages01");
      animFrame02     = Content.Load<Texture2D>("textures/sprites/princess/savages02");
      heroFrame01     = Content.Load<Texture2D>("textures/sprites/hero/cine_run01");
      heroFrame02     = Content.Load<Texture2D>("textures/sprites/hero/cine_run02");

      // animation for the savages
      savagesPositionAnim = new AnimationFloat (-300, 1300, 8000);
      savagesPositionAnim.PlayingMode       = Animation.PlayMode.Looping;
      savagesPositionAnim.InterpolationType = Animation.Interpolation.Cubic;
      savagesPositionAnim.Play ();

      // animation for the hero
      heroPositionAnim = new AnimationFloat (-600, 1200, 8000);
      heroPositionAnim.PlayingMode       = Animation.PlayMode.Looping;
      heroPositionAnim.InterpolationType = Animation.Interpolation.Cubic;
      heroPositionAnim.Play ();

      // font
      introFONT = Content.Load<SpriteFont>("TempleDeathFONT");

      // texts
      introText = "Somewhere in the Peruvian jungle, 1947 -\n" +
                  "                                                        \n" +
                  "Famous starlet Grace Belly is abducted by a sect of evil savages...\n" +
                  "                                                        \n" +
                  "Time to go rescue her and get famous!";
      // The text is built once here. Update advances appText1, and Draw shows its ResultString,
      // not introText.
      appText1  = new AppearingString (introText, 0.085f);

      nextEntry = new MenuEntryText ("Start", introFONT, 0);

      // Hook up menu event handlers.
      nextEntry.Selected   += NextEntrySelected;

      // Add entries to the menu.
      MenuEntries.Add(nextEntry);
    }

    void NextEntrySelected(object sender, PlayerIndexEventArgs e)
    {
      // Starts the level chosen in the constructor.
      LoadScreen (sender, e, m_selectedLevel);
    }

    void LoadScreen(object sender, PlayerIndexEventArgs e, EGamerLevel a_gamerLevel)
    {
      List<string> loadingText = new List <string>();
      loadingText.Add("Capturing actress...");
      loadingText.Add("Travelling to Amazonia...");
      loadingText.Add("Filling deadly pool...");
      loadingText.Add("Setting up spikes...");
      loadingText.Add("Sharpening blades...");
      loadingText.Add("Pouring hot lava...");
      loadingText.Add("You can do it!");
      loadingText.Add("Constructing evil temple...");
      loadingText.Add("Igniting fire balls...");
      loadingText.Add("Growing carnivorous plants...");
      loadingText.Add("Digging dangerous mine...");
      loadingText.Add("Beware the ghost...");
      loadingText.Add("Building platforms...");

      // The current millisecond, 0 to 999, is handed to the picker along with the thirteen
      // captions, so the caption depends on the moment Start is pressed.
      string loadingScreenText = RandomHelpers.PickFromStringList (loadingText, DateTime.Now.Millisecond);

      // The GameplayScreen is built here, before loading begins, for the selecting player and the
      // chosen level.
      LoadingScreen.Load (ScreenManager, true, e.PlayerIndex, loadingScreenText, "TempleDeathFONT",
                          new GameplayScreen(e.PlayerIndex, a_gamerLevel));
    }

    /// <summary>
    /// Updates the menu.
    /// </summary>
    public override void    Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
      base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

      // Both animations get the same truncated millisecond step, e.g. 40.4 ms becomes 40, so they
      // stay in step with each other.
      savagesPositionAnim.update ((int)gameTime.ElapsedGameTime.TotalMilliseconds);
      heroPositionAnim.update    ((int)gameTime.ElapsedGameTime.TotalMilliseconds);

      // The appearing text is advanced with the full GameTime, not a millisecond count.
      appText1.update (gameTime);
    }

    /// <summary>
    /// Draws the Intro levels menu
    /// </summary>
    public override void    Draw(GameTime gameTime)
    {
      SmartSpriteBatch _sb = ScreenManager.SpriteBatch;

      byte color = TransitionAlpha;
      Color fadeColor = new Color (color, color, color);

      _sb.Begin ();

      _sb.ScaledDraw (introBackground, new Rectangle (0, 0, introBackground.Width, introBackground.Height), fadeColor);

      // Milliseconds is only the 0–999 part of the total game time, so the frame test repeats
      // every second.
      float totaltimer = gameTime.TotalGameTime.Milliseconds;
      // Frame 01 is used in the first, third, fifth and seventh 125 ms slice of each second, and
      // frame 02 otherwise, so the frame swaps every 125 ms. For example, 1.300 s has Milliseconds
      // 300 and shows frame 01, while 1.400 s has 400 and shows frame 02. Exact edges such as 125
      // or 250 fall to frame 02.
      if (totaltimer < 125.0f ||  (totaltimer > 250.0f && totaltimer < 375.0f)
        ||  (totaltimer > 500.0f && totaltimer < 625.0f)
        ||  (totaltimer > 750.0f && totaltimer < 875.0f))
      {
        _sb.ScaledDraw (heroFrame01  , new Vector2 (heroPositionAnim.GetCurrentValue (),    332), null, fadeColor, 0.0f, new Vector2 (0, 0), new Vector2 (1.0f, 1.0f), SpriteEffects.None, 0.0f);
        // Savages are drawn after the hero, so they overlap him where the two meet. Both use the
        // same frame choice.
        _sb.ScaledDraw (animFrame01  , new Vector2 (savagesPositionAnim.GetCurrentValue (), 236), null, fadeColor, 0.0f, new Vector2 (0, 0), new Vector2 (1.0f, 1.0f), SpriteEffects.None, 0.0f);
      }
      else
      {
        _sb.ScaledDraw (heroFrame02  , new Vector2 (heroPositionAnim.GetCurrentValue (),    332), null, fadeColor, 0.0f, new Vector2 (0, 0), new Vector2 (1.0f, 1.0f), SpriteEffects.None, 0.0f);
        _sb.ScaledDraw (animFrame02  , new Vector2 (savagesPositionAnim.GetCurrentValue (), 236), null, fadeColor, 0.0f, new Vector2 (0, 0), new Vector2 (1.0f, 1.0f), SpriteEffects.None, 0.0f);
      }

      // The masks must come after the moving sprites to cover them; drawn earlier, the sprites
      // would show at the edges.
      _sb.ScaledDraw (blackTex, cacheLeft,  fadeColor);
      _sb.ScaledDraw (blackTex, cacheRight, fadeColor);

      // The text is drawn at half the font's size at (132, 420), just below the bottom of the
      // masks at y 410.
      _sb.ScaledDrawString (introFONT, appText1.ResultString, new Vector2 (132, 420), fadeColor, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);

      _sb.End ();

      // Draws the Entries
      base.Draw(gameTime);
    }
  }
}
