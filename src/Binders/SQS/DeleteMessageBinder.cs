/*
 * Holds the queue URL and receipt handle needed to delete one SQS message and copies both to and
 * from an AmlParam after the base session data. The R-properties are the checked reads that throw
 * when either value is blank.
 */
using System;
using System.Text;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class DeleteMessageBinder: SessionBinder
    {
        private string _QueueURL;
        private string _Handle;

        public string QueueURL
        {
            get { return _QueueURL; }
            set
            {
                _QueueURL = value;
                RaisePropertyChanged("QueueURL");
            }
        }

        public string Handle
        {
            get { return _Handle; }
            set
            {
                _Handle = value;
                RaisePropertyChanged("Handle");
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
        /// A blank handle is reported with the stored key RECEIPT, not the property name Handle.
        /// </summary>
        public String RHandle
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Handle))
                    throw new MissingRequiredParameterException("RECEIPT");
                return Handle;
            }
        }

        /// <summary>
        /// Values are read without defaults; checking is left to RQueueURL and RHandle at use time.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            QueueURL = p.GetString("QUEUEURL");
            Handle = p.GetString("RECEIPT");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUEURL", QueueURL);
            p.Set("RECEIPT", Handle);
        }
    }
}
