/*
 * Picks the MessageClient subclass for an IM service type and hands it the stored MsgConstruct;
 * GetClient builds a new client on each call.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Constructs;
using Synoren.IM.Yahoo;
namespace BelveNex.Plugins.Network
{
    public class ServiceManager
    {
        private IMServiceType serviceType;
        private MsgConstruct messageData;

        /// <summary>
        /// Stores the choice only; no client is created until GetClient runs.
        /// </summary>
        public ServiceManager(IMServiceType sType, MsgConstruct data)
        {
            serviceType = sType;
            messageData = data;
        }

        public MessageClient GetClient()
        {
            switch (serviceType)
            {
                case IMServiceType.YahooMessenger:
                    return new YahooMessageClient(messageData);
                case IMServiceType.AIM:
                    return new AIMMessageClient(messageData);
                case IMServiceType.GoogleTalk:
                    return new GoogleTalkMessageClient(messageData);
                case IMServiceType.ICQ:
                    return new ICQMessageClient(messageData);
                // Any other service type value falls back to the Yahoo client instead of failing.
                default:
                    return new YahooMessageClient(messageData);
            }
        }


    }
}
