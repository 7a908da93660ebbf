/*
 * Checks a collider's outline points against a collidable's collision colors. Update resets
 * CurrentCollisionStruct, picks the collidable's pixel size and calls Collide, which maps each
 * outline point to world space and, when it lands inside the collidable, to a local pixel; the
 * first pixel matching one of four collision colors marks the collider as colliding and fills the
 * struct with direction None. Update returns whether that happened.
 */
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class OutlineCollisionUpdater : BaseCollisionUpdater
    {
        public OutlineCollisionUpdater(Collidable a_collidable)
            :base(a_collidable, null)
        { 
        }

        public override bool Update(GameTime gameTime)
        {
            Point collidablePosition = CurrentCollidable.WorldPosition;
            Color[] collidableCollisionColorArray = CurrentCollidable.CollisionColorArray;
            int width;
            int height;
            // Without a collision texture, bounds come from the picture size.
            if (CurrentCollidable.CollisionTex == null)
            {
                width = CurrentCollidable.PictureTex.Width;
                height = CurrentCollidable.PictureTex.Height;
            }
            else
            {
                width = CurrentCollidable.CollisionTex.Width;
                height = CurrentCollidable.CollisionTex.Height;
            }
            CollisionStruct tempStruct = new CollisionStruct();
            tempStruct.Reset();
            CurrentCollisionStruct = tempStruct;
            Collide(collidablePosition, collidableCollisionColorArray, width, height);
            return CurrentCollisionStruct.Collide;
        }

        public void Collide(Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height)
        {
            Point colliderPosition = CurrentCollider.WorldPosition;
            List<Point> outlinePixelList = CurrentCollider.OutlinePixelList;
            foreach (Point p in outlinePixelList)
            {
                Point worldPixel = new Point(colliderPosition.X + p.X, colliderPosition.Y + p.Y);
                if (worldPixel.X >= a_collidableWorldPosition.X  && worldPixel.X < a_collidableWorldPosition.X + width && worldPixel.Y >= a_collidableWorldPosition.Y && worldPixel.Y < a_collidableWorldPosition.Y + height)
                {
                    // Example: a collider at (100, 50) with outline point (3, 10) is world (103,
                    // 60); a collidable at (90, 40), 20 wide, gives local (13, 20) and array index
                    // 20 * 20 + 13 = 413.
                    Point localPixel = new Point(worldPixel.X-a_collidableWorldPosition.X, worldPixel.Y-a_collidableWorldPosition.Y);
                    Color localPixelColor = a_collidableCollisionColorArray[localPixel.Y * width + localPixel.X];
                    if (localPixelColor == Collidable.NormalCollisionColor || localPixelColor == Collidable.HitCollisionColor || localPixelColor == new Color(0,0,254,255) || localPixelColor==Collidable.AnchorColor)
                    {
                        CurrentCollider.IsColliding = true;
                        CurrentCollisionStruct.Set(true,CurrentCollidable,ECollisionDirection.None, localPixelColor);
                        // Stops at the first matching pixel; IsColliding is only ever set to true
                        // here.
                        return ;
                    }
                }
            }
        }
    }
}
