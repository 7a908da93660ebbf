namespace Base
{
    /// <summary>
    /// The two frame-rate settings: thirty or sixty per second.
    /// </summary>
    public enum EFps
    {
        Thirty,
        Sixty,
    }
}
