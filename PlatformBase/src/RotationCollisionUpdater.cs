using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    // Ce CollisionUpdater effectue les correspondances en chaque number de pixel
    // de l'actor rotatif. Pour chacun de ces pixels, on pose la rotation et la 
    // translation correctes afin de récupérer le pixel de la texture originale
    // prévue.
    public class RotationCollisionUpdater : BaseCollisionUpdater
    {

        //--------------------------------------------------------
        // RotationCollisionUpdater : C'est un constructeur.
        // 
        //--------------------------------------------------------
        public RotationCollisionUpdater(Collidable a_collidable, Collider a_collider)
            : base(a_collidable, a_collider)
        {
            // Only every second pixel on both axes is sampled, which cuts the cost by four but can
            // miss hit features one pixel thin.
            m_hitPixelList = new List<Point>();

            // Parcourt tous les pixels de la texture de collision des platforms
            // qui sont dans un état de "hit color" c'est-à-dire avec la couleur
            // de hit.
            // On stocke les indices des pixels dans hitPixelList.
            Color[] dataCol = CurrentCollidable.CollisionColorArray;
            for (int x = 0; x < CurrentCollidable.CollisionTex.Width; x+=2)
            {
                for (int y = 0; y < CurrentCollidable.CollisionTex.Height; y+=2)
                {
                    // CollisionColorArray is row-major: the index is y times the texture width
                    // plus x.
                    Color currentColor = dataCol[y * CurrentCollidable.CollisionTex.Width + x];
                    if (currentColor == Collidable.HitCollisionColor)
                    {
                        // On stocke le pixel en 
                        // soustrayant le centre de rotation de la platform.
                        int correctedX = x - CurrentCollidable.RotationCenter.X;
                        int correctedY = y - CurrentCollidable.RotationCenter.Y;
                        m_hitPixelList.Add(new Point(correctedX, correctedY));
                    }
                }
            }
        }

        //--------------------------------------------------------
        // Update : Derivation of method inherited from the inferface
        // IUpdatable.
        // 
        //--------------------------------------------------------
        public override bool Update(GameTime gameTime)
        {
            // Initially we consider that the collider has no contact with this collidable.
            CollisionStruct zeroCollisionStruct = new CollisionStruct();
            zeroCollisionStruct.Reset();
            // The struct is cleared first, so a frame without any overlap leaves no contact from
            // the previous frame.
            CurrentCollisionStruct = zeroCollisionStruct;

            // Pre-compute the useful rotation values.
            Point collidableCenter = CurrentCollidable.WorldPosition;
            Point colliderPosition = CurrentCollider.WorldPosition;
            // The bounds come from the collider's position plus its collision texture size,
            // treated as an axis-aligned box with inclusive edges.
            int xMin = colliderPosition.X;
            int yMin = colliderPosition.Y;
            int xMax = colliderPosition.X + CurrentCollider.CollisionTex.Width;
            int yMax = colliderPosition.Y + CurrentCollider.CollisionTex.Height;
            float cos = (float)Math.Cos(CurrentCollidable.Rotation);
            float sin = (float)Math.Sin(CurrentCollidable.Rotation);

            // For each pixel that has been flagged with the hit color earlier,
            // the correct rotation and translation is applied.
            foreach (Point localInitialPos in m_hitPixelList)
            {
                // Standard 2D rotation of the stored offset by Rotation, then a translation to the
                // collidable's world position.
                Vector2 transformedPos = new Vector2(
                    (collidableCenter.X + localInitialPos.X * cos - localInitialPos.Y * sin),
                    (collidableCenter.Y + localInitialPos.X * sin + localInitialPos.Y * cos));

                if ((transformedPos.X >= xMin) &&
                    (transformedPos.X <= xMax) &&
                    (transformedPos.Y >= yMin) &&
                    (transformedPos.Y <= yMax)
                   )
                {
                    // A pixel of the collidable has been hit
                    // by the collider, return true.
                    CurrentCollisionStruct.Set(true, CurrentCollidable, ECollisionDirection.None, Collidable.HitCollisionColor);
                    // The first overlapping pixel ends the loop; the direction is None because a
                    // rotated shape has no single contact side.
                    return CurrentCollisionStruct.Collide;
                }

            }

            return false;
        }

        private List<Point> m_hitPixelList;
    }
}
