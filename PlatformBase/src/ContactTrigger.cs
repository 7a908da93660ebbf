/*
 * Triggers that fire only when a contact passes an extra check on its CollisionStruct; the down
 * variant accepts only contacts in the Down direction.
 */
using Base;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
	public class ContactTrigger : Trigger
	{
		
		public ContactTrigger(Condition a_condition, Action a_action)
			: base(a_condition, a_action)
		{
		}

		public bool TryDo(CollisionStruct a_collisionStruct)
		{
			// The contact check runs first, so the base trigger is not attempted for rejected
			// contacts.
			if (!ContactCondition(a_collisionStruct))
				return false;
			return base.TryDo();
		}

		public virtual bool ContactCondition(CollisionStruct a_collisionStruct) 
		{
			return true;
		}
	}

	public class DownContactTrigger : ContactTrigger
	{
		public DownContactTrigger(Condition a_condition, Action a_action)
			: base(a_condition, a_action)
		{
		}

		public override bool ContactCondition(CollisionStruct a_collisionStruct)
		{
			if (a_collisionStruct.Direction == ECollisionDirection.Down)
				return true;
			return false;
		}
	}
}
