/*
 * A collider that leaves an impact mark on whatever hits it and explodes once. The first hit also
 * runs the base hit handling and SpawnExplosion, while later hits only add damage. Subclasses
 * supply the explosion through the virtual hooks and place it with TweakExplosion.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace PlatformBase
{
	public class ExplosiveCollider : Collider
	{
		private bool m_hasExplosed;

		public ExplosiveCollider(ContentManager content, string pictureName, string collisionName, string impactName)
			: base(content, pictureName, collisionName, impactName)
		{ 
		}

		// shrinking if one shoots it
		public override bool HandleHit(Collidable a_collidable)
		{
			// Centres the impact texture on this collider's picture centre, in the hitting
			// collidable's coordinates: a collider at (100,50) with a 40x20 picture and a
			// collidable at (110,55) give offset (10,5), and an 8x8 impact then lands at (6,1).
			int offsetX = WorldPosition.X + (PictureTex.Width / 2) - a_collidable.WorldPosition.X;
			int offsetY = WorldPosition.Y + (PictureTex.Height / 2) - a_collidable.WorldPosition.Y;

			int localPosX = offsetX - (ImpactTex.Width / 2);
			int localPosY = offsetY - (ImpactTex.Height / 2);

			Point localPos = new Point(localPosX, localPosY);
			

			a_collidable.Damage(ImpactTex, ImpactTextureData, localPos);
			
			if (!HasExplosed)
			{
				HasExplosed = true;
				base.HandleHit(a_collidable);
				SpawnExplosion();
			}
			
			return true;
		}

		#region Explosion

		public virtual void SpawnExplosion()
		{
			// abstract
		}

		public virtual Movable CreateExplosionMovable(ContentManager a_content)
		{
			// abstract
			return null;
		}

		protected void TweakExplosion(Movable a_explosion, ITextureUpdater a_textureUpdater, Vector2 a_explosionOffset)
		{
			a_explosion.TextureUpdater = a_textureUpdater;
			// Centres the explosion picture on this collider's picture centre, shifted by the
			// given offset.
			a_explosion.LocalPosition = new Vector2(WorldPosition.X + (PictureTex.Width / 2) - (a_explosion.PictureTex.Width / 2) + a_explosionOffset.X, WorldPosition.Y + (PictureTex.Height / 2) - (a_explosion.PictureTex.Height / 2) + a_explosionOffset.Y);
		}

		public bool HasExplosed
		{
			get { return m_hasExplosed; }
			set { m_hasExplosed = value; }
		}
        #endregion
    }
}
