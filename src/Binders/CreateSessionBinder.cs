/*
 * Holds the settings for opening a session: access and secret keys, user agent, retry count,
 * service URL, proxy details and signature options. All of them are kept as text properties that
 * raise change notifications. Load reads each one from the AmlParam after the base class has
 * loaded its own part, decrypting the secret key and, when needed, the proxy password through the
 * context. Save writes them back the same way, encrypting both secrets and leaving the user agent
 * unset when it equals the default. RAccessKey and RSecretKey are the checked reads used when the
 * values are actually needed.
 */
using System;
using System.Text;

using BelveNex.Plugins;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Binders
{
    public class CreateSessionBinder: GenericBinder
    {
        private String _AccessKey;
        private String _SecretKey;
        private String _UserAgent;
        /// <summary>
        /// Kept as raw text like every other setting here; no number conversion or range check
        /// happens in this class.
        /// </summary>
        private String _MaxErrorRetry;
        private String _ServiceUrl;
        private String _ProxyHost;
        private String _ProxyPort;
        private String _ProxyUsername;
        private String _ProxyPassword;
        private String _SignatureMethod;
        private String _SignatureVersion;

        /// <summary>
        /// Load falls back to this value when USERAGENT is missing, and Save compares against it
        /// case-insensitively so the default is never written out.
        /// </summary>
        public const String Default_UserAgent = "BelveNex";

        public String AccessKey
        {
            get { return _AccessKey; }
            set
            {
                _AccessKey = value;
                RaisePropertyChanged("AccessKey");
            }
        }

        public String SecretKey
        {
            get { return _SecretKey; }
            set
            {
                _SecretKey = value;
                RaisePropertyChanged("SecretKey");
            }
        }

        public String UserAgent
        {
            get { return _UserAgent; }
            set
            {
                _UserAgent = value;
                RaisePropertyChanged("UserAgent");
            }
        }

        public String MaxErrorRetry
        {
            get { return _MaxErrorRetry; }
            set
            {
                _MaxErrorRetry = value;
                RaisePropertyChanged("MaxErrorRetry");
            }
        }

        public String ServiceUrl
        {
            get { return _ServiceUrl; }
            set
            {
                _ServiceUrl = value;
                RaisePropertyChanged("ServiceUrl");
            }
        }

        public String ProxyHost
        {
            get { return _ProxyHost; }
            set
            {
                _ProxyHost = value;
                RaisePropertyChanged("ProxyHost");
            }
        }

        public String ProxyPort
        {
            get { return _ProxyPort; }
            set
            {
                _ProxyPort = value;
                RaisePropertyChanged("ProxyPort");
            }
        }

        public String ProxyUsername
        {
            get { return _ProxyUsername; }
            set
            {
                _ProxyUsername = value;
                RaisePropertyChanged("ProxyUsername");
            }
        }

        public String ProxyPassword
        {
            get { return _ProxyPassword; }
            set
            {
                _ProxyPassword = value;
                RaisePropertyChanged("ProxyPassword");
            }
        }

        public String SignatureMethod
        {
            get { return _SignatureMethod; }
            set
            {
                _SignatureMethod = value;
                RaisePropertyChanged("SignatureMethod");
            }
        }

        public String SignatureVersion
        {
            get { return _SignatureVersion; }
            set
            {
                _SignatureVersion = value;
                RaisePropertyChanged("SignatureVersion");
            }
        }

        /// <summary>
        /// Checked read: a null, empty or whitespace-only key throws
        /// MissingRequiredParameterException naming the stored key ACCESSKEY rather than the
        /// property, so the message matches the parameter the user edits.
        /// </summary>
        public String RAccessKey
        {
            get
            {
                if (String.IsNullOrWhiteSpace(AccessKey))
                    throw new MissingRequiredParameterException("ACCESSKEY");
                return AccessKey;
            }
        }

        /// <summary>
        /// Same check as RAccessKey but reports SECRETKEY; it sees the decrypted value that Load
        /// put into SecretKey.
        /// </summary>
        public String RSecretKey
        {
            get
            {
                if (String.IsNullOrWhiteSpace(SecretKey))
                    throw new MissingRequiredParameterException("SECRETKEY");
                return SecretKey;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // SessionName is not declared in this class; its value comes from the session name the
            // action keeps inside p.
            SessionName = context.Info.Action.GetSessionName(p);
            AccessKey = p.GetString("ACCESSKEY");
            // The stored secret key is always passed to Decrypt, with no IsEncrypted test as the
            // proxy password gets. A missing or empty value skips the assignment, so SecretKey
            // keeps whatever it held before (null on a fresh binder).
            String encrypted = p.GetString("SECRETKEY"); 
            if (!String.IsNullOrEmpty(encrypted))
                SecretKey = context.Decrypt(encrypted);
            // A missing USERAGENT yields Default_UserAgent, which pairs with Save writing null for
            // the default so the two round-trip.
            UserAgent = p.GetString("USERAGENT", CreateSessionBinder.Default_UserAgent);
            MaxErrorRetry = p.GetString("MAXERRORRETRY");
            ServiceUrl = p.GetString("SERVICEURL");
            ProxyHost = p.GetString("PROXYHOST");
            ProxyPort = p.GetString("PROXYPORT");
            ProxyUsername = p.GetString("PROXYUSER");
            // The proxy password may be stored either encrypted or as plain text; IsEncrypted
            // decides whether to decrypt, and plain text is kept as is. Because Save always
            // encrypts, a plain password becomes encrypted after the next save.
            String pwd = p.GetString("PROXYPWD");
            if (!String.IsNullOrEmpty(pwd))
            {
                if (context.IsEncrypted(pwd))
                {
                    ProxyPassword = context.Decrypt(pwd);
                }
                else
                {
                    ProxyPassword = pwd;
                }
            }
            
            SignatureMethod = p.GetString("SIGNMETHOD");
            SignatureVersion = p.GetString("SIGNVERSION");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            context.Info.Action.SetSessionName(p, SessionName);

            p.Set("ACCESSKEY", AccessKey);
            // Only the encrypted form of SecretKey reaches the parameter store through this line.
            p.Set("SECRETKEY", context.Encrypt(SecretKey));
            // Example: UserAgent "belvenex" matches the default ignoring case, so null is stored;
            // the next Load finds no value and restores Default_UserAgent. Any other non-empty
            // agent is stored verbatim.
            if (!String.IsNullOrEmpty(UserAgent) && !UserAgent.Equals(CreateSessionBinder.Default_UserAgent, StringComparison.InvariantCultureIgnoreCase))
                p.Set("USERAGENT", UserAgent);
            else
                p.Set("USERAGENT", null);
            p.Set("MAXERRORRETRY", MaxErrorRetry, false);
            p.Set("SERVICEURL", ServiceUrl, false);
            p.Set("PROXYHOST", ProxyHost, false);
            p.Set("PROXYPORT", ProxyPort, false);
            p.Set("PROXYUSER", ProxyUsername, false);
            // An empty password is stored as null, so Load's empty check skips it on the way back
            // rather than decrypting an empty string.
            if (!String.IsNullOrEmpty(ProxyPassword))
                p.Set("PROXYPWD", context.Encrypt(ProxyPassword));
            else
                p.Set("PROXYPWD", null);
            p.Set("SIGNMETHOD", SignatureMethod, false);
            p.Set("SIGNVERSION", SignatureVersion, false);
        }

        
    }
}
