/*
 * Holds the outcome of one collision test: whether a contact happened, with which object, from
 * which side and at which collision colour, plus whether the collider gets parented and whether
 * gravity still applies. Equality and Compare both check every field. Reset gives the defaults a
 * test starts from, and Set fills in a detected contact.
 */
using Microsoft.Xna.Framework;

namespace PlatformBase
{
	public class CollisionStruct : System.Collections.Generic.IComparer<CollisionStruct>
	{
		/// <summary>
		/// Every Reset copies this into Gravity, so changing it alters the gravity of structs reset
		/// afterwards.
		/// </summary>
		public static Vector2 DefaultGravity = new Vector2(.0f, 15f);

		public bool Collide;
		public Collidable Object;
		public ECollisionDirection Direction;
		public Color CollisionColor;
		public bool ToParent;
		public bool HandleGravity;
		public Vector2 Gravity;
		
        public static bool operator ==(CollisionStruct a_cs1, CollisionStruct a_cs2)
        {
			return ((a_cs1.Collide == a_cs2.Collide) && (a_cs1.Object == a_cs2.Object) && (a_cs1.Direction == a_cs2.Direction) && (a_cs1.CollisionColor == a_cs2.CollisionColor)
					&& (a_cs1.ToParent == a_cs2.ToParent) && (a_cs1.HandleGravity == a_cs2.HandleGravity) && (a_cs1.Gravity == a_cs2.Gravity));
        }

        public override bool Equals(object o)
        {
			return this == ((CollisionStruct)o);
        }

        public static bool operator !=(CollisionStruct a_cs1, CollisionStruct a_cs2)
        {
			return !(a_cs1 == a_cs2);
        }

        public override int GetHashCode()
        {
			return base.GetHashCode();
        }

        #region IComparer<CollisionStruct> Members

		/// <summary>
		/// Serves only as an equality test: any difference returns -1, whatever the argument order.
		/// </summary>
		public int Compare(CollisionStruct a_cs1, CollisionStruct a_cs2)
		{
			if ((a_cs1.Collide == a_cs2.Collide) && (a_cs1.Object == a_cs2.Object) && (a_cs1.Direction == a_cs2.Direction) && (a_cs1.CollisionColor == a_cs2.CollisionColor)
				&& (a_cs1.ToParent == a_cs2.ToParent) && (a_cs1.HandleGravity == a_cs2.HandleGravity) && (a_cs1.Gravity == a_cs2.Gravity))
				return 0;
			return -1;
		}

        #endregion
        #region Set

		/// <summary>
		/// Needed after construction, because field defaults would leave HandleGravity false and
		/// Gravity zero.
		/// </summary>
		public void Reset()
		{
			Collide = false;
			Object = null;
			Direction = ECollisionDirection.None;
			CollisionColor = new Color();
			ToParent = false;
			HandleGravity = true;
			Gravity = DefaultGravity;
		}

		/// <summary>
		/// Leaves ToParent, HandleGravity and Gravity as they were.
		/// </summary>
		public void Set(bool a_collide, Collidable a_collidable, ECollisionDirection a_direction, Color a_color)
		{
			Collide = a_collide;
			Object = a_collidable;
			Direction = a_direction;
			CollisionColor = a_color;
		}
        #endregion
    }
}
