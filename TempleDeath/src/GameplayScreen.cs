/*
 * Runs one play session. LoadContent builds the display window, hero, level and their updaters.
 * HandleInput turns pad and keyboard state into hero motion, zoom, pause and A-button
 * interactions. Update advances the level and hero, resolves collisions and reacts when the hero's
 * GameStatus leaves Running. A DemoOver status pauses the clock and overlays an ending demo
 * screen; the next active frame then either ends the run (trial mode) or resumes it. Any other end
 * status records a highscore, saves storage and progression, and loads the ending screen with its
 * menu. HandleInput reads gameTimeDelta, which only Update writes.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;
using Highscores2;
using PlatformBase;
using PlatformanceBase;

namespace TempleDeath
{
	public class GameplayScreen : GameScreen
	{
		
		
		/// <summary>
		/// Static and overwritten by every constructor call, so it holds the player index of the
		/// most recently created gameplay screen.
		/// </summary>
		public static PlayerIndex m_PlayerIndex = PlayerIndex.One;
		
		/// <summary>
		/// Content manager owned by this screen, created on the first LoadContent; UnloadContent
		/// releases everything loaded through it.
		/// </summary>
		private ContentManager Content;
		private SpriteFont gameFont;
		
		/// <summary>
		/// Last frame's input, used to detect a new press of the zoom button or key; it is only
		/// updated on frames that did not open the pause menu.
		/// </summary>
		private GamePadState previousGamePadState;
		private KeyboardState previousKeyboardState;
		
		#region Actors & Stage
		
		private Hero m_hero;
		private Level m_level;
		
		#endregion
		
		

		/// <summary>
		/// Seconds elapsed in the last normal Update, with milliseconds truncated to a whole number
		/// first: 16.67 ms becomes 16, then 0.016 s. HandleInput passes it to the position updater.
		/// </summary>
		private float gameTimeDelta;

		static int StaticCounter = 0;
		static int StaticFps = 0;
		
		DisplayWindow gameScreenDisplay;       //Zone d'affichage du jeu (résolution native, affichage zoomé)
		
		static double StaticRefTime;
		
		private EGamerLevel m_gamerLevel;
		/// <summary>
		/// Set when the ending demo overlay is added and cleared by the next active Update, which
		/// then skips the normal level and hero update for that frame.
		/// </summary>
		private bool m_hasShownEndingDemoScreen;
		               
		/// <summary>
		/// Point filtering keeps scaled pixel art sharp instead of blended; Draw assigns this
		/// sampler before any sprite is drawn.
		/// </summary>
		SamplerState ourSamplerState = new SamplerState();

		
		public GameplayScreen(PlayerIndex a_playerIndex, EGamerLevel a_gamerLevel)
		{
			m_PlayerIndex = a_playerIndex;
			m_gamerLevel = a_gamerLevel;
			
			// The screen fades in over 1.5 s and out over 0.5 s; Draw fades the back buffer while
			// TransitionPosition is above zero.
			TransitionOnTime = TimeSpan.FromSeconds(1.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);

			// start music
			BaseAudio.Instance.StopMusic();
			BaseAudio.Instance.PlayMusic((int)BaseMusics.Main);
			
			//Temporized elapsedtime at 0
			Base.Time.Reset();
			
			
		}

		public override void LoadContent()
		{
			// Reuses the existing manager if LoadContent runs again for this screen.
			if (Content == null)
				Content = new ContentManager(ScreenManager.Game.Services, "Content");			
			
			
			gameFont = Content.Load<SpriteFont>("TempleDeathFONT");
			
			Thread.Sleep(1000);
			
			
			//Zoom values
			float[] zoomVal = new float[3]{
										  (ScreenManager.GraphicsDevice.Viewport.Height / 720f),
										  2f,
										  4f
										};
			
			
			//Preparation de l'affichage du jeu
			gameScreenDisplay = new DisplayWindow(ScreenManager.GraphicsDevice.Viewport,
										   zoomVal,
										   2, new Point(ScreenManager.GraphicsDevice.Viewport.Width,ScreenManager.GraphicsDevice.Viewport.Height),
			                                       new Point(0,0),true,1280,
			                                       720,
			                                       0.85f, 0.95f);
			
			//Set point filtering to the game
			ourSamplerState.Filter = TextureFilter.Point;
			ourSamplerState.AddressU = TextureAddressMode.Clamp;
			ourSamplerState.AddressV = TextureAddressMode.Clamp;
						
			
			// The hero is created before the level because the level constructor takes it.
			m_hero = new TempleDeathHero(Content, "textures/sprites/Hero/hero_idle", "textures/sprites/Hero/hero_COL");
			m_hero.Offset = new Point(-3,-2);
			
			m_level = new Level(Content, ScreenManager, "textures/backgrounds/farBackground", "textures/backgrounds/level_COL", m_hero, m_gamerLevel);
			
			#region Updaters
			
			GravityClimbPositionUpdater gravityUpdater = new GravityClimbPositionUpdater(new Vector2(133f, 620f), new Vector2(), 9, CollisionStruct.DefaultGravity, 0.9f, 10, 15f);
			
			// Binds the level's collision resolution to this hero; Update calls
			// m_level.HandleCollision(m_hero) after both have updated.
			m_level.CollisionUpdater = new RefinedCollisionUpdater(m_level, m_hero, true);
			
			m_hero.PositionUpdater = gravityUpdater;
			HeroTextureUpdater heroTextureUpdater = new HeroTextureUpdater(m_hero, Content,
			                                                               "textures/sprites/Hero/hero_idle", "textures/sprites/Hero/hero_run01",
			                                                               "textures/sprites/Hero/hero_run02", "textures/sprites/Hero/hero_jumping",
			                                                               "textures/sprites/Hero/hero_dive", "textures/sprites/Hero/hero_climb01",
			                                                               "textures/sprites/Hero/hero_climb02");
			
			#endregion
			
			// Places the hero at the active checkpoint before the texture updater is attached.
			m_hero.SnapToActiveCheckpointNoHit();
			m_hero.TextureUpdater = heroTextureUpdater;
			
			 
		    // Loading, including the one-second sleep, takes real time; resetting elapsed time
		    // keeps the first gameplay Update from receiving that whole delay.
		    ScreenManager.Game.ResetElapsedTime();
		}

		public override void UnloadContent()
		{
			// Releases every asset loaded through this screen's own manager.
			Content.Unload();
		}

		

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			if (IsActive)
			{
				// First active frame after the demo overlay. In trial mode the run is marked Over,
				// and the status check below handles that in this same frame. Otherwise play
				// resumes with the clock and music restarted.
				if (m_hasShownEndingDemoScreen)
				{
					m_hasShownEndingDemoScreen = false;
					// lie on ground
					if (GameStateManagementGame.IsTrialMode())
					{
						// gameover because demo level reached
						m_hero.Completion.Equals(m_hero.Completion.GetLeavePrincess());
						m_hero.GameStatus = EGameStatus.Over;
					}
					else
					{
						// ending screen displayed
						m_hero.GameStatus = EGameStatus.Running;
						Time.Resume();
						BaseAudio.Instance.PlayMusic((int)BaseMusics.Main);
					}
				}
				else
				{
					// Keep track of time
					gameTimeDelta = ((int)gameTime.ElapsedGameTime.TotalMilliseconds * 0.001f);

				    // Level and hero update first, then HandleCollision resolves contacts for the
				    // hero's new position.
				    m_level.Update(gameTime);
					m_hero.Update(gameTime);
					m_level.HandleCollision(m_hero);
				}
				
				// Any status other than Running ends or interrupts the run, and this check runs on
				// the same frame as the update that set it.
				if (m_hero.GameStatus != EGameStatus.Running)
				{
					// DemoOver does not end the run: the clock pauses, the overlay is added, and
					// the flag routes the next active frame into the branch above.
					if (m_hero.GameStatus == EGameStatus.DemoOver)
					{
						// display ending screen after behind looking at level for few seconds
						m_hasShownEndingDemoScreen = true;
						Time.Pause();
						var endingDemoScreen = new EndingDemoScreen(m_gamerLevel, m_hero);
						ScreenManager.AddScreen(endingDemoScreen, ControllingPlayer);
					}
					else
					{
						// Every other non-Running status ends the run in this order: highscore,
						// storage saving, progression save, then loading the ending screen.
						AddHighscore();

						Storage.Instance.StartSaving();
						
						if(m_hero.GameStatus == EGameStatus.Over)
						{
							// Only the Over status notifies the manager with the level.
							TempleDeathSingleton.FlopwardsManager.HeroGhosted(m_level);
						}
						
						GamerProgression.Save();
						
						//menu for next screen
						int nbColumn = 1;
						int spaceH = 100;
						int spaceV = 82;
						
						GridMenuLayouter endingMenuLayouter = new GridMenuLayouter(nbColumn, spaceH, spaceV, new Vector2(128,72));
					
						// Replaces the current screens with the ending screen and its menu; that
						// menu's NEXT entry later loads the main menu.
						LoadingScreen.Load(ScreenManager, false, ControllingPlayer, "",
				                   "TempleDeathFONT", new EndingScreen(m_gamerLevel, m_hero),
					               new EndingMenuScreen(endingMenuLayouter));
					}
				}
				
				
				
				
			}
		}
		
		/// <summary>
		/// Starts with an empty name and Local status before the lookup fills them in;
		/// ControllingPlayer must have a value, or reading .Value throws.
		/// </summary>
		private void AddHighscore()
		{
			ENetworkStatus networkStatus = ENetworkStatus.Local;
			string name = "";

			Storage.GetGamerAndNetworkInfo(ControllingPlayer.Value, ref name, ref networkStatus);
			
			AddHighscore(name, networkStatus);
		}
		
		private void AddHighscore(string name, ENetworkStatus a_networkStatus)
		{
			int minutes, seconds;
			Time.Get(out minutes, out seconds);
			// Example: 2 minutes 5 seconds gives 125.
			int totalSeconds = 60 * minutes + seconds;

			// Hits and seconds are stored negated so that fewer hits and shorter times give larger
			// values: 3 hits in 125 s become -3 and -125.
			int nbHits = m_hero.NbHits;
			int completion = m_hero.Completion.GetValue();
			
			// for highscore, lower rank should be displayed first
			Highscore hs = new Highscore( new DateTime(Timing.NowTicks), name, m_gamerLevel.ToString(), -nbHits, -totalSeconds, completion, "");
		    
			//Cache the highscore and save the cache if needed
			Storage.Instance.AddHighscore(hs, a_networkStatus);
		}

        public override void HandleInput(InputState input)
		{
			if (input == null)
				throw new ArgumentNullException("input");

			// Look up inputs for the active player profile.
			int playerIndex = (int) ControllingPlayer.Value;

			// Input arrays are indexed by the controlling player, so this screen needs
			// ControllingPlayer set.
			KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
			GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

			// The game pauses either if the user presses the pause button, or if
			// they unplug the active gamepad. This requires us to keep track of
			// whether a gamepad was ever plugged in, because we don't want to pause
			// on PC if they are playing with a keyboard and have no gamepad at all!
			bool gamePadDisconnected = !gamePadState.IsConnected &&
				input.GamePadWasConnected[playerIndex];

		    // Pausing adds the pause menu as a popup over this screen, and no movement or
		    // interaction input is handled on that frame.
		    if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
			{
				// load pause menu
				int nbColumn = 1;
				int spaceH = 100;
				int spaceV = 100;
				
				GridMenuLayouter menuPauseLayouter = new GridMenuLayouter(nbColumn, spaceH, spaceV, new Vector2(128,72));
				
				
				ScreenManager.AddScreen(new PauseMenuScreen(menuPauseLayouter), ControllingPlayer);
			}
			else
			{
				// Otherwise move the player around.
				GamePadButtons currGamePadButtonsSnapshot = gamePadState.Buttons;
				GamePadButtons prevGamePadButtonsSnapshot = previousGamePadState.Buttons;

				// Zoom steps only on a new press of gamepad X or key Z, compared with the previous
				// frame's state.
				if ( (currGamePadButtonsSnapshot.X == ButtonState.Pressed &&
				      	prevGamePadButtonsSnapshot.X == ButtonState.Released) ||
				    (keyboardState.IsKeyDown(Keys.Z) && previousKeyboardState.IsKeyUp(Keys.Z)) )
				{
					gameScreenDisplay.ZoomIn();
				}


				//HERO MOTION 
				float xValue = gamePadState.ThumbSticks.Left.X;
				// Keyboard and D-pad directions override the thumbstick with a full 1 or -1. Right
				// is checked after Left and Down after Up, so holding both gives 1 and -1.
				float yValue = gamePadState.ThumbSticks.Left.Y;

				// Make the player move using the keyboard.
				if (keyboardState.IsKeyDown(Keys.Left) || gamePadState.IsButtonDown(Buttons.DPadLeft))
				{
					xValue = -1f;
				}

				if (keyboardState.IsKeyDown(Keys.Right) || gamePadState.IsButtonDown(Buttons.DPadRight))
				{
					xValue = 1f;
				}

				if (keyboardState.IsKeyDown(Keys.Up) || gamePadState.IsButtonDown(Buttons.DPadUp))
				{
					yValue = 1f;
				}

				if (keyboardState.IsKeyDown(Keys.Down) || gamePadState.IsButtonDown(Buttons.DPadDown))
				{
					yValue = -1f;
				}

				//Update hero movements
				GravityPositionUpdater updater = m_hero.PositionUpdater as GravityPositionUpdater;
				// gameTimeDelta comes from the latest Update, so input is scaled by the previous
				// frame's duration.
				updater.HandleEntry(xValue, yValue, gameTimeDelta);
			
				// At a zoom value of 1 or more the camera follows the hero; below 1 it stays on
				// (640,360), the center of the 1280x720 area given to the display window.
				if (gameScreenDisplay.ZoomValues[gameScreenDisplay.ZoomIndex] >= 1f)
				{
					gameScreenDisplay.AutoCenter(new Vector2(m_hero.WorldPosition.X, m_hero.WorldPosition.Y));
				}
				else
				{
					gameScreenDisplay.AutoCenter(new Vector2(640f, 360f));
				}
				
				
				
				// Each collision touching the hero that implements IInputHandler receives the A
				// press.
				if(gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
				{
					PlayerIndex pressingPlayerIndex = PlayerIndex.One;
					
					foreach(CollisionStruct collisionStruct in m_hero.CollisionStructList)
					{
						Collidable collidable = collisionStruct.Object;
						
						IInputHandler systemInputHandler = (collidable as IInputHandler);
						
						if(systemInputHandler != null)
						{
							// Handlers that ask for a release react only to a new A press from the
							// controlling player, or to Space while it is held.
							if(systemInputHandler.OnlyResolveAButtonIfHasBeenReleased())
							{
								if(
									(input.IsNewButtonPress(Buttons.A, ControllingPlayer, out pressingPlayerIndex)
									|| keyboardState.IsKeyDown(Keys.Space))
								)
								{
									//Ok, we have switched
									systemInputHandler.HandleAPressed(m_hero, collisionStruct);
								}
							}
							else
							{
								// All other handlers react on every frame that A or Space is held.
								systemInputHandler.HandleAPressed(m_hero, collisionStruct);	
							}
						}
					}
				}
				
				
				
				
				
				
				
				previousGamePadState = gamePadState;
				previousKeyboardState = keyboardState;
				
			}
		}
		private void ComputeStaticFps( GameTime gameTime)
		{
			if (StaticCounter == 0)
			{
				StaticRefTime = gameTime.TotalGameTime.TotalMilliseconds;
				StaticCounter++;
			}
			else
			{
				StaticCounter++;
				
				double diff = gameTime.TotalGameTime.TotalMilliseconds - StaticRefTime;
				
				if(diff > 1000)
				{
					StaticFps = StaticCounter;
					StaticCounter = 0;
				}
			}
			
		}

		public override void Draw(GameTime gameTime)
		{
			// Background color depends on difficulty: a later Clear replaces the first, so Medium
			// and HardCore get their own colors and any other level keeps the first one.
			ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, new Color(66, 32, 12), 0, 0);

			if (m_gamerLevel == EGamerLevel.Medium)
			{
				ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, new Color(30, 30, 30), 0, 0);
			}

			if (m_gamerLevel == EGamerLevel.HardCore)
			{
				ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, new Color(56, 87, 59), 0, 0);
			}

			SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
			
			// Dessin des procédures
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
				
					// Applies the point-filtered sampler to slot 0 inside the batch, before any
					// sprite is drawn.
					ScreenManager.GraphicsDevice.SamplerStates[0] = ourSamplerState;
					
					//Level draw
					m_level.Draw(spriteBatch, gameScreenDisplay);
				    
				    // The hero is drawn between the level and its nearest layer, so that layer
				    // appears in front of the hero.
				    m_hero.Draw(spriteBatch, gameScreenDisplay);
				    
					// draw nearest images
					m_level.DrawNearest(spriteBatch, gameScreenDisplay);
				    
				spriteBatch.End();

			// If the game is transitioning on or off, fade it out to black.
			if (TransitionPosition > 0)
			{
				ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
			}
			
		}
	}

	
}
