/*
 * Describes the DDE execute activity, whose attributes tie it to DDEAction and ExecuteBinder.
 * DeclareExceptions adds four DDEErrors entries after the base ones, and DescribeStep formats the
 * binder's application, topic and command into the step-list text.
 */
namespace BelveNex.Plugins.Network.Activities.DDE
{
    using System.Collections.Generic;
    using System.Text;
    using BelveNex.Plugins.Network.Actions;
    using BelveNex.Plugins.Network.Binders.DDE;
    using PluginResources = BelveNex.Resources.Plugins.Network;

    [Activity(Id = "execute", BelongsTo = typeof(DDEAction), BinderType = typeof(ExecuteBinder))]
    [ActivityMetadata(LabelResource = "ActivityLabelDDEExecute", TitleResource = "ActivityTitleDDEExecute", KeywordsResource = "KeywordsDDEExecute",
        HelpId = (int)PluginResources.HelpTopics.HelpTopic1001801, ResourceClass = typeof(PluginResources.R))]
    [LegacyActivity(Selector = "action")]
    public class ExecuteActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);
            // The connection, support and null-value errors are shared with the poke and request
            // activities; only ExecuteCommand is specific to this one.
            exceptions.Add(new ActivityException(DDEErrors.CanNotConnectApp, PluginResources.R.ErrorCanNotConnectApp));
            exceptions.Add(new ActivityException(DDEErrors.DDENotSupported, PluginResources.R.ErrorDDENotSupported));
            exceptions.Add(new ActivityException(DDEErrors.ExecuteCommand, PluginResources.R.ErrorExecuteCommand));
            exceptions.Add(new ActivityException(DDEErrors.NullValue, PluginResources.R.ErrorNullValue));
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            ExecuteBinder binder = args.Binder as ExecuteBinder;
            StringBuilder builder = args.Builder;
            // Arguments go to ActivitySDDDEExecute in the order application, topic, command, and
            // the resource's placeholders depend on that order.
            builder.AppendFormat(PluginResources.R.ActivitySDDDEExecute,
                                binder.Application, binder.Topic, binder.Command);
        }
    }
}
