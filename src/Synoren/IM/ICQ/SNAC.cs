/*
 * Holds one SNAC command: family, subtype, flag, request id and a payload of TLVs. Outgoing
 * commands are filled with AddTLV and serialized by ToBytes with a fixed 10-byte header. Incoming
 * ones are filled by Read from the body their owning FLAP passes in. ReadNextTlv then walks
 * Payload from its current position.
 */
using System;
using System.IO;

namespace Synoren.IM.ICQ {
	class SNAC {
		public int Family;
		public int FamilySubType;
		public int Flag;
		public int RequestId;

		public object Flap = null;
		public MemoryStream Payload = new MemoryStream();

		/// <summary>
		/// Matches the size of ToBytes output: 2 bytes each for family, subtype and flag, 4 for the
		/// request id, plus the payload.
		/// </summary>
		public int Length {
			get {
				return (int)(10 + Payload.Length);
			}
		}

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
		/// Flag and RequestId are read only when the owning FLAP is a data frame; otherwise they
		/// keep their previous values, and those bytes stay in the body that goes to Payload. Flap
		/// must hold a FLAP or the cast throws.
		/// </summary>
		public void Read(MemoryStream ms) {
			byte[] buf = new byte[2];

			ms.Read(buf, 0, 2);
			Array.Reverse(buf);
			Family = BitConverter.ToInt16(buf, 0);
			ms.Read(buf, 0, 2);
			Array.Reverse(buf);
			FamilySubType = BitConverter.ToInt16(buf, 0);
			if(((FLAP)Flap).FrameType == Global.FLAP_TYPE_DATA) {
				ms.Read(buf, 0, 2);
				Array.Reverse(buf);
				Flag = BitConverter.ToInt16(buf, 0);
				byte[] buf32 = new byte[4];
				ms.Read(buf32, 0, 4);
				Array.Reverse(buf32);
				RequestId = BitConverter.ToInt32(buf32, 0);

			}

			// Everything after the header is appended to Payload, leaving it at its end, so set
			// Payload.Position to 0 before calling ReadNextTlv.
			byte[] data = new byte[ms.Length - ms.Position];
			ms.Read(data, 0, data.Length);
			Payload.Write(data, 0, data.Length);
		}

		public void AddTLV(OSCARTLV tlv) {
			// Writes at Payload's current position, so TLVs added in turn follow one another.
			Payload.Write(tlv.ToBytes(), 0, tlv.ToBytes().Length);
		}

		/// <summary>
		/// Always writes Flag and RequestId, so the header is 10 bytes whatever the frame type,
		/// with every field big-endian via IntToBytes.
		/// </summary>
		public byte[] ToBytes() {
			MemoryStream ms = new MemoryStream();

			byte[] buf = new byte[2];
			byte[] buf32 = new byte[4];

			buf = Global.IntToBytes(Family, 2);
			ms.Write(buf, 0, 2);

			buf = Global.IntToBytes(FamilySubType, 2);
			ms.Write(buf, 0, 2);

			buf = Global.IntToBytes(Flag, 2);
			ms.Write(buf, 0, 2);

			buf32 = Global.IntToBytes(RequestId, 4);
			ms.Write(buf32, 0, 4);

			byte[] data = new byte[Payload.Length];
			// Reading Payload from 0 leaves its Position at the end, so a later AddTLV appends and
			// ReadNextTlv returns null until Position is reset.
			Payload.Position = 0;
			Payload.Read(data, 0, data.Length);
			ms.Write(data, 0, data.Length);

			return ms.ToArray();
		}
	}
}
