/*
 * Keeps a composited copy of the level on its own render target and carves impacts into it. The
 * constructor copies the level texture onto that target. Damage queues impact positions and
 * remembers the impact texture. Update first erases the landscape render target under each queued
 * impact. It then repaints just those rectangles on the composite from the background, the
 * landscape and the rock, and empties the queue. GetTexture returns the composite, so carved
 * results appear only after Update has run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;

namespace Base
{
    public class DamageTextureUpdater : ITextureUpdater, IUpdatable
    {
        GraphicsDevice m_graphicsDevice;
        SmartSpriteBatch m_spriteBatch;

        Texture2D m_levelTex;
        Texture2D m_backgroundTex;
        RenderTarget2D m_landscapeTex;
        Texture2D m_rockTex;

        RenderTarget2D m_renderTarget;

        Texture2D m_impactTex;
        /// <summary>
        /// Positions queued by Damage and emptied by Update. Every position is drawn with
        /// m_impactTex, which holds the texture of the latest Damage call, so earlier impact
        /// textures passed to Damage are not used.
        /// </summary>
        List<Point> m_impactPositionList;
        BlendState m_blendState;

        public DamageTextureUpdater(GraphicsDevice a_graphicsDevice, ContentManager a_content, SmartSpriteBatch a_spriteBatch, Texture2D a_levelTex, Texture2D a_backgroundTex, RenderTarget2D a_landscapeTex, Texture2D a_rockTex)
        {
            m_graphicsDevice = a_graphicsDevice;
            m_spriteBatch = a_spriteBatch;
            m_levelTex = a_levelTex;
            m_backgroundTex = a_backgroundTex;
            m_landscapeTex = a_landscapeTex;
            m_rockTex = a_rockTex;

            m_impactPositionList = new List<Point>();

            // The target is sized to the level texture. PreserveContents keeps its pixels when it
            // is set as the target again, so each Update repaints only the impacted rectangles
            // over the accumulated image.
            m_renderTarget = new RenderTarget2D(a_graphicsDevice, m_levelTex.Width, m_levelTex.Height, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);

            // For colour and alpha alike, the result is the destination multiplied by the source
            // alpha, and the source colour is ignored. An impact pixel with alpha 0 turns the
            // landscape pixel fully transparent, alpha 1 leaves it unchanged, and alpha 0.5 halves
            // it.
            m_blendState = new BlendState();
            m_blendState.AlphaBlendFunction = BlendFunction.Add;
            m_blendState.AlphaSourceBlend = Blend.Zero;
            m_blendState.AlphaDestinationBlend = Blend.SourceAlpha;
            m_blendState.ColorBlendFunction = BlendFunction.Add;
            m_blendState.ColorSourceBlend = Blend.Zero;
            m_blendState.ColorDestinationBlend = Blend.SourceAlpha;

            // copie de level sur la render target
            m_graphicsDevice.SetRenderTarget(m_renderTarget);
            m_spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque);
            m_spriteBatch.Draw(m_levelTex, Vector2.Zero, Color.White);
            m_spriteBatch.End();
            m_graphicsDevice.SetRenderTarget(null);
        }

        public virtual Texture2D GetTexture()
        {
            return m_renderTarget;
        }

        public virtual void SetTexture(Texture2D a_texture)
        {
        }

        public void Damage(Texture2D a_impactTex, Point a_impactPosition)
        {
            m_impactTex = a_impactTex;
            m_impactPositionList.Add(a_impactPosition);
        }


        // doit renvoyer si la texture est modifiée ou non
        public virtual bool Update(GameTime gameTime)
        {
            // Nothing has been queued since the last Update, so the composite is unchanged and
            // false is returned.
            if (m_impactTex == null)
            {
                return false;
            }
            // modifie landscapeTex en scratchant dessus avec impactTex
            m_graphicsDevice.SetRenderTarget(m_landscapeTex);
            foreach (Point impactPosition in m_impactPositionList)
            {

                Rectangle rectangle = new Rectangle(impactPosition.X, impactPosition.Y, m_impactTex.Width, m_impactTex.Height);
                m_spriteBatch.Begin(SpriteSortMode.Immediate, m_blendState);
                m_spriteBatch.Draw(m_impactTex, rectangle, null, Color.White);
                m_spriteBatch.End();
            }

            // copie de la partie impactée de landscapeTex sur renderTarget (dessin du background en dessous, puis le jouabilitéLayer over avec alphaBlend de la render target dessus) 
            m_graphicsDevice.SetRenderTarget(m_renderTarget);
            // The source rectangle equals the destination rectangle, so background, landscape and
            // rock are sampled at the same pixels they cover on the composite.
            foreach (Point impactPosition in m_impactPositionList)
            {
                Rectangle rectangle = new Rectangle(impactPosition.X, impactPosition.Y, m_impactTex.Width, m_impactTex.Height);

                // The opaque pass overwrites the old composite inside the rectangle. The
                // alpha-blended pass then lays the freshly holed landscape and the rock over it,
                // so carved holes reveal the background.
                m_spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque);
                m_spriteBatch.Draw(m_backgroundTex, rectangle, rectangle, Color.White);
                m_spriteBatch.End();
                m_spriteBatch.Begin();
                m_spriteBatch.Draw(m_landscapeTex, rectangle, rectangle, Color.White); // le scratch
                m_spriteBatch.Draw(m_rockTex, rectangle, rectangle, Color.White); // la socle de la rock pour éviter que ce ne soit transparent
                m_spriteBatch.End();
            }
            m_graphicsDevice.SetRenderTarget(null);

            // Resetting the texture makes the next Update return false until Damage is called
            // again.
            m_impactTex = null;
            m_impactPositionList.Clear();

            return true;
        }
    }
}
