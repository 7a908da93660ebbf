/*
 * Offers a buy choice and a give-up choice at the end of the demo, and reports the outcome by
 * setting Status on the EndingDemoScreen passed in. Giving up and cancelling both set DoNotBuy and
 * exit at once. Buying only raises a flag and calls BuyGame. The next Update reads that flag,
 * checks trial mode, sets Buy and leaves trial mode or sets DoNotBuy, then exits.
 */
namespace TempleDeath
{
  using Base;

  using GamerServices = Microsoft.Xna.Framework.GamerServices;

  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Content;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.Input;

  class EndingDemoMenuScreen : BuyGameMenuScreen
  {
    EndingDemoScreen  m_endingScreen          = null;
    /// <summary>
    /// Set when the buy entry is chosen and cleared by the next Update, which then decides the
    /// outcome.
    /// </summary>
    bool              m_hasShownMarketPlace   = false;

    public EndingDemoMenuScreen (EndingDemoScreen a_endingScreen, IMenuEntriesLayouter a_layouter)
      : base(a_layouter)
    {
      m_endingScreen = a_endingScreen;
    }

    public override void LoadContent ()
    {
      base.LoadContent ();

      MenuEntryText buyGameEntry = new MenuEntryText("Buy and continue the quest!",
        Content.Load<SpriteFont>("TempleDeathFONT"), 22);
      MenuEntryText doNotBuyGameEntry = new MenuEntryText("Or give up...",
        Content.Load<SpriteFont>("TempleDeathFONT"), 22);

      buyGameEntry.Selected       += BuyTheGameMenuEntrySelected;
      doNotBuyGameEntry.Selected += DoNotBuyTheGameMenuEntrySelected;

      MenuEntries.Add (buyGameEntry);
      MenuEntries.Add (doNotBuyGameEntry);
    }

    void    BuyTheGameMenuEntrySelected (object sender, PlayerIndexEventArgs e)
    {
      // we record the fact that we shown the marketplace here
      m_hasShownMarketPlace = true;
      BuyGame (e.PlayerIndex);
    }

    void    DoNotBuyTheGameMenuEntrySelected (object sender, PlayerIndexEventArgs e)
    {
      m_endingScreen.Status = EndingDemoScreenStates.DoNotBuy;
      ExitScreen ();
    }

    protected override void OnCancel (PlayerIndex playerIndex)
    {
      // Cancel is like the actress refusal
      m_endingScreen.Status  = EndingDemoScreenStates.DoNotBuy;
      ExitScreen ();
    }

    public override void    Draw (GameTime gameTime)
    {
      base.Draw (gameTime);
    }

    public override void    Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
      base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);

      // check if we have to react on value changed performed on ShowMarketPlace
      if (m_hasShownMarketPlace)
      {
        //reset m_hasShownMarketPlace
        m_hasShownMarketPlace = false;

        // If trial mode has ended by this Update, the status becomes Buy and OnExitingTrialMode
        // runs for the game. Otherwise the choice counts as DoNotBuy.
        if (!GameStateManagementGame.IsTrialMode ())
        {
          m_endingScreen.Status = EndingDemoScreenStates.Buy;
          GameStateManagementGame.OnExitingTrialMode (ScreenManager.Game);
        }
        else
        {
          m_endingScreen.Status = EndingDemoScreenStates.DoNotBuy;
        }

        // The screen exits in both branches, so one pass through the buy path always ends this
        // screen.
        ExitScreen ();
      }
    }
  }
}
