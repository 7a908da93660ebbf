/*
 * The player collider. Jumps, big jumps and speed injections all edit the speed of its position
 * updater, which is assumed to be a GravityPositionUpdater. OnHitFxLoop turns a disabled updater
 * and the hero's visibility back on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
	public class HeroBase : Collider, Base.IUpdatable
	{
		private float m_jumpSpeed;
		private EGameStatus m_gameStatus;
		private Movable m_hitFx;
		private Movable m_dieFx;

		public HeroBase(ContentManager content, string pictureName, string collisionName)
			: base(content, pictureName, collisionName, "")
		{
			// Each normal jump subtracts twice this value, so 7.6 with the default.
			m_jumpSpeed = 3.8f;
			m_gameStatus = EGameStatus.Running;
		}

		public float JumpSpeed
		{
			get { return m_jumpSpeed; }
			set { m_jumpSpeed = value; }
		}

		public EGameStatus GameStatus
		{
			get { return m_gameStatus; }
			set { m_gameStatus = value; }
		}

		public Movable CurrentHitFx
		{
			get { return m_hitFx; }
			set { m_hitFx = value; }
		}

		public Movable CurrentDieFx
		{
			get { return m_dieFx; }
			set { m_dieFx = value; }
		}

		public override bool TestAndHandleJump()
		{
			GravityPositionUpdater gravityPug = PositionUpdater as GravityPositionUpdater;
			// Jumping is allowed only while not moving upward (Speed.Y zero or positive), so jumps
			// cannot stack during an ascent.
			if (gravityPug.Speed.Y >= .0)
			{
				gravityPug.Speed = new Vector2(gravityPug.Speed.X, gravityPug.Speed.Y - (2f * JumpSpeed));
				return true;
			}

			return false;
		}
			

		public override bool TestAndHandleBigJump(float a_injectedVerticalSpeed)
		{
			GravityPositionUpdater gravityPug = PositionUpdater as GravityPositionUpdater;
			if (gravityPug.Speed.Y >= .0)
			{
				// Adds the given value as is; unlike TestAndHandleJump, nothing is doubled.
				gravityPug.Speed = new Vector2(gravityPug.Speed.X, gravityPug.Speed.Y + a_injectedVerticalSpeed);
				return true;
			}

			return false;
		}


		public override void HandleSpeedInjection(Vector2 a_injectedSpeed)
		{
			GravityPositionUpdater gravityPug = PositionUpdater as GravityPositionUpdater;
			// Applied whatever the current vertical speed.
			gravityPug.Speed = new Vector2(gravityPug.Speed.X + a_injectedSpeed.X, gravityPug.Speed.Y + a_injectedSpeed.Y);
		}

		public void OnHitFxLoop()
		{
			GravityPositionUpdater gravityPug = PositionUpdater as GravityPositionUpdater;
			if (!gravityPug.IsActive)
			{
				Visible = true;
				gravityPug.IsActive = true;
			}
		}
	}
}
