using Base;
using TempleDeath;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TempleDeath
{
	/// <summary>
	/// Content manager for the menu that is displayed when the Game Over menu entry is selected.
	/// </summary>
	class EndingMenuScreen : MenuScreen
	{
		#region Fields

		#endregion

		#region Initialization


		/// <summary>
		/// Constructor fills in the menu contents.
		/// </summary>
		public EndingMenuScreen(IMenuEntriesLayouter a_layouter) : base(a_layouter)
		{
		}

		#endregion

		#region Handle Input


		/// <summary>
		/// Event handler for when the User chooses to go back to the main menu.
		/// </summary>
		void MainMenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			// The layout matches the one used by the pause menu's quit path, so the main menu
			// looks the same both ways.
			IMenuEntriesLayouter menuEntriesLayouter;
	        
	        
	        if (GameStateManagementGame.IsTrialMode())
	        {
	        	menuEntriesLayouter = new Base.GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.With6IconsPos);
	        }
	        else
	        {
	        	menuEntriesLayouter = new Base.GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.With5IconsPos);
	        }
					
			LoadingScreen.Load(ScreenManager, false, null, "", "TempleDeathFONT", new TempleDeathBackgroundScreen(),
	            new MainMenuScreen(menuEntriesLayouter));
		}
		
		public override void LoadContent()
		{
			base.LoadContent();
			
			MenuEntryText next = new MenuEntryText("NEXT", Content.Load<SpriteFont>("TempleDeathFONT"), 22);
			
			// Hook up menu event handlers.
			next.Selected += MainMenuEntrySelected;
	
			// Add entries to the menu.
			MenuEntries.Add(next);
		}


		/// <summary>
		/// When the user cancels this menu, it goes back to the main menu
		/// </summary>
		protected override void OnCancel(PlayerIndex playerIndex)
		{
			// Cancel behaves like NEXT and does not go back to gameplay.
			IMenuEntriesLayouter menuEntriesLayouter;

	        
	        if (GameStateManagementGame.IsTrialMode())
	        {
	        	menuEntriesLayouter = new Base.GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.With6IconsPos);
	        }
	        else
	        {
	        	menuEntriesLayouter = new Base.GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.With5IconsPos);
	        }
			
			LoadingScreen.Load(ScreenManager, false, null, "", "TempleDeathFONT", new TempleDeathBackgroundScreen(),
				new MainMenuScreen(menuEntriesLayouter));
		}


		#endregion

		#region Drawing
		/// <summary>
		/// Draws the ending menu screen.
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			// Draw each menu entry in turn.
			base.Draw(gameTime);
		}
		#endregion
	}
}
