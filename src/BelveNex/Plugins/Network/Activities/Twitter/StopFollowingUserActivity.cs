/*
 * Describes a stop-following step by formatting the binder's User into the lead template and
 * appending it to the caller's StringBuilder, then a screen-name suffix only when ScreenName is
 * non-empty. It mirrors the follow-user description apart from the template.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterStopFollowingUser",
        TitleResource = @"ActivityTitleTwitterStopFollowingUser",
        CategoryResource = @"CategoryUser",
        KeywordsResource = @"KeywordsTwitterStopFollowingUser", HelpId = 1005811)]
    [Activity(Id = @"stop_following_user", BelongsTo = typeof(TwitterAction), BinderType = typeof(StopFollowingUserBinder))]
    public class StopFollowingUserActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // args.Binder must be a StopFollowingUserBinder, matching BinderType above; `as`
            // returns null for any other type, and the ScreenName read then throws.
            StopFollowingUserBinder binder = args.Binder as StopFollowingUserBinder;
            StringBuilder builder = args.Builder;

            string screenName = binder.ScreenName;

            builder.Append(string.Format(R.ActivitySDTwitterStopFollowingUser, binder.User));

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
