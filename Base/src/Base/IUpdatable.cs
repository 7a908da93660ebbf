using Microsoft.Xna.Framework;

namespace Base
{
    /// <summary>
    /// Anything stepped once per frame; ITextureUpdater and IVisibilityUpdater build on it.
    /// </summary>
    public interface IUpdatable
    {
        /// <summary>
        /// The udpdate method
        /// </summary>
        /// <param name="gameTime">The time elapsed since the last update</param>
        /// <returns>True if the update is successfull, false otherwise</returns>
        bool Update(GameTime gameTime);
    }
}
