/*
 * Builds the human-readable description of an HTTP clear step. The step's binder is cast to
 * ClearBinder, its session name is formatted into the end-session resource text, and a second
 * resource sentence is appended when RemovePersist is set. The attributes register the activity as
 * "clear" under HttpAction with ClearBinder as its binder.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Http {
    /// <summary>
    /// Activity for HTTP Clear
    /// </summary>
    [ActivityMetadata(
        ResourceClass=typeof(R),
        LabelResource="ActivityLabelHttpClear",
        TitleResource="ActivityTitleHttpClear",
        CategoryResource="CategoryConnection",
        KeywordsResource="KeywordsHttpClear",
        HelpId=1003009)]
    [Activity(
        Id="clear",
        BelongsTo = typeof(HttpAction),
        BinderType = typeof(ClearBinder)
    )]

    public class ClearActivity : ActivityInfo { 
        /// <summary>
        /// Describes the step.
        /// </summary>
        /// <param name="args">The args.</param>
        public override void DescribeStep(DescribeStepArgs args) {
            // The cast throws InvalidCastException if the step carries any other binder type.
            var binder = (ClearBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivityHTTPEndSession,
                binder.SessionName);

            if (binder.RemovePersist)
            {
                args.Builder.AppendFormat(R.ActivityHTTPEndSessionRemovePersist);
            }
            
        }
    }
}
