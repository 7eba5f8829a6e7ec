/*
 * Base binder for actions that need a connection, holding either direct credentials and connection
 * options or a reference to a named session. Load decides which one applies from the stored data,
 * sets HostTypeConnection and Mode to match, and reads the credential fields only in direct mode.
 * Save branches on HostTypeConnection, not Mode, and resets Mode from it. Direct mode writes keys,
 * protocol, user agent, retry, service URL and proxy settings, encrypting the secret key and proxy
 * password; session mode writes PROVIDER, sets ACCESSKEY to null and stores the session name. The
 * binders deriving from it call base.Load and base.Save first, then handle their own keys.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class SessionBinder : GenericBinder
    {
        #region Host Type Connection

        /// <summary>
        /// HostTypeConnection and Mode are kept in step: Host goes with Provider.Custom and Session
        /// with Provider.Session_Based. Load sets both together, and Save rederives Mode.
        /// </summary>
        private HostTypeConnection _HostTypeConnection;
        public HostTypeConnection HostTypeConnection
        {
            get => _HostTypeConnection;
            set
            {
                _HostTypeConnection = value;
                RaisePropertyChanged("HostTypeConnection");
            }
        }

        #endregion

        #region Mode

        private Provider _Mode;
        public Provider Mode
        {
            get => _Mode;
            set
            {
                _Mode = value;
                RaisePropertyChanged("Mode");
            }
        }

        #endregion


        #region Access Key ID

        private string _AccessKey;
        public string AccessKey
        {
            get => _AccessKey;
            set
            {
                _AccessKey = value;
                RaisePropertyChanged("AccessKey");
            }
        }

        #endregion

        #region Secret Key ID

        private string _SecretKey;
        public string SecretKey
        {
            get => _SecretKey;
            set
            {
                _SecretKey = value;
                RaisePropertyChanged("SecretKey");
            }
        }

        #endregion

        #region Protocol

        private URLProtocol _URLProtocol;
        public URLProtocol URLProtocol
        {
            get => _URLProtocol;
            set
            {
                _URLProtocol = value;
                RaisePropertyChanged("URLProtocol");
            }
        }

        #endregion

        #region User Agent

        private string _UserAgent;
        public string UserAgent
        {
            get => _UserAgent;
            set
            {
                _UserAgent = value;
                RaisePropertyChanged("UserAgent");
            }
        }

        public const string Default_UserAgent = "BelveNex";
        #endregion

        #region MaxErrorRetry

        private string _MaxErrorRetry;
        public string MaxErrorRetry
        {
            get => _MaxErrorRetry;
            set
            {
                _MaxErrorRetry = value;
                RaisePropertyChanged("MaxErrorRetry");
            }
        }

        #endregion

        #region Service Url

        private string _ServiceUrl;
        public string ServiceUrl
        {
            get => _ServiceUrl;
            set
            {
                _ServiceUrl = value;
                RaisePropertyChanged("ServiceUrl");
            }
        }

        #endregion

        #region Proxy Host

        private string _ProxyHost;
        public string ProxyHost
        {
            get => _ProxyHost;
            set
            {
                _ProxyHost = value;
                RaisePropertyChanged("ProxyHost");
            }
        }

        #endregion

        #region Proxy Port

        private string _ProxyPort;
        public string ProxyPort
        {
            get => _ProxyPort;
            set
            {
                _ProxyPort = value;
                RaisePropertyChanged("ProxyPort");
            }
        }

        #endregion

        #region Proxy Username

        private string _ProxyUsername;
        public string ProxyUsername
        {
            get => _ProxyUsername;
            set
            {
                _ProxyUsername = value;
                RaisePropertyChanged("ProxyUsername");
            }
        }

        #endregion

        #region Proxy Password

        private string _ProxyPassword;
        public string ProxyPassword
        {
            get => _ProxyPassword;
            set
            {
                _ProxyPassword = value;
                RaisePropertyChanged("ProxyPassword");
            }
        }

        #endregion

        #region Signature

        private string _SignatureMethod;
        public string SignatureMethod
        {
            get => _SignatureMethod;
            set
            {
                _SignatureMethod = value;
                RaisePropertyChanged("SignatureMethod");
            }
        }

        #endregion

        #region Signature Version 
        private string _SignatureVersion;
        public string SignatureVersion
        {
            get => _SignatureVersion;
            set
            {
                _SignatureVersion = value;
                RaisePropertyChanged("SignatureVersion");
            }
        }
        #endregion

        /// <summary>
        /// Both getters throw with the key used in storage, so the error names the missing
        /// ACCESSKEY or SECRETKEY entry.
        /// </summary>
        public string RAccessKey
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AccessKey))
                    throw new MissingRequiredParameterException("ACCESSKEY");
                return AccessKey;
            }
        }

        public string RSecretKey
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SecretKey))
                    throw new MissingRequiredParameterException("SECRETKEY");
                return SecretKey;
            }
        }


        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // The session name is read before the mode is known, so it is set even when direct
            // credentials are used.
            SessionName = context.Info.Action.GetSessionName(p);

            // The mode is inferred from the stored data: an ACCESSKEY, even empty, means direct
            // credentials.
            var accessKey = p.GetString("ACCESSKEY", null);
            // The markup test is an exact comparison after lowercasing, so "<AmawsS3 />" selects
            // direct mode, while a version with extra spaces or attributes and no ACCESSKEY falls
            // to session mode.
            if (accessKey != null || p.Markup.ToLower().Equals("<amawss3 />")) //backwards compatibility
            {
                HostTypeConnection = HostTypeConnection.Host;
                Mode = Provider.Custom;
                
            }
            else 
            {
                SessionName = context.Info.Action.GetSessionName(p);
                Mode = Provider.Session_Based;
                HostTypeConnection = HostTypeConnection.Session;
            }

            // Credential and connection fields are read only in direct mode; in session mode they
            // keep whatever values the instance already had.
            if (Mode == Provider.Custom)
            {

                AccessKey = p.GetString("ACCESSKEY");
                var encryptedValue = p.GetString("SECRETKEY");
                if (!string.IsNullOrEmpty(encryptedValue))
                    SecretKey = context.Decrypt(encryptedValue);

                URLProtocol = p.GetEnum("PROTOCOL", URLProtocol.HTTP, false);
                UserAgent = p.GetString("USERAGENT", Default_UserAgent);
                MaxErrorRetry = p.GetString("MAXERRORRETRY");
                ServiceUrl = p.GetString("SERVICEURL");

                ProxyHost = p.GetString("PROXYHOST");
                ProxyPort = p.GetString("PROXYPORT");
                ProxyUsername = p.GetString("PROXYUSER");
                // Unlike CreateSessionBinder, which checks context.IsEncrypted first, a stored
                // proxy password here is always passed to Decrypt.
                var pwd = p.GetString("PROXYPWD");
                if (!string.IsNullOrEmpty(pwd))
                    ProxyPassword = context.Decrypt(pwd);
            }
            else
            {
                SessionName = context.Info.Action.GetSessionName(p);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // Because the branch tests HostTypeConnection, any Mode value set elsewhere is
            // overwritten to match it.
            if (HostTypeConnection == HostTypeConnection.Host)
            {
                Mode = Provider.Custom;

                p.Set("ACCESSKEY", AccessKey);
                p.Set("SECRETKEY", context.Encrypt(SecretKey));

                // HTTP, and a user agent that is empty or equals Default_UserAgent ignoring case,
                // are stored as null, as in CreateSessionBinder, so loading restores them through
                // the defaults in GetEnum and GetString.
                if (URLProtocol != URLProtocol.HTTP)
                {
                    p.Set("PROTOCOL", URLProtocol);
                }
                else
                {
                    p.Set("PROTOCOL", null);
                }
                if (!string.IsNullOrEmpty(UserAgent) && !UserAgent.Equals(Default_UserAgent, StringComparison.InvariantCultureIgnoreCase)) p.Set("USERAGENT", UserAgent); else p.Set("USERAGENT", null);
                p.Set("MAXERRORRETRY", MaxErrorRetry, false);
                p.Set("SERVICEURL", ServiceUrl, false);

                p.Set("PROXYHOST", ProxyHost, false);
                p.Set("PROXYPORT", ProxyPort, false);
                p.Set("PROXYUSER", ProxyUsername, false);
                if (!string.IsNullOrEmpty(ProxyPassword)) p.Set("PROXYPWD", context.Encrypt(ProxyPassword)); else p.Set("PROXYPWD", null);
            }
            else
            {
                // Load in this class does not read PROVIDER; it infers the mode from ACCESSKEY,
                // which this branch writes as null.
                Mode = Provider.Session_Based;
                p.Set("PROVIDER", Mode);
                // This branch writes only PROVIDER, ACCESSKEY and the session name; it does not
                // set the other direct-mode keys.
                p.Set("ACCESSKEY", null);
                context.Info.Action.SetSessionName(p, SessionName);
            }
        }
    }
}
