/*
 * Ending screen for the demo. About two seconds after it appears, it opens a follow-up menu that
 * receives a reference to this screen, and it closes itself once Status is set to Buy or DoNotBuy.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;
using PlatformanceBase;


namespace TempleDeath
{
    public class EndingDemoScreen : EndingScreen
    {

        private EndingDemoScreenStates m_status;
        private bool m_bMenuDisplayed;
        TimerClock m_timerClock;

        public EndingDemoScreen(
            EGamerLevel a_gamerLevel, Hero a_hero)
            : base(a_gamerLevel, a_hero)
        {
            // The screen starts Neutral, meaning it waits; the timer length is counted in the
            // elapsed milliseconds fed in from Update.
            m_status = EndingDemoScreenStates.Neutral;
            m_timerClock = new TimerClock(2000);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Status is checked on every update, so setting it from outside takes effect on the
            // next frame. Both Buy and DoNotBuy simply exit.
            switch (m_status)
            {
                case EndingDemoScreenStates.Neutral:
                    break;
                case EndingDemoScreenStates.Buy:
                    // Leave regardless of what we did...
                    ExitScreen();
                    break;
                case EndingDemoScreenStates.DoNotBuy:
                   
                    ExitScreen();
                    break;
                default:
                    break;
            }

            // Do we have to display menu screen ?..
            if (!m_bMenuDisplayed)
            {
                // The cast drops fractions of a millisecond, so a 16.67 ms frame counts as 16.
                m_timerClock.UpdateClock((int)gameTime.ElapsedGameTime.TotalMilliseconds);

                if (m_timerClock.CheckEnded())
                {

                    m_bMenuDisplayed = true;
                    IMenuEntriesLayouter layouter = new GridMenuLayouter(1, 100, 555, new Vector2(64, 86.4f));
                    ScreenManager.AddScreen(new EndingDemoMenuScreen(this, layouter), ControllingPlayer);
                }
            }


        }

        /// <summary>
        /// Status of ending Demo screen
        /// </summary>
        public EndingDemoScreenStates Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }

    }
}
