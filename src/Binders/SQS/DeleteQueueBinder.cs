/*
 * Holds the single queue URL needed to delete an SQS queue, moving it to and from an AmlParam
 * after the base session data and offering RQueueURL as the read that throws
 * MissingRequiredParameterException with QUEUEURL when the URL is blank.
 */
using System;
using System.Text;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class DeleteQueueBinder: SessionBinder
    {
        private string _QueueURL;

        public string QueueURL
        {
            get { return _QueueURL; }
            set
            {
                _QueueURL = value;
                RaisePropertyChanged("QueueURL");
            }
        }

        public string RQueueURL
        {
            get
            {
                if (String.IsNullOrWhiteSpace(QueueURL))
                    throw new MissingRequiredParameterException("QUEUEURL");
                return QueueURL;
            }
        }


        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            QueueURL = p.GetString("QUEUEURL");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUEURL", QueueURL);
        }
    }
}
