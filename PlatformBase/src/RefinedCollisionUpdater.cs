/*
 * Pixel-level collision test between one collidable and one collider. Update builds a fresh
 * collision record, then checks the collider's right, left, up and down pixel rows against the
 * collidable's mask. Each direction that hits calls Set on the record and, when repulsion is on,
 * pushes the collider back through its position updater and flags it as colliding. The record's
 * Collide flag becomes the result, which Collidable.Collide uses to decide whether to handle the
 * contact.
 */
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    /// <summary>
    /// Updates a collidable to find out whether it collides with the current collider or not.
    /// This updater allows collidable/collider repulsion
    /// </summary>
    public class RefinedCollisionUpdater : BaseCollisionUpdater
    {
		/// <summary>
		/// This is fixed at construction; when false, hits are only recorded and the collider is
		/// not moved.
		/// </summary>
		bool m_repulse;

		/// <summary>
		/// If true, only collide ground.
		/// </summary>
		bool m_resolveOnlyDownCollision;

		public bool Repulse
		{
			get {return m_repulse;}
		}

		public bool ResolveOnlyDownCollision
		{
			get { return m_resolveOnlyDownCollision; }
			set { m_resolveOnlyDownCollision = value; }
		}

        public RefinedCollisionUpdater ( Collidable a_collidable, Collider a_collider, bool a_repulse )
			: base (a_collidable, a_collider)
		{
			m_repulse = a_repulse;
			m_resolveOnlyDownCollision = false;
		}

		public override bool Update ( GameTime gameTime )
		{
			Point location = CurrentCollidable.WorldPosition;

			Color[] collisionColorData = CurrentCollidable.CollisionColorArray;
			// Mask dimensions come from CollisionTex, so the collidable needs a collision texture
			// here even though its mask could be built from the picture alone.
			int width = CurrentCollidable.CollisionTex.Width;
			int height = CurrentCollidable.CollisionTex.Height;

			// A new, reset record replaces the old one, so the result reflects only this test.
			CollisionStruct cs = new CollisionStruct ();
			cs.Reset ();
			CurrentCollisionStruct = cs;

			// Sets the collidable's current collision properties
			Collide (location, collisionColorData, width, height);

			return CurrentCollisionStruct.Collide;
		}

		private void Collide ( Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height )
		{
			// Each test overwrites this color whenever it reads a mask pixel, so after a hit it
			// holds the color of the pixel that was hit.
			Color collisionColor = new Color ();

			// Tests right collision, left collision, up collision and down collision
			if ( !ResolveOnlyDownCollision )
			{
				if ( HandleCollisionRowRight ( a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, ref collisionColor ) )
				{
					CurrentCollisionStruct.Set ( true, CurrentCollidable, ECollisionDirection.Right, collisionColor ); 
				}

				if ( HandleCollisionRowLeft ( a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, ref collisionColor ) )
				{
					CurrentCollisionStruct.Set ( true, CurrentCollidable, ECollisionDirection.Left, collisionColor );
				}

				if ( HandleCollisionRowUp ( a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, ref collisionColor ) )
				{
					CurrentCollisionStruct.Set ( true, CurrentCollidable, ECollisionDirection.Up, collisionColor );
				}
			}

			// Down is tested last, so when several rows hit, its Set call is the last one made on
			// the record.
			if ( HandleCollisionRowDown ( a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, ref collisionColor ) )
			{
				CurrentCollisionStruct.Set ( true, CurrentCollidable, ECollisionDirection.Down, collisionColor );
			}
		}

		public bool HandleCollisionRowUp ( Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height, ref Color collisionColor )
		{
			bool collide = TestCollisionRow ( a_collidableWorldPosition, a_collidableCollisionColorArray, width, height,
				CurrentCollider.RowUp, ref collisionColor );

			if ( collide && Repulse )
			{
				CurrentCollider.PositionUpdater.UpRepulse ();
				CurrentCollider.IsColliding = true;
			}

			return collide;
		}

		public bool HandleCollisionRowRight ( Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height, ref Color collisionColor )
		{
			bool collide = TestCollisionRow ( a_collidableWorldPosition, a_collidableCollisionColorArray, width, height,
				CurrentCollider.RowRight, ref collisionColor );

			if ( collide && Repulse )
			{
				CurrentCollider.PositionUpdater.RightRepulse ();
				CurrentCollider.IsColliding = true;
			}

			return collide;
		}

		public bool HandleCollisionRowLeft ( Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height,  ref Color collisionColor )
		{
			bool collide = TestCollisionRow ( a_collidableWorldPosition, a_collidableCollisionColorArray, width, height,
				CurrentCollider.RowLeft, ref collisionColor );

			if ( collide && Repulse )
			{
				CurrentCollider.PositionUpdater.LeftRepulse ();
				CurrentCollider.IsColliding = true;
			}

			return collide;
		}

		public bool HandleCollisionRowDown ( Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height, ref Color collisionColor )
		{
			bool collide = TestCollisionRow ( a_collidableWorldPosition, a_collidableCollisionColorArray, width, height,
				CurrentCollider.RowDown, ref collisionColor );

			if ( collide && Repulse )
			{
				// Landing on an anchor-colored pixel passes false to DownRepulse, while every
				// other solid color passes true.
				CurrentCollider.PositionUpdater.DownRepulse ( collisionColor != Collidable.AnchorColor );
				CurrentCollider.IsColliding = true;
			}

			return collide;
		}

		public bool TestCollisionRow ( Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height,
			Point[] a_rowPixelList, ref Color collisionColor )
		{
			Point currentColliderPosition = CurrentCollider.WorldPosition;

			foreach ( Point p in a_rowPixelList )
			{
				Point colliderPixelPosition = new Point ( currentColliderPosition.X + p.X, currentColliderPosition.Y + p.Y );
				
				// Row offsets are relative to the collider, so each one is moved into world space
				// and kept only if it falls inside the collidable's mask rectangle.
				if( colliderPixelPosition.X >= a_collidableWorldPosition.X &&
					colliderPixelPosition.X < a_collidableWorldPosition.X + width && 
					colliderPixelPosition.Y >= a_collidableWorldPosition.Y &&
					colliderPixelPosition.Y < a_collidableWorldPosition.Y + height )	// the pixel is on the collidable's collision tex
				{
					// For example, a collidable at (100, 200) with a mask 32 wide and a collider
					// pixel at (110, 205) gives texture pixel (10, 5) and index 5 * 32 + 10 = 170.
					Point pixelInTexturePosition = new Point ( colliderPixelPosition.X - a_collidableWorldPosition.X, 
						colliderPixelPosition.Y - a_collidableWorldPosition.Y );

					// In XNA textures are stored in a weird order
					collisionColor = a_collidableCollisionColorArray [ pixelInTexturePosition.Y * width + pixelInTexturePosition.X ];

					// Only the four shared collidable colors count as solid, and the first match
					// ends the search; a false result can leave collisionColor holding the last
					// non-solid color read.
					if ( collisionColor == Collidable.NormalCollisionColor || 
						collisionColor == Collidable.HitCollisionColor || 
						collisionColor == Collidable.AnchorColor ||
						collisionColor == Collidable.WaterColor )
					{
						return true;	// end of function
					}
				}
			}
			
			return false; // end of function
		}
	}
}
