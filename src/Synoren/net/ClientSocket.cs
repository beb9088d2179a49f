using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Diagnostics;

namespace Synoren.net
{
	/// <summary>
	/// Asynchronous TCP client that reports connect, disconnect, error and received data through
	/// its public handler fields. Any handler left null is skipped.
	/// </summary>
	public class ClientSocket {
		public int LastError = 0;
		public OnConnectEventHandle OnConnect = null;
		public OnDisconnectEventHandle OnDisconnect = null;
		public OnErrorEventHandle OnError = null;
		public OnDataReceiveEventHandle OnDataReceive = null;

		private System.Net.Sockets.Socket socket = null;
		/// <summary>
		/// Receive buffer. Each received chunk holds at most 8192 bytes.
		/// </summary>
		private byte[] socketBuffer = new byte[8192];

		public bool Connected {
			get {
				if (socket != null)
					return socket.Connected;
				return false;
			}
		}

		public void Disconnect() {
			if (socket != null)
				socket.Close();
		}

		/// <summary>
		/// Closes any earlier socket, connected or not, before opening a new one, so only one
		/// connection is in use at a time. The connect completes in EndConnectCallback.
		/// </summary>
		public void Connect(IPEndPoint ep) {
			if (socket != null)
				socket.Close();

			socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork,
				System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
			socket.BeginConnect(ep, new AsyncCallback(EndConnectCallback), socket);
		}

		/// <summary>
		/// Sends the string as UTF-8 bytes. Throws if Connect has never been called, because socket
		/// is still null.
		/// </summary>
		public void Send(string value) {
			if (socket.Connected)
				Send(Encoding.UTF8.GetBytes(value));
		}

		public void Send(byte[] value) {
			Trace.WriteLine("\r\n[Sent]: " + Encoding.ASCII.GetString(value).Trim());
			if (socket.Connected)
				socket.Send(value);
		}

		private void BeginDataReceive(System.Net.Sockets.Socket socket) {
			// A fresh buffer is allocated for every receive, so the array handed to OnDataReceive
			// is not overwritten by the next read.
			socketBuffer = new byte[socketBuffer.Length];
			if (socket.Connected)
				socket.BeginReceive(socketBuffer, 0, socketBuffer.Length, SocketFlags.None, new AsyncCallback(EndReceiveCallback), socket);
		}

		private void EndConnectCallback(IAsyncResult ar) {
			try {
				// The connect is ended on the socket it was begun on, which a later Connect may
				// have replaced and closed.
				System.Net.Sockets.Socket it = (System.Net.Sockets.Socket)ar.AsyncState;
				it.EndConnect(ar);
				if (OnConnect != null)
					OnConnect(this);
				// Receiving starts only after OnConnect returns, so the handler can wire up state
				// before any data arrives.
				BeginDataReceive(it);
			}
			catch (Exception ex) {
				if (ex is SocketException) {
					SocketException sEx = (SocketException)ex;
					// 10053 and 10054 are reported as a disconnect instead of an error.
					if (sEx.SocketErrorCode == SocketError.Interrupted) {
						// not an error, occurs after socket forcibly closed
						return;
					}
					else if (sEx.SocketErrorCode == SocketError.ConnectionAborted || sEx.SocketErrorCode == SocketError.ConnectionReset) {
						// software caused connection abort OR connection reset by peer
						if (OnDisconnect != null)
							OnDisconnect(this);
						return;
					}
				}
				// An ObjectDisposedException comes from a socket closed while the connect was
				// pending, so it is not reported.
				if (!(ex is ObjectDisposedException))
					if (OnError != null)
						OnError(this, ex.Message);
			}
		}

		private void EndReceiveCallback(IAsyncResult ar) {
			int nRet = 0;

			try {
				System.Net.Sockets.Socket it = (System.Net.Sockets.Socket)ar.AsyncState;
				if (!it.Connected)
					return;
				// EndReceive returning 0 means the peer closed the connection in an orderly way.
				nRet = it.EndReceive(ar);
				if (nRet == 0) {
					if (OnDisconnect != null)
						OnDisconnect(this);
					return;
				}
				Trace.WriteLine("\r\n[Recv]: " + Encoding.ASCII.GetString(socketBuffer).Trim(new char[1]));

				// Only the first nRet bytes of the buffer are valid. The rest of the array is zero
				// filled.
				if (OnDataReceive != null)
					OnDataReceive(this, socketBuffer, nRet);

				// The next receive is issued only after the handler returns, so OnDataReceive
				// calls never overlap.
				if (it != null && it.Connected)
					BeginDataReceive(it);
			}
			catch (Exception ex) {
				if (ex is SocketException) {
					SocketException sEx = (SocketException)ex;
					if (sEx.SocketErrorCode == SocketError.Interrupted) {
						// not an error, occurs after socket forcibly closed
						return;
					}
					else if (sEx.SocketErrorCode == SocketError.ConnectionAborted || sEx.SocketErrorCode == SocketError.ConnectionReset) {
						// software caused connection abort OR connection reset by peer
						if (OnDisconnect != null)
							OnDisconnect(this);
						return;
					}
				}
				if (OnError != null)
					OnError(this, ex.Message);
			}
		}
	}
}
