/*
 * Builds the step-list text for the AS2 verify_receipt activity by formatting the VerifyBinder's
 * receipt into one resource string.
 */
namespace BelveNex.Plugins.Network.Activities.AS2
{
    using BelveNex.Plugins.Network.Actions;
    using BelveNex.Plugins.Network.Binders.AS2;
    using PluginResource = BelveNex.Resources.Plugins.Network;

    [Activity(Id = "verify_receipt", BelongsTo = typeof(AS2Action), BinderType = typeof(VerifyBinder))]
    [ActivityMetadata(ResourceClass = typeof(PluginResource.R), TitleResource = "ActivityTitleAS2Verify",
                      LabelResource = "ActivityLabelAS2Verify", CategoryResource = "CategoryMessage", KeywordsResource = "KeywordsAS2Verify", HelpId = (int)PluginResource.HelpTopics.HelpTopic1001004)]
    public class VerifyActivity : ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            VerifyBinder binder = args.Binder as VerifyBinder;
            // Only the AS2 receipt fills the ActivitySDAS2Verify resource string, so the
            // description names no message or file.
            args.Builder.AppendFormat(PluginResource.R.ActivitySDAS2Verify, binder.AS2Receipt);
        }
        #endregion
    }
}
