/*
 * Defines the "sendim" activity of SendIMAction, which has a default attribute of "MESSAGE". It
 * describes a send step in one sentence built from the message, the recipient and the service type
 * held in a SendIMBinder.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.SendIM;
using BelveNex.Resources.Plugins.Network;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.SendIM
{
    [Activity(Id = "sendim", BelongsTo = typeof(SendIMAction), DefaultAttribute = "MESSAGE", BinderType = typeof(SendIMBinder))]
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelPingSend",
        TitleResource = "ActivityTitlePingSend",
        KeywordsResource = "KeywordsSendIM",
        HelpId = 1003401)]
    public class SendIMActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // SendIMBinder is the type named in the Activity attribute. The as-cast gives null for
            // any other type.
            SendIMBinder info = args.Binder as SendIMBinder;
            StringBuilder step = args.Builder;

            // The message, the recipient and the service type are passed as format arguments 0, 1
            // and 2.
            step.AppendFormat(R.ActivitySDSendIMSend, info.Message, info.To, info.ServiceType);
        }
    }
}
