/*
 * Builds the readable description of an HTTP TRACE step from its TraceBinder. It appends the URL
 * clause, then any result variable and dataset clauses, and then the output of
 * Utilities.GetHttpClientString, all to the builder passed in.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Http
{
    [Activity(Id = "trace", BelongsTo = typeof(HttpAction), BinderType = typeof(TraceBinder))]
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelHttpTrace",
        TitleResource = "ActivityTitleHttpTrace",
        CategoryResource = "CategoryGeneral",
        KeywordsResource = "KeywordsHttpTrace",
        HelpId = 1003007)]
    public class TraceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var info = (TraceBinder)args.Binder;

            // Only the URL appears; unlike POST and PUT, no type or data argument is formatted.
            args.Builder.AppendFormat(R.ActivitySDHttpTrace, info.Url);

            if (!string.IsNullOrWhiteSpace(info.ResultVariable))
                args.Builder.AppendFormat(R.ActivitySDHttp_Var, info.ResultVariable);

            if (!string.IsNullOrWhiteSpace(info.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDHttp_Dataset, info.ResultDataset);

            // This call comes last, after the result clauses.
            Utilities.GetHttpClientString(info, args.Builder);
        }
    }
}
