/*
 * Drives the started game's menu pages through TestGame, mostly by tapping keys, and checks the
 * screen on top, its entries and static flags that outlive a screen. Each test begins with
 * Fresh.Machine. The music test then starts a second game after Fresh.Program and expects the
 * choice made in the first run to be in force. OpenIcon walks the main menu from its first icon.
 * PlayCombo and PadFrame feed pad states straight to a screen's HandleInput, and Texts flattens a
 * control tree so that the exception info screen can be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace TempleDeath.Tests
{
    public class MenuPagesTests
    {
        // Main menu icons in trial: Play, Scores, Rewards, Options, Eldanex, Buy.
        private const int OptionsIcon = 3;
        /// <summary>
        /// The Eldanex test reaches this icon with its own loop, because it holds Enter for a frame
        /// instead of tapping it as OpenIcon does.
        /// </summary>
        private const int EldanexIcon = 4;
        private const int BuyIcon = 5;

        [Fact]
        public void TheMusicOptionTurnsTheMusicOffAndTheNextStartAppliesTheSavedChoice()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                OpenIcon(game, OptionsIcon);
                // Entry 0 of the options screen must be the music entry; the cast throws if the
                // order of the entries changes.
                MusicMenuEntry music = (MusicMenuEntry)TestGame.Entries(Assert.IsType<OptionsMenuScreen>(game.Top))[0];
                Assert.Equal("Music is On", music.Text);
                game.Tap(Keys.Enter);
                Assert.Equal("Music is Off", music.Text);
                Assert.Equal(VolumeStates.Off, MusicMenuEntry.CurrentVolume);
                // The volume is a float, so Off is checked as below 0.001 rather than as equal to
                // zero.
                Assert.True(MediaPlayer.Volume < 0.001f);
                game.ExitAndDispose();
            }

            // Unlike the first block's Fresh.Machine, Fresh.Program is followed by checks that
            // find Off already applied, so the saved choice has to survive between the two starts.
            Fresh.Program();
            using (TestGame game = new TestGame().Start())
            {
                // Applied at the start, before anyone opens the options.
                Assert.True(MediaPlayer.Volume < 0.001f);
                OpenIcon(game, OptionsIcon);
                MusicMenuEntry music = (MusicMenuEntry)TestGame.Entries(Assert.IsType<OptionsMenuScreen>(game.Top))[0];
                Assert.Equal("Music is Off", music.Text);
                game.Tap(Keys.Enter);
                Assert.Equal("Music is On", music.Text);
                // Turning the music back on restores full volume, 1, and the next line checks that
                // the gamer's options hold the same choice.
                Assert.Equal(1f, MediaPlayer.Volume);
                Assert.Equal(VolumeStates.On, GamerProgression.ms_gamerProgression.Options.Volume);
            }
        }

        [Fact]
        public void TheBuyIconInTrialAnswersMustBeSignedInAndTheGameStaysInTrial()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                // Taken before the Buy icon is opened, so the last check can show that the refused
                // purchase adds no recorded exception.
                int recorded = ExceptionHandler.GetExceptionsNumber();
                OpenIcon(game, BuyIcon);
                MessageBoxScreen box = Assert.IsType<MessageBoxScreen>(game.Top);
                // The box's text is read from its message field by name.
                Assert.Contains("must be signed-in", TestGame.Field<string>(box, "message"));

                game.Press(Keys.Enter);
                MainMenuScreen menu = Assert.IsType<MainMenuScreen>(game.Top);
                Assert.Equal(ScreenState.Active, menu.ScreenState);
                Assert.True(GameStateManagementGame.IsTrialMode());
                // Six entries, as listed for trial, so the Buy icon is still offered after the
                // refusal.
                Assert.Equal(6, TestGame.Entries(menu).Count);
                // Recording is off until the Eldanex combo turns it on.
                Assert.Equal(recorded, ExceptionHandler.GetExceptionsNumber());
            }
        }

        [Fact]
        public void TheEldanexPageSlidesInAndItsPadComboTogglesTheOverlayAndRecordsExceptionsForTheInfoScreen()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                for (int i = 0; i < EldanexIcon; i++)
                    game.Tap(Keys.Right);
                // Enter is held down for one frame and then released, instead of tapped.
                game.Hold(Keys.Enter);
                game.Frames(1);
                game.ReleaseAll();
                // Both slide in from the left, 600 px: the strip in 1 s, the hero in 1.5 s.
                EldanexMenuScreen page = Assert.IsType<EldanexMenuScreen>(game.Top);
                float strip = TestGame.Field<AnimationFloat>(page, "platBGAnim").GetCurrentValue();
                float hero = TestGame.Field<AnimationFloat>(page, "heroPositionAnim").GetCurrentValue();
                // Both start 600 px to the left, so on the first frame they are still left of
                // -300.
                Assert.True(strip < -300 && hero < -300);
                // Worked step: at 600 px per 1 s, 300 ms moves the strip 180 px; at 600 px per 1.5
                // s (400 px/s), it moves the hero 120 px. A precision of 1 allows for rounding.
                page.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(300)), false, false);
                Assert.Equal(strip + 180, TestGame.Field<AnimationFloat>(page, "platBGAnim").GetCurrentValue(), 1);
                Assert.Equal(hero + 120, TestGame.Field<AnimationFloat>(page, "heroPositionAnim").GetCurrentValue(), 1);
                // Both stop where their last frame took them, at most one frame's step past 0.
                game.Frames(120);
                strip = TestGame.Field<AnimationFloat>(page, "platBGAnim").GetCurrentValue();
                hero = TestGame.Field<AnimationFloat>(page, "heroPositionAnim").GetCurrentValue();
                Assert.InRange(strip, 0f, 10f);
                Assert.InRange(hero, 0f, 10f);
                // Five more frames leave the hero exactly where he was, so the slide has ended
                // rather than still creeping.
                game.Frames(5);
                Assert.Equal(hero, TestGame.Field<AnimationFloat>(page, "heroPositionAnim").GetCurrentValue());
                // The page offers no entry until the combo has been played.
                Assert.Empty(TestGame.Entries(page));

                // A separate InputState goes straight to the page's HandleInput, so the combo
                // bypasses the game's own keyboard input.
                InputState pad = new InputState();
                PlayCombo(game, page, pad);
                Assert.True(ScreenManager.ms_drawNetworkDebugInfos);
                Assert.True(ExceptionHandler.StoreExceptionInfos);
                // The first combo adds one entry to the page.
                Assert.Single(TestGame.Entries(page));
                // The combo's Rights on the empty page leave the new icon selected.
                Assert.Equal(0, TestGame.Selected(page));
                // Played again, the combo turns the overlay off but leaves recording on, and it
                // adds no second entry.
                PlayCombo(game, page, pad);
                Assert.False(ScreenManager.ms_drawNetworkDebugInfos);
                Assert.True(ExceptionHandler.StoreExceptionInfos);
                Assert.Single(TestGame.Entries(page));

                // Something to record: the refused purchase, then back to the page.
                game.Tap(Keys.Escape);
                // Escape returned to the main menu with the Eldanex icon still selected, so one
                // Right reaches Buy and Enter brings up the refusal.
                game.Tap(Keys.Right);
                game.Tap(Keys.Enter);
                Assert.IsType<MessageBoxScreen>(game.Top);
                game.Tap(Keys.Enter);
                // After the box is dismissed, these frames let the main menu become active before
                // Left goes back to the Eldanex icon.
                game.Frames(10);
                game.Tap(Keys.Left);
                game.Tap(Keys.Enter);
                // A new page instance is pushed and still shows the entry, so the flag set by the
                // combo outlives the page.
                page = Assert.IsType<EldanexMenuScreen>(game.Top);
                Assert.Single(TestGame.Entries(page));

                // Enter selects that single entry.
                game.Tap(Keys.Enter);
                ExceptionInfosScreen infos = Assert.IsType<ExceptionInfosScreen>(game.Top);
                // Line breaks are removed so that wrapped texts compare equal to single-line
                // strings.
                List<string> texts = Texts(TestGame.Field<Controls.Control>(infos, "RootControl")).Select(t => t.Replace("\n", "")).ToList();
                Assert.Contains("Exception used in a normal way => No bug to track", texts);
                // The count shown on the screen must equal the handler's current count.
                Assert.Contains(ExceptionHandler.GetExceptionsNumber().ToString(), texts);
                game.Press(Keys.Escape);
                // Escape pops the info screen and returns to the same page instance.
                Assert.Same(page, game.Top);
            }
        }

        /// <summary>
        /// Up, Left, Down, Right, X, Y, X, Right, Down, Left, Up on pad one, each pressed for a
        /// frame and released for a frame.
        /// </summary>
        private static void PlayCombo(TestGame a_game, EldanexMenuScreen a_page, InputState a_pad)
        {
            Buttons[] combo = { Buttons.DPadUp, Buttons.DPadLeft, Buttons.DPadDown, Buttons.DPadRight, Buttons.X, Buttons.Y,
                                Buttons.X, Buttons.DPadRight, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadUp };
            foreach (Buttons button in combo)
            {
                // A press frame followed by a released frame, so each button reaches the page as a
                // fresh press even where a button repeats.
                PadFrame(a_game, a_page, a_pad, button);
                PadFrame(a_game, a_page, a_pad);
            }
        }

        private static void PadFrame(TestGame a_game, GameScreen a_screen, InputState a_pad, params Buttons[] a_buttons)
        {
            // The previous current state becomes the last one, so the screen can compare this
            // frame with the one before.
            a_pad.LastGamePadStates[0] = a_pad.CurrentGamePadStates[0];
            // Only the given buttons are down; when none are passed, this is the released frame.
            a_pad.CurrentGamePadStates[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, a_buttons);
            a_screen.HandleInput(a_pad);
            // One game frame runs after the screen has handled the input.
            a_game.Frames(1);
        }

        /// <summary>
        /// From the main menu's first icon, moves right to the icon and selects it.
        /// </summary>
        internal static void OpenIcon(TestGame a_game, int a_icon)
        {
            // Assumes the first icon is selected and taps Right once per index, so index 3 opens
            // Options.
            for (int i = 0; i < a_icon; i++)
                a_game.Tap(Keys.Right);
            a_game.Tap(Keys.Enter);
            // Ten frames after Enter let the chosen screen open before the caller checks the top.
            a_game.Frames(10);
        }

        /// <summary>
        /// Every text a control tree shows.
        /// </summary>
        internal static IEnumerable<string> Texts(Controls.Control a_control)
        {
            // A depth-first walk: a text control's own text comes before its children's, and the
            // children are visited in ChildCount order.
            Controls.TextControl text = a_control as Controls.TextControl;
            if (text != null)
                yield return text.Text;
            for (int i = 0; i < a_control.ChildCount; i++)
                foreach (string child in Texts(a_control[i]))
                    yield return child;
        }
    }
}
