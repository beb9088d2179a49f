// Stand-in for Twitterizer's OAuthTokens (the tokens a response was made with): the vendored
// TwitterResponse keeps one and calls none of its members.
namespace Twitterizer
{
    public class OAuthTokens
    {
    }
}
