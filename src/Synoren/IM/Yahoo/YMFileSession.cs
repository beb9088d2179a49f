using System;
using SecureBlackbox.Base;
using SBWebBrowser;
using SecureBlackbox.WebBrowser;
using System.Web;
using SecureBlackbox.EDIPack;
using SecureBlackbox.OpenSSL;
using SecureBlackbox.X509;
using System.Net.Sockets;

namespace Synoren.IM.Yahoo
{
	public delegate void OnYAHOOFileSessionEventHandle(object sender, YMFileSession fs);
	public delegate void OnYAHOOFileSessionAcceptEventHandle(object sender, YMFileSession fs, ref Boolean accept);
}
