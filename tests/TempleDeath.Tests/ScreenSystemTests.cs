/*
 * Drives the screen stack of a running TestGame, sending input through frames and key taps. Small
 * probe screens count the input and unload calls they get. OffsetProbe records where a scrolling
 * panel draws it. The checks cover screen transitions and popups, how InputState reports presses
 * per player, grid menu movement, panel scrolling, hit box scaling, input combos and timers. The
 * last two tests walk the real main menu into the scores screen and back, and through the quit
 * confirmation. ExitRequested reads MonoGame's private platform state, because the Exiting event
 * is never raised here.
 */
using System;
using System.Reflection;
using Base;
using Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace TempleDeath.Tests
{
    /// <summary>
    /// The screen system the menus rest on (ScreenManager, GameScreen, InputState, MenuScreen,
    /// MessageBoxScreen, ScrollingPanelControl), then jobs 2 (menus) and 3 (quit) through the
    /// real main menu.
    /// </summary>
    public class ScreenSystemTests
    {
        /// <summary>
        /// Counts the HandleInput and UnloadContent calls it receives. This shows which screen got
        /// input and that it was unloaded only once.
        /// </summary>
        private class ProbeScreen : GameScreen
        {
            public int Inputs;
            public int Unloads;

            public ProbeScreen(double a_onSeconds, double a_offSeconds, bool a_popup)
            {
                TransitionOnTime = TimeSpan.FromSeconds(a_onSeconds);
                TransitionOffTime = TimeSpan.FromSeconds(a_offSeconds);
                IsPopup = a_popup;
            }

            public override void HandleInput(InputState input)
            {
                Inputs++;
            }

            public override void UnloadContent()
            {
                Unloads++;
            }
        }

        /// <summary>
        /// Adds the given number of empty entries, so the layouter alone decides where the
        /// selection moves.
        /// </summary>
        private class ProbeMenu : MenuScreen
        {
            public ProbeMenu(IMenuEntriesLayouter a_layouter, int a_entries)
                : base(a_layouter)
            {
                for (int i = 0; i < a_entries; i++)
                    MenuEntries.Add(new MenuEntry());
            }
        }

        /// <summary>
        /// Wraps a single control as the screen's RootControl so the panel gets drawn and updated.
        /// </summary>
        private class PanelScreen : SingleControlScreen
        {
            public PanelScreen(Control a_root)
            {
                RootControl = a_root;
            }
        }

        /// <summary>
        /// Records where its parent draws it, which shows how far a panel has scrolled.
        /// </summary>
        private class OffsetProbe : Control
        {
            public Vector2 Offset;

            public override void Draw(DrawContext context)
            {
                // Stores the offset its parent gives it. When the panel scrolls down, Y becomes
                // more negative.
                Offset = context.DrawOffset;
            }
        }

        /// <summary>
        /// Whether Game.Exit has been asked for: MonoGame raises Exiting only from Game.Run, so the
        /// request is read where its platform keeps it.
        /// </summary>
        private static bool ExitRequested(TestGame a_game)
        {
            // This depends on Game's private Platform field and the platform's private _isExiting
            // counter. If either is renamed, the lookup fails with a null reference.
            object platform = typeof(Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_game);
            return (int)platform.GetType().GetField("_isExiting", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(platform) > 0;
        }

        [Fact]
        public void ScreensComeOnCoverWhatIsBelowUnlessPopupAndOnlyTheTopOneGetsInputUntilItExits()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                MainMenuScreen menu = game.Find<MainMenuScreen>();
                // This screen takes two seconds to come on and two to go off, and it is not a
                // popup, so it covers the main menu.
                ProbeScreen lower = new ProbeScreen(2, 2, false);
                game.Screens.AddScreen(lower, null);
                game.Frames(1);
                Assert.Equal(ScreenState.TransitionOn, lower.ScreenState);
                // A screen is active while it is still coming on, so it already takes input.
                Assert.True(lower.IsActive);
                game.Until(() => lower.ScreenState == ScreenState.Active);
                Assert.Equal(255, lower.TransitionAlpha);
                // A non-popup on top hides the menu under it and makes it inactive.
                Assert.Equal(ScreenState.Hidden, menu.ScreenState);
                Assert.False(menu.IsActive);

                // With zero transition times, the popup is fully on within the two frames.
                ProbeScreen popup = new ProbeScreen(0, 0, true);
                game.Screens.AddScreen(popup, null);
                int lowerInputs = lower.Inputs;
                game.Frames(2);
                Assert.Equal(ScreenState.Active, popup.ScreenState);
                Assert.NotEqual(0, popup.Inputs);
                // The popup leaves the screen below it drawn as Active, but not IsActive, and its
                // input count does not change.
                Assert.Equal(ScreenState.Active, lower.ScreenState);
                Assert.False(lower.IsActive);
                Assert.Equal(lowerInputs, lower.Inputs);

                // No off time: gone at once, and only once.
                popup.ExitScreen();
                popup.ExitScreen();
                Assert.DoesNotContain(popup, game.Screens.GetScreens());
                Assert.Equal(1, popup.Unloads);

                game.Frames(1);
                Assert.True(lower.IsActive);
                lower.ExitScreen();
                game.Frames(1);
                // The two-second off time keeps the screen in the stack, with no input, until the
                // transition ends.
                Assert.Equal(ScreenState.TransitionOff, lower.ScreenState);
                lowerInputs = lower.Inputs;
                game.Until(() => Array.IndexOf(game.Screens.GetScreens(), lower) < 0);
                Assert.DoesNotContain(lower, game.Screens.GetScreens());
                Assert.Equal(lowerInputs, lower.Inputs);
                Assert.Equal(1, lower.Unloads);
                // With the covering screen gone, the menu comes back to Active and takes input
                // again.
                game.Until(() => menu.ScreenState == ScreenState.Active);
                Assert.True(menu.IsActive);
            }
        }

        [Fact]
        public void InputReportsAPressOnceForTheGivenPlayerOrWhoeverPressedAndTheKeyboardCountsForAll()
        {
            Fresh.Machine();
            // The game is not started here. InputState only needs the keys held through TestGame.
            using (TestGame game = new TestGame())
            {
                InputState input = new InputState();
                PlayerIndex who;
                game.Hold(Keys.Enter);
                // Enter held since the previous update counts as a press. With no player given it
                // is reported for PlayerIndex.One. When a player is given, the keyboard counts for
                // that player too.
                input.Update();
                Assert.True(input.IsMenuSelect(null, out who));
                Assert.Equal(PlayerIndex.One, who);
                Assert.True(input.IsMenuSelect(PlayerIndex.Three, out who));
                Assert.Equal(PlayerIndex.Three, who);
                // A second update with Enter still held is no new press.
                input.Update();
                Assert.False(input.IsMenuSelect(null, out who));

                game.ReleaseAll();
                input.Update();
                // The state is set after the update, so pad slot 2 shows B as newly pressed. It is
                // reported as PlayerIndex.Three, is not seen for PlayerIndex.One, and B does not
                // count as select.
                input.CurrentGamePadStates[2] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.B);
                Assert.True(input.IsMenuCancel(null, out who));
                Assert.Equal(PlayerIndex.Three, who);
                Assert.False(input.IsMenuCancel(PlayerIndex.One, out who));
                Assert.False(input.IsMenuSelect(null, out who));
            }
        }

        [Fact]
        public void AGridMenuMovesOneCellAtATimeAndStopsAtItsEdges()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                // Three columns, five entries:  0 1 2 / 3 4
                ProbeMenu menu = new ProbeMenu(new GridMenuLayouter(3, 100, 100, Vector2.Zero), 5);
                game.Screens.AddScreen(menu, null);
                game.Frames(1);
                Keys[] keys = { Keys.Right, Keys.Right, Keys.Right, Keys.Down, Keys.Left, Keys.Down, Keys.Right, Keys.Left, Keys.Left, Keys.Up, Keys.Up };
                // Trace of the moves: Right, Right goes 0 to 1 to 2. A third Right stays at 2 on
                // the edge. Down from 2 stays, since there is no cell 5. Left goes to 1, Down to
                // 4. Right from 4 stays, since 4 is the last entry. Left goes to 3, and Left again
                // stays at 3. Up goes to 0, and Up again stays at 0.
                int[] expected = { 1, 2, 2, 2, 1, 4, 4, 3, 3, 0, 0 };
                for (int i = 0; i < keys.Length; i++)
                {
                    game.Tap(keys[i]);
                    Assert.Equal(expected[i], TestGame.Selected(menu));
                }
            }
        }

        [Fact]
        public void AScrollingPanelMeasuresItsChildrenAndHeldDownScrollsToTheEndOfItsCanvas()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                SpriteFont font = game.Screens.Font;
                ScrollingPanelControl panel = new ScrollingPanelControl(game.GraphicsDevice);
                panel.AddChild(new TextControl("Top", font, Color.White, new Vector2(10, 0)));
                panel.AddChild(new TextControl("Bottom", font, Color.White, new Vector2(40, 1500)));
                // Measured at the scale it is drawn at: half as wide as this long line.
                panel.AddChild(new TextControl("Bottom line at half size", font, Color.White, new Vector2(40, 1500), 0.5f));
                OffsetProbe probe = new OffsetProbe();
                panel.AddChild(probe);
                // The width comes from the half-scale line at x 40, whose right edge is furthest
                // out. The height comes from "Bottom" at full scale at y 1500. The half-scale line
                // there is shorter.
                Vector2 canvas = new Vector2(40 + font.MeasureString("Bottom line at half size").X / 2, 1500 + font.MeasureString("Bottom").Y);
                Assert.Equal(canvas, panel.Size);

                game.Screens.AddScreen(new PanelScreen(panel), PlayerIndex.One);
                game.Frames(2);
                Assert.Equal(0, probe.Offset.Y);
                // The scroll can go only as far as the canvas height minus the viewport height.
                int end = (int)canvas.Y - game.GraphicsDevice.Viewport.Height;
                game.Hold(Keys.Down);
                game.Frames(2);
                // After two frames held down, the panel has moved but not reached the end. After a
                // hundred more frames it stops exactly at end.
                Assert.InRange(-probe.Offset.Y, 1, end - 1);
                game.Frames(100);
                game.ReleaseAll();
                game.Frames(2);
                Assert.Equal(end, -probe.Offset.Y);

                // Drawn lower on the screen, it scrolls from there.
                panel.Position = new Vector2(0, 20);
                game.Frames(2);
                // The panel's position adds to the scroll offset, so a position of 20 moves the
                // drawn offset from -end to 20 - end.
                Assert.Equal(20 - end, probe.Offset.Y);
            }
        }

        [Fact]
        public void AMenuEntrysHitBoxIsScaledOnceToTheResolution()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                MenuEntryText entry = new MenuEntryText("Next", game.Screens.Font, 10);
                entry.Position = new Vector2(100, 200);
                Viewport full = game.GraphicsDevice.Viewport;
                // A 640x360 viewport makes the asserted box come out at half size. The viewport is
                // put back before the assert so the running game is not left on the small
                // viewport.
                game.GraphicsDevice.Viewport = new Viewport(0, 0, 640, 360);
                Rectangle box = entry.GetMenuEntryHitBounds(game.Screens);
                game.GraphicsDevice.Viewport = full;
                // The asserted box matches the position (100, 200) with the 10 padding taken from
                // y and the height doubled: x is 100/2 = 50, y is (200-10)/2 = 95, and the height
                // is (LineSpacing+20)/2. It is halved once, not twice.
                Assert.Equal(new Rectangle(50, 95, 320, (game.Screens.Font.LineSpacing + 20) / 2), box);
            }
        }

        [Fact]
        public void AComboCountsAStepPressedAgainAfterAReleaseButAHeldStepOnce()
        {
            GamePadState a = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A);
            GamePadState b = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.B);
            GamePadState none = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, new Buttons[0]);
            InputState pad = new InputState();
            Func<GamePadState[], bool> play = a_states =>
            {
                // The combo is A, A, B. Each call of play builds a new combo but reuses pad,
                // writing each state into slot 0 before HandleInput.
                InputCombo combo = new InputCombo(new[] { a, a, b });
                bool done = false;
                foreach (GamePadState state in a_states)
                {
                    pad.CurrentGamePadStates[0] = state;
                    done = combo.HandleInput(pad, 0);
                }
                return done;
            };

            // The held second A counts once. After the release, A counts again as step two, and B
            // after the next release completes the combo.
            Assert.True(play(new[] { a, a, none, a, none, b }));
            // A held through three states counts once, so B arrives when A is still expected and
            // the combo is not complete.
            Assert.False(play(new[] { a, a, a, b }));
        }

        [Fact]
        public void EachTimerCountsItsOwnTime()
        {
            // The first timer gets 60 twice, 120 in all, against its 100, so it ends. The second
            // timer, created between those updates, has only 60 of its 1000.
            TimerClock first = new TimerClock(100);
            first.UpdateClock(60);
            TimerClock second = new TimerClock(1000);
            first.UpdateClock(60);
            second.UpdateClock(60);
            Assert.True(first.CheckEnded());
            Assert.False(second.CheckEnded());
        }

        [Fact]
        public void ArrowsMoveAlongTheMainMenuEnterOpensTheEntryAndEscapeComesBack()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                MainMenuScreen menu = game.Find<MainMenuScreen>();
                // Right moves from entry 0 to entry 1, which opens the scores menu.
                game.Press(Keys.Right);
                Assert.Equal(1, TestGame.Selected(menu));
                game.Press(Keys.Enter);
                ScoresMenuScreen scores = Assert.IsType<ScoresMenuScreen>(game.Top);
                Assert.Equal(ScreenState.Hidden, menu.ScreenState);
                // Escape closes the scores screen, and the menu comes back with its selection
                // still on entry 1.
                game.Press(Keys.Escape);
                Assert.DoesNotContain(scores, game.Screens.GetScreens());
                Assert.Same(menu, game.Top);
                Assert.Equal(ScreenState.Active, menu.ScreenState);
                Assert.Equal(1, TestGame.Selected(menu));
            }
        }

        [Fact]
        public void EscapeOnTheMainMenuAsksToEndTheQuestCancelStaysAndAcceptExits()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                MainMenuScreen menu = game.Find<MainMenuScreen>();
                bool cancelled = false;

                // Escape on the main menu opens a confirmation box instead of quitting.
                game.Press(Keys.Escape);
                MessageBoxScreen box = Assert.IsType<MessageBoxScreen>(game.Top);
                string message = TestGame.Field<string>(box, "message");
                Assert.StartsWith("End your quest here ?!!", message);
                box.Cancelled += (s, e) => cancelled = true;
                // Escape in the box cancels it. The menu becomes active again and no exit is asked
                // for.
                game.Press(Keys.Escape);
                Assert.True(cancelled);
                Assert.Same(menu, game.Top);
                Assert.Equal(ScreenState.Active, menu.ScreenState);
                Assert.False(ExitRequested(game));

                game.Press(Keys.Escape);
                box = Assert.IsType<MessageBoxScreen>(game.Top);
                PlayerIndex? acceptedBy = null;
                box.Accepted += (s, e) => acceptedBy = e.PlayerIndex;
                // Enter from the keyboard accepts the box as PlayerIndex.One, and that asks the
                // game to exit.
                game.Press(Keys.Enter);
                Assert.Equal(PlayerIndex.One, acceptedBy);
                Assert.True(ExitRequested(game));
            }
        }
    }
}
