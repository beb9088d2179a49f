/*
 * Holds one error's type, summary, numeric code and description, which AS2Client copies from a
 * receipt's or message's error list into the returned dataset.
 */
using System;

namespace BelveNex.Plugins.Network.AS2
{
    public class ErrorData
    {
        private string type;
        private string summary;
        private int code;
        private string description;

        public string Type { get { return type; } set { type = value; } }
        public string Summary { get { return summary; } set { summary = value; } }
        public int Code { get { return code; } set { code = value; } }
        public string Description { get { return description; } set { description = value; } }
    }
}
