/*
 * Builds the readable description of an HTTP PUT step from its PutBinder. It appends, in a fixed
 * order, the request clause, any result variable and result dataset clauses, and then whatever
 * Utilities.GetHttpClientString adds to the same builder.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Http
{
    [Activity(Id = "put", BelongsTo = typeof(HttpAction), BinderType = typeof(PutBinder))]
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelHttpPut",
        TitleResource = "ActivityTitleHttpPut",
        CategoryResource = "CategoryGeneral",
        KeywordsResource = "KeywordsHttpPut",
        HelpId = 1003006)]
    public class PutActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var info = (PutBinder)args.Binder;

            // The type is formatted as its lowercased enum name. ToLower uses the current culture,
            // so the casing it produces follows that culture.
            args.Builder.AppendFormat(R.ActivitySDHttpPut, info.Type.ToString().ToLower(), info.Data, info.Url);

            if (!string.IsNullOrWhiteSpace(info.ResultVariable))
                args.Builder.AppendFormat(R.ActivitySDHttp_Var, info.ResultVariable);

            if (!string.IsNullOrWhiteSpace(info.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDHttp_Dataset, info.ResultDataset);

            // Appended last, after the optional result clauses.
            Utilities.GetHttpClientString(info, args.Builder);
        }
    }
}
