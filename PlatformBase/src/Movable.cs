/*
 * Drawable whose position is either stored locally or delegated to a position updater, and is
 * optionally relative to a parent movable. Setting the local position moves the sprite rectangle
 * to the resulting world position and then calls OnMove, which Clusterizable overrides to update
 * its cluster cells.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;

namespace PlatformBase
{
	public class Movable : Drawable
	{
		Vector2 m_localPosition;
		Vector2 m_worldPosition;

		IPositionUpdater m_positionUpdater;
		Movable m_parent;

		public Movable(ContentManager content, string pictureName) : base (content, pictureName)
		{
			m_localPosition = new Vector2 (0, 0);
			m_worldPosition = new Vector2 (0, 0);
		}

		public Movable(ContentManager content, Texture2D a_pictureTex) : base (content, a_pictureTex)
		{
			m_localPosition = new Vector2 (0, 0);
			m_worldPosition = new Vector2 (0, 0);
		}

		public virtual void OnMove()
		{
		}

		public override bool Update( GameTime gameTime )
		{
			bool updated = false;

			if ( PositionUpdater != null )
			{
				updated = PositionUpdater.Update ( gameTime ); // if updated, then local position has been updated

				if ( updated && PositionUpdater != null )
				{
					LocalPosition = PositionUpdater.GetPosition ();
				}
			}

			// The result is true when either the position updater or the base update reports a
			// change.
			updated |= base.Update ( gameTime );

			return updated;
		}

		public Vector2 LocalPosition
		{
			get
			{
				if ( PositionUpdater != null )
				{
					return PositionUpdater.GetPosition ();
				}
				else
				{
					return m_localPosition;
				}
			}

			set
			{
				if ( PositionUpdater != null )
				{
					PositionUpdater.SetPosition ( value );
				}
				else
				{
			    	m_localPosition = value;
				}

				// The sprite rectangle follows the world position, so it includes every parent's
				// offset in whole pixels.
				SpriteRectangle = new Rectangle ( WorldPosition.X, WorldPosition.Y, 
					this.SpriteRectangle.Width, this.SpriteRectangle.Height);

				OnMove ();
			}
		}

		public Point WorldPosition
		{
			get
			{
		    	// Coordinates are truncated toward zero, and each parent's world position is added
		    	// in turn up the chain.
		    	Point position = new Point ( (int)LocalPosition.X, (int)LocalPosition.Y );

        		// if it has a parent pick it's position
        		if ( Parent != null )
        		{
            		position.X +=  Parent.WorldPosition.X;
            		position.Y +=  Parent.WorldPosition.Y;
        		}

		        return position;
			}
		}

		public IPositionUpdater PositionUpdater
		{
		    get { return m_positionUpdater; }
		    set { m_positionUpdater = value; }
		}

		public Movable Parent
		{
		    get { return m_parent; }
		    set
		    {
		        // Changing parent keeps the world position: at world (100, 50) under a new parent
		        // at (40, 20), the local position becomes (60, 30); with no new parent, the local
		        // position becomes the world position.
		        if ( m_parent != value )
		        {
                    Point absolutePosition = WorldPosition;

                    Movable newParent = value;
                    Point relativePosition = absolutePosition;

                    if ( newParent != null )
                    {
                        relativePosition.X = absolutePosition.X - newParent.WorldPosition.X;
                        relativePosition.Y = absolutePosition.Y - newParent.WorldPosition.Y;
                    }

		            m_parent = value;

                    // Parent can be null
                    LocalPosition = new Vector2 ( relativePosition.X, relativePosition.Y );
		        }
		    }
		}
	}
}
