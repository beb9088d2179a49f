/*
 * Command contract for Twitter objects: request parameters as a string-to-object map, an Init
 * method, and ExecuteCommand returning a typed TwitterResponse.
 */
using System.Collections.Generic;
using Twitterizer;
using Twitterizer.Core;

namespace Twitterizer.Core
{
    public interface ICommand<T> where T : ITwitterObject
    {
        Dictionary<string, object> RequestParameters { get; }

        void Init();

        TwitterResponse<T> ExecuteCommand();
    }
}
