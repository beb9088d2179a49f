/*
 * Builds the step-list text for the AS2 decode_message activity by formatting fields of the
 * DecodeBinder into one resource string.
 */
namespace BelveNex.Plugins.Network.Activities.AS2
{
    using BelveNex.Plugins.Network.Actions;
    using BelveNex.Plugins.Network.Binders.AS2;
    using PluginResource = BelveNex.Resources.Plugins.Network;

    [Activity(Id = "decode_message", BelongsTo = typeof(AS2Action), BinderType = typeof(DecodeBinder))]
    [ActivityMetadata(ResourceClass = typeof(PluginResource.R), TitleResource = "ActivityTitleAS2Decode",
                      LabelResource = "ActivityLabelAS2Decode", CategoryResource = "CategoryMessage", KeywordsResource = "KeywordsAS2Decode", HelpId = (int)PluginResource.HelpTopics.HelpTopic1001002)]
    public class DecodeActivity : ActivityInfo
    {
        #region Methods
        public override void DescribeStep(DescribeStepArgs args)
        {
            DecodeBinder binder = args.Binder as DecodeBinder;
            // Two format arguments, the AS2 message and the data file, fill the
            // ActivitySDAS2Decode resource string, and nothing else is appended.
            args.Builder.AppendFormat(PluginResource.R.ActivitySDAS2Decode, binder.AS2Message, binder.DataFile);

        }
        #endregion
    }
}
