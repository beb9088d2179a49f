namespace Twitterizer
{
    /// <summary>
    /// Request result enumeration
    /// </summary>
    public enum RequestResult
    {
        /// <summary>
        /// The request was successfully processed
        /// </summary>
        Success,

        /// <summary>
        /// A file was not found that was requested.
        /// </summary>
        FileNotFound,

        /// <summary>
        /// The request was malformed
        /// </summary>
        BadRequest,

        /// <summary>
        /// Authentication credentials were missing or incorrect
        /// </summary>
        Unauthorized,

        /// <summary>
        /// An unsupported content type (other than the requested one) was returned by the server
        /// </summary>
        NotAcceptable,

        /// <summary>
        /// The (hourly) rate limit for this resource has been exceeded
        /// </summary>
        RateLimited,

        /// <summary>
        /// Twitter is down or being upgraded
        /// </summary>
        TwitterIsDown,

        /// <summary>
        /// Twitter is overloaded
        /// </summary>
        TwitterIsOverloaded,

        /// <summary>
        /// The http request returned a web exception
        /// </summary>
        ConnectionFailure,

        /// <summary>
        /// An unknown result.
        /// </summary>
        Unknown,

		/// <summary>
		/// The proxy required authentication.
		/// </summary>
		ProxyAuthenticationRequired
	}
}
