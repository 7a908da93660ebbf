using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// Interface for entities able to update a Texture2D
    /// </summary>
    public interface ITextureUpdater : IUpdatable
    {
        /// <summary>
        /// Method to get the updated texture
        /// </summary>
        /// <returns>The updated texture</returns>
        Texture2D GetTexture();

        /// <summary>
        /// Method to set the texture
        /// </summary>
        /// <param name="a_texture">The texture to be assigned</param>
        void SetTexture(Texture2D a_texture);
    }
}
