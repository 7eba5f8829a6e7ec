/*
 * Binds an action's connection settings between its markup parameter and bindable properties in
 * one of two modes. Load lets the base binder read first, then picks Host connection with the
 * Custom provider, or Session connection with the Session_Based provider. In Host mode only, it
 * reads keys, proxy, retry and signing settings. Save mirrors this but branches on
 * HostTypeConnection, which may have changed through its setter since Load, and rewrites Mode to
 * match. The context decrypts secrets on Load and encrypts them on Save.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders
{
    public class SessionBinder : GenericBinder
    {
        private HostTypeConnection _HostTypeConnection;
        private Provider _Mode;
        private string _AccessKey;
        private string _SecretKey;
        private string _UserAgent;
        private string _MaxErrorRetry;
        private string _ServiceUrl;
        private string _ProxyHost;
        private string _ProxyPort;
        private string _ProxyUsername;
        private string _ProxyPassword;
        private string _SignatureMethod;
        private string _SignatureVersion;

        /// <summary>
        /// Load substitutes this when USERAGENT is absent. Save clears USERAGENT whenever the value
        /// equals this constant ignoring case, so the default itself is never written out.
        /// </summary>
        public const string Default_UserAgent = "BelveNex";

        /// <summary>
        /// Save takes its branch from this value. Host writes the full credential set; any other
        /// value writes session settings only.
        /// </summary>
        public HostTypeConnection HostTypeConnection
        {
            get { return _HostTypeConnection; }
            set
            {
                _HostTypeConnection = value;
                RaisePropertyChanged("HostTypeConnection");
            }
        }

        /// <summary>
        /// Load sets this and then branches on it to decide which settings to read. Save overwrites
        /// it from HostTypeConnection.
        /// </summary>
        public Provider Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                RaisePropertyChanged("Mode");
            }
        }

        public string AccessKey
        {
            get { return _AccessKey; }
            set
            {
                _AccessKey = value;
                RaisePropertyChanged("AccessKey");
            }
        }

        public string SecretKey
        {
            get { return _SecretKey; }
            set
            {
                _SecretKey = value;
                RaisePropertyChanged("SecretKey");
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
        
        public string MaxErrorRetry
        {
            get { return _MaxErrorRetry; }
            set
            {
                _MaxErrorRetry = value;
                RaisePropertyChanged("MaxErrorRetry");
            }
        }

        public string ServiceUrl
        {
            get { return _ServiceUrl; }
            set
            {
                _ServiceUrl = value;
                RaisePropertyChanged("ServiceUrl");
            }
        }

        public string ProxyHost
        {
            get { return _ProxyHost; }
            set
            {
                _ProxyHost = value;
                RaisePropertyChanged("ProxyHost");
            }
        }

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

        public string SignatureMethod
        {
            get { return _SignatureMethod; }
            set
            {
                _SignatureMethod = value;
                RaisePropertyChanged("SignatureMethod");
            }
        }

        public string SignatureVersion
        {
            get { return _SignatureVersion; }
            set
            {
                _SignatureVersion = value;
                RaisePropertyChanged("SignatureVersion");
            }
        }

        /// <summary>
        /// Checked accessor for code that needs a usable key. It throws
        /// MissingRequiredParameterException naming ACCESSKEY when the key is null, empty or
        /// whitespace such as "  ", while AccessKey itself may still hold such values.
        /// </summary>
        public string RAccessKey
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AccessKey)) throw new MissingRequiredParameterException("ACCESSKEY");
                return AccessKey;
            }
        }

        /// <summary>
        /// Same check for the secret key, reported under the name SECRETKEY.
        /// </summary>
        public string RSecretKey
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SecretKey)) throw new MissingRequiredParameterException("SECRETKEY");
                return SecretKey;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // Read up front so SessionName is filled in both modes, since the Host branch does not
            // read it again.
            SessionName = context.Info.Action.GetSessionName(p);

            string accessKey = p.GetString("ACCESSKEY", null);
            // Host (custom) mode is chosen when an access key is present (even empty), or when the markup is
            // something other than one of the bare listed tags. Bare <amawsec2 /> always counts as
            // Host. The other bare tags with no key fall back to session mode, which is what a
            // newly added action gets. Matching is done on lower-cased markup.
            if(!(accessKey == null && !p.Markup.ToLower().Equals("<amawsrds />") && !p.Markup.ToLower().Equals("<amawsses />")
               && !p.Markup.ToLower().Equals("<amawssimpledb />") && !p.Markup.ToLower().Equals("<amawssqs />")
               && !p.Markup.ToLower().Equals("<amawsdynamodb />")) || p.Markup.ToLower().Equals("<amawsec2 />"))
            {
                // Worked cases: <amawssqs SERVICEURL="x" /> without ACCESSKEY is not a bare tag
                // and lands here, and so does a plain <amawsec2 />. <AmAwsSqs /> without a key
                // matches after lower-casing and goes to the session branch.
                HostTypeConnection = HostTypeConnection.Host;
                Mode = Provider.Custom;
            }
            else
            {
                SessionName = context.Info.Action.GetSessionName(p);
                Mode = Provider.Session_Based;
                HostTypeConnection = HostTypeConnection.Session;
            }

            if (Mode == Provider.Custom)
            {
                AccessKey = p.GetString("ACCESSKEY");
                string secretKey = p.GetString("SECRETKEY");
                // The secret is decrypted only when non-empty; otherwise SecretKey keeps whatever
                // value the binder already held.
                if (!string.IsNullOrEmpty(secretKey)) SecretKey = context.Decrypt(secretKey);

                UserAgent = p.GetString("USERAGENT", Default_UserAgent);
                MaxErrorRetry = p.GetString("MAXERRORRETRY");
                ServiceUrl = p.GetString("SERVICEURL");
                ProxyHost = p.GetString("PROXYHOST");
                ProxyPort = p.GetString("PROXYPORT");
                ProxyUsername = p.GetString("PROXYUSER");

                string pwd = p.GetString("PROXYPWD");

                if (!string.IsNullOrEmpty(pwd))
                {
                    // PROXYPWD may be stored encrypted or plain, and IsEncrypted decides whether
                    // to decrypt. Save always writes it back encrypted, so a plain password is
                    // stored encrypted after the next save. An empty value leaves ProxyPassword
                    // unchanged.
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
            else
            {
                SessionName = context.Info.Action.GetSessionName(p);
            }

        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // The branch depends on HostTypeConnection, not Mode, and Mode is then forced to
            // agree, so a Mode assigned directly before Save is overwritten.
            if (HostTypeConnection == HostTypeConnection.Host)
            {
                Mode = Provider.Custom;
                p.Set("ACCESSKEY", AccessKey);
                // The secret key is passed to Encrypt whatever its content. The proxy password, in
                // contrast, is written only when non-empty and cleared otherwise.
                p.Set("SECRETKEY", context.Encrypt(SecretKey));
                // Example: a UserAgent of "belvenex" or an empty one sets USERAGENT to null, while
                // "MyAgent/1" is stored.
                if (!string.IsNullOrEmpty(UserAgent) && !UserAgent.Equals(Default_UserAgent, StringComparison.InvariantCultureIgnoreCase)) p.Set("USERAGENT", UserAgent); else p.Set("USERAGENT", null);
                p.Set("MAXERRORRETRY", MaxErrorRetry, false);
                p.Set("SERVICEURL", ServiceUrl, false);
                p.Set("PROXYHOST", ProxyHost, false);
                p.Set("PROXYPORT", ProxyPort, false);
                p.Set("PROXYUSER", ProxyUsername, false);
                if (!string.IsNullOrEmpty(ProxyPassword)) p.Set("PROXYPWD", context.Encrypt(ProxyPassword)); else p.Set("PROXYPWD", null);
                p.Set("SIGNMETHOD", SignatureMethod, false);
                p.Set("SIGNVERSION", SignatureVersion, false);
            }
            else
            {
                Mode = Provider.Session_Based;
                // Only the session branch writes PROVIDER. ACCESSKEY is set to null because Load
                // treats any present ACCESSKEY, even an empty one, as choosing Host mode.
                p.Set("PROVIDER", Mode);
                p.Set("ACCESSKEY", null);
                context.Info.Action.SetSessionName(p, SessionName);
            }
        }
    }
}
