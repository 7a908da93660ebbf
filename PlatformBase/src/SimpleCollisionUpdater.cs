/*
 * Tests one collidable against one collider by plain rectangle overlap of world positions and
 * collision texture sizes. The result goes into a fresh CollisionStruct with no direction and the
 * normal collision colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
	public class SimpleCollisionUpdater : BaseCollisionUpdater
	{
		public SimpleCollisionUpdater(Collidable a_collidable, Collider a_collider)
			: base(a_collidable, a_collider)
		{
		}

        #region IUpdatable implementation

		public override bool Update(GameTime gameTime)
		{
			// COLLISION COMPUTING
			// maybe precomputed, like intersection computation
			// but hypothesis here : few colliders, so no need to do it right now


            #region Base collision detection (base assumption is that all collidables a rectangular)
			Point collidablePos = CurrentCollidable.WorldPosition;

			Point colliderPos = CurrentCollider.WorldPosition;

			// Bounds are inclusive: a collider at (100,100) sized 20x30 against a 10x10 collidable
			// hits for X from 90 to 120 and Y from 90 to 130, so touching edges count.
			int minX = colliderPos.X - CurrentCollidable.CollisionTex.Width;
			int minY = colliderPos.Y - CurrentCollidable.CollisionTex.Height;
			int maxX = colliderPos.X + CurrentCollider.CollisionTex.Width;
			int maxY = colliderPos.Y + CurrentCollider.CollisionTex.Height;

			CollisionStruct collisionStruct = new CollisionStruct();
			// Reset sets the default gravity, which a result without a collision keeps.
			collisionStruct.Reset();

			CurrentCollisionStruct = collisionStruct;

			if ((collidablePos.X >= minX) && (collidablePos.X <= maxX) && (collidablePos.Y >= minY) && (collidablePos.Y <= maxY))
			{
				CurrentCollisionStruct.Set(true, CurrentCollidable, ECollisionDirection.None, Collidable.NormalCollisionColor);
			}
			            
            #endregion

            return CurrentCollisionStruct.Collide;
		}

        #endregion
    }
}
