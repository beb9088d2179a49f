/*
 * Registers the Facebook query step, bound by id query to QueryBinder under FacebookAction and
 * filed under the search category. DeclareExceptions supplies the shared Facebook error list for
 * the step. DescribeStep turns the query text and the name of its result dataset into the step's
 * description in the macro builder.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Facebook;
using BelveNex.Resources.Plugins.Network;
using System.Collections.Generic;

namespace BelveNex.Plugins.Network.Activities.Facebook
{
    /// <summary>
    /// The named arguments appear in a different order here than in the other activities. Attribute
    /// arguments are matched by name, so the order has no effect.
    /// </summary>
    [Activity(Id = "query", BelongsTo = typeof(FacebookAction), BinderType = typeof(QueryBinder))]
    [ActivityMetadata(
            ResourceClass = typeof(R),
            LabelResource = "ActivityLabelFacebookQuery",
            TitleResource = "ActivityTitleFacebookQuery",
            HelpId = 1002704,
            CategoryResource = "CategorySearch",
            KeywordsResource = "KeywordsFacebookQuery"
            )]
    public class QueryActivity : ActivityInfo
    {
        /// <summary>
        /// Defines the exceptions that the Facebook activity will throw.
        /// </summary>
        /// <param name="exceptions">list of exceptions to add to.</param>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // Base entries are added first, then the same eleven Facebook error codes, each with
            // its resource message, as the other Facebook activities declare.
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
            var binder = args.Binder as QueryBinder;
            var sb = args.Builder;
            // Query goes in as the first format argument and QueryDataset as the second. R here is
            // the same resource class the other files reach through its full namespace.
            sb.AppendFormat(R.ActivitySDFacebookQuery, binder.Query, binder.QueryDataset);
        }
    }
}
