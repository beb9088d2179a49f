/*
 * Describes a send-direct-message step. The message and recipient fill the lead template, then
 * dataset and screen-name suffixes are appended to the caller's StringBuilder in that order, each
 * only when its value is non-empty.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterSendDirectMessage",
        TitleResource = @"ActivityTitleTwitterSendDirectMessage",
        CategoryResource = @"CategoryStatus",
        KeywordsResource = @"KeywordsTwitterSendDirectMessage", HelpId = 1005810)]
    [Activity(Id = @"send_directmessage", BelongsTo = typeof(TwitterAction), BinderType = typeof(SendDirectMessageBinder))]
    public class SendDirectMessageActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            SendDirectMessageBinder binder = args.Binder as SendDirectMessageBinder;
            StringBuilder builder = args.Builder;

            string message = binder.Message;
            string user = binder.User;
            string dataset = binder.Dataset;
            string screenName = binder.ScreenName;

            // Message goes to placeholder {0} and User to {1}; both are formatted even when unset,
            // and a null value appears as empty text.
            builder.Append(string.Format(R.ActivitySDTwitterSendDirectMessage, message, user));

            if (!string.IsNullOrEmpty(dataset))
            {
                // Shares ActivitySDTwitterStatusDataset with the get-status and update-status
                // descriptions, so editing that template changes all three.
                builder.Append(string.Format(R.ActivitySDTwitterStatusDataset, dataset));
            }

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
