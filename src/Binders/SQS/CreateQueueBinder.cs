using System;
using System.Text;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    /// <summary>
    /// Options for creating a queue: a required name, a timeout with a default, and the variable
    /// that gets the result.
    /// </summary>
    public class CreateQueueBinder: SessionBinder
    {
        private string _QueueName;
        private string _TimeOut;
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

        public string TimeOut
        {
            get { return _TimeOut; }
            set
            {
                _TimeOut = value;
                RaisePropertyChanged("TimeOut");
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

        public String RQueueName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(QueueName))
                    throw new MissingRequiredParameterException("QUEUE");
                return QueueName;
            }
        }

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
        /// TimeOut is text; GetInt turns it into a number at run time and reports problems under
        /// TIMEOUT.
        /// </summary>
        public int RTimeOut
        {
            get
            {
                return GetInt("TIMEOUT", TimeOut);
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            QueueName = p.GetString("QUEUE");
            // A step stored without TIMEOUT loads as "30".
            TimeOut = p.GetString("TIMEOUT", "30");
            ResultVariable = p.GetString("RESULTVARIABLE");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUE", QueueName);
            // An empty timeout is not stored, so the next load falls back to "30".
            p.Set("TIMEOUT", TimeOut, false);
            p.Set("RESULTVARIABLE", ResultVariable);
        }
    }
}
