namespace Twitterizer
{
    /// <summary>
    /// Access Level enumeration
    /// </summary>
    public enum AccessLevel
    {
        Unknown,
        Read,
        ReadWrite,
        ReadWriteDirectMessage,
        Unavailable
    }
}
