/*
 * Pairs an optional condition with an action: TryDo runs the action and returns true when the
 * condition is null or returns true, and otherwise returns false.
 */
using System;

namespace Base
{
    public class Trigger
    {
        public delegate bool Condition();
        public delegate void Action();

        Condition m_condition;
        Action m_action;

        public Trigger( Condition a_condition, Action a_action )
        {
            m_condition = a_condition;
            m_action = a_action;
        }

        public virtual bool TryDo()
        {
            if (m_condition == null || m_condition())
            {
                m_action();
                return true;
            }
            return false;
        }
    }
}
