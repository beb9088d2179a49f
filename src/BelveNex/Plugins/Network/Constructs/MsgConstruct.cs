/*
 * Holds the account, password, recipient, message text, delay and two further text values used to
 * send a message, as plain get/set properties.
 */
using System;
namespace BelveNex.Plugins.Network.Constructs
{
    public class MsgConstruct : IDisposable
    {
        private string account;
        private string password;
        private string to;
        private string message;
        /// <summary>
        /// Defaults to 0 when unset; no unit or range is enforced here.
        /// </summary>
        private int delay;
        private string recipientNotMember;
        private string log;

        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string To
        {
            get { return to; }
            set { to = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }

        public string RecipientNotMember
        {
            get { return recipientNotMember; }
            set { recipientNotMember = value; }
        }

        public string Log
        {
            get { return log; }
            set { log = value; }
        }

        /// <summary>
        /// The body is empty: it clears no field and frees nothing, so an instance keeps its values
        /// and stays usable after disposal.
        /// </summary>
        public void Dispose() { }
    }
}
