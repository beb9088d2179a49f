/*
 * Registers the HTTP HEAD step, bound by id head to HeadBinder under HttpAction. DescribeStep
 * writes the URL, adds the result variable and dataset clauses only when they are set, and ends by
 * appending the client settings through Utilities.GetHttpClientString on the same builder.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Http
{
    [Activity(Id = "head", BelongsTo = typeof(HttpAction), BinderType = typeof(HeadBinder))]
    [ActivityMetadata(
            ResourceClass = typeof(R),
            LabelResource = "ActivityLabelHttpHead",
            TitleResource = "ActivityTitleHttpHead",
            CategoryResource = "CategoryGeneral",
            KeywordsResource = "KeywordsHttpHead",
            HelpId = 1003003
        )]
    public class HeadActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (HeadBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDHttpHead, binder.Url);
            // IsNullOrWhiteSpace treats blank and whitespace-only names as unset, so each clause
            // appears only for a real name. The variable clause comes before the dataset clause.
            if (!string.IsNullOrWhiteSpace(binder.ResultVariable))
                args.Builder.AppendFormat(R.ActivitySDHttp_Var, binder.ResultVariable);
            if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDHttp_Dataset, binder.ResultDataset);

            // This call comes last, so the client settings text always follows the URL and result
            // clauses.
            Utilities.GetHttpClientString(binder, args.Builder);
        }
    }
}
