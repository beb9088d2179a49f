/*
 * Holds the form method, action and query string that AutoFill fills in from a page. The
 * constructor sets each one to an empty string, so callers never see null when nothing was found.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml.XPath;
using BelveNex.Plugins.Network.AS2;

namespace BelveNex.Plugins.Network.Constructs
{
    public class AutoFillConstruct
    {
        #region Properties

        public String Method { get; set; }
        public string Action { get; set; }
        public string QueryString { get; set; }

        #endregion

        #region Constructors

        public AutoFillConstruct()
        {
            Method = string.Empty;
            Action = string.Empty;
            QueryString = string.Empty;
        }

        #endregion
    }
}
