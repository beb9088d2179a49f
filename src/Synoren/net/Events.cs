/*
 * Socket client event delegates for connect, data receipt, disconnect and error; received data
 * comes as a byte array alongside a separate size argument.
 */
using System;
using System.Security.Cryptography;

namespace Synoren.net {
	/// <summary>
	/// SOCKET Client Event
	/// </summary>

	public delegate void OnConnectEventHandle(Object sender);

	public delegate void OnDataReceiveEventHandle(Object sender, byte[] socketBuffer, int socketBufferSize);

	public delegate void OnDisconnectEventHandle(Object sender);

	public delegate void OnErrorEventHandle(Object sender, String errorMessage);

}
