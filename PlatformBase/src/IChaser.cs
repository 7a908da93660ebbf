/*
 * Drives a fixed number of movables along one precomputed path, each offset in time so they are
 * spread along it. The constructor samples a position updater into a cache once; Initialize must
 * then be called to allocate the items, because Update, Draw and OnVisibilityChanged all use that
 * array. Each frame advances every item's time and looks up its position in the cache. When an
 * item crosses the end of the loop, it is hidden and OnLoop is called, and OnLoop's Visible flag
 * decides whether the item reappears on the next frame.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;

namespace PlatformBase
{
    /// <summary>
    /// This class represents a collection of movables that move on the same given path. The collection of movables will move
    /// continuoulsy and in unending loops.
    /// </summary>
    public class IChaser : Drawable
    {
        public const int PositionCacheDeltaTimeMs = 16; // corresponds to 60 fps

        private int m_bakingTimeMs;
        private int m_nbItems;
        ChaserInfo[] m_chaserInfoArray;

        Vector2[] m_positionCache;

        public IChaser(ContentManager a_content, IPositionUpdater a_positionUpdater, 
            int a_bakingTimeMs, int a_nbItems, ITextureUpdater a_textureUpdater) : 
            base(a_content, (string)null)
        {
            m_bakingTimeMs = a_bakingTimeMs;
            m_nbItems = a_nbItems;

            TextureUpdater = a_textureUpdater;

            BuildPositionCache ( a_positionUpdater );
        }

        public void Initialize()
        {
            InitChaserInfoArray( m_nbItems );
        }

        /// <summary>
        /// Subclasses must override this to return a movable, because InitChaserInfoArray sets the
        /// texture updater on the result right away.
        /// </summary>
        public virtual Movable AllocateItem()
        {
            return null;
        }

        /// <summary>
        /// The rule for displaying the chaser.
        /// </summary>
        /// <param name="a_chaserInfo">The chaser info corresponding to the chaser to update.</param>
        public virtual void OnLoop ( ref ChaserInfo a_chaserInfo )
        {
        }

        public override void OnVisibilityChanged()
        {
            foreach ( ChaserInfo chaserInfo in m_chaserInfoArray )
            {
                chaserInfo.CurrentMovable.Visible = Visible;
                chaserInfo.Visible = Visible;
            }
        }

        public override bool Update ( GameTime gameTime )
        {
            for( int i = 0; i < m_chaserInfoArray.Length; i++ )
            {
                ChaserInfo chaserInfo = m_chaserInfoArray [i];
                Movable movable = chaserInfo.CurrentMovable;
                
                // Clean the old traces
                if ( !movable.Visible  && chaserInfo.Visible)
                {
                    chaserInfo.CurrentMovable.Visible = true;
                }

                // Set local position
                int elapsedMs = (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                int oldElapsedTimeMs = chaserInfo.TimeMs;
                int oldLoop = oldElapsedTimeMs / m_bakingTimeMs;
                
                chaserInfo.TimeMs += elapsedMs;
                
                int newElapsedTimeMs = chaserInfo.TimeMs;
                int newLoop = newElapsedTimeMs / m_bakingTimeMs;

                // On crossing a loop boundary, TimeMs is left unwrapped and the item skips
                // positioning for this frame; on the next frame both loop counts match, and the
                // modulo below wraps it.
                if ( oldLoop != newLoop )
                {
                    OnLoop ( ref chaserInfo );
                    movable.Visible = false;
                    continue;
                }

                chaserInfo.TimeMs %= m_bakingTimeMs;

                Vector2 position = new Vector2 ();
                // After the modulo, TimeMs is below the baking time, so the cache index stays
                // inside the cache.
                ComputePositionFromCache ( chaserInfo.TimeMs, ref position );
                movable.LocalPosition = position;

                movable.Update ( gameTime );
            }

            return true;
        }

        public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
	        foreach ( ChaserInfo chaserInfo in m_chaserInfoArray )
			{
		        chaserInfo.CurrentMovable.Draw ( spriteBatch, a_displayWindow );
	        }
        }

        private void BuildPositionCache ( IPositionUpdater a_positionUpdater )
        {
            // There is one slot per 16 ms of the loop, plus one; a 1000 ms loop gives 1000 / 16 +
            // 1 = 63 slots.
            int cacheSize = m_bakingTimeMs / PositionCacheDeltaTimeMs + 1;
            m_positionCache = new Vector2 [ cacheSize ];


            TimeSpan totalGameTime = TimeSpan.Zero;
            TimeSpan gameDeltaTime = TimeSpan.FromMilliseconds ( PositionCacheDeltaTimeMs );

            for ( int i = 0; i < cacheSize; i++ )
            {
                totalGameTime += TimeSpan.FromMilliseconds ( i * PositionCacheDeltaTimeMs );

                GameTime gameTime = new GameTime ( totalGameTime, gameDeltaTime );

                a_positionUpdater.Update ( gameTime );
                m_positionCache [ i ] = a_positionUpdater.GetPosition ();
            }
        }

        /// <summary>
        /// Allocate each element of the array.
        /// </summary>
        /// <param name="a_nbItems"></param>
        private void InitChaserInfoArray( int a_nbItems )
        {
            // Start times are spread evenly: a 1000 ms loop with 4 items starts them at 0, 250,
            // 500 and 750 ms.
            int timeDelta = m_bakingTimeMs / a_nbItems;

            m_chaserInfoArray = new ChaserInfo[a_nbItems];

            for (int i = 0; i < a_nbItems; i++)
            {
                m_chaserInfoArray[i] = new ChaserInfo(i * timeDelta, true, AllocateItem());
				m_chaserInfoArray [i].CurrentMovable.TextureUpdater = TextureUpdater;
            }
        }

        private void ComputePositionFromCache ( int a_timeMs, ref Vector2 position )
        {
            // With a 1000 ms loop, 999 ms maps to slot 999 / 16 = 62, the last of the 63 slots.
            int cacheIndex = a_timeMs / PositionCacheDeltaTimeMs;

            position = m_positionCache [ cacheIndex ];
        }
    }
}
