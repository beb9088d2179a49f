using System;

namespace xpnet
{
	/// <summary>
	/// Exceptions thrown by Tokenizer.
	/// </summary>
	public class TokenException
		: Exception
	{
		/// <summary>
		/// Normal token exception.
		/// </summary>
		public TokenException()
		{
		}
	}

	/// <summary>
	/// Thrown when Next is called but buffer is empty.
	/// </summary>
	public class EmptyTokenException
		: TokenException
	{
		/// <summary>
		/// Normal empty token exception.
		/// </summary>
		public EmptyTokenException()
		{
		}
	}

	/// <summary>
	/// Thrown when end of prolog, or '?&gt;' is found.
	/// </summary>
	public class EndOfPrologException
		: TokenException
	{
		/// <summary>
		/// Normal EOP exception.
		/// </summary>
		public EndOfPrologException()
		{
		}
	}

	/// <summary>
	/// Thrown for illegal xml characters.
	/// </summary>
	public class InvalidTokenException
		: TokenException
	{
		/// <summary>
		/// An illegal character was found.
		/// </summary>
		public const byte ILLEGAL_CHAR = 0;

		/// <summary>
		/// The illegal target 'XML' or 'xml' was found.
		/// </summary>
		public const byte XML_TARGET   = 1;

		/// <summary>
		/// Duplicate attribute found.
		/// </summary>
		public const byte DUPLICATE_ATTRIBUTE = 2;

		int  offset;
		byte type;

		/// <summary>
		/// Construct Exception at location offset and type.
		/// </summary>
		/// <param name="offset"></param>
		/// <param name="type"></param>
		public InvalidTokenException(int offset, byte type)
		{
			this.offset = offset;
			this.type   = type;
		}

		/// <summary>
		/// Construct Exception at location offset.
		/// </summary>
		/// <param name="offset"></param>
		public InvalidTokenException(int offset)
		{
			this.offset = offset;
			type = ILLEGAL_CHAR;
		}

		/// <summary>
		/// The offset at which the error occurs.
		/// </summary>
		public int Offset
		{
			get{ return offset; }
		}

		/// <summary>
		/// The type of exceptin we have.
		/// </summary>
		public int Type
		{
			get{ return type; }
		}

		/// <summary>
		/// Print to String.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "OFFSET: " +
				offset.ToString() +
				"\r\nTYPE: " +
				type.ToString() +
				"\r\n" +
				base.ToString();
		}
	}

	/// <summary>
	/// Thrown when EOF is reached in a token.
	/// </summary>
	public class PartialTokenException
		: TokenException
	{
		/// <summary>
		/// We got Exception.
		/// </summary>
		public PartialTokenException()
		{
		}
	}
}
