/*
 * Holds the queue URL, which queue attributes to fetch, and the variable that receives the result
 * for an SQS get-attributes action. Load and Save move the three values to and from an AmlParam
 * after the base session data; the attribute choice travels as an SQSAttributes enum under ATTR,
 * while the two strings are checked only when read through their R-properties.
 */
using System;
using System.Text;

using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class GetQueueAttributeBinder: SessionBinder
    {
        private String _QueueURL;
        /// <summary>
        /// Typed as the SQSAttributes enum from the Actions namespace rather than text, so it goes
        /// through GetEnum and the enum overload of Set instead of plain strings.
        /// </summary>
        private SQSAttributes _SQSAttributesOptions;
        private String _ResultVariable;

        public String QueueURL
        {
            get { return _QueueURL; }
            set
            {
                _QueueURL = value;
                RaisePropertyChanged("QueueURL");
            }
        }

        public SQSAttributes SQSAttributesOptions
        {
            get { return _SQSAttributesOptions; }
            set
            {
                _SQSAttributesOptions = value;
                RaisePropertyChanged("SQSAttributesOptions");
            }
        }

        public String ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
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
        /// Reports RESULTVARIABLE when blank; the value names a variable and holds no result
        /// itself.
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

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            QueueURL = p.GetString("QUEUEURL");
            // Read with GetEnum under ATTR, with false passed as its second argument; no further
            // check on the value happens in this class.
            SQSAttributesOptions = p.GetEnum<SQSAttributes>("ATTR", false);
            ResultVariable = p.GetString("RESULTVARIABLE");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUEURL", QueueURL);
            p.Set("ATTR", SQSAttributesOptions, false);
            p.Set("RESULTVARIABLE", ResultVariable);
        }
    }
}
