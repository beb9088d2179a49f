/*
 * Abstract base for messaging clients. It holds a MsgConstruct message, adds log and error text
 * from messenger event handlers to that message's Log, and tracks whether a buddy list has
 * arrived. Subclasses supply GetBuddyList and SendMessage and can attach the protected Messanger_
 * handlers to a messenger's events. SetMessage swaps in another message later, and Dispose
 * releases whichever message is held.
 */
using System;
using BelveNex.Plugins.Network.Constructs;
using System.Collections;
using Synoren.net;

namespace BelveNex.Plugins.Network
{
    public abstract class MessageClient : IDisposable
    {


        #region Member instance

        private MsgConstruct Messagedata;
        private AmlParam param;
        protected string Error;
        protected bool IsBuddyListReceived;

        #endregion

        #region Abstract method implementation

        public abstract ArrayList GetBuddyList();

        public abstract void SendMessage();

        #endregion

        #region IDisposable

        public void Dispose()
        {
            // Call the overridden Dispose member.
            this.Dispose(true);
            // Take yourself off of the finalization queue to prevent 
            // finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, disposes the held message and clears the field so a second call
        /// skips it; when called from the finalizer (false), nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.Messagedata != null)
                {
                    this.Messagedata.Dispose();
                    this.Messagedata = null;
                }
            }
        }

        ~MessageClient()
        {
            this.Dispose(false);
        }

        #endregion

        public MessageClient(MsgConstruct data)
        {
            this.Messagedata = data;
            IsBuddyListReceived = false;
        }

        #region GTalk & MSN constructor to set parameters and event

        public MessageClient(AmlParam p)
        {
            param = p;
        }

        /// <summary>
        /// Sets the flag that subclasses read to learn that a buddy list has arrived; the flag is
        /// not cleared again here.
        /// </summary>
        protected void Messanger_OnReceiveBuddyList(object sender, EventArgs e)
        {
            IsBuddyListReceived = true;
        }

        /// <summary>
        /// Appends the error to the message log without a line break, unlike Messanger_OnLog, and
        /// keeps only the latest error in Error.
        /// </summary>
        protected void Messanger_OnError(object sender, string errorMessage)
        {
            Messagedata.Log += errorMessage;
            Error = errorMessage;
        }

        protected void Messanger_OnLog(object sender, string log)
        {
            Messagedata.Log += log + Environment.NewLine;
        }
        #endregion


        protected MsgConstruct GetMessage()
        {
            return this.Messagedata;
        }

        public void SetMessage(MsgConstruct data)
        {
            this.Messagedata = data;
        }
    }
}
