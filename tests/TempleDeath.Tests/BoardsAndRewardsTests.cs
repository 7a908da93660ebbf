using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using Highscores2;
using Microsoft.Xna.Framework;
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
            DateTime monday = new DateTime(2024, 5, 6, 10, 0, 0);
            List<string> before;
            using (TestGame game = new TestGame().Start())
            {
                // What GameplayScreen.AddHighscore records at the end of a run (deaths and seconds negated).
                Storage.Instance.AddHighscore(new Highscore(monday, "Guest", "Medium", -12, -135, (int)ECompletion.Tower, ""), ENetworkStatus.Local);
                Storage.Instance.AddHighscore(new Highscore(monday, "Guest", "Medium", -3, -61, (int)ECompletion.TheEnd, ""), ENetworkStatus.Local);
                Storage.Instance.AddHighscore(new Highscore(monday, "Guest", "Easy", 0, -50, (int)ECompletion.TheEnd, ""), ENetworkStatus.Local);

                HighScoreScreen board = OpenBoard(game, 0, 1);
                Assert.Contains("Local Top 10 Hardcore Platformances", Texts(Panel(board)));
                before = Rows(board);
                string date = monday.ToShortDateString();
                Assert.Equal(new[] { "1 Guest TheEnd 3 1' 1'' " + date, "2 Guest Tower 12 2' 15'' " + date }, before);

                game.Press(Keys.Escape);
                Assert.IsType<DifficultyMenuScreen>(game.Top);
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
                HighScoreScreen board = OpenBoard(game, 1, 0);
                Assert.Contains("Online Top 20 Normal Platformances", Texts(Panel(board)));
                Assert.Equal(12, Rows(board).Count);
                Assert.Equal(0, Scroll(game, board, Keys.Down));

                // Eight scores received from the network fill the table to its 20 rows.
                for (int i = 0; i < 8; i++)
                    Storage.Instance.AddHighscore(new Highscore(new DateTime(2024, 5, 6), "Remote" + i, "Easy", -i, -100, (int)ECompletion.TheEnd, ""), ENetworkStatus.FromNetwork);
                game.Frames(5);
                board.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(29)), false, false);
                Assert.Equal(12, Rows(board).Count);
                board.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1)), false, false);
                before = Rows(board);
                Assert.Equal(20, before.Count);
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

        /// <summary>
        /// Main menu Scores, Local (0) or Online (1), then Easy (0), Medium (1) or HardCore (2).
        /// </summary>
        private static HighScoreScreen OpenBoard(TestGame a_game, int a_board, int a_difficulty)
        {
            OpenIcon(a_game, ScoresIcon);
            Assert.IsType<ScoresMenuScreen>(a_game.Top);
            OpenIcon(a_game, a_board);
            Assert.IsType<DifficultyMenuScreen>(a_game.Top);
            OpenIcon(a_game, a_difficulty);
            return Assert.IsType<HighScoreScreen>(a_game.Top);
        }

        private static HighScorePanel Panel(HighScoreScreen a_board)
        {
            return Field<HighScorePanel>(a_board, "RootControl");
        }

        /// <summary>
        /// The board's rows, each its texts joined by spaces.
        /// </summary>
        private static List<string> Rows(HighScoreScreen a_board)
        {
            Controls.Control list = Field<Controls.Control>(Panel(a_board), "resultListControl");
            return Enumerable.Range(0, list.ChildCount).Select(i => string.Join(" ", Texts(list[i]))).ToList();
        }

        /// <summary>
        /// Holds the key for half a second; the board's view offset.
        /// </summary>
        private static int Scroll(TestGame a_game, HighScoreScreen a_board, Keys a_key)
        {
            a_game.Hold(a_key);
            a_game.Frames(30);
            a_game.ReleaseAll();
            a_game.Frames(1);
            return Field<Controls.ScrollTracker>(Panel(a_board), "scrollTracker").ViewRect.Y;
        }
    }
}
