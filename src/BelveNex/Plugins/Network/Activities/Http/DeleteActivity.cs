/*
 * Registers the HTTP DELETE step, bound by id delete to DeleteBinder under HttpAction.
 * DescribeStep writes the URL and then, only when they are set, the result variable and dataset
 * clauses. It finishes by handing the binder to Utilities.GetHttpClientString, which appends the
 * client settings to the same builder.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Http
{
    [Activity(Id = "delete", BelongsTo = typeof(HttpAction), BinderType = typeof(DeleteBinder))]
    [ActivityMetadata(
         ResourceClass = typeof(R),
         LabelResource = "ActivityLabelHttpDelete",
         TitleResource = "ActivityTitleHttpDelete",
         CategoryResource = "CategoryGeneral",
         KeywordsResource = "KeywordsHttpDelete",
         HelpId = 1003001
    )]
    public class DeleteActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (DeleteBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDHttpDelete, binder.Url);
            // IsNullOrWhiteSpace means a blank or whitespace-only name leaves the variable clause
            // out. The dataset check below works the same way.
            if (!string.IsNullOrWhiteSpace(binder.ResultVariable))
                args.Builder.AppendFormat(R.ActivitySDHttp_Var, binder.ResultVariable);
            if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDHttp_Dataset, binder.ResultDataset);

            // This runs last, so the client settings text always follows the URL and result
            // clauses.
            Utilities.GetHttpClientString(binder, args.Builder);
        }
    }
}
