/*
 * Sprite that draws a texture into a DisplayWindow at its SpriteRectangle shifted by Offset.
 * Drawing is skipped when the sprite is hidden, switched off through Drawn, or culled by the
 * window. Texture and visibility can be handed to optional updater objects: when one is set,
 * PictureTex and Visible read and write through it instead of the local fields, and Update polls
 * both updaters and reports whether either changed. Subclasses override HasRotationScope to use
 * the rotated draw path and its larger culling margin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Base
{
    public class Drawable : IUpdatable
    {
        protected Texture2D m_PictureTex;

        // the sprite rectangle (initialised with texture)
        Rectangle m_spriteRectangle;

        // the sprite rectangle with an offset applied
        Rectangle m_offsetedSpriteRectangle;

        // information about sprite effects
        float m_rotation;
        Point m_rotationCenter;
        SpriteEffects m_spriteEffects;

        Point m_offset = Point.Zero;

        // color tint to give the sprite
        Color m_tintColor = Color.White;  

        // boolean overrides to control drawing
        bool m_visible = true;
        bool m_drawn = true;

        IVisibilityUpdater m_visibilityUpdater;
        ITextureUpdater m_textureUpdater;

        #region CONSTRUCTORS
        public Drawable(ContentManager content, string pictureName)
        {
            // A null name leaves the texture null and both rectangles empty, so they must be
            // assigned before drawing.
            if (pictureName != null)
            {
                PictureTex = content.Load<Texture2D>(pictureName);

                SpriteRectangle = new Rectangle(0, 0, this.PictureTex.Width, this.PictureTex.Height);
                OffsetedSpriteRectangle = new Rectangle(0, 0, this.PictureTex.Width, this.PictureTex.Height);
            }
        }

        public Drawable(ContentManager content, Texture2D a_pictureTex)
        {
            PictureTex = a_pictureTex;
            // This constructor has no null check, so a_pictureTex must be non-null for the Width
            // and Height reads to succeed.
            SpriteRectangle = new Rectangle(0, 0, this.PictureTex.Width, this.PictureTex.Height);
            OffsetedSpriteRectangle = new Rectangle(0, 0, this.PictureTex.Width, this.PictureTex.Height);
        }
        #endregion


        #region VIRTUAL_METHODS
        public virtual bool HasRotationScope()
        {
            return false;
        }

        public virtual bool Update(GameTime gameTime)
        {
            bool visibilityHasChanged = false;
            if (VisibilityUpdater != null)
            {    
                // Visible is written only when the updater reports a change; this passes the
                // updater's own value back through the setter and fires OnVisibilityChanged.
                visibilityHasChanged = VisibilityUpdater.Update(gameTime);
                if (visibilityHasChanged)
                {
                    Visible = VisibilityUpdater.GetVisibility();
                }
            }

            bool textureHasChanged = false;
            if (TextureUpdater != null)
            {
                textureHasChanged = TextureUpdater.Update(gameTime);  
                if(textureHasChanged)   
                {                 
                    // When an updater is set, this assignment passes the texture back to it
                    // through SetTexture.
                    this.PictureTex = TextureUpdater.GetTexture();
                }
            }

            // True if either the visibility or the texture changed this frame.
            return visibilityHasChanged || textureHasChanged;
        }

        // draw sprite in display window
        public virtual void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            if(Visible == false || Drawn == false)
                return;

            // The shifted copy is rebuilt on every draw, so SpriteRectangle keeps the unshifted
            // position; a sprite at (10, 20) with offset (5, -5) is drawn from (15, 15).
            if(Offset != Point.Zero)
            {
                OffsetedSpriteRectangle = new Rectangle(SpriteRectangle.X + Offset.X, 
                                                        SpriteRectangle.Y + Offset.Y, 
                                                        SpriteRectangle.Width, 
                                                        SpriteRectangle.Height);
            }
            else
            {
                OffsetedSpriteRectangle = SpriteRectangle;
            }

            bool rotationScope = HasRotationScope();

            Rectangle transformedRectangle;
            bool draw = a_displayWindow.TransformSpriteRectangle(OffsetedSpriteRectangle, out transformedRectangle, rotationScope);
            if (!draw)
                return;

            if (!rotationScope)
            {
                // Only the unrotated path applies CurrentSpriteEffects; the rotated path below
                // ignores them and turns by Rotation around RotationCenter.
                spriteBatch.Draw(this.PictureTex, transformedRectangle, null, TintColor, 0,
                             Vector2.Zero, CurrentSpriteEffects, 1);
            }
            else
            {
                spriteBatch.Draw(this.PictureTex, transformedRectangle, null, TintColor, m_rotation,
                             new Vector2(RotationCenter.X, RotationCenter.Y), SpriteEffects.None, 1);
            }
        }

        public virtual void OnVisibilityChanged()
        {
        
        }

        public virtual void Damage(Texture2D a_tex, Color[] a_impactTextureData, Point a_position)
        {
           // The TextureUpdater must be a DamageTextureUpdater; with any other updater, or none,
           // the cast yields null and the next call throws.
           DamageTextureUpdater textureUpdater = (TextureUpdater as DamageTextureUpdater);
            textureUpdater.Damage(a_tex, a_position);
        }
        #endregion

        #region ACCESSORS
        public Texture2D PictureTex
        {
            get
            {
                // While an updater is set, m_PictureTex is ignored completely.
                if (TextureUpdater != null)
                {
                    return TextureUpdater.GetTexture();
                }
                else
                {
                    return m_PictureTex;
                }
            }
            set 
            {
                if (TextureUpdater != null)
                {
                    TextureUpdater.SetTexture(value);
                }
                else
                {
                    m_PictureTex = value;
                }
            }
        }

        public Rectangle SpriteRectangle
        {
            get { return m_spriteRectangle; }
            set { m_spriteRectangle = value; }
        }

        public Rectangle OffsetedSpriteRectangle
        {
            get { return m_offsetedSpriteRectangle; }
            set { m_offsetedSpriteRectangle = value; }
        }

        public float Rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        public Point RotationCenter
        {
            get { return m_rotationCenter; }
            // Only subclasses can move the rotation centre, which is given in texture pixels as
            // the draw origin.
            protected set { m_rotationCenter = value; }
        }

        public SpriteEffects CurrentSpriteEffects
        {
            get { return m_spriteEffects; }
            set { m_spriteEffects = value; }
        }

        public Color TintColor
        {
            get { return m_tintColor; }
            set { m_tintColor = value; }
        }

        public bool Visible
        {
            get 
            {
                if(VisibilityUpdater != null)
                {
                    return VisibilityUpdater.GetVisibility();
                }
                else
                {
                    return m_visible; 
                }
            }
            set 
            {
                if (VisibilityUpdater != null)
                {
                    VisibilityUpdater.SetVisibility(value);
                }
                else
                {
                    m_visible = value; 
                }
                // OnVisibilityChanged fires on every set, even when the value does not change.
                OnVisibilityChanged();
            }
        }

        /// <summary>
        /// Drawn is a local switch that is independent of the visibility updater; Draw returns
        /// early when either flag is false.
        /// </summary>
        public bool Drawn
        {
            get { return m_drawn; }
            set { m_drawn = value; }
        }

        public Point Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        public IVisibilityUpdater VisibilityUpdater
        {
            get { return m_visibilityUpdater; }
            set { m_visibilityUpdater = value; }
        }

        public ITextureUpdater TextureUpdater
        {
            get { return m_textureUpdater; }
            set { m_textureUpdater = value; }
        }
        #endregion
         

        public static Point ms_currentPosition;
    }
}
