/*
 * Base contract for Twitter objects: a settable string-to-string annotations map.
 */
using System.Collections.Generic;

namespace Twitterizer.Core
{
    public interface ITwitterObject
    {
        Dictionary<string, string> Annotations { get; set; }
    }
}
