/*
 * Describes a get-direct-messages step. The message type and the target dataset are formatted into
 * one resource template and appended to the caller's StringBuilder, followed by a screen-name
 * suffix when ScreenName is set.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterGetDirectMessage",
        TitleResource = @"ActivityTitleTwitterGetDirectMessage",
        CategoryResource = @"CategoryStatus",
        KeywordsResource = @"KeywordsTwitterGetDirectMessage", HelpId = 1005803)]
    [Activity(Id = @"get_directmessages", BelongsTo = typeof(TwitterAction), BinderType = typeof(GetDirectMessagesBinder))]
    public class GetDirectMessagesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as GetDirectMessagesBinder;
            var builder = args.Builder;

            var dataset = binder.Dataset;
            var screenName = binder.ScreenName;
            var messageType = binder.MessageType;

            // Argument order matters: MessageType fills placeholder {0} and Dataset fills {1}.
            // Null values format as empty text, so this line appends even when both are unset.
            builder.Append(string.Format(R.ActivitySDTwitterGetDirectMessages, messageType, dataset));

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
