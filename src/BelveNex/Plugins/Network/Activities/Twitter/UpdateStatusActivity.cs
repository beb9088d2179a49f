/*
 * Describes an update-status step. The message always fills the lead template, and dataset and
 * screen-name suffixes follow on the caller's StringBuilder, each only when non-empty, so the
 * order of these checks fixes their order in the text.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterUpdateStatus",
        TitleResource = @"ActivityTitleTwitterUpdateStatus",
        CategoryResource = @"CategoryStatus",
        KeywordsResource = @"KeywordsTwitterUpdateStatus", HelpId = 1005812)]
    [Activity(DefaultAttribute = "MESSAGE", Id = @"update_status", BelongsTo = typeof(TwitterAction), BinderType = typeof(UpdateStatusBinder))]
    public class UpdateStatusActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            UpdateStatusBinder binder = args.Binder as UpdateStatusBinder;
            StringBuilder builder = args.Builder;

            string message = binder.Message;
            string dataset = binder.Dataset;
            string screenName = binder.ScreenName;

            // Message is not checked for emptiness; a null message formats as empty text in the
            // template.
            builder.Append(string.Format(R.ActivitySDTwitterUpdateStatus, message));

            if (!string.IsNullOrEmpty(dataset))
            {
                // For example, Dataset "out" with ScreenName "" appends the lead text and this
                // suffix but no user suffix.
                builder.Append(string.Format(R.ActivitySDTwitterStatusDataset, dataset));
            }

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
