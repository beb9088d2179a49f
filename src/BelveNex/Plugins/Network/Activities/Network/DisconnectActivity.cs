/*
 * Defines the "disconnect_phone_book" activity of NetworkAction. It shares its legacy action tag
 * with ConnectActivity. DeclareExceptions adds the same connection error codes that
 * ConnectActivity declares, on top of the base list. DescribeStep reads a DisconnectBinder and
 * describes either a disconnect of every connection or a disconnect of one named entry. In the
 * disconnect-all case it replaces whatever the builder already holds instead of appending to it.
 */
using BelveNex.Plugins.Network;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Network;
using BelveNex.Resources.Plugins.Network;
using System.Collections.Generic;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Network
{
    [ActivityMetadata(
        LabelResource = "ActivityLabelNetworkDisconnect",
        TitleResource = "ActivityTitleNetworkDisconnect",
        KeywordsResource = "KeywordsNetworkDisconnect",
        CategoryResource = "CategoryConnect to Network",
        HelpId = 1004002,
        ResourceClass = typeof(R))]
    [LegacyActivity(Selector = "action", ActionTag = "amdialup")]
    [Activity(Id = "disconnect_phone_book", BelongsTo = typeof(NetworkAction), BinderType = typeof(DisconnectBinder))]
    public class DisconnectActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base entries are kept ahead of the connection codes.
            base.DeclareExceptions(exceptions);
            // These twenty-two entries match ConnectActivity's list one for one and in the same
            // order.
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
            // DisconnectBinder is the type named in the Activity attribute. The as-cast gives null
            // for any other type.
            DisconnectBinder info = args.Binder as DisconnectBinder;
            StringBuilder step = args.Builder;

            // The disconnect-all branch clears the builder before writing. This discards any text
            // already in it, including anything written before this method was called. The
            // single-entry branch only appends.
            if (info.DiscType == DisconnectType.DiscAll)
            {
                step.Clear();
                // This sentence is a literal string, not a resource, so it is not localized.
                step.Append("Disconnect all connections.");
            }
            else
            {
                // The entry name fills the resource's placeholder.
                step.AppendFormat(R.ActivitySDNetworkDisconnect, info.Entry);
            }
        }
    }
}
