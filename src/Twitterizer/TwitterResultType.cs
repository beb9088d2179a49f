namespace Twitterizer
{
    /// <summary>
    /// Result type options
    /// </summary>
    public enum TwitterResultType
    {
        Mixed,
        Recent,
        Popular
    }
}
