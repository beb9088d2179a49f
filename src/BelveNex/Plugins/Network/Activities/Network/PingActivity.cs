/*
 * Defines the "send" activity of NetworkAction, which pings a host, and builds its description
 * from a PingBinder. The description gives the host, then optional variables for the reply time
 * and the IP address, then the timeout with its unit when a timeout is set. DeclareExceptions is
 * overridden with an empty body.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Network;
using BelveNex.Resources.Plugins.Network;
using System.Collections.Generic;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Network
{
    [Activity(Id = "send", BelongsTo = typeof(NetworkAction), BinderType = typeof(PingBinder))]
    [ActivityMetadata(
    ResourceClass = typeof(R),
    LabelResource = "ActivityLabelNetworkPing",
    TitleResource = "ActivityTitleNetworkPing",
    KeywordsResource = "KeywordsPing",
    HelpId = 1004004)]
    [LegacyActivity(Selector = "action", ActionTag = "amping")]
    public class PingActivity : ActivityInfo
    {
        /// <summary>
        /// The base method is not called, so this activity declares no exceptions at all.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            // PingBinder is the type named in the Activity attribute. The as-cast gives null for
            // any other type.
            PingBinder info = args.Binder as PingBinder;
            StringBuilder step = args.Builder;

            step.AppendFormat(R.ActivitySDNetworkPing, info.Host);

            // IsNullOrEmpty is used here, so a name made only of spaces still adds a clause. The
            // HTTP activities skip such names.
            if (!string.IsNullOrEmpty(info.ResultVariable))
                step.AppendFormat(R.ActivitySDNetowkrPingPopulateVariableWithRelayTime, info.ResultVariable);
            if (!string.IsNullOrEmpty(info.IPAddressVariable))
                step.AppendFormat(R.ActivitySDNetowkrPingPopulateVariableWithIPAddress, info.IPAddressVariable);

            // The unit starts as Seconds and takes the binder's Measure only when that differs
            // from Seconds. Either way, myMeasure ends up equal to info.Measure whenever the
            // Measure text is not empty.
            Measure myMeasure = Measure.Seconds;
            if (!string.IsNullOrEmpty(info.Measure.ToString()))
            {
                if (info.Measure != Measure.Seconds)
                    myMeasure = info.Measure;
            }
            // Timeout is a string, so the clause is left out when it is null or empty. For
            // example, Timeout "30" with unit Seconds passes "30" and "Seconds" to the format.
            if (!string.IsNullOrEmpty(info.Timeout))
                step.AppendFormat(R.ActivitySDNetworkPingTimeOut, info.Timeout, myMeasure.ToString());
        }
    }
}
