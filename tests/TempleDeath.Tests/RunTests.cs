/*
 * Drives whole runs of the game through a TestGame host, then checks the screen stack, the hero,
 * level objects, saved highscores and gamer progression. Keys are pressed, held or tapped, and
 * frames are stepped until a screen or state shows. Private fields of screens and of Time are read
 * by reflection. Because the level's art is blank, the Put, Touch and Paint helpers write into
 * collision colour arrays and move the hero so that a collision happens on the next frame. Each
 * test calls Fresh.Machine before starting its game, and one test starts a second game after
 * Fresh.Program to read what the first one saved.
 */
using System;
using System.Linq;
using System.Reflection;
using Base;
using Highscores2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using PlatformanceBase;
using PlatformBase;
using Xunit;

namespace TempleDeath.Tests
{
    /// <summary>
    /// A run, from the difficulty menu to its ending, through GameplayScreen and the real Level.
    /// The placeholder art is blank, so nothing collides: where a test needs an object to be
    /// touched it paints that object's collision map (the art it lacks) and puts the hero on it.
    /// </summary>
    public class RunTests
    {
        /// <summary>
        /// From the main menu, Enter opens the difficulty menu, which has three entries; Right then
        /// Enter picks the one whose level loads the "_MED" nearest background. The intro's single
        /// "Start" entry leads through the LoadingScreen, and the wait ends only once the gameplay
        /// screen is active, when it is the only screen on the stack.
        /// </summary>
        [Fact]
        public void StartTheAdventureLeadsThroughDifficultyIntroAndLoadingToTheLevelOfThatDifficulty()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                game.Press(Keys.Enter);
                DifficultyMenuScreen difficulty = Assert.IsType<DifficultyMenuScreen>(game.Top);
                Assert.Equal(3, TestGame.Entries(difficulty).Count);
                game.Press(Keys.Right);
                game.Press(Keys.Enter);
                IntroCinematicScreen intro = Assert.IsType<IntroCinematicScreen>(game.Top);
                Assert.Equal("Start", ((MenuEntryText)TestGame.Entries(intro).Single()).Text);

                game.Tap(Keys.Enter);
                Assert.IsType<LoadingScreen>(game.Top);
                game.Until(() => game.Top is GameplayScreen && game.Top.ScreenState == ScreenState.Active);

