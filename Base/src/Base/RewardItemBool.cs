/*
 * A reward won once, tied to a shared BoolClass flag. On the first Process call while the flag is
 * false, it sets the flag, starts a 3500 ms message clock and returns true; every later call
 * returns false. IsDone just reads the flag, so a flag set elsewhere counts as done without any
 * message being shown.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BaseDataTypes;

namespace Base
{
    public class RewardItemBool : BaseRewardItem
    {
        public RewardItemBool(string a_message, Color a_messageColor, Point a_screenPos, string a_pictureName, string a_title, string a_comment, Point a_rewardScreenPos, BoolClass a_boolClassRef) : base(a_message, a_messageColor, a_screenPos, a_pictureName, a_title, a_comment, a_rewardScreenPos)
        {
            m_boolClassRef = a_boolClassRef;
        }

        public override bool Process()
        {
            if (m_boolClassRef.MyBool == false)
            {
                m_boolClassRef.MyBool = true;

                //we won the reward
                ClockMs = 3500;
                return true;
            }
            return false;
        }

        public override bool IsDone()
        {
            return m_boolClassRef.MyBool;
        }



        private BoolClass m_boolClassRef;
    }
}
