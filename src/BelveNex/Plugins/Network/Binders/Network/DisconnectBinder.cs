/*
 * Binds a disconnect action's settings. A stored ENTRY means a single named connection is
 * disconnected, and no ENTRY means all of them. Load derives DiscType from that parameter and
 * fills Entries from ConnNetClient. Save writes ENTRY only in the single-connection case, so the
 * stored form and DiscType stay consistent across a round trip.
 */
#region using

using System;
using BelveNex.Common;
using BelveNex.Plugins.Network.Actions;
using System.Collections.ObjectModel;
using BelveNex.Plugins.Network.Constructs;
using BelveNex.Plugins.Network.Core;

#endregion

namespace BelveNex.Plugins.Network.Binders.Network
{
     public class DisconnectBinder : GenericBinder
    {
        #region Variables

        const string ParamEntry = "ENTRY";

        private DisconnectType _DiscType;
        private string _Entry;
        private ObservableCollection<string> _Entries;

        #endregion

        #region Properties

        public DisconnectType DiscType
        {
            get { return _DiscType; }
            set { _DiscType = value; RaisePropertyChanged("DiscType"); }
        }

        public string Entry
        {
            get { return _Entry; }
            set { _Entry = value; RaisePropertyChanged("Entry"); }
        }

        public ObservableCollection<string> Entries
        {
            get { if (_Entries == null) _Entries = new ObservableCollection<string>(); return _Entries; }
            set { if (value != _Entries) _Entries = value; }
        }
        #endregion

        /// <summary>
        /// Returns a value with non-whitespace text. A blank value throws
        /// MissingRequiredParameterException carrying the value of the constant named Param plus
        /// name; ParamEntry is the only such constant here, so name must be Entry.
        /// </summary>
        public string RFilter(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                string param = string.Format("Param{0}", name);
                Type type = typeof(DisconnectBinder);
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

            // DiscType is not stored itself; it is inferred from whether ENTRY is present.
            if (string.IsNullOrEmpty(p.GetString(ParamEntry)))
            {
                DiscType = DisconnectType.DiscAll;                
            }
            else
            {
                DiscType = DisconnectType.DiscOne;
                Entry = p.GetString(ParamEntry);
            }
            
            #region Get Dial-Up Connections
            ConNetConstruct netConstruct = new ConNetConstruct();
            var client = new ConnNetClient();
            netConstruct.EntryList.Clear();
            client.GetEntryList(netConstruct);                                   

            Entries = netConstruct.EntryList;
            #endregion

            // Preselects the first listed entry when none was stored. This also happens in DiscAll
            // mode, so switching to DiscOne already has a default.
            if(netConstruct.EntryList.Count != 0 && string.IsNullOrEmpty(Entry))
            {
                Entry = netConstruct.EntryList[0];
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // An empty entry is not saved even in DiscOne mode, so the next Load reads the action
            // back as DiscAll.
            if (!string.IsNullOrEmpty(Entry) && DiscType == DisconnectType.DiscOne)
            {
                p.Set(ParamEntry, Entry);
            }
        }
    }
}
