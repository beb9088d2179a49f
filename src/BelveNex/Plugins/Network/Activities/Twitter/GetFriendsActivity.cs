/*
 * Describes a get-friends step. The dataset name goes into a resource template appended to the
 * caller's StringBuilder, and a screen-name suffix follows only when ScreenName holds text.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterGetFriends",
        TitleResource = @"ActivityTitleTwitterGetFriends",
        CategoryResource = @"CategoryUser",
        KeywordsResource = @"KeywordsTwitterGetFriends", HelpId = 1005805)]
    [Activity(Id = @"get_friends", BelongsTo = typeof(TwitterAction), BinderType = typeof(GetFriendsBinder))]
    public class GetFriendsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // The cast relies on BinderType in the Activity attribute being GetFriendsBinder; a
            // different binder makes `as` return null and the Dataset read throw.
            var binder = args.Binder as GetFriendsBinder;
            var builder = args.Builder;

            var dataset = binder.Dataset;
            var screenName = binder.ScreenName;

            builder.Append(string.Format(R.ActivitySDTwitterGetFriends, dataset));

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
