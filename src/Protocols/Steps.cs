using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.Runtime;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Constructs;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins.Amazon.Protocols
{
    /// <summary>
    /// What every service's steps share: the sessions of a task run and the mapping of a service
    /// error to the plugin's own error codes.
    /// </summary>
    public static class Steps
    {
        /// <summary>Stores a connected client under the session name; SessionInUse when the name is taken.</summary>
        public static void OpenSession(IContext context, string sessionName, object client)
        {
            if (context.Sessions.ContainsKey(sessionName ?? string.Empty)) throw new SessionInUseException(sessionName);
            context.Sessions[sessionName ?? string.Empty] = client;
        }

        /// <summary>The client stored under the session name; SessionNotFound when there is none.</summary>
        public static T GetSession<T>(IContext context, string sessionName) where T : class
        {
            object client;
            if (!context.Sessions.TryGetValue(sessionName ?? string.Empty, out client) || !(client is T))
                throw new SessionNotFoundException(sessionName);
            return (T)client;
        }

        public static void EndSession<T>(IContext context, string sessionName) where T : class
        {
            GetSession<T>(context, sessionName);
            context.Sessions.Remove(sessionName ?? string.Empty);
        }

        /// <summary>The connection settings of a create_session step.</summary>
        public static T Config<T>(CreateSessionBinder binder) where T : AmazonConfigConstruct, new()
        {
            return Config<T>(binder.RAccessKey, binder.RSecretKey, binder.ServiceUrl, binder.UserAgent, binder.ProxyHost, binder.ProxyPort,
                binder.ProxyUsername, binder.ProxyPassword, binder.MaxErrorRetry, binder.SignatureMethod, binder.SignatureVersion);
        }

        /// <summary>The connection settings of a step that connects with its own keys.</summary>
        public static T Config<T>(SessionBinder binder) where T : AmazonConfigConstruct, new()
        {
            return Config<T>(binder.RAccessKey, binder.RSecretKey, binder.ServiceUrl, binder.UserAgent, binder.ProxyHost, binder.ProxyPort,
                binder.ProxyUsername, binder.ProxyPassword, binder.MaxErrorRetry, binder.SignatureMethod, binder.SignatureVersion);
        }

        public static T Config<T>(string accessKey, string secretKey, string serviceUrl, string userAgent, string proxyHost, string proxyPort,
            string proxyUsername, string proxyPassword, string maxErrorRetry, string signatureMethod, string signatureVersion)
            where T : AmazonConfigConstruct, new()
        {
            return new T
            {
                AccessKeyID = accessKey,
                SecretAccessKeyID = secretKey,
                ServiceURL = serviceUrl,
                UserAgent = userAgent,
                ProxyHost = proxyHost,
                ProxyPort = proxyPort,
                ProxyUsername = proxyUsername,
                ProxyPassword = proxyPassword,
                MaxErrorRetry = maxErrorRetry,
                SignatureMethod = signatureMethod,
                SignatureVersion = signatureVersion
            };
        }

        /// <summary>
        /// The client of a step: in session mode the one stored under the step's session name,
        /// otherwise a new one connected with the step's own keys and settings.
        /// </summary>
        public static TClient GetClient<TClient>(SessionBinder binder, IContext context, Func<TClient> connect) where TClient : class
        {
            return binder.Mode == Provider.Session_Based ? GetSession<TClient>(context, binder.SessionName) : connect();
        }

        /// <summary>
        /// Runs a step's service calls; a service error becomes the AmazonError member named by its
        /// code, '.' read as '_' (InvalidKeyPair.Duplicate is InvalidKeyPair_Duplicate), or the
        /// service's own failure code when no member has that name.
        /// </summary>
        public static void Run(AmazonError failed, Action calls)
        {
            try
            {
                calls();
            }
            catch (AmazonServiceException e)
            {
                throw ToActivityException(e, failed);
            }
        }

        /// <summary>
        /// A dataset of the items: one column per named property (every public property when none is
        /// named), one row per item; a missing item gives no row.
        /// </summary>
        public static DataSet ToDataSet<T>(IEnumerable<T> items, params string[] columns)
        {
            if (columns.Length == 0) columns = typeof(T).GetProperties().Select(p => p.Name).ToArray();
            DataSet dataSet = new DataSet(columns);
            foreach (T item in items.Where(i => i != null))
                dataSet.Rows.Add(dataSet.CreateRow(columns.Select(c => typeof(T).GetProperty(c).GetValue(item)).ToArray()));
            return dataSet;
        }

        public static ActivityException ToActivityException(AmazonServiceException e, AmazonError failed)
        {
            string name = (e.ErrorCode ?? string.Empty).Replace('.', '_');
            AmazonError error = Array.IndexOf(Enum.GetNames(typeof(AmazonError)), name) >= 0
                ? (AmazonError)Enum.Parse(typeof(AmazonError), name) : failed;
            return new ActivityException(error, e.Message);
        }
    }
}
