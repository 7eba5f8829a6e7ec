/*
 * Holds the parameters of an S3 step: bucket, key, URL protocol, HTTP verb, an expiry expression,
 * the variable that receives the result and a header list. Load reads them from an AmlParam after
 * the base class loads, using HTTP and Get as fallbacks for the two enum keys. Save writes every
 * value back under the same keys. Bucket, key and result variable have checked R-prefixed getters,
 * and the expiry has none.
 */
using BelveNex.Plugins.Amazon.Actions;
using System.Collections.ObjectModel;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class GetPresignedURLBinder : SessionBinder
    {
        private string _BucketName;
        private string _KeyName;
        private URLProtocol _ProtocolOptions;
        private HTTPVerbs _HTTPOptions;
        private string _Expression;
        private string _ResultVariable;

        /// <summary>
        /// The header list is created here because Load and Save call Clear, Count and AddObjects
        /// on it without null checks.
        /// </summary>
        public GetPresignedURLBinder()
        {
            ItemAttribute = new System.Collections.ObjectModel.ObservableCollection<Constructs.Header>();
        }

        public string BucketName
        {
            get { return _BucketName; }
            set
            {
                _BucketName = value;
                RaisePropertyChanged("BucketName");
            }
        }

        public string KeyName
        {
            get { return _KeyName; }
            set
            {
                _KeyName = value;
                RaisePropertyChanged("KeyName");
            }
        }
        public URLProtocol ProtocolOptions
        {
            get { return _ProtocolOptions; }
            set
            {
                _ProtocolOptions = value;
                RaisePropertyChanged("ProtocolOptions");
            }
        }
        public HTTPVerbs HTTPOptions
        {
            get { return _HTTPOptions; }
            set
            {
                _HTTPOptions = value;
                RaisePropertyChanged("HTTPOptions");
            }
        }
        public string Expression
        {
            get { return _Expression; }
            set
            {
                _Expression = value;
                RaisePropertyChanged("Expression");
            }
        }
        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }

        public ObservableCollection<Constructs.Header> ItemAttribute { get; set; }
        /// <summary>
        /// Checked read: returns BucketName unchanged, or throws MissingRequiredParameterException
        /// naming BUCKETNAME when it is null, empty or whitespace only.
        /// </summary>
        public string RBucketName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(BucketName))
                    throw new MissingRequiredParameterException("BUCKETNAME");
                return BucketName;
            }
        }
        public string RKeyName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(KeyName))
                    throw new MissingRequiredParameterException("KEYNAME");
                return KeyName;
            }
        }

        /// <summary>
        /// The same check for the result variable; a blank value such as " " throws naming
        /// RESULTVARIABLE.
        /// </summary>
        public string RResultVariable
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResultVariable))
                    throw new MissingRequiredParameterException("RESULTVARIABLE");
                return ResultVariable;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            BucketName = p.GetString("BUCKETNAME");
            KeyName = p.GetString("KEYNAME");
            // The second argument is the fallback, so these properties become URLProtocol.HTTP and
            // HTTPVerbs.Get when the stored key supplies no value.
            ProtocolOptions = p.GetEnum<URLProtocol>("URLPROTOCOL", URLProtocol.HTTP);
            HTTPOptions = p.GetEnum<HTTPVerbs>("HTTPVERB", HTTPVerbs.Get);
            ResultVariable = p.GetString("RESULTVARIABLE");
            // Expression is replaced only when EXPIRES exists, so a reused binder keeps its
            // earlier value otherwise. Save always writes EXPIRES, so a null Expression drops the
            // key.
            if (p.Has("EXPIRES"))
            {
                Expression = p.GetString("EXPIRES");
            }

            // Clear then refill, so the list mirrors the stored headers in order.
            ItemAttribute.Clear();
            foreach (var obj in p.GetObjects<Constructs.Header>())
                ItemAttribute.Add(obj);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);
            p.Set("KEYNAME", KeyName);
            // Enum values are written every time, including the HTTP and Get defaults that Load
            // would fall back to anyway.
            p.Set("URLPROTOCOL", ProtocolOptions);
            p.Set("HTTPVERB", HTTPOptions);
            p.Set("RESULTVARIABLE", ResultVariable);
            p.Set("EXPIRES", Expression);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects<Constructs.Header>(ItemAttribute);
            }
        }
    }
}
