using Microsoft.Xna.Framework;

namespace PlatformBase
{
    /// <summary>
    /// Interface to manage a collidable's collision updating.
    /// </summary>
    public partial interface ICollisionUpdater
    {
        /// <summary>
        /// The collidable owns this updater; the collider is swapped in before each Update.
        /// </summary>
        Collidable CurrentCollidable{ get; set; }
		Collider CurrentCollider { get; set; }
		CollisionStruct CurrentCollisionStruct { get; set; }

		/// <summary>
		/// Updates the collidable to find out whether it collides with the current collider or not.
		/// This function also states whether the collidable repulses the collider or not.
		/// </summary>
        /// <param name="gameTime">A GameTime.</param>
		/// <returns> true if the collidable collides with the collider.</returns>
		bool Update ( GameTime gameTime );

		/// <summary>
		/// Hands back the last struct built by Update through an out parameter.
		/// </summary>
		void GrabCollisionStruct ( out CollisionStruct a_collisionStruct );
		void SetCollisionStruct ( CollisionStruct a_collisionStruct );

		CollisionStruct GetCollisionStruct();
    }
}
