/*
 * Yahoo file-session event delegates; the accept variant takes a ref Boolean so a handler can hand
 * back a decision.
 */
using System;
using System.Web;
using System.Net.Sockets;

namespace Synoren.IM.Yahoo
{
	public delegate void OnYAHOOFileSessionEventHandle(object sender, YMFileSession fs);
	public delegate void OnYAHOOFileSessionAcceptEventHandle(object sender, YMFileSession fs, ref Boolean accept);
}
