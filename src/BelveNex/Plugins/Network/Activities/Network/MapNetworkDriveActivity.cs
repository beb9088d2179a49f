/*
 * Defines the "connect_specific_user" activity of NetworkAction, which maps a network path to a
 * drive letter. It is linked to a legacy action tag. DeclareExceptions adds the drive-mapping
 * errors after the base entries. DescribeStep reads a MapNetworkDriveBinder and writes a sentence
 * naming the path and the drive letter. When the step connects as a different user, the sentence
 * ends with that user's name; otherwise it ends with a period.
 */
using BelveNex.Plugins.Network;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Network;
using BelveNex.Resources.Plugins.Network;
using System.Collections.Generic;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Network
{
    [Activity(Id = "connect_specific_user", BelongsTo = typeof(NetworkAction), BinderType = typeof(MapNetworkDriveBinder))]
    [ActivityMetadata(
        LabelResource = "ActivityLabelNetworkMapNetworkDrive",
        TitleResource = "ActivityTitleNetworkMapNetworkDrive",
        KeywordsResource = "KeywordsMapDriveConnect",
        HelpId = 1004003,
        ResourceClass = typeof(R))]
    [LegacyActivity(Selector = "action", ActionTag = "amnetdrive")]
    public class MapNetworkDriveActivity : ActivityInfo
    {
        /// <summary>
        /// Declares the drive-mapping errors, including a logon failure entry under its own code.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base entries come first, then the drive codes.
            base.DeclareExceptions(exceptions);
            // This list matches DisconnectNetworkDriveActivity's twelve codes, plus LogonFailure
            // placed just before DoesNotExist.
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
            exceptions.Add(new ActivityException(MapDriveErrors.LogonFailure, R.ErrorNetworkDriveLogonFailure));
            exceptions.Add(new ActivityException(MapDriveErrors.DoesNotExist, R.ErrorNetworkDriveDoesNotExist));
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            // MapNetworkDriveBinder is the type named in the Activity attribute. The as-cast gives
            // null for any other type.
            MapNetworkDriveBinder info = args.Binder as MapNetworkDriveBinder;
            StringBuilder step = args.Builder;

            // Both branches start with the same path-and-drive text. The else-if test is the exact
            // negation of this one, so exactly one branch runs for any value of bDiffUser.
            if (info.bDiffUser)
            {
                step.AppendFormat(R.ActivitySDMapDriveConnect, info.NetworkPath, info.DriveLetter);
                // The user name is quoted as it is stored. An empty name still produces ' as the
                // user "".'
                step.AppendFormat(" as the user \"{0}\".", info.UserName);
            }
            else if (!info.bDiffUser)
            {
                step.AppendFormat(R.ActivitySDMapDriveConnect, info.NetworkPath, info.DriveLetter);

                // Without a different user, a bare period closes the sentence.
                step.Append(".");
            }
        }
    }
}
