using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using BelveNex.Libraries.AWS.S3.Filter;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs;
using BelveNex.Plugins.Amazon.Constructs.S3;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins.Amazon.Protocols.S3
{
    /// <summary>
    /// What the S3 steps share: the client for a step, the error mapping and the datasets. The S3
    /// binders are their own types, so the settings are read here rather than by Steps.Config.
    /// </summary>
    public static class S3Steps
    {
        /// <summary>The columns of an object that was put, copied or fetched.</summary>
        public static readonly string[] ObjectColumns = { "KeyName", "ETag", "Size", "ContentType", "VersionId", "SourceVersionId", "LastModified", "AmazonId2", "Headers", "Metadata" };

        /// <summary>The columns of an object in a listing.</summary>
        public static readonly string[] ListColumns = { "KeyName", "Size", "ETag", "LastModified", "Owner", "StorageClass" };

        public static S3Client Connect(S3ConfigConstruct config)
        {
            S3Client client = new S3Client();
            client.ConnectToAmazon(config);
            return client;
        }

        public static S3ConfigConstruct Config(Binders.S3.CreateSessionBinder binder)
        {
            return Config(Steps.Config<S3ConfigConstruct>(binder.RAccessKey, binder.RSecretKey, binder.ServiceUrl, binder.UserAgent, binder.ProxyHost,
                binder.ProxyPort, binder.ProxyUsername, binder.ProxyPassword, binder.MaxErrorRetry, binder.SignatureMethod, binder.SignatureVersion), binder.URLProtocol);
        }

        /// <summary>
        /// The client of a step: in session mode the one stored under its session name, otherwise a
        /// new one connected with the step's own keys. The step's headers and metadata replace the
        /// ones an earlier step left on a session's client.
        /// </summary>
        public static S3Client GetClient(Binders.S3.SessionBinder binder, IContext context, IEnumerable<Header> headers, IEnumerable<MetaData> metadata = null)
        {
            S3Client client = binder.Mode == Provider.Session_Based
                ? Steps.GetSession<S3Client>(context, binder.SessionName)
                : Connect(Config(Steps.Config<S3ConfigConstruct>(binder.RAccessKey, binder.RSecretKey, binder.ServiceUrl, binder.UserAgent, binder.ProxyHost,
                    binder.ProxyPort, binder.ProxyUsername, binder.ProxyPassword, binder.MaxErrorRetry, binder.SignatureMethod, binder.SignatureVersion), binder.URLProtocol));
            client.Headers = Pairs(headers.Select(h => new[] { h.Name, h.Value }));
            client.Metadata = Pairs((metadata ?? new MetaData[0]).Select(m => new[] { m.Name, m.Value }));
            return client;
        }

        public static void Run(Action calls)
        {
            Steps.Run(AmazonError.S3Failed, calls);
        }

        /// <summary>
        /// The keys of the bucket that pass the step's filter: the key mask, the exclude mask (a
        /// regular expression when RE is set) and the newer/older limits.
        /// </summary>
        public static List<string> Keys(S3Client client, string bucketName, string keyMask, bool matchCase, string excludeMask, bool regularExpression,
            bool hasIfNewerThan, DateTimeBinder ifNewerThan, bool hasIfOlderThan, DateTimeBinder ifOlderThan)
        {
            S3Filter filter = Filter(keyMask, matchCase, excludeMask, regularExpression, hasIfNewerThan, ifNewerThan, hasIfOlderThan, ifOlderThan);
            filter.BucketName = bucketName;
            return client.GetObjectsFilter(filter);
        }

        /// <summary>The step's filter, for the keys of a bucket or the files put.</summary>
        public static S3Filter Filter(string keyMask, bool matchCase, string excludeMask, bool regularExpression,
            bool hasIfNewerThan, DateTimeBinder ifNewerThan, bool hasIfOlderThan, DateTimeBinder ifOlderThan)
        {
            S3Filter filter = new S3Filter
            {
                KeyNameMask = keyMask,
                MatchCase = matchCase,
                ExcludeMask = excludeMask ?? string.Empty,
                RegularExpression = regularExpression,
                IsNewer = hasIfNewerThan,
                IsOlder = hasIfOlderThan
            };
            if (hasIfNewerThan) filter.NewerDateTime = ifNewerThan.Value;
            if (hasIfOlderThan) filter.OlderDateTime = ifOlderThan.Value;
            return filter;
        }

        private static S3ConfigConstruct Config(S3ConfigConstruct config, URLProtocol protocol)
        {
            config.CommunicationProtocol = protocol.GetParameter();
            return config;
        }

        private static NameValueCollection Pairs(IEnumerable<string[]> pairs)
        {
            NameValueCollection collection = new NameValueCollection();
            foreach (string[] pair in pairs) collection.Add(pair[0], pair[1]);
            return collection;
        }
    }
}
