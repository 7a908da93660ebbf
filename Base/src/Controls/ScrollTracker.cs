using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Controls
{
    /// <summary>
    /// Vertical scrolling of a view over a taller canvas, driven by Up/Down, the D-pad and the
    /// left stick while they are held. ViewRect.Y stays between 0 and the canvas height less the
    /// view height.
    /// </summary>
    public class ScrollTracker
    {
        /// <summary>
        /// Pixels per second at full deflection.
        /// </summary>
        private const float ScrollSpeed = 600;

        public Rectangle CanvasRect;
        public Rectangle ViewRect;

        private float m_velocity;
        private float m_viewY;

        public ScrollTracker(GraphicsDevice a_graphicsDevice)
        {
            Viewport viewport = a_graphicsDevice.Viewport;
            ViewRect = new Rectangle(0, 0, viewport.Width, viewport.Height);
            CanvasRect = ViewRect;
        }

        public void HandleInput(Base.InputState input, PlayerIndex a_controllingPlayer)
        {
            KeyboardState keyboard = input.CurrentKeyboardStates[(int)a_controllingPlayer];
            GamePadState gamePad = input.CurrentGamePadStates[(int)a_controllingPlayer];

            // Stick up is positive, while the view moves down the canvas as Y grows.
            float direction = -gamePad.ThumbSticks.Left.Y;
            if (keyboard.IsKeyDown(Keys.Up) || gamePad.IsButtonDown(Buttons.DPadUp))
                direction = -1;
            if (keyboard.IsKeyDown(Keys.Down) || gamePad.IsButtonDown(Buttons.DPadDown))
                direction = 1;

            m_velocity = direction * ScrollSpeed;
        }

        public void Update(GameTime gametime)
        {
            float maxY = System.Math.Max(0, CanvasRect.Height - ViewRect.Height);
            m_viewY = MathHelper.Clamp(m_viewY + m_velocity * (float)gametime.ElapsedGameTime.TotalSeconds, 0, maxY);
            ViewRect.Y = (int)m_viewY;
        }
    }
}
