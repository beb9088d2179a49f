/*
 * A plain settings holder for a connection: connection type, redial flag, wait unit, redial
 * frequency and time, number, credentials, entry name and disconnect type. Each property only
 * reads or writes its own field. The constructor is the only code that initialises anything,
 * creating the two collections so they start empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Constructs
{
    public class ConNetConstruct
    {
        private CTNConnTypes connType;
        public CTNConnTypes ConnType
        {
            get { return connType; }
            set { connType = value; }
        }

        /// <summary>
        /// Exposed through bRedialSet; false until set.
        /// </summary>
        private bool redialSet;
        public bool bRedialSet
        {
            get { return redialSet; }
            set { redialSet = value; }
        }

        private TimeUnit waitType;
        public TimeUnit WaitType
        {
            get { return waitType; }
            set { waitType = value; }
        }

        /// <summary>
        /// RedialFreq and RedialTime are kept as strings; nothing here parses or checks them.
        /// </summary>
        private string redialFreq;
        public string RedialFreq
        {
            get { return redialFreq; }
            set { redialFreq = value; }
        }

        private string num;
        public string Number
        {
            get { return num; }
            set { num = value; }
        }

        private string userName;
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        private string pwd;
        public string Password
        {
            get { return pwd; }
            set { pwd = value; }
        }

        private string redialTime;
        public string RedialTime
        {
            get { return redialTime; }
            set { redialTime = value; }
        }

        private string entry;
        public string Entry
        {
            get { return entry; }
            set { entry = value; }
        }

        private DisconnectType discType;
        public DisconnectType DiscType
        {
            get { return discType; }
            set { discType = value; }
        }

        /// <summary>
        /// Holds IntPtr values exposed as hrasconn; this class only stores them.
        /// </summary>
        private List<System.IntPtr> connList;
        public List<System.IntPtr> hrasconn
        {
            get { return connList; }
            set { connList = value; }
        }

        private ObservableCollection<string> entries;
        public ObservableCollection<string> EntryList
        {
            get { return entries; }
            set { entries = value; }
        }

        /// <summary>
        /// Creating both lists here means a new instance never returns null from hrasconn or
        /// EntryList. Their setters still accept null.
        /// </summary>
        public ConNetConstruct()
        {
            hrasconn = new List<System.IntPtr>();

            EntryList = new ObservableCollection<string>();
        }
    }
}
