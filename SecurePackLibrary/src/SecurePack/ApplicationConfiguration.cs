/*
 * Holds the application settings as plain structs, with the signature options nested inside
 * SignatureConfig. Config is the one type here with behaviour: assigning its Connection property
 * stores the value and at once replaces the process-wide WebRequest.DefaultWebProxy to match.
 */
using System.Xml.Serialization;

using SBUtils;
using SBX509;
using SBTSPClient;



namespace SecurePack
{
	public struct Config
	{
		public IntegrationSettings Integration;
		public PDFConversionType Conversion;
		public bool ConvertToPdfByDefault;
		public bool UseCustomStoragePath;
		public string CustomStoragePath;
		public MiscConfig Misc;
		public SignatureConfig Signature;
		/// <summary>
		/// This backing field is not public, so the proxy is applied only when a value is set
		/// through Connection.
		/// </summary>
		ConnectionConfig Proxy;
		public ConnectionConfig Connection
		{
			get
			{
				return Proxy;
			}
			set
			{
				Proxy = value;
				// An unlisted ConnectionType stores the value but leaves the current default proxy
				// unchanged.
				switch (value.ConnectionType)
				{
					// fromIE takes the system Internet Explorer proxy settings, and noProxy sends
					// later requests without a proxy.
					case ConnectionType.fromIE: { System.Net.WebRequest.DefaultWebProxy = System.Net.WebProxy.GetDefaultProxy(); break; }
					case ConnectionType.noProxy: { System.Net.WebRequest.DefaultWebProxy = null; break; }
					case ConnectionType.customProxy:
						{
							System.Net.WebProxy proxy = new System.Net.WebProxy(value.CustomProxyURL);

							// An AuthType outside these cases leaves the new proxy's credentials
							// at their default.
							switch (value.ProxySettings.AuthType)
							{
								case AuthType.windows:
									{
										proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
										proxy.UseDefaultCredentials = true;
										break;
									}
								case AuthType.none:
									{
										//bez autentifikace
										proxy.Credentials = null;
										break;
									}
								case AuthType.custom:
									{
										proxy.Credentials = new System.Net.NetworkCredential(value.ProxySettings.Name, value.ProxySettings.Password);
										break;
									}
							}

							System.Net.WebRequest.DefaultWebProxy = proxy;
							break;
						}
				}
			}
		}
	}
	public struct TimestampConfig
	{
		public string TimestampAuthorityServerURL;
		public AuthentificationMode AuthType;
		public TmsCertConfig CertificateConfig;
		public string Name;
		public string Password;
		public bool External;
		public HashAlgorithm HashAlgorithm;
		TElX509Certificate cert;
		/// <summary>
		/// Excluded from XML serialization, so the certificate object is not written out with the
		/// rest of the timestamp settings.
		/// </summary>
		[XmlIgnoreAttribute]
		public TElX509Certificate Cert
		{
			get
			{
				return cert;
			}
			set
			{
				cert = value;
			}
		}
	}
	public struct SignatureConfig
	{
		public CommonSignatureConfig CommonSignatureConfig;
		public XmlSignatureConfig XmlSignatureConfig;
		public ZfoSignatureConfig ZfoSignature;
		public SignerCertConfig SignerCertificate;
		public PDFSignatureConfig PDFSignature;
		public FileSignatureConfig FileSignature;
		/// <summary>
		/// Nullable: null means no timestamp settings, which is what the constructor below sets.
		/// </summary>
		public TimestampConfig? Timestamp;
		/// <summary>
		/// The flag only initializes both FileSignatureConfig options; every other section gets its
		/// default value.
		/// </summary>
		public SignatureConfig(bool @set)
		{
			this.CommonSignatureConfig = new CommonSignatureConfig();
			this.ZfoSignature = new ZfoSignatureConfig();
			this.XmlSignatureConfig = new XmlSignatureConfig();
			this.SignerCertificate = new SignerCertConfig();
			this.PDFSignature = new PDFSignatureConfig();
			this.FileSignature = new FileSignatureConfig(set);
			this.Timestamp = null;
		}
	}
	public struct FileSignatureConfig
	{
		public bool IsDetached;
		public bool IncludeCertificates;
		public FileSignatureConfig(bool @set)
		{
			this.IsDetached = IncludeCertificates = set;
		}
	}
}
