/*
 * Declares the network action, tagged amnetwork with ConnectActivity as default, and returns five
 * connection and drive activities in order. UpgradeAML rewrites legacy taglines of older actions
 * into this action's activity form. It skips any tagline that already mentions an activity,
 * detects the old action value without regard to case, and then replaces the exact tag and action
 * text. It returns the rewritten line, or an empty string when no branch applied.
 */
namespace BelveNex.Plugins.Network.Actions
{
    using System;
    using System.Collections.Generic;
    using BelveNex.Plugins.Network.Activities.Network;
    using BelveNex.Plugins.Network.Binders.Network;
    using PluginResources = BelveNex.Resources.Plugins.Network;

    /// <summary>
    /// Action Type equivalent of Network Class.
    /// </summary>
    [Action(Tag = "amnetwork", DefaultActivity = typeof(ConnectActivity))]
    [ActionMetadata(ResourceClass = typeof(PluginResources.R), HelpId = (int)PluginResources.HelpTopics.HelpTopic1004000,
        TitleResource = "ActionTitleNetwork", DescriptionResource = "ActionDescriptionNetwork1", KeywordsResource = "KeywordsNetwork", LicenseId = "C696CEAE-45BD-422C-84B0-EC5C9AEA8F3E")]
    public class NetworkAction : ActionInfo
    {
        public override string CryptPassphrase
        {
            get { return string.Empty; }
        }

        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        protected override Type[] GetActivityOrder()
        {
            // Connect and disconnect come before the drive-mapping pair, and PingActivity is last.
            return new Type[]
            {                
                typeof(ConnectActivity),
                typeof(DisconnectActivity),
                typeof(MapNetworkDriveActivity),
                typeof(DisconnectNetworkDriveActivity),
                typeof(PingActivity)
            };
        }

        public override string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
        {
            string strTaglineUpgade = string.Empty;

            // The text " activity" is matched in any case, so a tagline such as AMNETWORK
            // ACTIVITY="connect" counts as already upgraded and none of the branches run.
            if (strTagline.IndexOf(" activity", StringComparison.OrdinalIgnoreCase) < 0)
            {
                //  If the version includes the Dialup action
                if (strTagline.IndexOf(" ACTION=\"connect_manual\"", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // The tag and action become this action's connect activity, with the manual
                    // connection type in place of the old action name.
                    strTaglineUpgade = strTagline.Replace("AMDIALUP ACTION=\"connect_manual\"", "AMNETWORK ACTIVITY=\"connect_phone_book\" CONNECTION=\"manual\"");
                }
                else if (strTagline.IndexOf(" ACTION=\"disconnect_all\"", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // Detection ignores case but String.Replace is ordinal, so the rewrite happens
                    // only when the text reads exactly AMDIALUP ACTION="disconnect_all". That text
                    // becomes AMNETWORK ACTIVITY="disconnect_phone_book", the same target as the
                    // next branch.
                    strTaglineUpgade = strTagline.Replace("AMDIALUP ACTION=\"disconnect_all\"", "AMNETWORK ACTIVITY=\"disconnect_phone_book\"");
                }
                else if (strTagline.IndexOf(" ACTION=\"disconnect_phone_book\"", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    strTaglineUpgade = strTagline.Replace("AMDIALUP ACTION=\"disconnect_phone_book\"", "AMNETWORK ACTIVITY=\"disconnect_phone_book\"");
                }
                else if (strTagline.IndexOf(" ACTION=\"disconnect\"", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // The closing quote in the searched text keeps disconnect_all and
                    // disconnect_phone_book out of this branch; here the old tag in the replaced
                    // text is AMNETDRIVE rather than AMDIALUP.
                    strTaglineUpgade = strTagline.Replace("AMNETDRIVE ACTION=\"disconnect\"", "AMNETWORK ACTIVITY=\"disconnect\"");
                }
            }
            return strTaglineUpgade;
        }
    }
}
