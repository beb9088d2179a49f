/*
 * Defines the "connect_phone_book" activity of NetworkAction, which answers two requests from the
 * host. DeclareExceptions extends the base list with one ActivityException for each connection
 * error code, each paired with its localized message. DescribeStep reads a ConnectBinder and
 * writes the connection target, either a phone-book entry or a dialed number. After that it writes
 * the redial settings when redial is enabled. Both methods only add to lists or builders they are
 * given and keep no state of their own.
 */
using BelveNex.Plugins.Network;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Network;
using BelveNex.Resources.Plugins.Network;
using System.Collections.Generic;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Network
{
    [Activity(Id = "connect_phone_book", BelongsTo = typeof(NetworkAction), BinderType = typeof(ConnectBinder))]
    [ActivityMetadata(
        LabelResource = "ActivityLabelNetworkConnect",
        TitleResource = "ActivityTitleNetworkConnect",
        KeywordsResource = "KeywordsNetworkConnect",
        CategoryResource = "CategoryConnect to Network",
        HelpId = 1004001,
        ResourceClass = typeof(R))]
    [LegacyActivity(Selector = "action", ActionTag = "amdialup")]
    public class ConnectActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base entries go in first, and the connection codes are appended after them.
            base.DeclareExceptions(exceptions);
            // DisconnectActivity declares these same twenty-two codes in the same order, so a
            // change to this set should be made in both lists.
            exceptions.Add(new ActivityException(ConNetErrors.ConNetNotSupported, R.ErrorConNetNotSupported));
            exceptions.Add(new ActivityException(ConNetErrors.RASNotInitialized, R.ErrorRASNotInitialized));
            exceptions.Add(new ActivityException(ConNetErrors.LineBusy, R.ErrorLineBusy));
            exceptions.Add(new ActivityException(ConNetErrors.NoConnection, R.ErrorNoConnection));
            exceptions.Add(new ActivityException(ConNetErrors.VoiceAnswer, R.ErrorVoiceAnswer));
            exceptions.Add(new ActivityException(ConNetErrors.NoAnswer, R.ErrorNoAnswer));
            exceptions.Add(new ActivityException(ConNetErrors.NoCarrier, R.ErrorNoCarrier));
            exceptions.Add(new ActivityException(ConNetErrors.NoDialTone, R.ErrorNoDialTone));
            exceptions.Add(new ActivityException(ConNetErrors.AuthenticationFailure, R.ErrorAuthenticationFailure));
            exceptions.Add(new ActivityException(ConNetErrors.AccountExpired, R.ErrorAccountExpired));
            exceptions.Add(new ActivityException(ConNetErrors.BadPhoneNumber, R.ErrorBadPhoneNumber));
            exceptions.Add(new ActivityException(ConNetErrors.ConnectionEntry, R.ErrorConnectionEntry));
            exceptions.Add(new ActivityException(ConNetErrors.PhonebookNotOpen, R.ErrorPhonebookNotOpen));
            exceptions.Add(new ActivityException(ConNetErrors.PhonebookNotLoaded, R.ErrorPhonebookNotLoaded));
            exceptions.Add(new ActivityException(ConNetErrors.CorruptPhoneBook, R.ErrorCorruptPhoneBook));
            exceptions.Add(new ActivityException(ConNetErrors.NetworkDisconnected, R.ErrorNetworkDisconnected));
            exceptions.Add(new ActivityException(ConNetErrors.ConnectionTimeOut, R.ErrorConnectionTimeOut));
            exceptions.Add(new ActivityException(ConNetErrors.DisconnectErrorNoExist, R.ErrorDisconnectErrorNoExist));
            exceptions.Add(new ActivityException(ConNetErrors.NoModem, R.ErrorNoModem));
            exceptions.Add(new ActivityException(ConNetErrors.Unexpected, R.ErrorUnexpected));
            exceptions.Add(new ActivityException(ConNetErrors.IsAlreadyConnected, R.ErrorIsAlreadyConnected));
            exceptions.Add(new ActivityException(ConNetErrors.NullValue, R.ErrorNullValue));
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            // ConnectBinder is the binder type named in the Activity attribute. The as-cast gives
            // null for any other type.
            ConnectBinder info = args.Binder as ConnectBinder;
            StringBuilder step = args.Builder;

            // A predefined connection is named only by its entry. Any other type is named by its
            // number and gets a quoted user name when one is set.
            if (info.ConnType == CTNConnTypes.Predefined)
            {
                step.AppendFormat(R.ActivitySDNetworkConnect, info.Entry);
            }
            else
            {
                step.AppendFormat(R.ActivitySDNetworkConnect, info.Number);

                if (!string.IsNullOrEmpty(info.UserName))
                {
                    // This clause is a literal string, not a resource, so it is not localized.
                    step.AppendFormat(" User name \"{0}\".", info.UserName);
                }
            }

            // The redial text is built by concatenation, not from resources. For example,
            // RedialFreq 3 and RedialTime 5 give " Attempt redial 3 times. Pause 5 ", followed by
            // WaitType's text and " between attempts."
            if (info.bRedialSetting)
            {
                step.Append(" Attempt redial " + info.RedialFreq + " times. Pause " + info.RedialTime + " " + info.WaitType + " between attempts.");
            }
        }
    }
}
