/*
 * Builds the step-list text for the AS2 create_message activity. It formats the CreateBinder's
 * message, data file and parties into resource strings, then appends a phrase for each option that
 * is turned on.
 */
namespace BelveNex.Plugins.Network.Activities.AS2
{
    using BelveNex.Plugins.Network.Actions;
    using BelveNex.Plugins.Network.Binders.AS2;
    using PluginResource = BelveNex.Resources.Plugins.Network;

    [Activity(Id = "create_message", BelongsTo = typeof(AS2Action), BinderType = typeof(CreateBinder))]    
    [ActivityMetadata(ResourceClass = typeof(PluginResource.R), TitleResource = "ActivityTitleAS2Create",
                      LabelResource = "ActivityLabelAS2Create", CategoryResource = "CategoryMessage", KeywordsResource = "KeywordsAS2Create", HelpId = (int)PluginResource.HelpTopics.HelpTopic1001001)]
    public class CreateActivity : ActivityInfo
    {

        #region Methods
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateBinder binder = args.Binder as CreateBinder;
            args.Builder.AppendFormat(PluginResource.R.ActivitySDAS2Create, binder.AS2Message, binder.DataFile);
            args.Builder.AppendFormat(PluginResource.R.ActivitySDAS2_FromTo, binder.AS2From, binder.AS2To);

            // The three flags are checked independently, in the order receipt, encrypt, sign. With
            // receipt and sign on and encrypt off, only those two phrases are appended after the
            // from/to text.
            if (binder.Receipt)
            {
                args.Builder.Append(PluginResource.R.ActivitySDAS2_Receipt);
            }

            if (binder.EncryptMessage)
            {
                args.Builder.Append(PluginResource.R.ActivitySDAS2_Encrypt);
            }                

            if (binder.SignMessage)
            {
                args.Builder.Append(PluginResource.R.ActivitySDAS2_Sign);
            }
        }

        #endregion
    }
    
}
