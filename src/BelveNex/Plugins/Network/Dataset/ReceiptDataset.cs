/*
 * Carries one receipt's fields: AS2From, AS2To, date, subject, text, its own message ID, the
 * original message ID, the original and final recipients, a result flag and a list of errors. The
 * constructor creates Errors, so entries can be added without a null check.
 */
using System.Collections.Generic;
using BelveNex.Plugins.Network.AS2;

namespace BelveNex.Plugins.Network.Dataset
{
    public class ReceiptDataset
    {
        #region Properties

        public string AS2From { get; set; }
        public string AS2To { get; set; }
        public string Date { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string MessageId { get; set; }
        public string OriginalMessageId { get; set; }
        public string OriginalRecipient { get; set; }
        public string FinalRecipient { get; set; }
        public bool Result { get; set; }
        public List<ErrorData> Errors { get; set; }

        #endregion

        public ReceiptDataset() { Errors = new List<ErrorData>(); }
    }
}
