/*
 * Describes a follow-user step as text. DescribeStep formats the binder's User into a resource
 * template and appends it to the caller's StringBuilder, then appends a screen-name suffix only
 * when ScreenName is non-empty.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterFollowUser",
        TitleResource = @"ActivityTitleTwitterFollowUser",
        CategoryResource = @"CategoryUser",
        KeywordsResource = @"KeywordsTwitterFollowUser", HelpId = 1005802)]
    [Activity(Id = @"follow_user", BelongsTo = typeof(TwitterAction), BinderType = typeof(FollowUserBinder))]
    public class FollowUserActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // BinderType in the Activity attribute must name the same class that is cast here;
            // `as` yields null for any other binder, and the ScreenName read then throws.
            var binder = args.Binder as FollowUserBinder;
            var builder = args.Builder;
            var screenName = binder.ScreenName;

            builder.Append(string.Format(R.ActivitySDTwitterFollowUser, binder.User));

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
