/*
 * Describes a get-mentions step by appending the dataset-bearing resource text to the caller's
 * StringBuilder, then a screen-name suffix when ScreenName is non-empty. Nothing is cleared or
 * separated, so the text lands after whatever the builder already holds.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterGetMentions",
        TitleResource = @"ActivityTitleTwitterGetMentions",
        CategoryResource = @"CategoryStatus",
        KeywordsResource = @"KeywordsTwitterGetMentions", HelpId = 1005806)]
    [Activity(Id = @"get_mentions", BelongsTo = typeof(TwitterAction), BinderType = typeof(GetMentionsBinder))]
    public class GetMentionsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as GetMentionsBinder;
            var builder = args.Builder;

            var dataset = binder.Dataset;
            var screenName = binder.ScreenName;

            builder.Append(string.Format(R.ActivitySDTwitterGetMentions, dataset));

            if (!string.IsNullOrEmpty(screenName))
            {
                // The ActivitySDTwitterUser template is also used by the other Twitter activities,
                // so a change to it alters their suffix too.
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
