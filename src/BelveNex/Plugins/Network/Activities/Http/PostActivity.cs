/*
 * Builds the readable description of an HTTP POST step from its PostBinder settings by appending
 * localized format strings to the StringBuilder passed in the arguments. The attributes register
 * it as the "post" activity of HttpAction, with PostBinder as its settings type and a legacy
 * action tag. The description always follows the same order: the request clause, then an optional
 * result variable, then an optional result dataset, then whatever Utilities.GetHttpClientString
 * adds.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Http
{
    [Activity(Id = "post", BelongsTo = typeof(HttpAction), BinderType = typeof(PostBinder))]
    [ActivityMetadata(
    ResourceClass = typeof(R),
    LabelResource = "ActivityLabelHttpPost",
    TitleResource = "ActivityTitleHttpPost",
    CategoryResource = "CategoryGeneral",
    KeywordsResource = "KeywordsHttpPost",
    HelpId = 1003005)]
    [LegacyActivity(ActionTag = "AMHTTPPOST")]
    public class PostActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var info = (PostBinder)args.Binder;

            // Only a Field post can be a file upload. If it names a file field, it is described as
            // type "file" followed by a field clause. Every other type is passed to the format as
            // its enum value and is not lowercased, unlike in PutActivity.
            if (info.Type == PostType.Field)
            {
                if (string.IsNullOrEmpty(info.FileField))
                {
                    args.Builder.AppendFormat(R.ActivitySDHttpPost_Fields, info.Url);
                }
                else
                {
                    args.Builder.AppendFormat(R.ActivitySDHttpPost, "file", info.Data, info.Url);
                    args.Builder.AppendFormat(R.ActivitySDHttpPost_FileField, info.FileField);
                }
            }
            else
                args.Builder.AppendFormat(R.ActivitySDHttpPost, info.Type, info.Data, info.Url);

            // IsNullOrWhiteSpace skips names that are only blanks, so "  " adds no clause.
            if (!string.IsNullOrWhiteSpace(info.ResultVariable))
                args.Builder.AppendFormat(R.ActivitySDHttp_Var, info.ResultVariable);

            if (!string.IsNullOrWhiteSpace(info.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDHttp_Dataset, info.ResultDataset);

            // This call comes last, so its text follows the result clauses.
            Utilities.GetHttpClientString(info, args.Builder);
        }
    }
}
