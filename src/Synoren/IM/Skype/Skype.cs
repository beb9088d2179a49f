namespace Synoren.IM.Skype
{
    ////////
    // request item.
    ////////
    internal class RequestItem
    {
        public string Method = "";      // method mixed string.
        public string MethodSrv = "";   // after array string.
        public string RequestData = ""; // data to send.    
    }


    ////////
    // Skype Buddy.
    ////////
    public class SkypeBuddy
    {
        public string Group = "";
        public string Nickname = "";
        public string Account = "";
        public SkypeStatus Status = SkypeStatus.Offline;
        public object Tag = null;
    }
}
