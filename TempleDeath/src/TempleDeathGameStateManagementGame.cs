namespace TempleDeath
{
  using System;

#if XBOX360
  using System.IO.IsolatedStorage;
  using Microsoft.Xna.Framework.Storage;
#endif // XBOX360

#if WINDOWS
using Microsoft.Win32;
#endif

  using Base;
  using Highscores2;
  using PlatformanceBase;

  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.Input;

  using GamerServices = Microsoft.Xna.Framework.GamerServices;

  public class   TempleDeathGameStateManagementGame : PlatformanceBaseGame
	{
		public TempleDeathGameStateManagementGame () : base (EFps.FPS25)
		{
    }

    protected override ScreenManager CreateScreenManager (Microsoft.Xna.Framework.Game game)
    {
      return new ScreenManagerTempleDeath (this);
    }

		/// <summary>
		/// The main game methods.
		/// </summary>
    protected override void Initialize ()
    {
      // Ici mettre TOUS les elements communs a la plateforme windows/xbox
      base.Initialize ();

      // Le premier element a traiter en chargement de jeu soit etre la memoire du joueur
      GamerProgression.OnEnteringGame ();

      TempleDeathSingleton.Initialize (screenManager, Content);
      SetRealMarketPlace (true);

      if (!IsTrialMode ())
      {
        OnExitingTrialMode (this);
      }

      TempleDeathCompletionEnumCreator _completionCreator = new TempleDeathCompletionEnumCreator ();
      PlatformanceCompletionEnum       .m_Creator = _completionCreator;

      EndingScreen.m_GameOverPictures = new string []
      {
        @"textures/backgrounds/ends/gameOver/Ghost"        , 
        @"textures/backgrounds/ends/gameOver/leaveActress"  ,  
        @"textures/backgrounds/ends/gameOver/snakeRoom"    ,   
        @"textures/backgrounds/ends/gameOver/lavaSprings"    ,  
        @"textures/backgrounds/ends/gameOver/tower"        ,
        @"textures/backgrounds/ends/gameOver/mineDigger"    ,   
        @"textures/backgrounds/ends/gameOver/poolWheel"    ,    
        @"textures/backgrounds/ends/gameOver/poolDoor"     ,     
        @"textures/backgrounds/ends/gameOver/platforms"    ,     
        @"textures/backgrounds/ends/gameOver/boulder"      ,       
        @"textures/backgrounds/ends/gameOver/circus"        ,  
        @"textures/backgrounds/ends/gameOver/leaveActress"  ,  
      };
      EndingScreen.m_DemoOverPicture = @"textures/backgrounds/ends/demoOver/demoOver"; 

      //Load the background screen.
      screenManager.AddScreen (new TempleDeathBackgroundScreen (), null);

      // Activate the first screens.
      AddMainMenuScreen ();
    }

    protected override Storage AttachStorage (Microsoft.Xna.Framework.Game a_game, bool a_autosave)
    {
      return TempleDeathStorage.Attach (this, false);
    }

    //Unload the game.
    //If we want to do some finalisation before exiting the game (for ex : save some data)
    protected override void OnExiting (object sender, EventArgs args)
    {
      base.OnExiting (sender, args);

      GamerProgression.OnExitingGameSequence ();
    }

    /// <summary>
    /// load the layout and the content of the main menu
    /// </summary>
    private void    AddMainMenuScreen ()
    {
      // define the panel layout for the screens
      IMenuEntriesLayouter _layout = null;

      if (IsTrialMode ())
      {
        _layout = new GridMenuLayouter (6, 150, 150, TempleDeathLayoutPositions.With6IconsPos);
      }
      else
      {
        _layout = new GridMenuLayouter (6, 150, 150, TempleDeathLayoutPositions.With5IconsPos);
      }
      screenManager.AddScreen (new MainMenuScreen (_layout), null);

      // Set options parameters.
      GamerProgression.SetOptionsParams ();
    }
  }
}
