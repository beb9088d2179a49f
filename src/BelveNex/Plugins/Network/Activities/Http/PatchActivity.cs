/*
 * Registers the HTTP "patch" step with PatchBinder and builds its description from the binder: the
 * data kind and data, the URL when one is set, the session name for session-based providers, any
 * result variable or dataset, then the client settings.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;
using System;

namespace BelveNex.Plugins.Network.Activities.Http
{
    [ActivityAttribute(
            Id = "patch",
            BelongsTo = typeof(HttpAction),
            BinderType = typeof(PatchBinder)
        ),

        ActivityMetadataAttribute(
            ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R),
            LabelResource = "ActivityLabelHttpPatch",
            TitleResource = "ActivityTitleHttpPatch",
            CategoryResource = "CategoryGeneral",
            KeywordsResource = "KeywordsHttpPatch",
            HelpId = 1003010)]


    public class PatchActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            PatchBinder typedBinder = (PatchBinder)args.Binder;
             
            // A null or empty URL selects the format without a URL argument, so no blank target is
            // shown; the type name is lowercased, so a Type of Text appears as "text".
            if (string.IsNullOrEmpty(typedBinder.Url))
            {
                args.Builder.AppendFormat(R.ActivitySDHttpPatchNoURL, typedBinder.Type.ToString().ToLower(), typedBinder.Data);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDHttpPatch, typedBinder.Type.ToString().ToLower(), typedBinder.Data, typedBinder.Url);
            }

            // Only session-based providers add the connection name; other providers add nothing
            // here.
            if (typedBinder.Provider == Provider.SessionBased)
            {
                args.Builder.AppendFormat(R.ConnectionName_f, typedBinder.SessionName);
            }
            
            // Whitespace-only names count as unset, so blank variable or dataset fields add no
            // clause.
            if (!string.IsNullOrWhiteSpace(typedBinder.ResultVariable)) args.Builder.AppendFormat(R.ActivitySDHttp_Var, typedBinder.ResultVariable);
            if (!string.IsNullOrWhiteSpace(typedBinder.ResultDataset)) args.Builder.AppendFormat(R.ActivitySDHttp_Dataset, typedBinder.ResultDataset);

            // The client settings come last, as in the other HTTP steps.
            Utilities.GetHttpClientString(typedBinder, args.Builder);

        }
    }
}
