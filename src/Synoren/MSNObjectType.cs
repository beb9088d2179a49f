/*
 * MSN object kinds with gapped explicit values 0, 2, 3 and 5.
 */
using System.Security.Cryptography;

namespace Synoren {
	public enum MSNObjectType
	{
		Unknown = 0,
		Emoticon = 2,
		UserDisplay = 3,
		Background = 5,
	}
}
