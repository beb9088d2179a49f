/*
 * Registers the DDE action, tagged amdde, with ExecuteActivity as the default activity named in
 * the Action attribute, and returns its three activities from GetActivityOrder.
 */
namespace BelveNex.Plugins.Network.Actions
{
    using System;
    using BelveNex.Plugins.Network.Activities.DDE;
    using BelveNex.Plugins.Network.Binders.DDE;
    using BelveNex.Resources.Plugins.Network;

    [ActionMetadata(TitleResource = "ActionTitleDDE", DescriptionResource = "ActionDescriptionDDE1", HelpId = (int)HelpTopics.HelpTopic1001800, KeywordsResource = "KeywordsDDE", ResourceClass = typeof(R), LicenseId = "94BC9CAA-1605-4969-BCE9-4E14B8A991EE")]
    [Action(Tag = "amdde", DefaultActivity = typeof(ExecuteActivity))]
    public class DDEAction : ActionInfo
    {
        protected override Type[] GetActivityOrder()
        {
            // A new array is built on each call, with execute first, then poke and request.
            return new Type[] { typeof(ExecuteActivity), typeof(PokeActivity), typeof(RequestActivity) };
        }
    }
}