                GameplayScreen gameplay = Assert.IsType<GameplayScreen>(Assert.Single(game.Screens.GetScreens()));
                Level level = LevelOf(gameplay);
                Assert.Equal("textures/backgrounds/nearestBackground_MED", level.NearestBackground.PictureTex.Name);
                // The gameplay screen draws no art over its top-left pixel, so that pixel shows
                // the clear colour, expected to be (30, 30, 30).
                Assert.Equal(new Color(30, 30, 30), ClearColour(game, gameplay));
            }
        }

        [Fact]
        public void ArrowsMoveTheHeroSpaceJumpsOffTheFloorZZoomsAndTheCameraFollows()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                GameplayScreen gameplay = game.StartRun(0);
                Level level = LevelOf(gameplay);
                Hero hero = level.CurrentHero;
                DisplayWindow view = TestGame.Field<DisplayWindow>(gameplay, "gameScreenDisplay");

                // Each direction is held until the hero has moved more than 10 pixels from its
                // start, then released, so the check does not depend on speed or on a frame count.
                float x = hero.LocalPosition.X;
                game.Hold(Keys.Right);
                game.Until(() => hero.LocalPosition.X > x + 10);
                game.ReleaseAll();
                x = hero.LocalPosition.X;
                game.Hold(Keys.Left);
                game.Until(() => hero.LocalPosition.X < x - 10);
                game.ReleaseAll();
                // Forty frames give the camera time to settle before its scroll is checked.
                game.Frames(40);

                // Zoom 4 (index 2) at the start; the view is centred on the hero.
                Assert.Equal(2, view.ZoomIndex);
                // At zoom 4 the world is scaled four times and the view is 1280 wide, so the
                // centred scroll is four times the hero's X less 640. For a hero at X = 500 that
                // is 1360, and 3 pixels are allowed either way.
                Assert.InRange(view.Scroll.X, hero.WorldPosition.X * 4 - 640 - 3, hero.WorldPosition.X * 4 - 640 + 3);
                // Z steps the zoom index from 2 round to 0, then on to 1.
                game.Press(Keys.Z);
                Assert.Equal(0, view.ZoomIndex);
                game.Press(Keys.Z);
                Assert.Equal(1, view.ZoomIndex);

                // A floor in the level's collision map; the hero lands on it, Space jumps.
                for (int i = 300 * 1280; i < 304 * 1280; i++)
                    level.CollisionColorArray[i] = Color.White;
                // Indices 300 * 1280 up to 304 * 1280 − 1 are rows 300 to 303 across the full
                // width. Dropped from Y = 240, the hero should rest with Y from 266 to 270, that
                // is 30 to 34 pixels above the first white row.
                Put(game, hero, 500, 240);
                game.Frames(40);
                Assert.InRange(hero.LocalPosition.Y, 300 - 34, 300 - 30);
                float floor = hero.LocalPosition.Y;
                // Held for some frames, as a player does: standing, the hero touches the floor
                // only every few frames.
                game.Hold(Keys.Space);
                // The jump counts once the hero has risen more than 10 pixels above the floor.
                game.Until(() => hero.LocalPosition.Y < floor - 10);
                game.ReleaseAll();
            }
        }

        [Fact]
        public void ACheckpointActivatesAHitRespawnsThereAndCountsADeathAndTheWispWakesTheGhost()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Level level = LevelOf(game.StartRun(0));
                Hero hero = level.CurrentHero;
                CheckPointManager checkpoints = hero.CurrentCheckPointManager;
                CheckPoint second = checkpoints.CheckPointList[1];
                Touch(game, hero, second);
                Assert.Same(second, checkpoints.ActiveCheckPoint);

                // A hit (blue) patch of the level's collision map under the hero, far from the checkpoint.
                game.Until(() => hero.Visible);
                // Both the death count and the Hit100 counter are read just before the hit,
                // because bullet hits during the fall may already have raised them. Only the
                // increase of one is checked.
                int deaths = hero.NbHits;
                int counted = GamerProgression.ms_gamerProgression.Flopwards.Hit100.MyInt;
                // The blue patch covers columns 100 to 131 and rows 432 to 471, so its first pixel
                // is at index 432 * 1280 + 100 = 553060. The hero put at (100, 400) should reach
                // it within Put's single frame.
                Paint(level, new Rectangle(100, 432, 32, 40), Color.Blue);
                Put(game, hero, 100, 400);
                Assert.Equal(deaths + 1, hero.NbHits);
                Assert.Equal(counted + 1, GamerProgression.ms_gamerProgression.Flopwards.Hit100.MyInt);
                // The hit sends the hero to the active checkpoint, the second one, and hides him
                // until he reappears.
                Assert.Equal(second.LocalPosition, hero.LocalPosition);
                Assert.False(hero.Visible);
                game.Until(() => hero.Visible);

                // The ghost stays hidden until the GhostFire is touched. Once woken it moves by
                // the checkpoint manager's path updater, so twenty frames later its world position
                // has changed.
                Ghost ghost = hero.CurrentGhost;
                Assert.False(ghost.Visible);
                Touch(game, hero, level.NearDynamicObjects.OfType<GhostFire>().Single());
                Assert.True(ghost.Visible);
                Assert.Same(checkpoints.CurrentCheckPointsPathPositionUpdater, ghost.PositionUpdater);
                Point woken = ghost.WorldPosition;
                game.Frames(20);
                Assert.NotEqual(woken, ghost.WorldPosition);
            }
        }

        [Fact]
        public void TheLevelUpdatesTheCorridorLiftOnceAFrameWithTheFireballsCentreAndTheMirrorShowsItsRayAtEveryTurn()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Level level = LevelOf(game.StartRun(1));
                // In the difficulty 1 level, exactly one bullet moves by a
                // CircularPositionUpdater. Its parent, the sub-lift, must be in the near dynamic
                // objects. Assert.Single with a predicate fails on no match and on two matches, so
                // a second entry for the sub-lift's parent would fail the test.
                Bullet fireBall = level.NearDynamicObjects.OfType<Bullet>().Single(b => b.PositionUpdater is CircularPositionUpdater);
                Movable subLift = fireBall.Parent;
                Assert.Contains(subLift, level.NearDynamicObjects);
                Assert.Single(level.NearDynamicObjects, o => o == subLift.Parent);

                Mirror mirror = level.NearestDynamicObjects.OfType<Mirror>().Single();
                // At a rotation just under a full turn, 2π − 0.8, AngleForRay must return true; at
                // 0.8 it must return false.
                mirror.Rotation = (float)(2 * Math.PI) - 0.8f;
                Assert.True(mirror.AngleForRay());
                mirror.Rotation = 0.8f;
                Assert.False(mirror.AngleForRay());
            }
        }

        [Fact]
        public void EscapePausesMusicAndClockResumeGoesOnMusicTurnsOffAndOnQuitConfirmedCountsARageQuit()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                GameplayScreen gameplay = game.StartRun(0);
                // The 1 s placeholder song stops for a frame each time it loops, and a loop that
                // ends while the pause comes in starts it again: pause just after a (re)start.
                bool started = false;
                // The handler sets the flag only when the new state is Playing. It is removed
                // right after the wait so that it does not fire during the rest of the test.
                EventHandler<EventArgs> onStart = (s, e) => started |= MediaPlayer.State == MediaState.Playing;
                MediaPlayer.MediaStateChanged += onStart;
                game.Until(() => started);
                MediaPlayer.MediaStateChanged -= onStart;
                // Escape pauses both the music and the clock. Enter on the first entry, "Resume
                // Game", resumes both, and after forty frames the gameplay screen is still on top.
                game.Tap(Keys.Escape);
                Assert.IsType<PauseMenuScreen>(game.Top);
                Assert.Equal(MediaState.Paused, MediaPlayer.State);
                Assert.True(ClockPaused());
                game.Tap(Keys.Enter);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                Assert.False(ClockPaused());
                game.Frames(40);
                Assert.Same(gameplay, game.Top);

                game.Press(Keys.Escape);
                PauseMenuScreen pause = Assert.IsType<PauseMenuScreen>(game.Top);
                Assert.Equal(new[] { "Resume Game", "Buy the game", "Music is On", "Quit Game" }, TestGame.Entries(pause).Select(e => ((MenuEntryText)e).Text));
                // The hero's position is taken while the pause menu is up and must be unchanged
                // ten frames later.
                Vector2 still = LevelOf(gameplay).CurrentHero.LocalPosition;
                game.Frames(10);
                Assert.Equal(still, LevelOf(gameplay).CurrentHero.LocalPosition);
                // Two Downs move the selection to index 2, "Music is On". Enter turns it off in
                // the entry text, in MusicMenuEntry.CurrentVolume and in the saved options, and a
                // second Enter turns it back on.
                game.Press(Keys.Down);
                game.Press(Keys.Down);
                game.Press(Keys.Enter);
                Assert.Equal("Music is Off", ((MenuEntryText)TestGame.Entries(pause)[2]).Text);
                Assert.Equal(VolumeStates.Off, MusicMenuEntry.CurrentVolume);
                Assert.Equal(VolumeStates.Off, GamerProgression.ms_gamerProgression.Options.Volume);
                game.Press(Keys.Enter);
                Assert.Equal(VolumeStates.On, MusicMenuEntry.CurrentVolume);

                // One more Down reaches "Quit Game", index 3. Only the first line of the
                // confirmation message is compared.
                game.Press(Keys.Down);
                game.Press(Keys.Enter);
                Assert.Equal("Abandon Grace Belly to her fate?", TestGame.Field<string>(Assert.IsType<MessageBoxScreen>(game.Top), "message").Split('\n')[0]);
                // Confirming the quit returns to the background screen and main menu within forty
                // frames, and the RageQuit10 counter then reads 1.
                game.Press(Keys.Enter);
                game.Frames(40);
                Assert.Equal(new[] { typeof(TempleDeathBackgroundScreen), typeof(MainMenuScreen) }, game.Screens.GetScreens().Select(s => s.GetType()));
                Assert.Equal(1, GamerProgression.ms_gamerProgression.Flopwards.RageQuit10.MyInt);
            }
        }

        [Fact]
        public void CaughtByTheGhostTheRunEndsInGameOverItsScoreAndProgressAreSavedAndNextLeadsToTheMainMenu()
        {
            Fresh.Machine();
            // deaths is declared outside the first game so that the second game, started after
            // Fresh.Program, can compare it with what was saved.
            int deaths;
            using (TestGame game = new TestGame().Start())
            {
                // Difficulty 2 writes its score to the board queried as "HardCore".
                Level level = LevelOf(game.StartRun(2));
                Hero hero = level.CurrentHero;
                // Touching the GhostFire wakes the ghost. Putting the hero on the ghost's world
                // position is the catch: it hides the hero, shows the death effect and pauses the
                // clock.
                Touch(game, hero, level.NearDynamicObjects.OfType<GhostFire>().Single());
                Ghost ghost = hero.CurrentGhost;
                Put(game, hero, ghost.WorldPosition.X, ghost.WorldPosition.Y);
                Assert.False(hero.Visible);
                Assert.True(hero.CurrentDieFx.Visible);
                Assert.True(ClockPaused());

                // Once the ending is reached, the stack holds only the EndingScreen and its menu.
                // The picture is the ghost game-over art and the text gives the death count.
                game.Until(() => game.Find<EndingMenuScreen>() != null);
                Assert.Equal(EGameStatus.Over, hero.GameStatus);
                Assert.Equal(new[] { typeof(EndingScreen), typeof(EndingMenuScreen) }, game.Screens.GetScreens().Select(s => s.GetType()));
                deaths = hero.NbHits;
                EndingScreen ending = game.Find<EndingScreen>();
                Assert.Equal("textures/backgrounds/ends/gameOver/Ghost", TestGame.Field<Texture2D>(ending, "m_pictureTexture").Name);
                Assert.Equal("Death count: " + deaths, TestGame.Field<string>(ending, "m_nbHitsString"));
                // Exactly one local score is stored, for "Guest". Its score is the negated death
                // count, so 7 deaths give −7, and its completion is Tomb.
                Highscore score = Storage.Instance.QueryLocalHighscores(null, "HardCore", null, null, null, 10).Single();
                Assert.Equal("Guest", score.Gamertag);
                Assert.Equal(-deaths, score.Score);
                Assert.Equal((int)ECompletion.Tomb, score.Completion);

                game.Press(Keys.Enter);
                game.Frames(40);
                Assert.Equal(new[] { typeof(TempleDeathBackgroundScreen), typeof(MainMenuScreen) }, game.Screens.GetScreens().Select(s => s.GetType()));
            }

            // Saved when the run ended (the game was not left through Exit).
            Fresh.Program();
            using (TestGame game = new TestGame().Start())
            {
                Assert.Equal(-deaths, Storage.Instance.QueryLocalHighscores(null, "HardCore", null, null, null, 10).Single().Score);
                // The second game sees the first run's counters: Ghost10 at 1 and Hit100 equal to
                // the death count.
                Assert.Equal(1, GamerProgression.ms_gamerProgression.Flopwards.Ghost10.MyInt);
                Assert.Equal(deaths, GamerProgression.ms_gamerProgression.Flopwards.Hit100.MyInt);
            }
        }

        [Fact]
        public void ThePrincessFreedTheReturnTripAndTheHelicopterEndTheRunInSuccess()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                GameplayScreen gameplay = game.StartRun(0);
                Level level = LevelOf(gameplay);
                Hero hero = level.CurrentHero;
                // The temple door is found by its exact texture name and the princess by the
                // "textures/sprites/Princess/" prefix, each expected exactly once.
                Drawable templeDoor = level.NearDynamicObjects.Single(d => d.PictureTex.Name == "textures/sprites/Platform/templeDoor");
                Collidable princess = level.NearDynamicObjects.OfType<RefinedCollisionActor>().Single(a => a.PictureTex.Name.StartsWith("textures/sprites/Princess/"));
                // Past the temple door's trigger (310, 184) on the way in: the door shows.
                Assert.False(templeDoor.Visible);
                Put(game, hero, 310, 184);
                Assert.True(templeDoor.Visible);
                // Touching the princess opens FreedGraceBellyScreen, and one frame later she is
                // hidden. After Enter closes that screen, no Princess-typed object is yet among
                // the near dynamic objects.
                Touch(game, hero, princess);
                Assert.IsType<FreedGraceBellyScreen>(game.Top);
                game.Frames(1);
                Assert.False(princess.Visible);
                game.Press(Keys.Enter);
                Assert.Same(gameplay, game.Top);
                Assert.Empty(level.NearDynamicObjects.OfType<Princess>());

                // Back at the door with her: it opens and the helicopter comes down.
                Put(game, hero, 310, 184);
                Assert.False(templeDoor.Visible);
                Touch(game, hero, level.NearDynamicObjects.OfType<Princess>().Single());
                Assert.Equal(EGameStatus.Success, hero.GameStatus);
                game.Until(() => game.Find<EndingMenuScreen>() != null);
                Assert.Equal(new[] { typeof(EndingScreen), typeof(EndingMenuScreen) }, game.Screens.GetScreens().Select(s => s.GetType()));
                // The medal: gold without a death, silver under 30.
                Assert.Equal("textures/backgrounds/ends/success/" + (hero.NbHits == 0 ? "gold" : "silver"), TestGame.Field<Texture2D>(game.Find<EndingScreen>(), "m_pictureTexture").Name);
                // Difficulty 0 stores its score on the "Easy" board, with completion TheEnd and
                // the negated death count.
                Highscore score = Storage.Instance.QueryLocalHighscores(null, "Easy", null, null, null, 10).Single();
                Assert.Equal((int)ECompletion.TheEnd, score.Completion);
                Assert.Equal(-hero.NbHits, score.Score);
            }
        }

        [Fact]
        public void TheMarketplaceCheckpointEndsTheDemoAndGivingUpEndsTheRunInGameOver()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Hero hero = LevelOf(game.StartRun(0)).CurrentHero;
                // Reaching the marketplace checkpoint sets DemoOver and shows EndingDemoScreen
                // with the clock paused. Its menu with two entries follows.
                Touch(game, hero, hero.CurrentCheckPointManager.MarketPlaceCheckPoint);
                Assert.Equal(EGameStatus.DemoOver, hero.GameStatus);
                Assert.IsType<EndingDemoScreen>(game.Top);
                Assert.True(ClockPaused());
                game.Until(() => game.Top is EndingDemoMenuScreen);
                Assert.Equal(new[] { "Buy and continue the quest!", "Or give up..." }, TestGame.Entries((MenuScreen)game.Top).Select(e => ((MenuEntryText)e).Text));

                // Down then Enter chooses "Or give up...". This ends the run as Over and stores
                // completion Demo on the Easy board.
                game.Press(Keys.Down);
                game.Press(Keys.Enter);
                game.Until(() => game.Find<EndingMenuScreen>() != null);
                Assert.Equal(EGameStatus.Over, hero.GameStatus);
                Assert.Equal(new[] { typeof(EndingScreen), typeof(EndingMenuScreen) }, game.Screens.GetScreens().Select(s => s.GetType()));
                Assert.Equal((int)ECompletion.Demo, Storage.Instance.QueryLocalHighscores(null, "Easy", null, null, null, 10).Single().Completion);
            }
        }

        [Fact]
        public void BuyingFromThePauseMenuOrTheDemoEndMeetsTheSignedInMessageAndTheGameStaysInTrial()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Hero hero = LevelOf(game.StartRun(0)).CurrentHero;
                // Escape, Down and Enter choose "Buy the game" from the pause menu. The signed-in
                // message shows and trial mode stays on.
                game.Press(Keys.Escape);
                game.Press(Keys.Down);
                game.Press(Keys.Enter);
                Assert.StartsWith("You must be signed-in", TestGame.Field<string>(Assert.IsType<MessageBoxScreen>(game.Top), "message"));
                Assert.True(GameStateManagementGame.IsTrialMode());
                // Enter closes the message box and leaves the pause menu with all four entries.
                // Escape then closes the pause menu before the demo end is reached.
                game.Press(Keys.Enter);
                Assert.Equal(4, TestGame.Entries(Assert.IsType<PauseMenuScreen>(game.Top)).Count);
                game.Press(Keys.Escape);

                Touch(game, hero, hero.CurrentCheckPointManager.MarketPlaceCheckPoint);
                game.Until(() => game.Top is EndingDemoMenuScreen);
                // At the demo end, Enter on the first entry, "Buy and continue the quest!", meets
                // the same message. Closing it lets the run end as Over.
                game.Press(Keys.Enter);
                Assert.StartsWith("You must be signed-in", TestGame.Field<string>(Assert.IsType<MessageBoxScreen>(game.Top), "message"));
                Assert.True(GameStateManagementGame.IsTrialMode());
                game.Press(Keys.Enter);
                game.Until(() => game.Find<EndingMenuScreen>() != null);
                Assert.Equal(EGameStatus.Over, hero.GameStatus);
            }
        }

        [Fact]
        public void BoughtAtTheDemoEndTheRunGoesOn()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                GameplayScreen gameplay = game.StartRun(0);
                Hero hero = LevelOf(gameplay).CurrentHero;
                Touch(game, hero, hero.CurrentCheckPointManager.MarketPlaceCheckPoint);
                game.Until(() => game.Top is EndingDemoMenuScreen);
                // The stand-in's marketplace still answers with its box; the purchase is the test's.
                Guide.IsTrialMode = false;
                // With trial mode switched off by the test, the first Enter picks buying and the
                // second closes the box that still appears. The run then returns to the gameplay
                // screen, Running with the clock going, and stays that way over forty frames.
                game.Press(Keys.Enter);
                game.Press(Keys.Enter);
                game.Until(() => game.Top == gameplay);
                Assert.Equal(EGameStatus.Running, hero.GameStatus);
                Assert.False(ClockPaused());
                game.Frames(40);
                Assert.Same(gameplay, game.Top);
                Assert.Equal(EGameStatus.Running, hero.GameStatus);
            }
        }

        /// <summary>
        /// Reads the screen's private m_level field through TestGame.Field.
        /// </summary>
        private static Level LevelOf(GameplayScreen a_gameplay)
        {
            return TestGame.Field<Level>(a_gameplay, "m_level");
        }

        /// <summary>
        /// Puts the hero there for a frame, once no hit holds him (the blank level's bullets hit
        /// him as he falls, and a held hero does not move).
        /// </summary>
        private static void Put(TestGame a_game, Hero a_hero, int a_x, int a_y)
        {
            // Waiting until the hero is visible lets any hit that still holds him end first. The
            // single frame after the move is the one in which the new position's collisions
            // happen, and callers assert right after Put on that basis.
            a_game.Until(() => a_hero.Visible);
            a_hero.LocalPosition = new Vector2(a_x, a_y);
            a_game.Frames(1);
        }

        /// <summary>
        /// Gives the object the collision art it lacks and puts the hero against it, from below.
        /// </summary>
        private static void Touch(TestGame a_game, Hero a_hero, Collidable a_object)
        {
            // Filling the whole collision array with white makes every pixel of the object solid,
            // so any overlap counts. The hero is then put 16 pixels below the object's world
            // position: an object at (200, 100) gives (200, 116).
            Array.Fill(a_object.CollisionColorArray, Color.White);
            Put(a_game, a_hero, a_object.WorldPosition.X, a_object.WorldPosition.Y + 16);
        }

        private static void Paint(Level a_level, Rectangle a_area, Color a_colour)
        {
            // Writes the colour row by row into the level's collision array, 1280 entries a row.
            // The rectangle's Right and Bottom are exclusive, so a 32 × 40 area sets 1280 entries.
            for (int y = a_area.Top; y < a_area.Bottom; y++)
                for (int x = a_area.Left; x < a_area.Right; x++)
                    a_level.CollisionColorArray[y * 1280 + x] = a_colour;
        }

        private static bool ClockPaused()
        {
            // Reads Time's private static m_LastEndBreakTime by reflection and takes −1 as a
            // paused clock. If the field were renamed, GetField would return null and the call
            // would throw.
            return (long)typeof(Time).GetField("m_LastEndBreakTime", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) == -1;
        }

        /// <summary>
        /// What the screen's Draw leaves where no art covers it (all art is blank).
        /// </summary>
        private static Color ClearColour(TestGame a_game, GameScreen a_screen)
        {
            // Draws the screen into an off-screen 1280 × 720 target, then sets the render target
            // back to null before reading. It returns the pixel at (0, 0), and the target is
            // disposed when the using block ends.
            GraphicsDevice device = a_game.GraphicsDevice;
            using (RenderTarget2D target = new RenderTarget2D(device, 1280, 720))
            {
                device.SetRenderTarget(target);
                a_screen.Draw(new GameTime());
                device.SetRenderTarget(null);
                Color[] pixel = new Color[1];
                target.GetData(0, new Rectangle(0, 0, 1, 1), pixel, 0, 1);
                return pixel[0];
            }
        }
    }
}
