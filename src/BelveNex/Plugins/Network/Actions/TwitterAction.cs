/*
 * Declares the Twitter action amtwitter, which defaults to UpdateStatusActivity and has twelve
 * activities in a set order. Its passphrase comes from TwitterControlBinder. Its exception list
 * adds five general exceptions and five ActivityException entries keyed by TwitterErrors codes
 * after the base ones.
 */
using System;
using System.Collections.Generic;
using BelveNex.Plugins.Network.Activities.Twitter;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Actions
{
    [Action(Tag = "amtwitter", DefaultActivity = typeof(UpdateStatusActivity))]
    [ActionMetadata(ResourceClass = typeof(R), HelpId = (int)HelpTopics.HelpTopic1005800,
        TitleResource = "ActionTitleTwitter", DescriptionResource = "ActionDescriptionTwitter1", KeywordsResource = "KeywordsTwitter", LicenseId = "1B0ED123-BA5D-4F99-8090-175BB51350FF")]
    public class TwitterAction : ActionInfo
    {
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new DatasetPopulationException());
            // Each TwitterErrors code is paired with the resource message of the matching name,
            // for example UserNotFound with R.ErrorUserNotFound, and a new code needs a line here
            // to be declared.
            exceptions.Add(new ActivityException(TwitterErrors.TwitterFailed, R.ErrorTwitterFailed));
            exceptions.Add(new ActivityException(TwitterErrors.StatusNotFound, R.ErrorStatusNotFound));
            exceptions.Add(new ActivityException(TwitterErrors.UserNotFound, R.ErrorUserNotFound));
            exceptions.Add(new ActivityException(TwitterErrors.UnauthorizedAccess, R.ErrorUnauthorizedAccess));
            exceptions.Add(new ActivityException(TwitterErrors.DeprecatedFound, R.ErrorDeprecatedFound));
        }

        public override string CryptPassphrase
        {
            // Reading the binder's TwitterPassPhrase means a change made in TwitterControlBinder
            // changes this action's passphrase as well.
            get { return TwitterControlBinder.TwitterPassPhrase; }
        }

        protected override Type[] GetActivityOrder()
        {
            // SearchActivity is first although UpdateStatusActivity is the default. The status,
            // direct-message, timeline and follow activities follow in groups.
            return new Type[] {
                               typeof (SearchActivity),
                               typeof(UpdateStatusActivity),
                               typeof (GetStatusActivity),
                               typeof (DeleteStatusActivity),
                               typeof (GetDirectMessagesActivity),
                               typeof (SendDirectMessageActivity),
                               typeof (GetTimelineActivity),
                               typeof(GetMentionsActivity), 
                               typeof (GetFriendsActivity),
                               typeof (GetFollowersActivity),
                               typeof (FollowUserActivity),
                               typeof (StopFollowingUserActivity)};
        }
    };
}
