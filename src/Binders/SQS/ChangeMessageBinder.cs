/*
 * Holds the queue URL, receipt handle and timeout for changing a received SQS message, and copies
 * them to and from an AmlParam after the base session data. The text values are validated only
 * when read through the R-properties, which is where the timeout is turned into a number.
 */
using System;
using System.Text;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class ChangeMessageBinder: SessionBinder
    {
        private String _QueueURL;
        private String _Handle;
        private String _Timeout;

        public String QueueURL
        {
            get { return _QueueURL; }
            set
            {
                _QueueURL = value;
                RaisePropertyChanged("QueueURL");
            }
        }

        public String Handle
        {
            get { return _Handle; }
            set
            {
                _Handle = value;
                RaisePropertyChanged("Handle");
            }
        }

        public String Timeout
        {
            get { return _Timeout; }
            set
            {
                _Timeout = value;
                RaisePropertyChanged("Timeout");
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
        /// The handle is stored under RECEIPT, so a blank handle is reported with that key.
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
        /// Unlike the string R-properties, this has no blank check of its own; Timeout is handed to
        /// the base GetInt together with the key TIMEOUT, and any conversion failure comes from
        /// there.
        /// </summary>
        public int RTimeout
        {
            get
            {
                return GetInt("TIMEOUT", Timeout);
            }
        }

        /// <summary>
        /// Timeout is read as plain text with no default, so a missing value reaches RTimeout
        /// unchanged.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            QueueURL = p.GetString("QUEUEURL");
            Handle = p.GetString("RECEIPT");
            Timeout = p.GetString("TIMEOUT");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUEURL", QueueURL);
            p.Set("RECEIPT", Handle);
            p.Set("TIMEOUT", Timeout);
        }
    }
}
