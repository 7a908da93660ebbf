/*
 * Movable sprite with a per-pixel collision mask held as a color array. The mask comes from a
 * separate collision texture or, without one, from the picture's alpha. Colliders sample the mask
 * through the collision updater, Collide passes any contact to HandleContact and to the collider,
 * and Damage blanks mask pixels so they stop counting as solid.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
    public class Collidable : Movable
    {
		/// <summary>
		/// TestCollisionRow in the refined updater treats only these four colors as solid; any
		/// other mask color, such as Transparent or the Black written by Damage, is passed through.
		/// </summary>
		static public Color NormalCollisionColor = Color.White;
		static public Color HitCollisionColor = Color.Blue;
		static public Color WaterColor = Color.Lime;
		static public Color AnchorColor = Color.Yellow;

		Texture2D m_collisionTex;
        Color [] m_collisionColorArray;

		ICollisionUpdater m_collisionUpdater;

		ContactTrigger m_contactTrigger;

		public Collidable ( ContentManager content, string pictureName, string collisionName ) : base (content, pictureName)
		{ 		
			// An empty collision name leaves CollisionTex null, so the mask is then built from the
			// picture.
			if ( collisionName != "" )
			{
				CollisionTex = content.Load<Texture2D> ( collisionName );
			}

			ExtractCollisionColorArrayFromTexture ();
		}


		public Collidable ( ContentManager content, Texture2D a_pictureTex, Texture2D a_collisionTex ) : base (content, a_pictureTex)
		{
			CollisionTex = a_collisionTex;

			ExtractCollisionColorArrayFromTexture ();
		}

        // Precondition: Tex is not null
		public virtual void ExtractCollisionColorArrayFromTexture ()
		{
			if ( CollisionTex != null )
			{
				CollisionColorArray = new Color [CollisionTex.Width * CollisionTex.Height];
				CollisionTex.GetData<Color> ( CollisionColorArray );
			}
			else
			{
				// Without a collision texture, every non-transparent picture pixel becomes Blue,
				// which equals HitCollisionColor, so contact with such a sprite is handled as a
				// hit.
				int pixelNumber = this.PictureTex.Width * this.PictureTex.Height;

			    Color[] tempArray = new Color[pixelNumber];
				this.PictureTex.GetData<Color> ( tempArray );

				CollisionColorArray = new Color [pixelNumber];

			    for ( int i = 0; i < pixelNumber; i++ )
			    {
			        Color c = tempArray[i];

			        if ( c.A == 0 )
			        {
			            CollisionColorArray[i] = Color.Transparent;
			        }
			        else
			        {
			            CollisionColorArray[i] = Color.Blue;
			        }
			    }
			}
		}

		public virtual bool HandleContact ( Collider a_collider, ref CollisionStruct a_collisionStruct )
		{
			if ( CurrentContactTrigger != null )
			{
				CurrentContactTrigger.TryDo ( a_collisionStruct );
			}

			// Hits are passed to the collider, whose answer becomes the result; other colors
			// simply report true.
			if ( a_collisionStruct.CollisionColor == HitCollisionColor )
			{
				return a_collider.HandleHit ( this );
			}

			return true;
		}

        public override void Damage(Texture2D a_tex, Color[] a_impactTextureData, Point a_position)
        {
            base.Damage(a_tex, a_impactTextureData, a_position);

			int collisionWidth;

			if ( CollisionTex == null )
			{
				collisionWidth = PictureTex.Width; 
			}
			else
			{
				collisionWidth = CollisionTex.Width;
			}

            // Pixels with zero alpha in the impact texture mark the damaged area. For example, a
            // position of (10, 5), an impact pixel at (2, 3) and a mask width of 64 give location
            // (12, 8) and index 8 * 64 + 12 = 524.
            for (int x = 0; x < a_tex.Width; x++)
            {
                for (int y = 0; y < a_tex.Height; y++)
                {
                    Color c = a_impactTextureData[y
                        * a_tex.Width + x];

                    if (c.A == 0)
                    {
                        Point location = new Point(a_position.X + x, a_position.Y + y);
                        int index = location.Y * collisionWidth + location.X;

						if ( index >= 0 && index < CollisionColorArray.Length )
						{
							CollisionColorArray [index] = Color.Black;
						}
                    }
                }
            }
        }

		public Texture2D CollisionTex
		{
			get { return m_collisionTex; }
			set { m_collisionTex = value; }
		}

		public Color [] CollisionColorArray
		{
			get { return m_collisionColorArray; }
			set { m_collisionColorArray = value; }
		}

		public ICollisionUpdater CollisionUpdater
		{
			get { return m_collisionUpdater; }
			set { m_collisionUpdater = value; }
		}

		public ContactTrigger CurrentContactTrigger
		{
			get { return m_contactTrigger; }
			set { m_contactTrigger = value; }
		}

		public virtual CollisionStruct Collide ( Collider a_collider )
		{
			bool updated = false;

			// The updater must derive from BaseCollisionUpdater, since the collider is set through
			// that type before Update runs.
			BaseCollisionUpdater bcu = CollisionUpdater as BaseCollisionUpdater;

			bcu.CurrentCollider = a_collider;

			updated = CollisionUpdater.Update ( new GameTime () );

			if ( updated )
			{
				CollisionStruct collisionStruct;
				CollisionUpdater.GrabCollisionStruct ( out collisionStruct );

				HandleContact ( a_collider, ref collisionStruct );

				a_collider.AddCollisionStruct ( CollisionUpdater.GetCollisionStruct () );
			}

			return CollisionUpdater.GetCollisionStruct ();
		}
    }
}
