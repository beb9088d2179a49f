/*
 * Binds the drive letter for a disconnect-network-drive action and offers the drives present on
 * this machine as choices. Load reads DRIVELETTER and then rebuilds DriveLetters from the current
 * drives. Save writes the selected letter back unconditionally.
 */
using System;
using BelveNex.Common;
using BelveNex.Plugins.Network.Actions;
using System.Collections.ObjectModel;
using BelveNex.Plugins.Network.Constructs;
using BelveNex.Plugins.Network.Core;
using System.IO;

namespace BelveNex.Plugins.Network.Binders.Network
{
    public class DisconnectNetworkDriveBinder : GenericBinder
    {
        #region Variables

        private const string ParamDriveLetter = "DRIVELETTER";
        private string _DriveLetter;
        private ObservableCollection<string> _DriveLetters;

        #endregion

        #region Properties

        public string DriveLetter
        {
            get { return _DriveLetter; }
            set { _DriveLetter = value; RaisePropertyChanged("DriveLetter"); }
        }

        public ObservableCollection<string> DriveLetters
        {
            get { if (_DriveLetters == null) _DriveLetters = new ObservableCollection<string>(); return _DriveLetters; }
            set { if (value != _DriveLetters) _DriveLetters = value; }
        }
        #endregion

        /// <summary>
        /// Returns a value with non-whitespace text. A blank value throws with the value of the
        /// matching Param constant; for example, name DriveLetter gives DRIVELETTER.
        /// </summary>
        public string RFilter(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                string param = string.Format("Param{0}", name);
                Type type = typeof(DisconnectNetworkDriveBinder);
                var field = type.GetField(param,
                        System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public |
                        System.Reflection.BindingFlags.NonPublic);

                throw new MissingRequiredParameterException(field.GetValue(field.Name).ToString());
            }
            return value;
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            DriveLetter = p.GetString(ParamDriveLetter);

            UpdateDriveLetters();
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(ParamDriveLetter, DriveLetter);
        }

        /// <summary>
        /// Rebuilds the list from DriveInfo.GetDrives, taking the first character of each root name
        /// plus a colon, so C:\ becomes C:. With no stored letter, the last listed drive is
        /// selected. Any exception is swallowed, leaving the list as far as it was built.
        /// </summary>
        private void UpdateDriveLetters()
        {
            try
            {
                DriveInfo[] allDrives = DriveInfo.GetDrives();

                DriveLetters.Clear();

                foreach (DriveInfo d in allDrives)
                {
                    string val = d.Name[0].ToString() + ":";
                    DriveLetters.Add(val);
                }

                if (string.IsNullOrEmpty(DriveLetter) && DriveLetters.Count > 0)
                {
                    DriveLetter = DriveLetters[DriveLetters.Count - 1];
                }
            }
            catch { }
        }
    }
}
