/*
 * Registers the Facebook search step, bound by id search to SearchBinder under FacebookAction.
 * DeclareExceptions supplies the shared Facebook error list. DescribeStep builds the description
 * in pieces: it always writes the search type and query, may add a from-time, a to-time and a
 * limit clause, and always ends with the dataset clause. The Constructs import brings in
 * FacebookSystemProperties, which turns the Since and Until values into the timestamps shown in
 * the text.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Facebook;
using BelveNex.Plugins.Network.Constructs;
using BelveNex.Resources.Plugins.Network;
using System.Collections.Generic;

namespace BelveNex.Plugins.Network.Activities.Facebook
{
    [Activity(Id = "search", BinderType = typeof(SearchBinder), BelongsTo = typeof(FacebookAction))]
    [ActivityMetadata(
            ResourceClass = typeof(R),
            LabelResource = "ActivityLabelFacebookSearch",
            TitleResource = "ActivityTitleFacebookSearch",
            CategoryResource = "CategorySearch",
            KeywordsResource = "KeywordsFacebookSearch",
            HelpId = 1002705
            )]
    public class SearchActivity : ActivityInfo
    {
        /// <summary>
        /// Defines the exceptions that the Facebook activity will throw.
        /// </summary>
        /// <param name="exceptions">list of exceptions to add to.</param>
        public override void DeclareExceptions(System.Collections.Generic.IList<BelveNexException> exceptions)
        {
            // The base list comes first, then the eleven Facebook codes paired with their resource
            // messages, the same set the other Facebook activities declare.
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
            var binder = args.Binder as SearchBinder;
            var sb = args.Builder;
            // SearchType is passed through ToString, so the text shows the value's name rather
            // than a number.
            sb.AppendFormat(R.ActivitySDFacebookSearch, binder.SearchType.ToString(), binder.QueryParam);

            // A null or empty Since skips the from clause. Any other value is trimmed before
            // GetTimestamp converts it, so surrounding spaces do not reach the conversion. For
            // example, " x " is converted as "x".
            if (!string.IsNullOrEmpty(binder.Since))
            {
                sb.AppendFormat(R.ActivitySDFacebookSearchfrom, FacebookSystemProperties.GetTimestamp(binder.Since.Trim()));
            }

            // Until follows the same rule as Since and produces the to clause. The order of
            // appends fixes the wording: from, then to, then limit.
            if (!string.IsNullOrEmpty(binder.Until))
            {
                sb.AppendFormat(R.ActivitySDFacebookSearchto, FacebookSystemProperties.GetTimestamp(binder.Until.Trim()));
            }

            // The test runs on the string form of Limit, so the limit clause is left out only when
            // that string is empty.
            if (!string.IsNullOrEmpty(binder.Limit.ToString()))
            {
                sb.AppendFormat(R.ActivitySDFacebookSearch3, binder.Limit.ToString());
            }

            // The dataset clause is appended unconditionally and last, after whichever optional
            // clauses were added above.
            sb.AppendFormat(R.ActivitySDFacebookSearch4, binder.SearchDataSet);
        }
    }
}
