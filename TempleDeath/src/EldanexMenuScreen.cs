/*
 * Shows a menu screen that draws a background, then a platform strip and a hero at x positions
 * taken from two animations, and that listens for a fixed gamepad button sequence. LoadContent
 * loads the three textures, starts both AnimationFloat instances and may add an exception-info
 * entry. Update advances the animations by the elapsed milliseconds, and Draw reads their current
 * values. HandleInput passes each input state to the InputCombo; a completed sequence toggles the
 * network debug overlay and turns on exception storage. LoadContent must run before Update or
 * Draw, since both use fields it assigns.
 */
namespace TempleDeath
{
  using System;

  using Base;
  using PlatformanceBase;

  using GamerServices = Microsoft.Xna.Framework.GamerServices;

  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Content;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.Input;

  /// <summary>
  /// Menu screen showing the studio background with an animated hero.
  /// </summary>
  class EldanexMenuScreen : MenuScreen
  {
    private Texture2D    eldanexBackground     = null;
    private Texture2D    platBGTex            = null;
    private Texture2D    heroTex              = null;

    private AnimationFloat platBGAnim         = null;
    private AnimationFloat heroPositionAnim   = null;

    private InputCombo m_inputCombo;

    /// <summary>
    /// Constructor fills in the menu contents.
    /// </summary>
    public EldanexMenuScreen (IMenuEntriesLayouter a_layouter)
      : base (a_layouter)
    {
      // Eleven single-button pad states form the sequence handed to InputCombo. Sticks and
      // triggers are zero, so only the listed button is set in each state, and the array order is
      // the order InputCombo receives.
      GamePadState [] _seq = new GamePadState []
        {
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadUp),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadLeft),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadDown),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadRight),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.X),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Y),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.X),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadRight),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadDown),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadLeft),
          new GamePadState (Vector2.Zero, Vector2.Zero, 0, 0, Buttons.DPadUp),
        };
      m_inputCombo = new InputCombo (_seq);
    }

    /// <summary>
    /// Load all necessary textures
    /// </summary>
    public override void LoadContent ()
    {
      base.LoadContent ();

      eldanexBackground = Content.Load <Texture2D>("textures/backgrounds/eldanexScreen");
      heroTex          = Content.Load <Texture2D>("textures/frontend/platformanceHero");
      platBGTex        = Content.Load <Texture2D>("textures/frontend/platformanceBG");

      // animation for the hero
      heroPositionAnim = new AnimationFloat (-600, 0, 1500);
      heroPositionAnim.PlayingMode       = Animation.PlayMode.Single;
      heroPositionAnim.InterpolationType = Animation.Interpolation.Linear;
      heroPositionAnim.Play ();

      // animation for the platform background
      platBGAnim = new AnimationFloat (-600, 0, 1000);
      platBGAnim.PlayingMode       = Animation.PlayMode.Single;
      platBGAnim.InterpolationType = Animation.Interpolation.Linear;
      platBGAnim.Play ();

      // Called last, so the exception entry, when it is added, comes after any entries the base
      // loading created.
      DisplayExceptionInfosScreenMenuEntry ();
    }

    /// <summary>
    /// Create exception info entry if exceptions happened.
    /// </summary>
    private void    DisplayExceptionInfosScreenMenuEntry ()
    {
      // The entry is added only while exception storage is on. HandleInput turns storage on just
      // before calling this, so that path adds the entry once.
      if (ExceptionHandler.StoreExceptionInfos)
      {
        MenuEntryIcon _entryExcep = new MenuEntryIcon (Content.Load<Texture2D> ("textures/frontend/menuIcon_Excep"),
          Content.Load<Texture2D> ("textures/frontend/menuIconHalo"));
        // Selecting the entry pushes the exception info screen for the player who made the choice.
        _entryExcep.Selected    += new System.EventHandler<PlayerIndexEventArgs> (ExceptionInfosScreenMenuEntrySelected);
        MenuEntries.Add (_entryExcep);
      }
    }

    void    ExceptionInfosScreenMenuEntrySelected (object sender, PlayerIndexEventArgs e)
    {
      ExceptionInfosScreen _exceptionScreen = new ExceptionInfosScreen (0.3f);
      ScreenManager.AddScreen (_exceptionScreen, e.PlayerIndex);
    }

    public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
      base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);

      // Elapsed time is truncated to whole milliseconds, e.g. 40.0 ms becomes 40 and 16.67 ms
      // becomes 16. Both animations advance by the same step each frame.
      platBGAnim.update ((int)gameTime.ElapsedGameTime.TotalMilliseconds);
      heroPositionAnim.update ((int)gameTime.ElapsedGameTime.TotalMilliseconds);
    }

    public override void    HandleInput (InputState input)
    {
      base.HandleInput (input);

      // ControllingPlayer.Value throws if ControllingPlayer is null, so this screen needs a
      // controlling player before input is handled. The combo is checked after the base input
      // handling.
      if (m_inputCombo.HandleInput(input, (int)ControllingPlayer.Value))
      {
        // Each completion flips the flag, so entering the sequence a second time turns the overlay
        // back off.
        Base.ScreenManager.ms_drawNetworkDebugInfos = !Base.ScreenManager.ms_drawNetworkDebugInfos;
      
        // This guard keeps a repeated combo from adding a second exception entry. Storage is set
        // before the call because DisplayExceptionInfosScreenMenuEntry checks it.
        if (!ExceptionHandler.StoreExceptionInfos)
        {
          ExceptionHandler.StoreExceptionInfos = true;
          DisplayExceptionInfosScreenMenuEntry();
        }
      }
    }

    public override void    Draw (GameTime gameTime)
    {
      SmartSpriteBatch _sb = ScreenManager.SpriteBatch;

      byte color = TransitionAlpha;
      // All three colour channels take the transition alpha, so during a fade the sprites darken
      // toward black instead of turning transparent. For example, an alpha of 128 gives a mid-grey
      // tint.
      Color fadeColor = new Color (color, color, color);

      _sb.Begin ();

      _sb.ScaledDraw (eldanexBackground, new Rectangle (0, 0, eldanexBackground.Width, eldanexBackground.Height), fadeColor);
      // Sprites are drawn in the order background, platform strip, hero, so later sprites overlap
      // earlier ones. Only x is animated; y stays at 504 for the strip and 360 for the hero.
      _sb.ScaledDraw (platBGTex          , new Vector2 (platBGAnim.GetCurrentValue (), 504), null, fadeColor, 0.0f, new Vector2 (0, 0), new Vector2 (1.0f, 1.0f), SpriteEffects.None, 0.0f);
      _sb.ScaledDraw (heroTex          , new Vector2 (heroPositionAnim.GetCurrentValue (), 360), null, fadeColor, 0.0f, new Vector2 (0, 0), new Vector2 (1.0f, 1.0f), SpriteEffects.None, 0.0f);

      _sb.End ();

      // Base drawing runs after End, so the menu entries are drawn over this scene.
      base.Draw (gameTime);
    }
  }
}
