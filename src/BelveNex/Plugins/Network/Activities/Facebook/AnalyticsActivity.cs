/*
 * Describes the Facebook analytics activity for the step list and declares the errors its steps
 * may raise. DeclareExceptions adds eleven FacebookErrors entries after the base ones.
 * DescribeStep always writes the main analytics text, then adds a page part when PageID is set and
 * a metric-and-dataset part when AnalyticsDataSet is set.
 */
namespace BelveNex.Plugins.Network.Activities.Facebook
{
    using System.Collections.Generic;
    using System.Text;
    using BelveNex.Plugins.Network.Actions;
    using BelveNex.Plugins.Network.Binders.Facebook;
    using PluginResources = BelveNex.Resources.Plugins.Network;

    [Activity(Id = "analytics", BelongsTo = typeof(FacebookAction), BinderType = typeof(AnalyticsBinder))]
    [ActivityMetadata(ResourceClass = typeof(PluginResources.R), TitleResource = "ActivityTitleFacebookAnalytics",
                      LabelResource = "ActivityLabelFacebookAnalytics", CategoryResource = "CategoryAnalytics", KeywordsResource = "KeywordsFacebookAnalytics", HelpId = (int)PluginResources.HelpTopics.HelpTopic1002701)]
    public class AnalyticsActivity : ActivityInfo
    {
        #region Methods

        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);

            // Codes for other Facebook operations, such as UpdateStatus, UploadPhoto and
            // CreateSession, are declared here as well, each with its own resource message.
            exceptions.Add(new ActivityException(FacebookErrors.FacebookFailed, PluginResources.R.ErrorCanNotConnectApp));
            exceptions.Add(new ActivityException(FacebookErrors.RetrievingToken, PluginResources.R.ErrorRetrievingToken));
            exceptions.Add(new ActivityException(FacebookErrors.LoginFail, PluginResources.R.ErrorLoginFail));
            exceptions.Add(new ActivityException(FacebookErrors.QueryFail, PluginResources.R.ErrorQueryFail));
            exceptions.Add(new ActivityException(FacebookErrors.AnalyticsFail, PluginResources.R.ErrorAnalyticsFail));
            exceptions.Add(new ActivityException(FacebookErrors.UpdateStatus, PluginResources.R.ErrorUpdateStatus));
            exceptions.Add(new ActivityException(FacebookErrors.UploadPhoto, PluginResources.R.ErrorUploadPhoto));
            exceptions.Add(new ActivityException(FacebookErrors.CreateSession, PluginResources.R.ErrorCreateSession));
            exceptions.Add(new ActivityException(FacebookErrors.AutoExtension, PluginResources.R.ErrorAutoExtension));
            exceptions.Add(new ActivityException(FacebookErrors.NoAccount, PluginResources.R.ErrorFacebookNoAccount));
            exceptions.Add(new ActivityException(FacebookErrors.NullValue, PluginResources.R.ErrorFacebookNullValue));
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            AnalyticsBinder binder = args.Binder as AnalyticsBinder;
            StringBuilder builder = args.Builder;
            // AppendFormat is called with no arguments, so the resource text is still treated as a
            // format string and any literal braces in it must be escaped.
            builder.AppendFormat(PluginResources.R.ActivitySDFacebookAnalytics);

            // The two optional parts are tested independently. For example, an empty PageID with
            // an AnalyticsDataSet of "Stats" gives the main text followed only by the third
            // resource string.
            if (!string.IsNullOrEmpty(binder.PageID))
            {
                builder.AppendFormat(PluginResources.R.ActivitySDFacebookAnalytics2, binder.PageID);
            }

            if (!string.IsNullOrEmpty(binder.AnalyticsDataSet))
            {
                // Metric is passed as its ToString text and appears only when a dataset name is
                // set.
                builder.AppendFormat(PluginResources.R.ActivitySDFacebookAnalytics3, binder.Metric.ToString(), binder.AnalyticsDataSet);
            }
        }

        #endregion
    }
}
