/*
 * Frames and unframes OSCAR packets: a 6-byte header (marker byte, frame type, TransID, body
 * length) followed by a body. Each FLAP owns a SNAC linked back to it. Sending serializes that
 * SNAC as the body. Read copies an incoming body into Payload and hands it to SNAC.Read, which
 * needs FrameType already set.
 */
using System;
using System.IO;

namespace Synoren.IM.ICQ {
	class FLAP {
		public int FrameType;
		public int TransID;
		public int Length;

		public SNAC Snac = null;
		public MemoryStream Payload = new MemoryStream();

		/// <summary>
		/// SNAC.Read casts Snac.Flap back to FLAP to check FrameType, so the link must be set here.
		/// </summary>
		public FLAP() {
			Snac = new SNAC();
			Snac.Flap = this;
		}

		/// <summary>
		/// The header is the marker byte 0x2a, one frame-type byte, then TransID and the body
		/// length as big-endian 16-bit values. The body is Snac.ToBytes(), so Payload plays no part
		/// in sending.
		/// </summary>
		public byte[] ToBytes() {
			MemoryStream ms = new MemoryStream();

			byte[] bArray = new byte[1];
			byte[] buf = new byte[2];

			bArray[0] = 0x2a;
			ms.Write(bArray, 0, 1);

			bArray = Global.IntToBytes(FrameType, 1);
			ms.Write(bArray, 0, 1);

			buf = Global.IntToBytes(TransID, 2);
			ms.Write(buf, 0, 2);

			byte[] data = Snac.ToBytes();
			buf = Global.IntToBytes(data.Length, 2);
			ms.Write(buf, 0, 2);

			ms.Write(data, 0, data.Length);

			return ms.ToArray();
		}

		/// <summary>
		/// Walks Payload from its current position one TLV at a time, clamping a declared length to
		/// the bytes left, and returns null at the end.
		/// </summary>
		public OSCARTLV ReadNextTlv() {
			if (Payload.Position >= Payload.Length)
				return null;

			OSCARTLV tlv = new OSCARTLV();

			byte[] buf = new byte[2];

			Payload.Read(buf, 0, 2);
			Array.Reverse(buf);
			tlv.Type = BitConverter.ToInt16(buf, 0);
			Payload.Read(buf, 0, 2);
			Array.Reverse(buf);
			int nLen = BitConverter.ToUInt16(buf, 0);
			long remaining = Payload.Length - Payload.Position;
			if (remaining < 0)
				remaining = 0;
			if (nLen > remaining)
				nLen = (int)remaining;

			tlv.Payload = new byte[nLen];
			Payload.Read(tlv.Payload, 0, tlv.Payload.Length);

			return tlv;
		}

		/// <summary>
		/// Returns false with ms back where it started when fewer than 6 bytes remain or the body
		/// is not all there yet, so it can be called again after more data arrives. If the first
		/// byte is not the marker, only that byte is consumed and true is returned.
		/// </summary>
		public bool Read(MemoryStream ms) {
			bool r = true;

			byte[] bArray = new byte[1];

			// Fewer than the 6 header bytes: nothing is consumed until the rest arrives.
			if (ms.Length - ms.Position < 6)
				return false;

			ms.Read(bArray, 0, 1);
			if (bArray[0] == 0x2a) {
				byte[] buf = new byte[1];
				byte[] buf16 = new byte[2];

				ms.Read(buf, 0, 1);
				FrameType = buf[0];
				ms.Read(buf16, 0, 2);
				Array.Reverse(buf16);
				TransID = BitConverter.ToInt16(buf16, 0);
				ms.Read(buf16, 0, 2);
				Array.Reverse(buf16);
				// Length is read unsigned, so it ranges from 0 to 65535.
				Length = BitConverter.ToUInt16(buf16, 0);

				if (Length < 0) {
					ms = new MemoryStream();
					r = false;
				} else if (ms.Length - ms.Position >= Length) {
					MemoryStream ms2 = new MemoryStream();
					try {
						byte[] data = new byte[Length];
						ms.Read(data, 0, Length);
						ms2.Write(data, 0, Length);

						// Payload is left positioned at its end, so Position must be reset to 0
						// before ReadNextTlv returns anything.
						Payload.Write(data, 0, data.Length);

						ms2.Position = 0;
						Snac.Read(ms2);
					}
					finally {
						ms2.Close();
					}
				} else {
					r = false;
					// Rewinds over the 6 header bytes just read so the whole frame is parsed again
					// on the next call.
					ms.Seek(-6, SeekOrigin.Current);
				}
			}
			return r;
		}
	}
}
