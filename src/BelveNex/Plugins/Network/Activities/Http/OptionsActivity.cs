/*
 * Registers the HTTP OPTIONS step, bound by id options to OptionsBinder under HttpAction.
 * DescribeStep builds the description in a fixed order: the URL, then the result variable and
 * dataset clauses when they are set, then the client settings appended by
 * Utilities.GetHttpClientString.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Http
{
    [Activity(Id = "options", BelongsTo = typeof(HttpAction), BinderType = typeof(OptionsBinder))]
    [ActivityMetadata(
            ResourceClass = typeof(R),
            LabelResource = "ActivityLabelHttpOptions",
            TitleResource = "ActivityTitleHttpOptions",
            CategoryResource = "CategoryGeneral",
            KeywordsResource = "KeywordsHttpOptions",
            HelpId = 1003004
        )]
    public class OptionsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (OptionsBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDHttpOptions, binder.Url);
            // A null, empty or whitespace-only name skips its clause. A name of " ", for example,
            // adds nothing to the description.
            if (!string.IsNullOrWhiteSpace(binder.ResultVariable))
                args.Builder.AppendFormat(R.ActivitySDHttp_Var, binder.ResultVariable);
            if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDHttp_Dataset, binder.ResultDataset);

            // The binder is passed together with the builder, and the helper appends the client
            // settings text after everything written above.
            Utilities.GetHttpClientString(binder, args.Builder);
        }
    }
}
