/*
 * Default collision updater that stores a collidable, a collider and a collision record but never
 * detects anything. Subclasses such as the refined updater override Update to fill the record,
 * which Collidable.Collide then reads back through GrabCollisionStruct and GetCollisionStruct.
 */
using Microsoft.Xna.Framework;

using Base;

namespace PlatformBase
{
    public class BaseCollisionUpdater : ICollisionUpdater, IUpdatable
	{
		Collidable m_collidable;

		Collider m_collider;

		CollisionStruct m_collisionStruct;

		public Collidable CurrentCollidable
		{
			get { return m_collidable; }
			set { m_collidable = value; }
		}

		public Collider CurrentCollider
		{
			get { return m_collider; }
			set { m_collider = value; }
		}

		public CollisionStruct CurrentCollisionStruct
		{
			get { return m_collisionStruct; }
			set { m_collisionStruct = value; }
		} 

		public BaseCollisionUpdater ( Collidable a_collidable, Collider a_collider )
		{
			m_collidable = a_collidable;
			m_collider = a_collider;
			m_collisionStruct = new CollisionStruct ();
		}

		public virtual CollisionStruct GetCollisionStruct ()
		{
			return m_collisionStruct;
		}

		public void GrabCollisionStruct ( out CollisionStruct a_collisionStruct )
		{
			a_collisionStruct = m_collisionStruct;
		}

		public virtual void SetCollisionStruct ( CollisionStruct a_collisionStruct )
		{
			// do nothing by default
		}

		/// <summary>
		/// Returning false makes Collidable.Collide skip contact handling and return the untouched
		/// record.
		/// </summary>
		public virtual bool Update ( GameTime gameTime )
		{
			return false;
		}
	}
}
