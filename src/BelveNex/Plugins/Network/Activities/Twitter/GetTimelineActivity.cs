/*
 * Describes a get-timeline step. The binder's Type and Dataset fill one resource template appended
 * to the caller's StringBuilder, and a screen-name suffix follows only when ScreenName is
 * non-empty.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterGetTimeline",
        TitleResource = @"ActivityTitleTwitterGetTimeline",
        CategoryResource = @"CategoryStatus",
        KeywordsResource = @"KeywordsTwitterGetTimeline", HelpId = 1005808)]
    [Activity(Id = @"get_timeline", BelongsTo = typeof(TwitterAction), BinderType = typeof(GetTimelineBinder))]
    public class GetTimelineActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as GetTimelineBinder;
            var builder = args.Builder;

            var dataset = binder.Dataset;
            var screenName = binder.ScreenName;
            var type = binder.Type;

            // Type is passed first and Dataset second, matching placeholders {0} and {1}; swapping
            // them would swap their places in the text. Null values format as empty.
            builder.Append(string.Format(R.ActivitySDTwitterGetTimeline, type, dataset));

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
