/*
 * Describes a get-followers step by formatting the target dataset into a resource template and
 * appending it to the caller's StringBuilder. A screen-name suffix is added only when ScreenName
 * is non-empty.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterGetFollowers",
        TitleResource = @"ActivityTitleTwitterGetFollowers",
        CategoryResource = @"CategoryUser",
        KeywordsResource = @"KeywordsTwitterGetFollowers", HelpId = 1005804)]
    [Activity(Id = @"get_followers", BelongsTo = typeof(TwitterAction), BinderType = typeof(GetFollowersBinder))]
    public class GetFollowersActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // args.Binder must be a GetFollowersBinder; otherwise `as` gives null and reading
            // Dataset throws.
            var binder = args.Binder as GetFollowersBinder;
            var builder = args.Builder;

            var dataset = binder.Dataset;
            var screenName = binder.ScreenName;

            // Appended unconditionally, so a step with no Dataset still produces this text, with
            // the dataset slot formatted as empty.
            builder.Append(string.Format(R.ActivitySDTwitterGetFollowers, dataset));

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
