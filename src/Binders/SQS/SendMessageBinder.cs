/*
 * Holds the queue URL, message body and an optional result dataset for sending an SQS message, and
 * copies them to and from an AmlParam after the base session data. The URL and body are required
 * through their R-properties, while the dataset may be absent.
 */
using System;
using System.Text;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class SendMessageBinder: SessionBinder
    {
        private string _QueueURL;
        private string _MessageData;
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

        public string MessageData
        {
            get { return _MessageData; }
            set
            {
                _MessageData = value;
                RaisePropertyChanged("MessageData");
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
        /// The body is stored under DATA, so a null, empty or whitespace-only message is reported
        /// with that key; a body of only spaces is therefore rejected.
        /// </summary>
        public String RMessageData
        {
            get
            {
                if (String.IsNullOrWhiteSpace(MessageData))
                    throw new MissingRequiredParameterException("DATA");
                return MessageData;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            QueueURL = p.GetString("QUEUEURL");
            MessageData = p.GetString("DATA");
            // RESULTDATASET is read only when present, so a missing key leaves Dataset unchanged
            // rather than setting it again.
            if (p.Has("RESULTDATASET"))
                Dataset = p.GetString("RESULTDATASET");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUEURL", QueueURL);
            p.Set("DATA", MessageData);
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
