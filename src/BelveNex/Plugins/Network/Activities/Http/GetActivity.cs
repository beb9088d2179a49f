/*
 * Registers the HTTP GET step, bound by id get to GetBinder under HttpAction. The LegacyActivity
 * tag links the step to the action tag AMHTTPDOWNLOAD. DescribeStep takes one of two opening
 * patterns, depending on whether a target file is set. It then appends the optional variable and
 * dataset clauses, and finally the client settings from Utilities.GetHttpClientString.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;
using System.Linq;

namespace BelveNex.Plugins.Network.Activities.Http
{
    [Activity(Id = "get", BelongsTo = typeof(HttpAction), BinderType = typeof(GetBinder))]
    [LegacyActivity(ActionTag = "AMHTTPDOWNLOAD")]
    [ActivityMetadata(
            ResourceClass = typeof(R),
            LabelResource = "ActivityLabelHttpGet",
            TitleResource = "ActivityTitleHttpGet",
            CategoryResource = "CategoryGeneral",
            KeywordsResource = "KeywordsHttpGet",
            HelpId = 1003002
        )]
    public class GetActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (GetBinder)args.Binder;
            // A non-empty File selects the pattern that names both the URL and the file. Otherwise
            // only the URL is described.
            if (!string.IsNullOrEmpty(binder.File))
            {
                args.Builder.AppendFormat(R.ActivitySDHttpGet_File, binder.Url, binder.File);
                // The extra resource text is appended without formatting, and only when
                // OverwriteFile is false. It is never added in the no-file branch.
                if (!binder.OverwriteFile)
                {
                    args.Builder.Append(R.ActivitySDHttp_OverwriteFile);
                }
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDHttpGet, binder.Url);
            }
            // Whitespace-only names count as unset, so their clauses are left out. Both checks run
            // whichever branch was taken above.
            if (!string.IsNullOrWhiteSpace(binder.ResultVariable))
                args.Builder.AppendFormat(R.ActivitySDHttp_Var, binder.ResultVariable);
            if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDHttp_Dataset, binder.ResultDataset);

            // The client settings are always written last, after the result clauses.
            Utilities.GetHttpClientString(binder, args.Builder);
        }
    }
}
