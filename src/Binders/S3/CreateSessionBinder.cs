/*
 * Binds the settings of an action that opens a named session: access key, secret key, protocol,
 * user agent, retry count, service URL and proxy details. Load reads them from an AmlParam and
 * Save writes them back. The session name passes through the action's GetSessionName and
 * SetSessionName. The secret key and proxy password are kept in decrypted form in the properties
 * and passed through context.Encrypt when saved. The fields and their handling match the
 * direct-credentials branch of SessionBinder, but this class derives from GenericBinder and has no
 * session-based mode.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class CreateSessionBinder : GenericBinder
    {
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

        /// <summary>
        /// The same text as SessionBinder.Default_UserAgent, held as a separate constant.
        /// </summary>
        public const string Default_UserAgent = "BelveNex";
        #endregion

        #region MaxErrorRetry

        /// <summary>
        /// The retry count and proxy port are held as strings and copied as read, with no parsing
        /// in this class.
        /// </summary>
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
        /// Getters for the two required credentials throw MissingRequiredParameterException with
        /// the storage key when the value is null, empty or whitespace; the plain properties accept
        /// any value.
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
            SessionName = context.Info.Action.GetSessionName(p);
            AccessKey = p.GetString("ACCESSKEY");
            // A stored secret key is always treated as encrypted and decrypted. An empty or absent
            // value leaves SecretKey unchanged from before.
            var encryptedValue = p.GetString("SECRETKEY");
            if (!string.IsNullOrEmpty(encryptedValue))
                SecretKey = context.Decrypt(encryptedValue);

            // An absent PROTOCOL falls back to HTTP, matching Save, which writes null for HTTP.
            URLProtocol = p.GetEnum("PROTOCOL", URLProtocol.HTTP, false);
            // A missing USERAGENT yields Default_UserAgent.
            UserAgent = p.GetString("USERAGENT",Default_UserAgent);
            MaxErrorRetry = p.GetString("MAXERRORRETRY");
            ServiceUrl = p.GetString("SERVICEURL");

            ProxyHost = p.GetString("PROXYHOST");
            ProxyPort = p.GetString("PROXYPORT");
            ProxyUsername = p.GetString("PROXYUSER");
            // Unlike the secret key, the proxy password is decrypted only when context.IsEncrypted
            // reports it as encrypted; otherwise the stored text is used as is. Save encrypts it
            // again either way.
            var pwd = p.GetString("PROXYPWD");
            if (!string.IsNullOrEmpty(pwd))
            {
                if (context.IsEncrypted(pwd))
                {

                    ProxyPassword = context.Decrypt(pwd);
                }
                else
                    ProxyPassword = pwd;
            }


        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            context.Info.Action.SetSessionName(p, SessionName);

            p.Set("ACCESSKEY", AccessKey);
            // SecretKey goes to context.Encrypt without the emptiness check that the proxy
            // password gets below.
            p.Set("SECRETKEY", context.Encrypt(SecretKey));

            // Defaults are omitted: HTTP is not written, and neither is a user agent equal to
            // Default_UserAgent in any letter case, for example "belvenex". Loading restores them.
            if (URLProtocol != URLProtocol.HTTP)
            {
                p.Set("PROTOCOL", URLProtocol);
            }
            else
            {
                p.Set("PROTOCOL", null);
            }
            // An empty or null user agent is also stored as null, so a later Load gives
            // Default_UserAgent rather than an empty string.
            if (!string.IsNullOrEmpty(UserAgent) && !UserAgent.Equals(Default_UserAgent,StringComparison.InvariantCultureIgnoreCase)) p.Set("USERAGENT", UserAgent); else p.Set("USERAGENT", null);
            p.Set("MAXERRORRETRY", MaxErrorRetry, false);
            p.Set("SERVICEURL", ServiceUrl, false);

            p.Set("PROXYHOST", ProxyHost, false);
            p.Set("PROXYPORT", ProxyPort, false);
            p.Set("PROXYUSER", ProxyUsername, false);
            // An empty password is saved as null; a non-empty one is stored encrypted.
            if (!string.IsNullOrEmpty(ProxyPassword)) p.Set("PROXYPWD", context.Encrypt(ProxyPassword)); else p.Set("PROXYPWD", null);
        }

    }
}
