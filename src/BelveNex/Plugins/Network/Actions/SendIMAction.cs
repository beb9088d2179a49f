/*
 * Declares the instant-message action amsendim, whose only activity is SendIMActivity, and takes
 * its passphrase from Parameters. It builds the exception list for its steps in three parts: the
 * base entries first, then five general exceptions, then three ActivityException entries that pair
 * SendIMError codes with resource messages.
 */
namespace BelveNex.Plugins.Network.Actions
{
    using System;
    using System.Collections.Generic;
    using BelveNex.Plugins.Network.Activities.SendIM;
    using BelveNex.Plugins.Network.Binders.SendIM;
    using PluginResources = BelveNex.Resources.Plugins.Network;

    [Action(Tag = "amsendim", DefaultActivity = typeof(SendIMActivity))]
    [ActionMetadata(ResourceClass = typeof(PluginResources.R), HelpId = (int)PluginResources.HelpTopics.HelpTopic1003400,
         TitleResource = "ActionTitleSendIM", DescriptionResource = "ActionDescriptionSendIM1", KeywordsResource = "KeywordsPingAction", LicenseId = "81B9B42D-59FC-4781-9199-FEC31BC805C1")]
    public class SendIMAction : ActionInfo
    {
        public override string CryptPassphrase
        {
            // The IM passphrase of Parameters; the binder encrypts through the context, which uses it.
            get { return Parameters.IMPassPhrase; }
        }

        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);

            // These are added after the base call, so they follow the base declarations in the
            // list.
            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new DatasetPopulationException());

            // Each entry ties one SendIMError code to its localized text in R, and a new code
            // needs its own entry here to be declared.
            exceptions.Add(new ActivityException(SendIMError.ToAccountUnknow, PluginResources.R.ErrorSendIMAccountIsNotKnow));
            exceptions.Add(new ActivityException(SendIMError.PortMustAllowed, PluginResources.R.ErrorPortMustAllowed));
            exceptions.Add(new ActivityException(SendIMError.SendIMFailed, PluginResources.R.ErrorSendIMSendMessageError));

        }

        protected override Type[] GetActivityOrder()
        {
            // The array has one element, the same type as the DefaultActivity named in the Action
            // attribute.
            return new Type[] {typeof(SendIMActivity)};
        }
    }
}
