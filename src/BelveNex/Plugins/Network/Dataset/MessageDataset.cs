/*
 * Carries one message's fields: AS2From, AS2To, date and text strings, the message ID, a file
 * name, the receipt, encryption and signature switches, a result flag and a list of errors. Date
 * is kept as a plain string. The constructor creates Errors, so entries can be added without a
 * null check.
 */
using System.Collections.Generic;
using BelveNex.Plugins.Network.AS2;

namespace BelveNex.Plugins.Network.Dataset
{
    public class MessageDataset
    {
        #region Properties

        public string AS2From { get; set; }
        public string AS2To { get; set; }
        public string Date { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string MessageId { get; set; }
        public string FileName { get; set; }
        public bool ReceiptEnabled { get; set; }
        public bool EncryptionEnabled { get; set; }
        public bool SignatureEnabled { get; set; }
        public bool Result { get; set; }
        public List<ErrorData> Errors { get; set; }

        #endregion

        public MessageDataset() { Errors = new List<ErrorData>(); }
    }
}
