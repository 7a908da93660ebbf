/*
 * Starts a TestGame and checks what the player first sees: the background screen at the bottom of
 * the stack and an active main menu with six entries above it, in trial mode, with music playing.
 */
using System.Linq;
using Base;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace TempleDeath.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheProgramShowsTheMenuBackgroundAndTheMainMenuWithSixIconsInTrial()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                GameScreen[] screens = game.Screens.GetScreens();
                Assert.IsType<TempleDeathBackgroundScreen>(screens[0]);
                MainMenuScreen menu = Assert.IsType<MainMenuScreen>(screens[1]);
                Assert.Equal(ScreenState.Active, menu.ScreenState);
                // The six-entry count is checked while trial mode is on.
                Assert.True(GameStateManagementGame.IsTrialMode());
                Assert.Equal(6, TestGame.Entries(menu).Count);
                // The 1 s placeholder song stops for a frame each time it loops.
                game.Until(() => MediaPlayer.State == MediaState.Playing);
            }
        }
    }
}
