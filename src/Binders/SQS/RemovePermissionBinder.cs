/*
 * Holds the queue URL and permission label for removing an SQS permission and copies both to and
 * from an AmlParam after the base session data. RQueueURL and RLabel are the checked reads, each
 * throwing MissingRequiredParameterException with its stored key when the value is blank.
 */
using System;
using System.Text;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class RemovePermissionBinder: SessionBinder
    {
        private string _QueueURL;
        private string _Label;

        public string QueueURL
        {
            get { return _QueueURL; }
            set
            {
                _QueueURL = value;
                RaisePropertyChanged("QueueURL");
            }
        }

        public string Label
        {
            get { return _Label; }
            set
            {
                _Label = value;
                RaisePropertyChanged("Label");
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
        /// The same blank test as RQueueURL, reported as LABEL; whitespace-only labels count as
        /// missing.
        /// </summary>
        public String RLabel
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Label))
                    throw new MissingRequiredParameterException("LABEL");
                return Label;
            }
        }

        /// <summary>
        /// No defaults are applied, so required values are enforced only when the R-properties are
        /// read.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            QueueURL = p.GetString("QUEUEURL");
            Label = p.GetString("LABEL");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUEURL", QueueURL);
            p.Set("LABEL", Label);
        }
    }
}
