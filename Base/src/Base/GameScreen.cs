using System;
using Microsoft.Xna.Framework;

namespace Base
{
    /// <summary>
    /// A layer of the game held by the ScreenManager: a menu, a popup, the game itself. It moves
    /// through its transition states on its own as it is covered, uncovered or exited.
    /// </summary>
    public abstract class GameScreen
    {
        #region Properties

        public ScreenManager ScreenManager { get; internal set; }

        /// <summary>
        /// The player allowed to drive this screen; null means any of them.
        /// </summary>
        public PlayerIndex? ControllingPlayer { get; internal set; }

        /// <summary>
        /// A popup covers nothing: the screens beneath it stay visible.
        /// </summary>
        public bool IsPopup { get; protected set; }

        public bool IsExiting { get; protected internal set; }

        public TimeSpan TransitionOnTime { get; protected set; }

        public TimeSpan TransitionOffTime { get; protected set; }

        /// <summary>
        /// 0 when fully on, 1 when fully off. Screens start fully off.
        /// </summary>
        public float TransitionPosition
        {
            get { return m_transitionPosition; }
            protected set { m_transitionPosition = value; }
        }

        /// <summary>
        /// 255 when fully on, 0 when fully off.
        /// </summary>
        public byte TransitionAlpha
        {
            get { return (byte)(255 - TransitionPosition * 255); }
        }

        public ScreenState ScreenState
        {
            get { return m_screenState; }
            protected set { m_screenState = value; }
        }

        /// <summary>
        /// True while the screen is on (or coming on) and no other screen has the focus.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !m_otherScreenHasFocus &&
                       (m_screenState == ScreenState.TransitionOn || m_screenState == ScreenState.Active);
            }
        }

        #endregion

        #region Fields

        private float m_transitionPosition = 1;
        private ScreenState m_screenState = ScreenState.TransitionOn;
        private bool m_otherScreenHasFocus;

        #endregion

        public virtual void LoadContent()
        {
        }

        public virtual void UnloadContent()
        {
        }

        /// <summary>
        /// Runs the transitions: an exiting screen goes off then is removed, a covered one goes off
        /// then is hidden, any other comes on then is active.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            m_otherScreenHasFocus = otherScreenHasFocus;

            if (IsExiting)
            {
                m_screenState = ScreenState.TransitionOff;

                if (!UpdateTransition(gameTime, TransitionOffTime, 1))
                {
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                m_screenState = UpdateTransition(gameTime, TransitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                m_screenState = UpdateTransition(gameTime, TransitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// Moves the transition position one step; false once it has reached its end.
        /// </summary>
        private bool UpdateTransition(GameTime a_gameTime, TimeSpan a_time, int a_direction)
        {
            float delta = 1;
            if (a_time > TimeSpan.Zero)
            {
                delta = (float)(a_gameTime.ElapsedGameTime.TotalMilliseconds / a_time.TotalMilliseconds);
            }

            m_transitionPosition += delta * a_direction;

            if (m_transitionPosition <= 0 || m_transitionPosition >= 1)
            {
                m_transitionPosition = MathHelper.Clamp(m_transitionPosition, 0, 1);
                return false;
            }
            return true;
        }

        public virtual void HandleInput(InputState input)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        /// <summary>
        /// Asks the screen to go: it transitions off then removes itself, or goes at once when it
        /// has no off time. Calling it again changes nothing.
        /// </summary>
        public void ExitScreen()
        {
            if (IsExiting)
                return;

            IsExiting = true;

            if (TransitionOffTime == TimeSpan.Zero)
            {
                ScreenManager.RemoveScreen(this);
            }
        }
    }
}
