/*
 * Registers the Facebook session-creation step with the macro framework. The attributes bind the
 * id create_session to CreateSessionBinder under FacebookAction, and they flag the step as one
 * that creates a session, both through CreatesSession and through the ActivityTrait value. The
 * class adds two things: the list of errors the step may raise, and a one-line description built
 * from the binder. The framework reads the attributes to find and label the step, then calls
 * DeclareExceptions and DescribeStep on this class.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Facebook;
using BelveNex.Resources.Plugins.Network;
using System.Collections.Generic;

namespace BelveNex.Plugins.Network.Activities.Facebook
{
    /// <summary>
    /// BinderType names the class that DescribeStep casts args.Binder to, so the two must be
    /// changed together.
    /// </summary>
    [Activity(Id = "create_session", BinderType = typeof(CreateSessionBinder), BelongsTo = typeof(FacebookAction))]
    [ActivityMetadata(
            ResourceClass = typeof(R),
            LabelResource = "ActivityLabelFacebookCreateSession",
            TitleResource = "ActivityTitleFacebookCreateSession",
            CategoryResource = "CategorySession",
            KeywordsResource = "KeywordsFacebookCreateSession",
            HelpId = 1002702,
            CreatesSession = true,
            Traits = ActivityTrait.CreatesSession
            )]
    public class CreateSessionActivity : ActivityInfo
    {
        /// <summary>
        /// Defines the exceptions that the Facebook activity will throw.
        /// </summary>
        /// <param name="exceptions">list of exceptions to add to.</param>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base entries go in first, so they stay ahead of the eleven Facebook codes added
            // below. Each code is paired with its resource message. The other Facebook activities
            // here declare the same eleven codes, so the list describes Facebook errors in general
            // rather than errors this step alone can hit.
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
            // SessionName and UserEmail are passed as the first and second format arguments of the
            // resource pattern, in that order.
            var binder = args.Binder as CreateSessionBinder;
            var sb = args.Builder;
            sb.AppendFormat(BelveNex.Resources.Plugins.Network.R.ActivitySDFacebookCreateSession, binder.SessionName, binder.UserEmail);
        }
    }
}
