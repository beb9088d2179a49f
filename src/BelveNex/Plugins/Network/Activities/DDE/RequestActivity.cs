/*
 * Describes the DDE request activity, which DDEAction lists last. DeclareExceptions adds four
 * DDEErrors entries, with RequestData in place of the execute and poke codes. DescribeStep formats
 * the application, topic and item, then ends the sentence with either a period or the result
 * variable name.
 */
namespace BelveNex.Plugins.Network.Activities.DDE
{
    using System.Collections.Generic;
    using System.Text;
    using BelveNex.Plugins.Network.Actions;
    using BelveNex.Plugins.Network.Binders.DDE;
    using PluginResources = BelveNex.Resources.Plugins.Network;

    /// <summary>
    /// This class is the action activity that will be
    /// associated with the Binder class.
    /// </summary>
    [LegacyActivity(Selector = "action")]
    [ActivityMetadata(LabelResource = "ActivityLabelDDERequest", TitleResource = "ActivityTitleDDERequest", KeywordsResource = "KeywordsDDERequest",
         HelpId = (int)PluginResources.HelpTopics.HelpTopic1001803, ResourceClass = typeof(PluginResources.R))]
    [Activity(Id = "request", BelongsTo = typeof(DDEAction), BinderType = typeof(RequestBinder))]
    public class RequestActivity : ActivityInfo
    {
        #region Methods

        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base exceptions are declared before the DDE-specific ones.
            base.DeclareExceptions(exceptions);
            exceptions.Add(new ActivityException(DDEErrors.CanNotConnectApp, PluginResources.R.ErrorCanNotConnectApp));
            exceptions.Add(new ActivityException(DDEErrors.DDENotSupported, PluginResources.R.ErrorDDENotSupported));
            exceptions.Add(new ActivityException(DDEErrors.RequestData, PluginResources.R.ErrorRequestData));
            exceptions.Add(new ActivityException(DDEErrors.NullValue, PluginResources.R.ErrorNullValue));
        }

        /// <summary>
        /// This method is used to build the text that is shown in the step list
        /// of the flow diagram.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            RequestBinder binder = args.Binder as RequestBinder;
            StringBuilder builder = args.Builder;

            // Both branches format the same request text and differ only in how the sentence ends,
            // which depends on whether a result variable is named; null and empty are treated
            // alike.
            if (string.IsNullOrEmpty(binder.Result))
            {
                builder.AppendFormat(PluginResources.R.ActivitySDDDERequest,
                                 binder.Application, binder.Topic, binder.Item);
                builder.Append(".");
            }
            else
            {
                builder.AppendFormat(PluginResources.R.ActivitySDDDERequest,
                               binder.Application, binder.Topic, binder.Item);
                // The suffix is an English literal, not a resource string. For example, a Result
                // of "Reply" gives the request text followed by , variable "Reply".
                builder.AppendFormat(", variable \"{0}\".", binder.Result);
            }
        }

        #endregion
    }
}
