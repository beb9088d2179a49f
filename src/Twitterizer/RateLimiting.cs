namespace Twitterizer
{
    using System;

    [Serializable]
    public class RateLimiting
    {
        /// <summary>
        /// Gets the number of remaining API calls the user has
        /// </summary>
        public int Remaining { get; internal set; }

        /// <summary>
        /// Gets the number of total API calls for the user
        /// </summary>
        public int Total { get; internal set; }

        /// <summary>
        /// Gets the reset time for the calls
        /// </summary>
        public DateTime ResetDate { get; internal set; }
    }
}
