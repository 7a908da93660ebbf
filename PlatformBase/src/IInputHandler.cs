/*
 * Lets a touched object react to the A button, with or without a value, and say whether a press
 * needs a release first.
 */
using Microsoft.Xna.Framework;
using Base;

namespace PlatformBase
{
    public interface IInputHandler
    {
        void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct);

        void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct, float a_value);

        bool OnlyResolveAButtonIfHasBeenReleased();
    }
}
