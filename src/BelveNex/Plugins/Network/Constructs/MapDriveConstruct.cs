/*
 * Holds the settings for mapping a network path to a drive letter (account name, password, path,
 * letter and a reconnect flag) as plain get/set properties with no checks.
 */
namespace BelveNex.Plugins.Network.Constructs
{
    public class MapDriveConstruct
    {
        private string userName;
        private string password;
        private string networkPath;
        /// <summary>
        /// Stored exactly as given; nothing here validates or normalizes the letter.
        /// </summary>
        private string driveLetter;
        private bool reconnect;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string NetworkPath
        {
            get { return networkPath; }
            set { networkPath = value; }
        }

        public string DriveLetter
        {
            get { return driveLetter; }
            set { driveLetter = value; }
        }

        public bool bReconnect
        {
            get { return reconnect; }
            set { reconnect = value; }
        }
    }
}
