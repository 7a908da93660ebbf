/*
 * Loads every texture named in the parameters and keeps the first as the current texture.
 * GetTexture returns it, while Switch, SetTexture and Update do nothing here, so the texture stays
 * the same unless a subclass assigns the protected CurrentTex.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class SwitchTextureUpdater : ITextureUpdater, IUpdatable
    {
        private Texture2D[] m_TexFirstList;
        private Texture2D m_CurrentTex;

        public SwitchTextureUpdater(ContentManager content, SwitchTextureUpdaterParams a_params) {
            m_TexFirstList = new Texture2D[a_params.TexNameFirstList.Length];
            for (int i = 0; i < a_params.TexNameFirstList.Length; ++i)
            {
                m_TexFirstList[i] = content.Load<Texture2D>(a_params.TexNameFirstList[i]);
            }
            // An empty name list makes this read past the array and throw.
            m_CurrentTex = m_TexFirstList[0];
        }
        public virtual void Switch() { }

        public virtual Texture2D GetTexture()
        {
            return CurrentTex;
        }

        public virtual void SetTexture(Texture2D a_texture)
        {
            
        }
        public Texture2D[] TexFirstList
        {
            get { return m_TexFirstList; }
            set { m_TexFirstList = value; }
        }

        protected Texture2D CurrentTex
        {
            get { return m_CurrentTex; }
            set { m_CurrentTex = value; }
        }

        public virtual bool Update(GameTime gameTime)
        {
            return true;
        }
    }
}
