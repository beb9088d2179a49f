namespace Twitterizer
{
    /// <summary>
    /// Result type options
    /// </summary>
    public enum SearchOptionsResultType
    {
        Default,
        Mixed,
        Recent,
        Popular
    }
}
