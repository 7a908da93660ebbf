/*
 * Updatable source of a position that can also be set and pushed back in four directions.
 */
using Microsoft.Xna.Framework;
using Base;

namespace PlatformBase
{
    public interface IPositionUpdater : IUpdatable
    {
        Vector2 GetPosition();
        void SetPosition(Vector2 a_position);
        void RightRepulse();
        void LeftRepulse();
        void UpRepulse();
        void DownRepulse(bool handlePosition);
    }
}
