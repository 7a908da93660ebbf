/*
 * Panel whose content scrolls vertically: each Update sets the ScrollTracker's canvas to the
 * panel's computed size before updating the tracker, input reaches the tracker before the
 * children, and Draw shifts the drawing offset up by the tracker's view position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
	public class ScrollingPanelControl : PanelControl
	{
		private ScrollTracker scrollTracker = null;

		public ScrollingPanelControl( GraphicsDevice a_graphicsDevice ):base()
		{
			scrollTracker = new ScrollTracker( a_graphicsDevice );
		}

		public override void Update(GameTime gametime)
		{

			Vector2 canvasSize = ComputeSize();
			scrollTracker.CanvasRect.Width = (int)canvasSize.X;
			scrollTracker.CanvasRect.Height = (int)canvasSize.Y;
			scrollTracker.Update( gametime );
			base.Update( gametime );
		}
		public override void HandleInput( Base.InputState input, PlayerIndex a_controllingPlayer )
		{
			scrollTracker.HandleInput( input, a_controllingPlayer );
			base.HandleInput( input, a_controllingPlayer );
		}
		public override void Draw( DrawContext context )
		{
			context.DrawOffset.Y -= scrollTracker.ViewRect.Y;
			base.Draw( context );
		}
	}
}
