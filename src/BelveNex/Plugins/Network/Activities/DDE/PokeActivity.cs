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
    [ActivityMetadata(LabelResource = "ActivityLabelDDEPoke", TitleResource = "ActivityTitleDDEPoke", KeywordsResource = "KeywordsDDEPoke",
         HelpId = (int)PluginResources.HelpTopics.HelpTopic1001802, ResourceClass = typeof(PluginResources.R))]
    [LegacyActivity(Selector = "action")]    
    [Activity(Id = "poke", BelongsTo = typeof(DDEAction), BinderType = typeof(PokeBinder))]
    public class PokeActivity : ActivityInfo
    {
        /// <summary>
        /// Same DDE errors as execute, with PokeData in place of ExecuteCommand.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);
            exceptions.Add(new ActivityException(DDEErrors.CanNotConnectApp, PluginResources.R.ErrorCanNotConnectApp));
            exceptions.Add(new ActivityException(DDEErrors.DDENotSupported, PluginResources.R.ErrorDDENotSupported));
            exceptions.Add(new ActivityException(DDEErrors.PokeData, PluginResources.R.ErrorPokeData));
            exceptions.Add(new ActivityException(DDEErrors.NullValue, PluginResources.R.ErrorNullValue));
        }

        /// <summary>
        /// This method is used to build the text that is shown in the step list
        /// of the flow diagram.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            PokeBinder binder = args.Binder as PokeBinder;
            StringBuilder builder = args.Builder;
            // The explicit object array passes four arguments: application, topic, item and data.
            // The resource must use indexes 0 to 3.
            builder.AppendFormat(PluginResources.R.ActivitySDDDEPoke, new object[] { binder.Application, binder.Topic, binder.Item, binder.Data });
        }
    }
}
