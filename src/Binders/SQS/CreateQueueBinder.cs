/*
 * Holds the queue name, a timeout and the name of a result variable for creating an SQS queue, and
 * copies them to and from an AmlParam after the base session data. The timeout gets a default on
 * Load when absent; the queue name and result variable are checked only when read through their
 * R-properties.
 */
using System;
using System.Text;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class CreateQueueBinder: SessionBinder
    {
        private string _QueueName;
        private string _Timeout;
        private string _ResultVariable;

        public string QueueName
        {
            get { return _QueueName; }
            set
            {
                _QueueName = value;
                RaisePropertyChanged("QueueName");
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

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }

        /// <summary>
        /// The queue name is stored under QUEUE, which is the key named in the exception for a
        /// null, empty or whitespace-only name.
        /// </summary>
        public String RQueueName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(QueueName))
                    throw new MissingRequiredParameterException("QUEUE");
                return QueueName;
            }
        }

        /// <summary>
        /// Same blank check, reported as RESULTVARIABLE; the value is a variable name, not a
        /// result.
        /// </summary>
        public String RResultVariable
        {
            get
            {
                if (String.IsNullOrWhiteSpace(ResultVariable))
                    throw new MissingRequiredParameterException("RESULTVARIABLE");
                return ResultVariable;
            }
        }

        /// <summary>
        /// Timeout is text; GetInt turns it into a number at run time and reports problems under
        /// TIMEOUT.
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

            QueueName = p.GetString("QUEUE");
            // When TIMEOUT is missing, the default from Actions.Parameters is turned into text, so
            // Timeout and RTimeout always have a value to work with on a freshly loaded binder.
            Timeout = p.GetString("TIMEOUT", Actions.Parameters.Default_SQSTimeout.ToString());
            ResultVariable = p.GetString("RESULTVARIABLE");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUE", QueueName);
            // Written with the extra false argument, unlike QUEUE and RESULTVARIABLE, which use
            // the two-argument Set.
            p.Set("TIMEOUT", Timeout, false);
            p.Set("RESULTVARIABLE", ResultVariable);
        }
    }
}
