/*
 * Registers the Facebook end-session step, bound by id end_session to EndSessionBinder under
 * FacebookAction. The framework uses the attribute metadata to label, categorise and find help for
 * the step. It calls DeclareExceptions to collect the step's possible errors and DescribeStep to
 * render the binder's session name as readable text in the macro builder.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Facebook;
using BelveNex.Resources.Plugins.Network;
using System.Collections.Generic;

namespace BelveNex.Plugins.Network.Activities.Facebook
{
    /// <summary>
    /// Unlike create_session, this metadata sets neither CreatesSession nor a trait, so the step is
    /// not flagged as one that opens a session.
    /// </summary>
    [Activity(Id = "end_session", BinderType = typeof(EndSessionBinder), BelongsTo = typeof(FacebookAction))]
    [ActivityMetadata(
            ResourceClass = typeof(R),
            LabelResource = "ActivityLabelFacebookEndSession",
            TitleResource = "ActivityTitleFacebookEndSession",
            CategoryResource = "CategorySession",
            KeywordsResource = "KeywordsFacebookEndSession",
            HelpId = 1002703
            )]
    public class EndSessionActivity : ActivityInfo
    {
        /// <summary>
        /// Defines the exceptions that the Facebook activity will throw.
        /// </summary>
        /// <param name="exceptions">list of exceptions to add to.</param>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base list comes first, followed by the same eleven FacebookErrors codes and
            // messages that the other Facebook activities declare. Removing a line here drops that
            // error only from this step's declared list.
            base.DeclareExceptions(exceptions);
            exceptions.Add(new ActivityException(FacebookErrors.FacebookFailed, R.ErrorCanNotConnectApp));
            exceptions.Add(new ActivityException(FacebookErrors.RetrievingToken, R.ErrorRetrievingToken));
            exceptions.Add(new ActivityException(FacebookErrors.LoginFail, R.ErrorLoginFail));
            exceptions.Add(new ActivityException(FacebookErrors.QueryFail, R.ErrorQueryFail));
            exceptions.Add(new ActivityException(FacebookErrors.AnalyticsFail, R.ErrorAnalyticsFail));
            exceptions.Add(new ActivityException(FacebookErrors.UpdateStatus, R.ErrorUpdateStatus));
            exceptions.Add(new ActivityException(FacebookErrors.UploadPhoto, R.ErrorUploadPhoto));
            exceptions.Add(new ActivityException(FacebookErrors.CreateSession, R.ErrorCreateSession));
            exceptions.Add(new ActivityException(FacebookErrors.AutoExtension, R.ErrorAutoExtension));
            exceptions.Add(new ActivityException(FacebookErrors.NoAccount, R.ErrorFacebookNoAccount));
            exceptions.Add(new ActivityException(FacebookErrors.NullValue, R.ErrorFacebookNullValue));
        }

        /// <summary>
        /// Used to describe the step when displayed within the macro builder.
        /// </summary>
        /// <param name="args">The arguments required to describe the step.</param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            // Only SessionName feeds the format, because ending a session is described by its name
            // alone. No account or user field appears in the text.
            var binder = args.Binder as EndSessionBinder;
            var sb = args.Builder;
            sb.AppendFormat(BelveNex.Resources.Plugins.Network.R.ActivitySDFacebookEndSession, binder.SessionName);
            
        }
    }
}
