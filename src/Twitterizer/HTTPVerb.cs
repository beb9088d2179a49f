namespace Twitterizer
{
    /// <summary>
    /// The HTTP Verb used with the request
    /// </summary>
    public enum HTTPVerb
    {
        GET,
        POST,
        DELETE
    }
}
