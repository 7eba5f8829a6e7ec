/*
 * Holds the inputs for receiving SQS messages: queue URL, which message attributes to return, a
 * maximum message count, a timeout and an optional result dataset. Load reads each one from the
 * AmlParam after the base session data, skipping optional keys that are absent; Save writes all of
 * them back. The count and timeout stay text until RMaxNumber and RTimeout convert them.
 */
using System;
using System.Text;

using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class ReceiveMessageBinder: SessionBinder
    {
        private string _QueueURL;
        private MessageAttributes _MessageAttributes;
        private string _MaxNumber;
        private string _Timeout;
        private string _Dataset;

        public string QueueURL
        {
            get { return _QueueURL; }
            set
            {
                _QueueURL = value;
                RaisePropertyChanged("QueueURL");
            }
        }

        public MessageAttributes MessageAttributes
        {
            get { return _MessageAttributes; }
            set
            {
                _MessageAttributes = value;
                RaisePropertyChanged("MessageAttributes");
            }
        }

        public string MaxNumber
        {
            get { return _MaxNumber; }
            set
            {
                _MaxNumber = value;
                RaisePropertyChanged("MaxNumber");
            }
        }

        public string Timeout
        {
            get { return _Timeout; }
            set
            {
                _Timeout = value;
                RaisePropertyChanged("Timeout");
            }
        }

        public string Dataset
        {
            get { return _Dataset; }
            set
            {
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        public String RQueueURL
        {
            get
            {
                if (String.IsNullOrWhiteSpace(QueueURL))
                    throw new MissingRequiredParameterException("QUEUEURL");
                return QueueURL;
            }
        }

        /// <summary>
        /// Conversion and error reporting are left to the base GetInt, keyed MAXMSG; no range check
        /// on the count happens here.
        /// </summary>
        public int RMaxNumber
        {
            get
            {
                return GetInt("MAXMSG", MaxNumber);
            }
        }

        /// <summary>
        /// Same pattern as RMaxNumber, keyed TIMEOUT.
        /// </summary>
        public int RTimeout
        {
            get
            {
                return GetInt("TIMEOUT", Timeout);
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            QueueURL = p.GetString("QUEUEURL");
            // The Has checks mean an absent MAXMSG, TIMEOUT or RESULTDATASET keeps the property's
            // current value rather than setting it from GetString; on a fresh binder that value is
            // null.
            if (p.Has("MAXMSG"))
                MaxNumber = p.GetString("MAXMSG");
            if (p.Has("TIMEOUT"))
                Timeout = p.GetString("TIMEOUT");
            // Read with GetEnum under ATTR, with false as its second argument, whether or not the
            // key is present.
            MessageAttributes = p.GetEnum<MessageAttributes>("ATTR", false);
            if (p.Has("RESULTDATASET"))
                Dataset = p.GetString("RESULTDATASET");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUEURL", QueueURL);
            p.Set("MAXMSG", MaxNumber, false);
            p.Set("TIMEOUT", Timeout, false);
            p.Set("ATTR", MessageAttributes, false);
            // Dataset is optional here: unlike the list and permission binders there is no checked
            // RDataset read in this class.
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
