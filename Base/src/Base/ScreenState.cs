namespace Base
{
    /// <summary>
    /// Describes the screen transition state.
    /// </summary>
    public enum ScreenState
    {
        /// <summary>
        /// The states a screen moves through: fading on, active, fading off and hidden.
        /// </summary>
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    };
}
