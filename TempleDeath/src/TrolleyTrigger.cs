/*
 * Platform that runs a callback when something lands on it. Each contact first goes through the
 * base Platform handling; then, for a Down contact whose condition delegate returns true, the
 * action delegate runs. Both delegates can be replaced after construction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;
using PlatformBase;

namespace TempleDeath
{
	public class TrolleyTrigger : Platform
	{
		
		
		private Condition m_condition;
        private Action m_action;

        public delegate void Action();
        public delegate bool Condition();
        
        
        
        
		public TrolleyTrigger(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider, Condition a_condition, Action a_action)
			: base(content, pictureName, collisionName, clusterSet, a_collider)
		{
	        m_condition = a_condition;
	        m_action = a_action;
		}
		
		public void SetCondition(Condition a_condition)
		{
			m_condition = a_condition;
		}
		
		public void SetAction(Action a_action)
		{
			m_action = a_action;
		}

        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            base.HandleContact(a_collider, ref collisionStruct);

            if (collisionStruct.Direction == ECollisionDirection.Down && m_condition())
            {
                m_action();
            }

            // Always reports the contact as handled, whatever the direction or condition result.
            return true;

        }
	}
}
