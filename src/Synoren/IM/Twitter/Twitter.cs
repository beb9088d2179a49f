using System.Web;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Drawing.Imaging;

namespace Synoren.IM.Twitter
{
}
