/*
 * Binds settings for mapping a network path to a drive letter, optionally under other credentials.
 * Load reads the letter and path and decides from the presence of USERNAME whether alternate
 * credentials are in use. It decrypts the password through the context, then lists the letters no
 * existing drive uses. Save mirrors the split: it stores credentials when bDiffUser is set and the
 * reconnect flag otherwise, so the two are never both written.
 */
#region using

using System;
using System.Collections.ObjectModel;
using BelveNex.Common;
using BelveNex.Plugins.Network.Actions;
using System.IO;
#endregion namespace

namespace BelveNex.Plugins.Network.Binders.Network
{
    public class MapNetworkDriveBinder : GenericBinder
    {
        #region Variables

        /// <summary>
        /// Keys in AmlParam; RFilter resolves them by the text after the Param prefix.
        /// </summary>
        const string ParamReconnect = "RECONNECT";
        const string ParamDriveLetter = "DRIVELETTER";
        const string ParamNetworkPath = "NETPATH";
        const string ParamUserName = "USERNAME";
        const string ParamPassword = "PASSWORD";
        
        private string _DriveLetter;
        private string _NetworkPath;
        private string _UserName;
        private string _Password;
	private bool _bDiffUser;
        private bool _bReconnect;
        private ObservableCollection<string> _DriveLetters;
        #endregion

        #region Properties

        public string DriveLetter
        {
            get { return _DriveLetter; }
            set { _DriveLetter = value; RaisePropertyChanged("DriveLetter"); }
        }

        public string NetworkPath
        {
            get { return _NetworkPath; }
            set { _NetworkPath = value; RaisePropertyChanged("NetworkPath"); }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; RaisePropertyChanged("UserName"); }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; RaisePropertyChanged("Password"); }
        }

        public bool bDiffUser
        {
            get { return _bDiffUser; }
            set { _bDiffUser = value; RaisePropertyChanged("bDiffUser"); }
        }

        public bool bReconnect
        {
            get { return _bReconnect; }
            set { _bReconnect = value; RaisePropertyChanged("bReconnect"); }
        }

        public ObservableCollection<string> DriveLetters
        {
            get { if (_DriveLetters == null) _DriveLetters = new ObservableCollection<string>(); return _DriveLetters; }
            set { if (value != _DriveLetters) _DriveLetters = value; }
        }
        #endregion

        /// <summary>
        /// Returns a value with non-whitespace text. A blank value throws with the matching
        /// constant's value; for example, name NetworkPath gives NETPATH.
        /// </summary>
        public string RFilter(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                string param = string.Format("Param{0}", name);
                Type type = typeof(MapNetworkDriveBinder);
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
            NetworkPath = p.GetString(ParamNetworkPath);

            // No stored user name means the current user, and only then is RECONNECT read. With
            // alternate credentials, reconnect is forced off.
            if (string.IsNullOrEmpty(p.GetString(ParamUserName)))
            {
                bDiffUser = false;
                bReconnect = p.GetBoolean(ParamReconnect);
            }
            else
            {                
                bDiffUser = true;
                bReconnect = false;

                UserName = p.GetString(ParamUserName);
                // The password is restored only when a context can decrypt it. A
                // DecryptionException clears it, while a missing context or stored password leaves
                // Password as it was.
                if (context != null && !string.IsNullOrEmpty(p.GetString(ParamPassword)))
                {
                    try
                    {
                        string decrypt = p.GetString(ParamPassword);
                        Password = context.Decrypt(decrypt);
                    }
                    catch (DecryptionException)
                    {
                        Password = "";
                    }
                }
            }

            UpdateDriveLetters();
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(ParamDriveLetter, DriveLetter);
            p.Set(ParamNetworkPath, NetworkPath);
            if (bDiffUser)
            {
                p.Set(ParamUserName, UserName);
                // The password is written only when it can be encrypted. An EncryptionException
                // leaves PASSWORD unwritten, and nothing is stored when there is no context or the
                // password is empty.
                if (context != null && !string.IsNullOrEmpty(Password))
                {
                    try
                    {
                        string encrypt = context.Encrypt(Password);
                        p.Set(ParamPassword, encrypt);
                    }
                    catch (EncryptionException)
                    {
                    }
                }
            }
            else
            {
                p.Set(ParamReconnect, bReconnect);
            }
        }

        /// <summary>
        /// Offers only free letters. It starts from all 26 letters A: to Z: (65 is the character
        /// code of A), removes each letter an existing drive uses, and selects the last free one
        /// when none is stored. For example, with C: and D: in use, Z: is chosen. Exceptions are
        /// ignored, leaving the list as built so far.
        /// </summary>
        private void UpdateDriveLetters()
        {
            try
            {
                DriveInfo[] allDrives = DriveInfo.GetDrives();

                DriveLetters.Clear();

                for (int i = 0; i < 26; i++)
                {
                    DriveLetters.Add(string.Format("{0}:", Convert.ToChar(65 + i)));
                }

                foreach (DriveInfo d in allDrives)
                {
                    string val = d.Name[0].ToString() + ":";

                    if (DriveLetters.Contains(val))
                    {
                        DriveLetters.Remove(val);
                    }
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
