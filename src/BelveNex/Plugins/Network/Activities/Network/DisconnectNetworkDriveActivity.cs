/*
 * Defines the "disconnect" activity of NetworkAction, which unmaps a network drive.
 * DeclareExceptions adds the drive-mapping error codes, each paired with its localized message,
 * after the base entries. DescribeStep writes a single sentence built from the drive letter in the
 * DisconnectNetworkDriveBinder.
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
        LabelResource = "ActivityLabelNetworkDisconnectNetworkDrive",
        TitleResource = "ActivityTitleNetworkDisconnectNetworkDrive",
        KeywordsResource = "KeywordsMapDriveDisconnect",
        HelpId = 1004005,
        ResourceClass = typeof(R))]
    [Activity(Id = "disconnect", BelongsTo = typeof(NetworkAction), BinderType = typeof(DisconnectNetworkDriveBinder))]
    public class DisconnectNetworkDriveActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base entries are kept ahead of the drive codes.
            base.DeclareExceptions(exceptions);
            // These are twelve drive codes. They match MapNetworkDriveActivity's list except that
            // this list has no LogonFailure entry.
            exceptions.Add(new ActivityException(MapDriveErrors.ActionNotSupported, R.ErrorActionNotSupported));
            exceptions.Add(new ActivityException(MapDriveErrors.CouldNotConnectNetDrive, R.ErrorCouldNotConnectNetDrive));
            exceptions.Add(new ActivityException(MapDriveErrors.AssignedDrive, R.ErrorAssignedDrive));
            exceptions.Add(new ActivityException(MapDriveErrors.DeviceNetworkMissMatch, R.ErrorDeviceNetworkMissMatch));
            exceptions.Add(new ActivityException(MapDriveErrors.InvalidLocalDevice, R.ErrorInvalidLocalDevice));
            exceptions.Add(new ActivityException(MapDriveErrors.InvalidNetworkDevice, R.ErrorInvalidNetworkDevice));
            exceptions.Add(new ActivityException(MapDriveErrors.NetworkBusy, R.ErrorNetworkBusy));
            exceptions.Add(new ActivityException(MapDriveErrors.InvalidPassword, R.ErrorInvalidPassword));
            exceptions.Add(new ActivityException(MapDriveErrors.NoNetwork, R.ErrorNoNetwork));
            exceptions.Add(new ActivityException(MapDriveErrors.NetworkDriveNotConnected, R.ErrorNetworkDriveNotConnected));
            exceptions.Add(new ActivityException(MapDriveErrors.NullValue, R.ErrorNullValue));
            // The message comes from ErrorNetworkDriveDoesNotExist, not from an ErrorDoesNotExist
            // resource.
            exceptions.Add(new ActivityException(MapDriveErrors.DoesNotExist, R.ErrorNetworkDriveDoesNotExist));
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            // DisconnectNetworkDriveBinder is the type named in the Activity attribute. The
            // as-cast gives null for any other type.
            DisconnectNetworkDriveBinder info = args.Binder as DisconnectNetworkDriveBinder;
            StringBuilder step = args.Builder;

            // Only the drive letter is described; the network path is not used here.
            step.AppendFormat(R.ActivitySDMapDriveDisconnect, info.DriveLetter);
        }
    }
}
