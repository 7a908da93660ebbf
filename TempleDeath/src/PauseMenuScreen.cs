using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;
using PlatformanceBase;

namespace TempleDeath
{
	/// <summary>
	/// The pause menu comes up over the top of the game,
	/// giving the player options to resume or quit.
	/// </summary>
	class PauseMenuScreen : BuyGameMenuScreen
	{
		#region Initialization
		
		MusicMenuEntry musicMenuEntry;
		MenuEntryText buyGameEntry;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PauseMenuScreen(IMenuEntriesLayouter a_layouter)
			: base(a_layouter)
		{
			// The game is paused on construction rather than on load; OnCancel undoes both calls.
			PlatformanceBaseAudio.Instance.PauseMusic();
			Base.Time.Pause();
			IsPopup = true;
		}

		/// <summary>
		/// Loads graphics content for this screen. This uses the shared ContentManager
		/// provided by the Game class, so the content will remain loaded forever.
		/// Whenever a subsequent PauseMenuScreen tries to load this same content,
		/// it will just get back another reference to the already loaded data.
		/// </summary>
		public override void LoadContent()
		{
			base.LoadContent();
			
			MenuEntryText resumeGameMenuEntry = new MenuEntryText("Resume Game", Content.Load<SpriteFont>("TempleDeathFONT"), 22);
			musicMenuEntry = new MusicMenuEntry(Content.Load<SpriteFont>("TempleDeathFONT"), 22);
			
			MenuEntryText quitGameMenuEntry = new MenuEntryText("Quit Game", Content.Load<SpriteFont>("TempleDeathFONT"), 22);


			// Hook up menu event handlers.
			resumeGameMenuEntry.Selected += OnCancel;
			quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;


			// Add entries to the menu.
			MenuEntries.Add(resumeGameMenuEntry);
			// The buy entry is added only in trial mode and sits just below Resume.
			if (GameStateManagementGame.IsTrialMode())
			{
				buyGameEntry = new MenuEntryText("Buy the game", Content.Load<SpriteFont>("TempleDeathFONT"), 22);
				buyGameEntry.Selected += OnBuyGame;
				MenuEntries.Add(buyGameEntry);
			}
			MenuEntries.Add(musicMenuEntry);
			MenuEntries.Add(quitGameMenuEntry);
		}

		#endregion

		#region Handle Input


		/// <summary>
		/// Event handler for when the Quit Game menu entry is selected.
		/// </summary>
		void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			// Quitting asks for confirmation first; only Accepted leaves the game.
			const string message = "Abandon Grace Belly to her fate?";
				
			MessageBoxScreen confirmQuitGameMessageBox = new MessageBoxScreen(message, "TempleDeathFONT");

			confirmQuitGameMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

			ScreenManager.AddScreen(confirmQuitGameMessageBox, ControllingPlayer);
			
		}

		protected override void OnCancel(PlayerIndex playerIndex)
		{
			base.OnCancel(playerIndex);
			PlatformanceBaseAudio.Instance.ResumeMusic();
			Base.Time.Resume();
		}
		
		protected void OnBuyGame(object sender, PlayerIndexEventArgs e)
		{
			BuyGame(e.PlayerIndex);
		}	
		
		void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
		{
			PlatformanceBaseAudio.Instance.StopMusic();

			IMenuEntriesLayouter menuEntriesLayouter;
			
	        // when in trial mode, display buy game quit at main menu
	        if (GameStateManagementGame.IsTrialMode())
	        {
	        	// Trial mode lays out the main menu with six icons, the full game with five.
	        	menuEntriesLayouter = new GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.With6IconsPos);
	        }
	        else
	        {
	        	menuEntriesLayouter = new GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.With5IconsPos);
	        }
			
			// Reported before the main menu loads.
			TempleDeathSingleton.FlopwardsManager.PauseQuitGameplay();
			
			LoadingScreen.Load(ScreenManager, false, null, "", "TempleDeathFONT",
				new TempleDeathBackgroundScreen(),
	            new MainMenuScreen(menuEntriesLayouter));
		}

		#endregion

		#region Drawing
		/// <summary>
		/// Draws the pause menu screen.
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			// Darkens the screens underneath to two thirds of the transition alpha.
			base.ScreenManager.FadeBackBufferToBlack(base.TransitionAlpha * 2 / 3);
			
			// Darken down any other screens that were drawn beneath the popup.

			// Draw each menu entry in turn.
			
			
			
			base.Draw(gameTime);
			
		}
		#endregion

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

	        // Between screen and game transition case
	        // When engiving buygame dialog, if buyagme dialog closed, and screen switched, trialmode has become false
	        // so remove buy game entry
            if (buyGameEntry != null && !GameStateManagementGame.IsTrialMode())
	        {
	        	MenuEntries.Remove(buyGameEntry);
	        	buyGameEntry = null;
	        	GameStateManagementGame.OnExitingTrialMode(ScreenManager.Game);
	        }
	        
        }
	}
}
