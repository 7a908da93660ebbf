/*
 * A platform that carries a collider and lets it jump. A contact in the Down direction parents the
 * collider to the platform and turns off gravity handling for that contact. Pressing A jumps only
 * from a Down contact at the anchor colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
	public class Platform : RefinedCollisionActor, IInputHandler
	{
		
		public Platform(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider)
			: base(content, pictureName, collisionName, clusterSet, a_collider, true)
		{
	
		}

        #region ICollisionUpdater Implementation

		public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
		{
            base.HandleContact(a_collider, ref collisionStruct);

			if (collisionStruct.Direction == ECollisionDirection.Down)
			{
				// With the platform as parent, the collider's position is kept relative to it;
				// ToParent records this in the struct for later readers.
				a_collider.Parent = this;
				collisionStruct.ToParent = true;
				collisionStruct.HandleGravity = false;
			}

			return true;
		}

        #endregion

        #region IInputHandler implementation

		public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct)
		{
			if ((collisionStruct.Direction == ECollisionDirection.Down) && (collisionStruct.CollisionColor == Collidable.AnchorColor))
			{
				a_collider.TestAndHandleJump();
				PlatformBaseAudio.Instance.PlaySoundEffect((int)PlatformBaseSounds.Jump);
			}
		}

		/// <summary>
		/// Ignores analogue input; only the two-argument overload acts.
		/// </summary>
		public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct, float a_value)
		{
			
		}

		public virtual bool OnlyResolveAButtonIfHasBeenReleased()
		{
			return true;
		}
        #endregion
        

    }
}
