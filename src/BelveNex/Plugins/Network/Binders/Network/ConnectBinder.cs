/*
 * Binds the settings of a connect action between an AmlParam store and observable properties for a
 * UI. Load reads each parameter and decrypts the stored password through the context. It also
 * fills Entries with the names that ConnNetClient returns. Save writes back only the parameters
 * that the chosen connection type and redial choice use. The base Load and Save run first in each
 * direction, so shared parameters are handled before this class's own. Every property setter
 * except the one for Entries raises a change notification.
 */
#region using

using System;
using System.Collections.ObjectModel;
using BelveNex.Common;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Constructs;
using BelveNex.Plugins.Network.Core;
#endregion

namespace BelveNex.Plugins.Network.Binders.Network
{
    public class ConnectBinder : GenericBinder 
    {
        #region Variables
        /// <summary>
        /// Parameter keys as stored in AmlParam. RFilter looks these up by reflection using the
        /// text after the Param prefix, so renaming a constant changes which name RFilter accepts.
        /// </summary>
        const string ParamEntry = "ENTRY";
        const string ParamNumber = "NUMBER";
        const string ParamUserName = "USERNAME";
        const string ParamPassword = "PASSWORD";
        const string ParamRedial = "REDIAL";
        const string ParamRedialTime = "REDIALTIME";
        const string ParamWaitType = "WAITTYPE";
        const string ParamConnType = "CONNECTION";

        /// <summary>
        /// Defaults used when REDIAL or REDIALTIME are absent on Load; they are kept as text
        /// because the redial values are held as strings.
        /// </summary>
        const string DefaultRedial = "3";
        const string DefaultAttemptTime = "30";

        private CTNConnTypes _ConnType;
        private string _Entry;
	    private ObservableCollection<string> _Entries;
        private string _Number;
        private string _UserName;
        private string _Password;
        private string _RedialFreq;
        private string _RedialTime;
        private TimeUnit _WaitType;
        private bool _bRedialSetting;
        #endregion

        #region Properties
        public CTNConnTypes ConnType
        {
            get { return _ConnType; }
            set { _ConnType = value; RaisePropertyChanged("ConnType"); }
        }

        public string Entry
        {
            get { return _Entry; }
            set { _Entry = value; RaisePropertyChanged("Entry"); }
        }

        /// <summary>
        /// Lazily creates an empty list so bindings never see null; the setter ignores the same
        /// instance and raises no change notification.
        /// </summary>
        public ObservableCollection<string> Entries 
		{
            get { if (_Entries == null) _Entries = new ObservableCollection<string>(); return _Entries; }
            set { if (value != _Entries) _Entries = value; }
        }

        public string Number
        {
            get { return _Number; }
            set { _Number = value; RaisePropertyChanged("Number"); }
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

        public string RedialFreq
        {
            get { return _RedialFreq; }
            set { _RedialFreq = value; RaisePropertyChanged("RedialFreq"); }
        }

        public string RedialTime
        {
            get { return _RedialTime; }
            set { _RedialTime = value; RaisePropertyChanged("RedialTime"); }
        }

        public TimeUnit WaitType
        {
            get { return _WaitType; }
            set { _WaitType = value; RaisePropertyChanged("WaitType"); }
        }

        public bool bRedialSetting
        {
            get { return _bRedialSetting; }
            set { _bRedialSetting = value; RaisePropertyChanged("bRedialSetting"); }
        }
        #endregion

        /// <summary>
        /// Returns value unchanged unless it is null, empty or whitespace. In that case it finds
        /// the constant named Param plus name and throws MissingRequiredParameterException carrying
        /// that constant's value. For example, name Entry finds ParamEntry and reports ENTRY. The
        /// lookup is case-sensitive.
        /// </summary>
        public string RFilter(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                string param = string.Format("Param{0}", name);
                Type type = typeof(ConnectBinder);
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

            // CONNECTION falls back to Predefined when it is missing.
            ConnType = p.GetEnum<CTNConnTypes>(ParamConnType, CTNConnTypes.Predefined, false);
            Entry = p.GetString(ParamEntry);
            Number = p.GetString(ParamNumber);
            UserName = p.GetString(ParamUserName);
            RedialFreq = p.GetString(ParamRedial, DefaultRedial);
            RedialTime = p.GetString(ParamRedialTime, DefaultAttemptTime);
            
            // The password is stored encrypted, so it is restored only when a context is available
            // to decrypt it. A failed decryption or an absent context leaves it empty rather than
            // null.
            if (context != null && !String.IsNullOrEmpty(p.GetString(ParamPassword)))
            {
                try
                {
                    string decrypt = p.GetString(ParamPassword);
                    Password = context.Decrypt(decrypt);
                }
                catch
                {
                    Password = string.Empty;
                }
            }
            else
                Password = string.Empty;

            // Redial counts as enabled only when REDIAL itself was stored, which Save does only
            // with bRedialSetting set. RedialFreq above still gets the default 3 either way, and
            // WaitType falls back to Seconds.
            if (!string.IsNullOrEmpty(p.GetString(ParamRedial)))
            {
                bRedialSetting = true;
                WaitType = p.GetEnum<TimeUnit>(ParamWaitType, TimeUnit.Seconds, false);
            }

            // Lists the entries available on this machine and offers them through Entries; if no
            // entry was stored, the first listed one becomes the selection.
            ConNetConstruct netConstruct = new ConNetConstruct();
            var client = new ConnNetClient();
            netConstruct.EntryList.Clear();
            client.GetEntryList(netConstruct);

            Entries = netConstruct.EntryList;

            if (netConstruct.EntryList.Count != 0 && string.IsNullOrEmpty(Entry))
            {
                Entry = netConstruct.EntryList[0];
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(ParamConnType, ConnType, false);

            // Predefined connections are saved by entry name only. Other types save the number and
            // optional credentials instead, so switching type drops the other side's parameters.
            if (ConnType == CTNConnTypes.Predefined)
            {
                p.Set(ParamEntry, Entry);
            }
            else
            {
                p.Set(ParamNumber, Number);
                if (!string.IsNullOrEmpty(UserName))
                {
                   p.Set(ParamUserName, UserName);
                }

                // With a context the password is encrypted before storing. Without one, an empty
                // PASSWORD is written so the plain text is never stored. An empty password writes
                // nothing at all.
                if (!string.IsNullOrEmpty(Password) && context != null)
                {
                    string encrypt = context.Encrypt(Password);
                    p.Set(ParamPassword, encrypt);
                }
                else if (context == null && !string.IsNullOrEmpty(Password))
                {
                    p.Set(ParamPassword, "");
                }
            }

            // The three redial parameters are written only together, which is what Load's REDIAL
            // check relies on to restore bRedialSetting and WaitType.
            if (bRedialSetting)
            {
                p.Set(ParamRedial, RedialFreq);
                p.Set(ParamRedialTime, RedialTime);
                p.Set(ParamWaitType, WaitType, false);
            }
        }
    }
}
