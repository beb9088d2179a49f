
/*
 * A plain data holder with application, topic, data, command, item, result and timeout values.
 * Every property reads and writes its own field with no validation, and the Timeout property is 0
 * until assigned.
 */
namespace BelveNex.Plugins.Network.Constructs
{
    public class DDEConstruct
    {
        private string app;
        public string Application
        {
            get { return app; }
            set { app = value; }
        }

        private string topic;
        public string Topic
        {
            get { return topic; }
            set { topic = value; }
        }

        private string data;
        public string Data
        {
            get { return data; }
            set { data = value; }
        }

        private string command;
        public string Command
        {
            get { return command; }
            set { command = value; }
        }

        private string item;
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        private string result;
        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        private int timeout;
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
    }
}
