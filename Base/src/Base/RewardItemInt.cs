/*
 * A reward tied to a shared counter and a target value. Each Process call while the counter is
 * below the target adds one. It returns true, and starts a 3500 ms message clock, only on the call
 * that reaches the target. For example, with a target of 3 from 0 the calls return false, false,
 * true, and further calls no longer increment. IsDone is true whenever the counter is at or above
 * the target, including when it was raised elsewhere.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BaseDataTypes;

namespace Base
{
    public class RewardItemInt : BaseRewardItem
    {
        public RewardItemInt(string a_message, Color a_messageColor, Point a_screenPos, string a_pictureName, string a_title, string a_comment, Point a_rewardScreenPos, IntClass a_intClassRef, int a_intToReach) : base(a_message, a_messageColor, a_screenPos, a_pictureName, a_title, a_comment, a_rewardScreenPos)
        {
            m_intClassRef = a_intClassRef;
            m_intToReach = a_intToReach;
        }



        public override bool Process()
        {
            if (m_intClassRef.MyInt < m_intToReach)
            {
                if (++m_intClassRef.MyInt >= m_intToReach)
                {
                    //we won the reward
                    ClockMs = 3500;
                    return true;
                }
            }
            return false;
        }

        public override bool IsDone()
        {
            return m_intClassRef.MyInt >= m_intToReach;
        }


        private IntClass m_intClassRef;
        private int m_intToReach;
    }
}
