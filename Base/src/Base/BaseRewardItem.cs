/*
 * Holds what one reward needs for display: an on-screen message with its colour and position, a
 * picture name later loaded into PictureTex, a title, a comment, and a position on the reward
 * screen. In the base class Process and IsDone both return false, and subclasses override them
 * with the real condition. BaseRewardsManager reads these fields to draw a timed message and, once
 * the reward is done, its picture.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace Base
{
    public class BaseRewardItem
    {
        /// <summary>
        /// PictureTex and ClockMs are left at null and 0. So no message shows, and the picture
        /// cannot be drawn, until the manager loads the texture and Process starts the clock.
        /// </summary>
        public BaseRewardItem(string a_message, Color a_messageColor, Point a_messagePos, string a_pictureName, string a_title, string a_comment, Point a_rewardScreenPos)
        {
            m_message = a_message;
            m_messageColor = a_messageColor;
            m_messagePos = a_messagePos;
            m_pictureName = a_pictureName;
            m_title = a_title;
            m_comment = a_comment;
            m_rewardScreenPos = a_rewardScreenPos;
        }


        /// <summary>
        /// Subclasses return true only on the call that earns the reward. Callers can therefore use
        /// the result as a one-time "just won" signal.
        /// </summary>
        public virtual bool Process()
        {
            return false;
        }

        public virtual bool IsDone()
        {
            return false;
        }

        public Texture2D PictureTex
        {
            get { return m_pictureTex; }
            set { m_pictureTex = value; }
        }

        public string Message
        {
            get { return m_message; }
            set { m_message = value; }
        }

        public Color MessageColor
        {
            get { return m_messageColor; }
            set { m_messageColor = value; }
        }

        public Point MessagePos
        {
            get { return m_messagePos;}
            set { m_messagePos = value;}
        }

        public Point RewardScreenPos
        {
            get { return m_rewardScreenPos;}
            set { m_rewardScreenPos = value;}
        }

        public string PictureName
        {
            get { return m_pictureName;}
            set { m_pictureName = value;}
        }

        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        public string Comment
        {
            get { return m_comment;}
            set { m_comment = value;}
        }
        /// <summary>
        /// DrawMessage draws the message while this is above zero and subtracts each frame's
        /// elapsed milliseconds. It can end below zero.
        /// </summary>
        public int ClockMs
        {
            get { return m_clockMs; }
            set { m_clockMs = value; }
        }


        private string m_message;
        private Color m_messageColor;
        private Point m_messagePos;
        private string m_pictureName;
        private string m_title;
        private string m_comment;
        private Point m_rewardScreenPos;
        private Texture2D m_pictureTex;
        private int m_clockMs;
    }
}
