/*
 * Holds the settings for sending an AS2 message to a URL and storing the receipt: authentication,
 * the client certificate, the user agent, a timeout with its unit, and proxy details. Load reads
 * values from an AmlParam and decrypts the password-type values through the context. Save writes
 * them back encrypted, leaving out values that equal their defaults and the sections that AuthType
 * or ProxyType switches off. The R-prefixed getters are the run-time view: they throw for missing
 * or malformed values, and RTimeout converts the timeout to milliseconds.
 */
using System;
using System.IO;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Binders.AS2
{
    public class SendBinder : GenericBinder
	{

		#region Parameter Names

		public const string PAS2Message = "AS2MESSAGE";
		public const string PUrl = "URL";
		public const string PAS2Receipt = "AS2RECEIPT";
		public const string POverwriteFile = "OVERWRITEFILE";
		public const string PUsername = "USERNAME";
		public const string PPassword = "PASSWORD";
		public const string PAuthType = "AUTHENTICATION";
		public const string PCertificate = "CERTIFICATE";
		public const string PCertificatePassphrase = "CERTIFICATEPASSPHRASE";
		public const string PIgnoreInvalidCert = "IGNOREINVALIDCERTIFICATE";
		public const string PUserAgent = "USERAGENT";
		public const string PTimeout = "TIMEOUT";
		public const string PMeasure = "MEASURE";

		#region Advanced

		public const string PProxyType = "PROXYTYPE";
		public const string PProxyServer = "PROXYSERVER";
		public const string PProxyPort = "PROXYPORT";
		public const string PProxyUsername = "PROXYUSERNAME";
		public const string PProxyPassword = "PROXYPASSWORD";

		#endregion

		#endregion

		#region Parameter Defaults

		/// <summary>
		/// These defaults are strings because Timeout and ProxyPort are kept as text and parsed
		/// only by RTimeout and RProxyPort. Save compares against these values to skip writing
		/// them.
		/// </summary>
		public const string DUserAgent = "BelveNex";
		public const string DTimeout = "100";
		public const string DProxyPort = "808";

		#endregion

		private string _AS2Message;
		private string _Url;
		private bool _OverwriteFile;
		private string _AS2Receipt;
		private AuthenticationType _AuthType;
		private string _Username;
		private string _Password;
		private string _Certificate;
		private string _CertificatePassphrase;
		private bool _IgnoreInvalidCert;
		private string _UserAgent;
		private string _Timeout;
		private Measure _Measure;
		private ProxyType _ProxyType;
		private string _ProxyServer;
		private string _ProxyPort;
		private string _ProxyUsername;
		private string _ProxyPassword;

        public SendBinder()
        {
        }

        #region Properties

        public string AS2Message
		{
			get { return _AS2Message; }
			set
			{
				_AS2Message = value;
				RaisePropertyChanged("AS2Message");
			}
		}

		public string Url
		{
			get { return _Url; }
			set
			{
				_Url = value;
				RaisePropertyChanged("Url");
			}
		}

		public bool OverwriteFile
		{
			get { return _OverwriteFile; }
			set
			{
				_OverwriteFile = value;
				RaisePropertyChanged("OverwriteFile");
			}
		}

		public string AS2Receipt
		{
			get { return _AS2Receipt; }
			set
			{
				_AS2Receipt = value;
				RaisePropertyChanged("AS2Receipt");
			}
		}

		public AuthenticationType AuthType
		{
			get { return _AuthType; }
			set
			{
				_AuthType = value;
				RaisePropertyChanged("AuthType");
			}
		}

		public string Username
		{
			get { return _Username; }
			set
			{
				_Username = value;
				RaisePropertyChanged("Username");
			}
		}

		public string Password
		{
			get { return _Password; }
			set
			{
				_Password = value;
				RaisePropertyChanged("Password");
			}
		}

		public string Certificate
		{
			get { return _Certificate; }
			set
			{
				_Certificate = value;
				RaisePropertyChanged("Certificate");
			}
		}

		public string CertificatePassphrase
		{
			get { return _CertificatePassphrase; }
			set
			{
				_CertificatePassphrase = value;
				RaisePropertyChanged("CertificatePassphrase");
			}
		}

		public bool IgnoreInvalidCert
		{
			get { return _IgnoreInvalidCert; }
			set
			{
				_IgnoreInvalidCert = value;
				RaisePropertyChanged("IgnoreInvalidCert");
			}
		}

		public string UserAgent
		{
			get { return _UserAgent; }
			set
			{
				_UserAgent = value;
				RaisePropertyChanged("UserAgent");
			}
		}

		/// <summary>
		/// Timeout text in the unit named by Measure. RTimeout is the only place it is parsed and
		/// converted.
		/// </summary>
		public string Timeout
		{
			get { return _Timeout; }
			set
			{
				_Timeout = value;
				RaisePropertyChanged("Timeout");
			}
		}

		public Measure Measure
		{
			get { return _Measure; }
			set
			{
				_Measure = value;
				RaisePropertyChanged("Measure");
			}
		}

		public ProxyType ProxyType
		{
			get { return _ProxyType; }
			set
			{
				_ProxyType = value;
				RaisePropertyChanged("ProxyType");
			}
		}

		public string ProxyServer
		{
			get { return _ProxyServer; }
			set
			{
				_ProxyServer = value;
				RaisePropertyChanged("ProxyServer");
			}
		}

		/// <summary>
		/// Port kept as text, so a bad value is only caught when RProxyPort parses it.
		/// </summary>
		public string ProxyPort
		{
			get { return _ProxyPort; }
			set
			{
				_ProxyPort = value;
				RaisePropertyChanged("ProxyPort");
			}
		}

		public string ProxyUsername
		{
			get { return _ProxyUsername; }
			set
			{
				_ProxyUsername = value;
				RaisePropertyChanged("ProxyUsername");
			}
		}

		public string ProxyPassword
		{
			get { return _ProxyPassword; }
			set
			{
				_ProxyPassword = value;
				RaisePropertyChanged("ProxyPassword");
			}
		}

		#endregion

        #region Properties - Runtime

		/// <summary>
		/// Same checks as RAS2Message in DecodeBinder: a blank value throws
		/// MissingRequiredParameterException and a missing file throws FileNotExist.
		/// </summary>
		public string RAS2Message
		{
			get
			{
				if (string.IsNullOrWhiteSpace(AS2Message))
					throw new MissingRequiredParameterException(PAS2Message);

				if (!string.IsNullOrEmpty(AS2Message) && !File.Exists(AS2Message))
				{
					throw new ActivityException(AS2Error.FileNotExist, R.ErrorFileNotExist_f, AS2Message);
				}

				return AS2Message;
			}
		}

		public string RUrl
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Url))
					throw new MissingRequiredParameterException(PUrl);

				return Url;
			}
		}

		/// <summary>
		/// Output path for the receipt: a blank value throws MissingRequiredParameterException, and
		/// an existing file throws FileAlreadyExist unless OverwriteFile is set.
		/// </summary>
		public string RAS2Receipt
		{
			get
			{
				if (string.IsNullOrWhiteSpace(AS2Receipt))
					throw new MissingRequiredParameterException(PAS2Receipt);

				if (!OverwriteFile && File.Exists(AS2Receipt))
				{
					throw new ActivityException(AS2Error.FileAlreadyExist, R.ErrorFileAlreadyExist_f, AS2Receipt);
				}

				return AS2Receipt;
			}
		}

		public string RProxyServer
		{
			get
			{
				if (string.IsNullOrWhiteSpace(ProxyServer))
					throw new MissingRequiredParameterException(PProxyServer);

				return ProxyServer;
			}
		}

		/// <summary>
		/// Parses ProxyPort with int.TryParse. A null, blank or non-numeric value such as "80a"
		/// raises FormatException with the parameter name as its message. There is no range check,
		/// so "0" or "-1" is returned as it is.
		/// </summary>
		public int RProxyPort
		{
			get
			{
				int port;
				if (!int.TryParse(ProxyPort, out port))
					throw new FormatException(PProxyPort);

				return port;
			}
		}

		/// <summary>
		/// Converts Timeout to milliseconds according to Measure: "100" with Seconds gives 100000,
		/// "2" with Minutes gives 120000 and "1" with Hours gives 3600000. Any other Measure value
		/// returns the parsed number unchanged, and text that does not parse raises
		/// FormatException.
		/// </summary>
		public int RTimeout
		{
			get
			{
				int timeout;
				if (!int.TryParse(Timeout, out timeout))
					throw new FormatException(PTimeout);

				if (Measure == Measure.Seconds)
				{
					timeout *= 1000;
				}
				else if (Measure == Measure.Minutes)
				{
					timeout = timeout * 1000 * 60;
				}
				else if (Measure == Measure.Hours)
				{
					timeout = timeout * 1000 * 60 * 60;
				}

				return timeout;
			}
		}

		#endregion

		#region Methods

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);

			AS2Message = p.GetString(PAS2Message);
			Url = p.GetString(PUrl);
			OverwriteFile = p.GetBoolean(POverwriteFile, true);
			AS2Receipt = p.GetString(PAS2Receipt);
			// Username and Password are read only when an authentication type is set, which
			// mirrors Save, where they are written only in that case.
			AuthType = p.GetEnum(PAuthType, AuthenticationType.None, false);
			if (AuthType != AuthenticationType.None)
			{
				Username = p.GetString(PUsername);
				if (p.Has(PPassword))
				{
					// The password is stored encrypted, so it is decrypted through the context as
					// it is loaded. A missing name leaves Password as it was.
					Password = context.Decrypt(p.GetString(PPassword));
				}
			}
			Certificate = p.GetString(PCertificate);
			if (p.Has(PCertificatePassphrase))
			{
				// The certificate passphrase is decrypted on load whenever its name is present,
				// whatever the certificate value is.
				CertificatePassphrase = context.Decrypt(p.GetString(PCertificatePassphrase));
			}
			IgnoreInvalidCert = p.GetBoolean(PIgnoreInvalidCert, false);
			// DUserAgent and DTimeout are given to GetString here, which pairs with Save leaving
			// these names out when the value equals the default.
			UserAgent = p.GetString(PUserAgent, DUserAgent);
			Timeout = p.GetString(PTimeout, DTimeout);
			Measure = p.GetEnum(PMeasure, Measure.Seconds, false);

			ProxyType = p.GetEnum(PProxyType, ProxyType.Default, false);
			// ProxyPort is read for every proxy type, while the server and credentials are read
			// only for types other than Default and None.
			ProxyPort = p.GetString(PProxyPort, DProxyPort);

			if (ProxyType != ProxyType.Default && ProxyType != ProxyType.None)
			{
				ProxyServer = p.GetString(PProxyServer);
				if (ProxyType == ProxyType.Socks5 || ProxyType == ProxyType.Http)
				{
					// Proxy credentials are loaded only for Socks5 and Http, and only when both
					// names are present, so a username stored without a password is not read.
					if (p.Has(PProxyUsername) && p.Has(PProxyPassword))
					{
						ProxyUsername = p.GetString(PProxyUsername);
						ProxyPassword = context.Decrypt(p.GetString(PProxyPassword));
					}
				}
			}
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);

			p.Set(PAS2Message, AS2Message);
			p.Set(PUrl, Url);
			p.Set(PAS2Receipt, AS2Receipt);
			p.Set(POverwriteFile, OverwriteFile, true);
			p.Set(PAuthType, AuthType, false);
			// The username is written whenever authentication is on. The password is written only
			// when it is non-blank, and it is encrypted through the context.
			if (AuthType != AuthenticationType.None)
			{
				p.Set(PUsername, Username);
				if (!string.IsNullOrWhiteSpace(Password))
				{
					p.Set(PPassword, context.Encrypt(Password));
				}
			}
			p.Set(PCertificate, Certificate, false);
			// The passphrase is saved only alongside a non-blank certificate, so a passphrase left
			// over after the certificate is cleared is dropped.
			if (!string.IsNullOrWhiteSpace(Certificate))
			{
				if (!string.IsNullOrWhiteSpace(CertificatePassphrase))
				{
					p.Set(PCertificatePassphrase, context.Encrypt(CertificatePassphrase));
				}
			}
			p.Set(PIgnoreInvalidCert, IgnoreInvalidCert, false);
			// Matching the default ignores case, so "belvenex" is also left unsaved.
			if (!string.IsNullOrWhiteSpace(UserAgent) && !string.Equals(UserAgent, DUserAgent, System.StringComparison.InvariantCultureIgnoreCase))
			{
				p.Set(PUserAgent, UserAgent);
			}
			// The comparison is textual, so "100" is skipped while "0100", which parses to the
			// same number, is still written.
			if (!string.IsNullOrWhiteSpace(Timeout) && !string.Equals(Timeout, DTimeout, System.StringComparison.InvariantCultureIgnoreCase))
			{
				p.Set(PTimeout, Timeout);
			}
			// Seconds is the Measure that Load falls back to, so it is not written.
			if (Measure != Measure.Seconds) p.Set(PMeasure, Measure);

			// Default writes no proxy settings at all and None writes only the type. Other types
			// add the server and a non-default port, and for Socks5 and Http they also add
			// credentials.
			if (ProxyType != ProxyType.Default)
			{
				p.Set(PProxyType, ProxyType);
				if (ProxyType != ProxyType.None)
				{
					p.Set(PProxyServer, ProxyServer);

					if (!string.IsNullOrWhiteSpace(ProxyPort) && !string.Equals(ProxyPort, DProxyPort, System.StringComparison.InvariantCultureIgnoreCase))
					{
						p.Set(PProxyPort, ProxyPort);
					}

					if (ProxyType == ProxyType.Socks5 || ProxyType == ProxyType.Http)
					{
						if (!string.IsNullOrEmpty(ProxyUsername))
						{
							p.Set(PProxyUsername, ProxyUsername);
							// The proxy password is written encrypted whenever a username is
							// present, which matches Load, where both names are needed to read
							// either.
							p.Set(PProxyPassword, context.Encrypt(ProxyPassword));
						}
					}
				}
			}
		}

		#endregion

	}
}
