using System;

namespace Twitterizer
{
	/// <summary>
	/// Carries the outcome of one Twitter request. It holds the deserialized object, a result
	/// status, the URL and raw content, any error message, and the rate-limit and access-level
	/// details. It also records whether the response came from cache. All fields are plain get/set
	/// properties, and the class is marked Serializable.
	/// </summary>
	[Serializable]
	public class TwitterResponse<T> where T : Core.ITwitterObject
	{
		private T _ResponseObject;

		public T ResponseObject
		{
			get { return this._ResponseObject; }
			set { this._ResponseObject = value; }
		}

		private RequestResult _Result;

		public RequestResult Result
		{
			get { return this._Result; }
			set { this._Result = value; }
		}

		private string _RequestUrl;

		public string RequestUrl
		{
			get { return this._RequestUrl; }
			set { this._RequestUrl = value; }
		}

		private string _Content;

		public string Content
		{
			get { return this._Content; }
			set { this._Content = value; }
		}

		private string _ErrorMessage;

		public string ErrorMessage
		{
			get { return this._ErrorMessage; }
			set { this._ErrorMessage = value; }
		}

		private OAuthTokens _Tokens;

		/// <summary>
		/// The OAuth tokens used for the request are kept internal, so only code in this assembly
		/// can read or set them.
		/// </summary>
		internal OAuthTokens Tokens
		{
			get { return this._Tokens; }
			set { this._Tokens = value; }
		}

		private bool _ResponseCached;

		/// <summary>
		/// Set when the response was served from cache rather than fetched again.
		/// </summary>
		public bool ResponseCached
		{
			get { return this._ResponseCached; }
			set { this._ResponseCached = value; }
		}

		private RateLimiting _RateLimiting;

		public RateLimiting RateLimiting
		{
			get { return this._RateLimiting; }
			set { this._RateLimiting = value; }
		}

		private AccessLevel _AccessLevel;

		public AccessLevel AccessLevel
		{
			get { return this._AccessLevel; }
			set { this._AccessLevel = value; }
		}

	}
}
