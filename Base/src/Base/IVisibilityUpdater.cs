namespace Base
{
    /// <summary>
    /// Interface for entites being updated on the visbility of an entity
    /// </summary>
    public interface IVisibilityUpdater : IUpdatable
    {
        /// <summary>
        /// Method to get the visibility of the entity
        /// </summary>
        /// <returns>True if the entity is visible, false otherwise</returns>
        bool GetVisibility();

        /// <summary>
        /// Method to set the visibility of the entity
        /// </summary>
        /// <param name="a_visible">True to set the entity as visible, false to hide it</param>
        void SetVisibility(bool a_visible);
    }
}
