/*
 * Callback type for asynchronous results, limited to ITwitterObject types.
 */
namespace Twitterizer.Core
{
    public delegate void TwitterAsyncCallback<T>(T result) where T : ITwitterObject;
}
