/*
 * Builds the step-list text for the AS2 send_message activity by formatting fields of the
 * SendBinder into one resource string.
 */
namespace BelveNex.Plugins.Network.Activities.AS2
{
    using BelveNex.Plugins.Network.Actions;
    using BelveNex.Plugins.Network.Binders.AS2;
    using PluginResource = BelveNex.Resources.Plugins.Network;

    [Activity(Id = "send_message", BelongsTo = typeof(AS2Action), BinderType = typeof(SendBinder))]
    [ActivityMetadata(ResourceClass = typeof(PluginResource.R), TitleResource = "ActivityTitleAS2Send",
                      LabelResource = "ActivityLabelAS2Send", CategoryResource = "CategoryMessage", KeywordsResource = "KeywordsAS2Send", HelpId = (int)PluginResource.HelpTopics.HelpTopic1001003)]
    public class SendActivity : ActivityInfo
    {
        #region Methods
        public override void DescribeStep(DescribeStepArgs args)
        {
            SendBinder binder = args.Binder as SendBinder;
            // Three format arguments fill ActivitySDAS2Send in the order message, URL, receipt,
            // and the resource's placeholders must follow that order.
            args.Builder.AppendFormat(PluginResource.R.ActivitySDAS2Send, binder.AS2Message, binder.Url, binder.AS2Receipt);
        }
        #endregion
    }
}
