namespace Base
{
    /// <summary>
    /// The frame-rate settings: thirty, sixty or twenty-five per second.
    /// </summary>
    public enum EFps
    {
        Thirty,
        Sixty,
        FPS25,
    }
}
