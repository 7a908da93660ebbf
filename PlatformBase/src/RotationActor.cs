/*
 * An actor that spins about a centre point at a set speed, in rotation units per second, and
 * tracks which cluster cells its sprite may cover. The covered area comes from the sprite
 * diagonal, so it fits at any angle. The cluster set is told only when the top-left cell changes.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace PlatformBase
{
public class RotationActor : Clusterizable
	{
		protected float m_speed;

		public RotationActor(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider, float a_speed, int a_rotationCenterX = -1, int a_rotationCenterY = -1)
			: base(content, pictureName, collisionName, clusterSet)
		{
			m_speed = a_speed;
			// The sprite centre is used only when both coordinates are -1; a single -1 is kept as
			// given.
			if ((a_rotationCenterX == -1) && (a_rotationCenterY == -1))
			{
				RotationCenter = new Point(SpriteRectangle.Width / 2, SpriteRectangle.Height / 2);
			}
			else
			{
				RotationCenter = new Point(a_rotationCenterX, a_rotationCenterY);
			}
			
			CollisionUpdater = new RotationCollisionUpdater(this, a_collider);
		}

		#region ISprite impplementation

		public override bool HasRotationScope()
		{
			return true;
		}

        #endregion

        #region IUpdatable implementation

		public override bool Update(GameTime gameTime)
		{
			
			base.Update(gameTime);

			float elapsedTimeSinceLastUpdate = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
			// A speed of 2 at 16 ms frames adds 0.032 per frame.
			Rotation += elapsedTimeSinceLastUpdate * m_speed / 1000.0f;

			return true;
		}

        #endregion

        #region IMovable implementation

		public override void OnMove()
		{
			if (CommonClusterSet != null)
			{
				// compute the maximum rectangle which can be covered by this sprite, by 
				// modeling like a max diagonal
				int rectMaxSquareSize = (SpriteRectangle.Width * SpriteRectangle.Width) + (SpriteRectangle.Height * SpriteRectangle.Height);
				int rectMaximizedDimension = (int)(System.Math.Sqrt(rectMaxSquareSize));
				int leftCell = (SpriteRectangle.X - rectMaximizedDimension) / (int)CommonClusterSet.ClusterWidth;
				int topCell = (SpriteRectangle.Y - rectMaximizedDimension) / (int)CommonClusterSet.ClusterHeight;
				Point currC = CurrentClusterLeftUpCell;
				// An unchanged top-left cell means no cluster update.
				if ((currC.X == leftCell) && (currC.Y == topCell))
					return;
				CurrentClusterLeftUpCell = new Point(leftCell, topCell);
				CommonClusterSet.UpdateArrayForRotationActor(this, rectMaximizedDimension);
			}
		}

        #endregion

		#region Properties

		public float Speed
		{
			get { return m_speed; }
			set { m_speed = value; }
		}

		#endregion
    }
}
