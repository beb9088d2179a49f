using System.Web;
using SecureBlackbox.Base;
using SBWebBrowser;
using SecureBlackbox.WebBrowser;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Drawing.Imaging;

namespace Synoren.IM.Twitter
{
}
