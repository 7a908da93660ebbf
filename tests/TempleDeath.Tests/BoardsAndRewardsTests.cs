/*
 * Tests of the score boards, rewards and flopwards. Each test starts from Fresh.Machine, drives a
 * TestGame through menus and gameplay, then leaves through ExitAndDispose so the game saves, calls
 * Fresh.Program to reset statics without touching storage, and checks that a second TestGame shows
 * the same state. The private helpers read private fields through TestGame.Field: the reward
 * arrays of the managers, and the board's panel, rows and scroll tracker. OpenIcon and Texts come
 * from MenuPagesTests through the using static. State is shared through Storage.Instance,
 * GamerProgression.ms_gamerProgression and the TempleDeathSingleton managers, so the order reset,
 * play, exit, reset matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using Highscores2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static TempleDeath.Tests.MenuPagesTests;

namespace TempleDeath.Tests
{
    public class BoardsAndRewardsTests
    {
        // Main menu icons: Play, Scores, Rewards, ...
        private const int ScoresIcon = 1;
        private const int RewardsIcon = 2;

        [Fact]
        public void TheLocalBoardListsTheRunsOfItsDifficultyBestFirstGoesBackAndIsTheSameAfterARestart()
        {
            Fresh.Machine();
            // A fixed date keeps the expected rows known; the date text is built with
            // ToShortDateString, so it follows the culture the tests run under.
            DateTime monday = new DateTime(2024, 5, 6, 10, 0, 0);
            List<string> before;
            using (TestGame game = new TestGame().Start())
            {
                // What GameplayScreen.AddHighscore records at the end of a run (deaths and seconds negated).
                Storage.Instance.AddHighscore(new Highscore(monday, "Guest", "Medium", -12, -135, (int)ECompletion.Tower, ""), ENetworkStatus.Local);
                // Deaths and seconds are negated, so the board shows them positive: -61 seconds
                // becomes 1' 1'' and -135 becomes 2' 15''.
                Storage.Instance.AddHighscore(new Highscore(monday, "Guest", "Medium", -3, -61, (int)ECompletion.TheEnd, ""), ENetworkStatus.Local);
                // An Easy run, which must not appear on the Medium board opened below.
                Storage.Instance.AddHighscore(new Highscore(monday, "Guest", "Easy", 0, -50, (int)ECompletion.TheEnd, ""), ENetworkStatus.Local);

                // Board 0 is Local, difficulty 1 is Medium.
                HighScoreScreen board = OpenBoard(game, 0, 1);
                Assert.Contains("Local Top 10 Hardcore Platformances", Texts(Panel(board)));
                before = Rows(board);
                string date = monday.ToShortDateString();
                Assert.Equal(new[] { "1 Guest TheEnd 3 1' 1'' " + date, "2 Guest Tower 12 2' 15'' " + date }, before);

                // Escape goes back one page, from the board to the difficulty menu.
                game.Press(Keys.Escape);
                Assert.IsType<DifficultyMenuScreen>(game.Top);
                // Exiting saves through OnExiting before Fresh.Program drops Storage.Instance, so
                // the second game must read the rows back from storage.
                game.ExitAndDispose();
            }

            Fresh.Program();
            using (TestGame game = new TestGame().Start())
            {
                Assert.Equal(before, Rows(OpenBoard(game, 0, 1)));
            }
        }

        [Fact]
        public void TheOnlineBoardRefreshesThirtySecondsAfterANewOnlineScoreScrollsAndIsTheSameAfterARestart()
        {
            Fresh.Machine();
            List<string> before;
            using (TestGame game = new TestGame().Start())
            {
                // Board 1 is Online; difficulty 0 is Easy, titled Normal.
                HighScoreScreen board = OpenBoard(game, 1, 0);
                Assert.Contains("Online Top 20 Normal Platformances", Texts(Panel(board)));
                // A fresh machine's online Easy board already holds 12 rows, which fit the screen,
                // so Down does not scroll.
                Assert.Equal(12, Rows(board).Count);
                Assert.Equal(0, Scroll(game, board, Keys.Down));

                // Eight scores received from the network fill the table to its 20 rows.
                for (int i = 0; i < 8; i++)
                    Storage.Instance.AddHighscore(new Highscore(new DateTime(2024, 5, 6), "Remote" + i, "Easy", -i, -100, (int)ECompletion.TheEnd, ""), ENetworkStatus.FromNetwork);
                // The board adds up elapsed time: 29 seconds is short of the refresh, so the new
                // scores are not shown yet.
                board.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(29)), false, false);
                Assert.Equal(12, Rows(board).Count);
                // Two more seconds make 31, past 30, so the board reloads and shows the eight
                // network scores.
                board.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(2)), false, false);
                before = Rows(board);
                Assert.Equal(20, before.Count);
                // Remote0 has -0 deaths and -100 seconds, shown as 0 deaths and 1' 40'', the best
                // of the eight.
                Assert.StartsWith("1 Remote0 TheEnd 0 1' 40''", before[0]);

                // Now taller than the screen: Down scrolls, Up comes back.
                Assert.True(Scroll(game, board, Keys.Down) > 0);
                Assert.Equal(0, Scroll(game, board, Keys.Up));
                game.ExitAndDispose();
            }

            Fresh.Program();
            using (TestGame game = new TestGame().Start())
            {
                Assert.Equal(before, Rows(OpenBoard(game, 1, 0)));
            }
        }

        [Fact]
        public void ASuccessEndingUnlocksTheRewardOfItsDifficultyAndDeathsAnnouncesItOnceAndTheRewardsPageShowsItAfterARestart()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                // One Right press on the difficulty icons picks Medium.
                GameplayScreen run = game.StartRun(1);
                PlatformanceBase.Hero hero = TestGame.Field<PlatformanceBase.Hero>(run, "m_hero");
                // Setting the hit count and Success ends the run as a success with 12 deaths.
                hero.NbHits = 12;
                hero.GameStatus = PlatformBase.EGameStatus.Success;
                game.Until(() => game.Find<EndingScreen>() != null);

                BBRewards rewards = GamerProgression.ms_gamerProgression.Rewards;
                Assert.Equal(new[] { (int)ERewardStatus.BlackBra }, Earned(TempleDeathSingleton.RewardsManager));
                // Its banner is drawn over the screens, frame after frame, for three and a half seconds.
                BaseRewardItem banner = Items(TempleDeathSingleton.RewardsManager)[(int)ERewardStatus.BlackBra];
                // ClockMs counts down frame by frame, so after one frame it lies strictly between
                // 0 and its start value.
                int clock = banner.ClockMs;
                game.Frames(1);
                Assert.InRange(banner.ClockMs, 1, clock - 1);
                game.Frames(250);
                Assert.True(banner.ClockMs <= 0);

                // The same ending again wins nothing new; 30 deaths or none win the other rewards of the difficulty.
                TempleDeathSingleton.RewardsManager.Win(EGamerLevel.Medium, 12);
                Assert.True(banner.ClockMs <= 0);
                // On Medium, 30 deaths earns Photo and 0 deaths earns SuperStar, as the next
                // asserts check; rewards of other difficulties stay off.
                TempleDeathSingleton.RewardsManager.Win(EGamerLevel.Medium, 30);
                TempleDeathSingleton.RewardsManager.Win(EGamerLevel.Medium, 0);
                Assert.True(rewards.Photo.MyBool && rewards.SuperStar.MyBool);
                Assert.False(rewards.PostCard.MyBool || rewards.Poster.MyBool || rewards.EternalStar.MyBool);
                game.ExitAndDispose();
            }

            Fresh.Program();
            using (TestGame game = new TestGame().Start())
            {
                // After the restart, the rewards page shows what was saved.
                OpenIcon(game, RewardsIcon);
                Assert.IsType<AwardsMenuScreen>(game.Top);
                int[] earned = { (int)ERewardStatus.Photo, (int)ERewardStatus.BlackBra, (int)ERewardStatus.SuperStar };
                Assert.Equal(earned, Earned(TempleDeathSingleton.RewardsManager));
                Assert.Equal(earned, Shown(game, TempleDeathSingleton.RewardsManager));
            }
        }

        [Fact]
        public void DeathsTheGhostThePoolSoCloseAndRageQuitsAdvanceTheFlopwardsAndTheirPageShowsThemAfterARestart()
        {
            Fresh.Machine();
            int hits, hitsAtExit;
            using (TestGame game = new TestGame().Start())
            {
                // A player who has been caught by the ghost 8 times, quit 9 runs and (below) died 99 times.
                BBFlopwards flopwards = GamerProgression.ms_gamerProgression.Flopwards;
                // Both counters sit one short of 10, so a single further event reaches the
                // threshold.
                flopwards.Ghost10.MyInt = 8;
                flopwards.RageQuit10.MyInt = 9;
                BaseRewardItem[] items = Items(TempleDeathSingleton.FlopwardsManager);

                // With blank art the hero falls and may be hit already: count from here.
                GameplayScreen run = game.StartRun(0);
                // Set only once the run is active, so that hits already taken while loading do not
                // count toward the 99.
                flopwards.Hit100.MyInt = 99;
                hits = flopwards.Hit500.MyInt;
                // One hit takes Hit100 to 100 and each larger counter one step up from its base.
                TestGame.Field<PlatformanceBase.Hero>(run, "m_hero").HandleHit(null);
                Assert.Equal(new[] { 100, hits + 1, hits + 1, hits + 1 }, new[] { flopwards.Hit100.MyInt, flopwards.Hit500.MyInt, flopwards.Hit1000.MyInt, flopwards.Hit2000.MyInt });
                Assert.True(items[(int)EFlopwardsStatus.Hit100].ClockMs > 0);

                // Pause, Quit Game (Resume, Buy, Music, Quit), accept.
                game.Press(Keys.Escape);
                for (int i = 0; i < 3; i++)
                    game.Tap(Keys.Down);
                game.Tap(Keys.Enter);
                game.Hold(Keys.Enter);
                game.Frames(1);
                game.ReleaseAll();
                Assert.Equal(10, flopwards.RageQuit10.MyInt);
                Assert.True(items[(int)EFlopwardsStatus.RageQuit10].ClockMs > 0);
                game.Until(() => game.Top is MainMenuScreen);

                // Caught by the ghost while swimming, in the pool, then at the last checkpoint.
                run = game.StartRun(0);
                PlatformanceBase.Hero hero = TestGame.Field<PlatformanceBase.Hero>(run, "m_hero");
                Level level = TestGame.Field<Level>(run, "m_level");
                // The pre-rotor checkpoint makes this death by the ghost count as a death in the
                // pool.
                ReachCheckpoint(hero, level, "m_checkPoint_preRotor");
                // Game over counts one ghost catch, 9 in all, and sets GhostPool; SoClose stays
                // off.
                hero.GameStatus = PlatformBase.EGameStatus.Over;
                game.Until(() => game.Find<EndingScreen>() != null);
                Assert.Equal(9, flopwards.Ghost10.MyInt);
                Assert.True(flopwards.GhostPool.MyBool);
                Assert.False(flopwards.SoClose.MyBool);
                ReachCheckpoint(hero, level, "m_checkPoint_circus");
                // At the circus checkpoint a ghost catch makes Ghost10 reach 10 and sets SoClose.
                TempleDeathSingleton.FlopwardsManager.HeroGhosted(level);
                Assert.Equal(10, flopwards.Ghost10.MyInt);
                Assert.True(flopwards.SoClose.MyBool);
                // What no unlock saved is kept by the exit.
                hero.HandleHit(null);
                hitsAtExit = flopwards.Hit500.MyInt;
                game.ExitAndDispose();
            }

            Fresh.Program();
            using (TestGame game = new TestGame().Start())
            {
                OpenIcon(game, RewardsIcon);
                // Enter on the rewards page opens the flopwards page; the frames let the
                // transition finish.
                game.Tap(Keys.Enter);
                game.Frames(20);
                Assert.IsType<FlopwardsMenuScreen>(game.Top);
                int[] earned = { (int)EFlopwardsStatus.Hit100, (int)EFlopwardsStatus.Ghost10, (int)EFlopwardsStatus.GhostPool,
                                 (int)EFlopwardsStatus.SoClose, (int)EFlopwardsStatus.RageQuit10 };
                Assert.Equal(earned, Earned(TempleDeathSingleton.FlopwardsManager));
                Assert.Equal(earned, Shown(game, TempleDeathSingleton.FlopwardsManager));
                Assert.Equal(hitsAtExit, GamerProgression.ms_gamerProgression.Flopwards.Hit500.MyInt);
            }
        }

        /// <summary>
        /// What the hero's touching a checkpoint of the level does.
        /// </summary>
        private static void ReachCheckpoint(PlatformanceBase.Hero a_hero, Level a_level, string a_checkpoint)
        {
            // Sets the checkpoint through the hero's checkpoint manager, as touching it in play
            // would.
            a_hero.CurrentCheckPointManager.SetCurrentCheckpoint(TestGame.Field<PlatformanceBase.CheckPoint>(a_level, a_checkpoint), a_hero);
        }

        private static BaseRewardItem[] Items(BaseRewardsManager a_manager)
        {
            // The array is indexed by the ERewardStatus or EFlopwardsStatus values the tests use.
            return TestGame.Field<BaseRewardItem[]>(a_manager, "m_rewardsArray");
        }

        private static int[] Earned(BaseRewardsManager a_manager)
        {
            BaseRewardItem[] items = Items(a_manager);
            // Returns, in ascending order, the indices whose IsDone is true, so expected arrays
            // must be listed in enum order.
            return Enumerable.Range(0, items.Length).Where(i => items[i].IsDone()).ToArray();
        }

        /// <summary>
        /// The pictures the screens draw, seen in a frame drawn into a target: the art is blank,
        /// so every picture is first given a visible colour.
        /// </summary>
        private static int[] Shown(TestGame a_game, BaseRewardsManager a_manager)
        {
            GraphicsDevice device = a_game.GraphicsDevice;
            BaseRewardItem[] items = Items(a_manager);
            // A 4 by 4 red texture that every reward picture uses, so a drawn picture stands out
            // against the black clear.
            Texture2D red = new Texture2D(device, 4, 4);
            red.SetData(Enumerable.Repeat(Color.Red, 16).ToArray());
            foreach (BaseRewardItem item in items)
                item.PictureTex = red;

            // One colour per pixel of a 1280 by 720 target, stored row after row.
            Color[] pixels = new Color[1280 * 720];
            using (RenderTarget2D target = new RenderTarget2D(device, 1280, 720))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Black);
                // Draws the whole stack of screens once into the target, then goes back to the
                // back buffer before reading.
                a_game.Screens.Draw(new GameTime());
                device.SetRenderTarget(null);
                target.GetData(pixels);
            }
            return Enumerable.Range(0, items.Length)
                .Where(i => pixels[(items[i].RewardScreenPos.Y + 1) * 1280 + items[i].RewardScreenPos.X + 1] == Color.Red).ToArray();
        }

        /// <summary>
        /// Main menu Scores, Local (0) or Online (1), then Easy (0), Medium (1) or HardCore (2).
        /// </summary>
        private static HighScoreScreen OpenBoard(TestGame a_game, int a_board, int a_difficulty)
        {
            // Three icon choices: Scores on the main menu, then the board, then the difficulty.
            OpenIcon(a_game, ScoresIcon);
            Assert.IsType<ScoresMenuScreen>(a_game.Top);
            OpenIcon(a_game, a_board);
            Assert.IsType<DifficultyMenuScreen>(a_game.Top);
            OpenIcon(a_game, a_difficulty);
            return Assert.IsType<HighScoreScreen>(a_game.Top);
        }

        private static HighScorePanel Panel(HighScoreScreen a_board)
        {
            // The screen's root control is the panel that holds the title, the rows and the scroll
            // tracker.
            return TestGame.Field<HighScorePanel>(a_board, "RootControl");
        }

        /// <summary>
        /// The board's rows, each its texts joined by spaces.
        /// </summary>
        private static List<string> Rows(HighScoreScreen a_board)
        {
            Controls.Control list = TestGame.Field<Controls.Control>(Panel(a_board), "resultListControl");
            // Each child of the list control is a row; the texts of a row are joined by single
            // spaces.
            return Enumerable.Range(0, list.ChildCount).Select(i => string.Join(" ", Texts(list[i]))).ToList();
        }

        /// <summary>
        /// Holds the key for half a second; the board's view offset.
        /// </summary>
        private static int Scroll(TestGame a_game, HighScoreScreen a_board, Keys a_key)
        {
            // Thirty frames held, then a frame released so the tracker settles; ViewRect.Y is 0
            // when the view is at the top.
            a_game.Hold(a_key);
            a_game.Frames(30);
            a_game.ReleaseAll();
            a_game.Frames(1);
            return TestGame.Field<Controls.ScrollTracker>(Panel(a_board), "scrollTracker").ViewRect.Y;
        }
    }
}
