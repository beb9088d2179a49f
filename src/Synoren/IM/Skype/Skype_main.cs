using System.Windows.Forms;
using SecureBlackbox.Base;
using SBWebBrowser;

namespace Synoren.IM.Skype
{
}
