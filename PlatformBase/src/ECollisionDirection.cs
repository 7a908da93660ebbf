/*
 * Names which side a contact came from, with None meaning no collision, and makes collision
 * updaters updatable.
 */
using Microsoft.Xna.Framework;
using Base;

namespace PlatformBase
{
    public enum ECollisionDirection
    {
        None = 0, // No collision.
        Up = 1,
        Down = 2,
        Right = 3,
        Left = 4
    }

    public partial interface ICollisionUpdater : IUpdatable
    {
    }
}
