/*
 * Picks the hero's sprite each frame from the speed of its gravity position updater and exposes it
 * through GetTexture. Checks run in a fixed order, jumping, diving, running, climbing, then idle,
 * and the first match wins. Run and climb frames alternate with position rather than time.
 */
using Base;
using PlatformBaseDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
	public class HeroTextureUpdater : ITextureUpdater, IUpdatable
	{
		private HeroBase m_hero;

		/// <summary>
		/// Records the branch last taken by Update; it does not drive the texture choice.
		/// </summary>
		public enum PossibleStates
		{
			Idle,
			Jumping,
			Moving,
			Diving,
			Climbing
		};

		private PossibleStates m_currentState;

		private Texture2D m_texRun01;
		private Texture2D m_texRun02;
		private Texture2D m_texJumping;
		private Texture2D m_texDiving;
		private Texture2D m_texIdle;
		/// <summary>
		/// Stay null unless the nine-argument constructor loads them.
		/// </summary>
		private Texture2D m_texClimb01;
		private Texture2D m_texClimb02;

		private Texture2D m_CurrentTex;

		public HeroTextureUpdater(HeroBase a_hero, ContentManager content, string a_texIdleName, string a_texRun01Name, string a_texRun02Name, string a_texJumpName, string a_texDiveName)
		{
			m_hero = a_hero;
			m_texIdle = content.Load<Texture2D>(a_texIdleName);
			m_texRun01 = content.Load<Texture2D>(a_texRun01Name);
			m_texRun02 = content.Load<Texture2D>(a_texRun02Name);
			m_texJumping = content.Load<Texture2D>(a_texJumpName);
			m_texDiving = content.Load<Texture2D>(a_texDiveName);
			m_texClimb01 = null;
			m_texClimb02 = null;
			// The idle frame is shown until the first Update.
			m_CurrentTex = m_texIdle;
		}

		public HeroTextureUpdater(HeroBase a_hero, ContentManager content, string a_texIdleName, string a_texRun01Name, string a_texRun02Name, string a_texJumpName, string a_texDiveName, string a_texClimb01Name, string a_texClimb02Name)
			: this(a_hero, content, a_texIdleName, a_texRun01Name, a_texRun02Name, a_texJumpName, a_texDiveName)
		{
			m_texClimb01 = content.Load<Texture2D>(a_texClimb01Name);
			m_texClimb02 = content.Load<Texture2D>(a_texClimb02Name);
		}

		#region ITextureUpdater implementation

		public virtual Texture2D GetTexture()
		{
			return CurrentTex;
		}

		/// <summary>
		/// The texture shown is chosen only by Update, so a texture passed here is not kept.
		/// </summary>
		public virtual void SetTexture(Texture2D a_texture)
		{
		}

		#endregion

		#region IUpdatable implementation
		public virtual bool Update(GameTime gameTime)
		{
			// Assumes the hero's position updater is a GravityPositionUpdater.
			GravityPositionUpdater heroPosUpdater = AttachedHero.PositionUpdater as GravityPositionUpdater;
			// Thresholds differ: upward speed must pass 0.2 to count as jumping, while any
			// downward speed above 0.05 already counts as diving.
			if (heroPosUpdater.Speed.Y < -0.2f)
			{
				CurrentTex = TexJumping;
				CurrentState = PossibleStates.Jumping;
				return true;
			}

			if (heroPosUpdater.Speed.Y > 0.05f)
			{
				CurrentTex = TexDiving;
				CurrentState = PossibleStates.Diving;
				return true;
			}

			// Horizontal motion takes precedence over climbing, since this test runs first.
			if ((heroPosUpdater.Speed.X > 0.05f) || (heroPosUpdater.Speed.X < -0.05f))
			{
				int divisor = 7;
				// Frames flip every 7 pixels: an X of 10 gives 1, which is odd, so Run01; an X of
				// 15 gives 2, which is even, so Run02.
				if ((int)(heroPosUpdater.Position.X / divisor) % 2 > 0)
				{
					CurrentTex = TexRun01;
				}
				else
				{
					CurrentTex = TexRun02;
				}

				CurrentState = PossibleStates.Moving;
				return true;
			}

			// Reached only with vertical speed between -0.2 and 0.05 and horizontal speed within
			// 0.05 of zero.
			if (heroPosUpdater.IsClimbing())
			{
				int divisor = 7;
				// The same 7-pixel alternation as running, driven by vertical position as the hero
				// climbs.
				if ((int)(heroPosUpdater.Position.Y / divisor) % 2 > 0)
				{
					CurrentTex = TexClimb01;
				}
				else
				{
					CurrentTex = TexClimb02;
				}

				CurrentState = PossibleStates.Climbing;
				return true;
			}

			CurrentTex = TexIdle;
			CurrentState = PossibleStates.Idle;
			return true;
		}
		#endregion

		#region Properties

		public HeroBase AttachedHero
		{
			get { return m_hero; }
		}

		public PossibleStates CurrentState
		{
			get { return m_currentState; }
			set { m_currentState = value; }
		}
		
		public Texture2D TexRun01
		{
			get { return m_texRun01; }
			set { m_texRun01 = value; }
		}

		public Texture2D TexRun02
		{
			get { return m_texRun02; }
			set { m_texRun02 = value; }
		}

		public Texture2D TexJumping
		{
			get { return m_texJumping; }
			set { m_texJumping = value; }
		}

		public Texture2D TexDiving
		{
			get { return m_texDiving; }
			set { m_texDiving = value; }
		}

		public Texture2D TexIdle
		{
			get { return m_texIdle; }
			set { m_texIdle = value; }
		}

		public Texture2D TexClimb01
		{
			get { return m_texClimb01; }
			set { m_texClimb01 = value; }
		}

		public Texture2D TexClimb02
		{
			get { return m_texClimb02; }
			set { m_texClimb02 = value; }
		}

		public Texture2D CurrentTex
		{
			get { return m_CurrentTex; }
			set { m_CurrentTex = value; }
		}

		#endregion
    }
}
