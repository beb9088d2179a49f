/*
 * Declares the Facebook action, tagged amfacebook with UpdateStatusActivity as its default. It
 * supplies a constant passphrase through CryptPassphrase, keeps only the base exception list, and
 * returns seven activities in a set order.
 */
namespace BelveNex.Plugins.Network.Actions
{
    using System;
    using System.Collections.Generic;
    using BelveNex.Plugins.Network.Activities.Facebook;
    using BelveNex.Plugins.Network.Binders.Facebook;
    using PluginResources = BelveNex.Resources.Plugins.Network;

    [ActionMetadata(ResourceClass = typeof(PluginResources.R), HelpId = (int)PluginResources.HelpTopics.HelpTopic1002700,
         TitleResource = "ActionTitleFacebook", DescriptionResource = "ActionDescriptionFacebook1", KeywordsResource = "KeywordsFacebook", LicenseId = "2F80786B-2251-402C-B505-979BCFAD53E9")]
    [Action(Tag = "amfacebook", DefaultActivity = typeof(UpdateStatusActivity))]
    public class FacebookAction : ActionInfo
    {
        public override string CryptPassphrase
        {
            // The same literal is returned on every read, so anything that reads CryptPassphrase
            // for this action depends on it staying unchanged.
            get { return "97240B0A-6D92-413B-91AC-F1F7C914AB64+E6A02135-06D2-4B3E-97FF-3A21F010C622"; }
        }

        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        protected override Type[] GetActivityOrder()
        {
            // Session creation and ending come first, so this order differs from the default named
            // in the Action attribute.
            return new Type[] {
                typeof(CreateSessionActivity),
                  typeof(EndSessionActivity),
                typeof(UpdateStatusActivity),
                typeof(UploadPhotoActivity),
                typeof(SearchActivity),
                typeof(AnalyticsActivity),
                typeof(QueryActivity) 
            };
        }
    }
}
