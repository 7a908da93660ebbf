/*
 * A chaser whose items are Movable objects built from one picture. Create runs the constructor and
 * then Initialize, so Initialize runs only after the content manager and picture name are stored
 * for AllocateItem to use.
 */
using System;
using BaseAlias = Base;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class MovableChaser : IChaser
    {
        public static MovableChaser Create(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs, int a_nbItems, BaseAlias.ITextureUpdater a_textureUpdater, String a_pictureName)
        {
            MovableChaser ret = new MovableChaser(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater, a_pictureName);
            ret.Initialize();
            return ret;
        }

        /// <summary>
        /// Being protected, the constructor can be reached from outside only through Create, which
        /// also calls Initialize.
        /// </summary>
        protected MovableChaser(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs, int a_nbItems, BaseAlias.ITextureUpdater a_textureUpdater, String a_pictureName)
            : base(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater)
        {
            m_content = a_content;
            m_pictureName = a_pictureName;
        }

        public override Movable AllocateItem()
        {
            return new Movable(m_content, m_pictureName);
        }

        private ContentManager m_content;
        private String m_pictureName;
    }
}
