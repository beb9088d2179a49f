/*
 * Describes a get-status step from up to four pieces appended to the caller's StringBuilder in a
 * fixed order. A lead sentence is chosen by whether an Id is set, then optional result-variable,
 * dataset and screen-name suffixes follow, each only when its value is non-empty.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterGetStatus",
        TitleResource = @"ActivityTitleTwitterGetStatus",
        CategoryResource = @"CategoryStatus",
        KeywordsResource = @"KeywordsTwitterGetStatus", HelpId = 1005807)]
    [Activity(Id = @"get_status", BelongsTo = typeof(TwitterAction), BinderType = typeof(GetStatusBinder))]
    public class GetStatusActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetStatusBinder binder = args.Binder as GetStatusBinder;
            StringBuilder builder = args.Builder;

            string dataset = binder.Dataset;
            string screenName = binder.ScreenName;
            string variable = binder.Variable;

            // A non-empty Id picks the id-specific template; otherwise the plain template is
            // appended as is, without formatting. For example, Id "42" uses
            // ActivitySDTwitterGetStatusById, while Id null or "" uses ActivitySDTwitterGetStatus.
            if (!string.IsNullOrEmpty(binder.Id))
            {
                builder.Append(string.Format(R.ActivitySDTwitterGetStatusById, binder.Id));
            }
            else
            {
                builder.Append(R.ActivitySDTwitterGetStatus);
            }

            if (!string.IsNullOrEmpty(variable))
            {
                builder.Append(string.Format(R.ActivitySDTwitterResultVariable, variable));
            }

            // The dataset suffix uses ActivitySDTwitterStatusDataset, the same template the
            // send-direct-message and update-status descriptions use.
            if (!string.IsNullOrEmpty(dataset))
            {
                builder.Append(string.Format(R.ActivitySDTwitterStatusDataset, dataset));
            }

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
