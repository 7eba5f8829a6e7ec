/*
 * Holds the four inputs of an SQS add-permission action (queue URL, label, action name and account
 * id) as change-notifying text properties and moves them between the binder and an AmlParam. Load
 * reads them after the base session data, Save writes them after it, and the R-prefixed properties
 * are the checked reads that reject blank values.
 */
using System;
using System.Text;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class AddPermissionBinder: SessionBinder
    {
        private String _QueueURL;
        private String _Label;
        private String _ActionName;
        private String _AccountID;

        public String QueueURL
        {
            get { return _QueueURL; }
            set
            {
                _QueueURL = value;
                RaisePropertyChanged("QueueURL");
            }
        }

        public String Label
        {
            get { return _Label; }
            set
            {
                _Label = value;
                RaisePropertyChanged("Label");
            }
        }

        public String ActionName
        {
            get { return _ActionName; }
            set
            {
                _ActionName = value;
                RaisePropertyChanged("ActionName");
            }
        }

        public String AccountID
        {
            get { return _AccountID; }
            set
            {
                _AccountID = value;
                RaisePropertyChanged("AccountID");
            }
        }

        /// <summary>
        /// Checked read: null, empty or whitespace-only throws MissingRequiredParameterException
        /// with the stored key QUEUEURL, so the error names the parameter rather than the property.
        /// </summary>
        public String RQueueURL
        {
            get
            {
                if (String.IsNullOrWhiteSpace(QueueURL))
                    throw new MissingRequiredParameterException("QUEUEURL");
                return QueueURL;
            }
        }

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
        /// Reports the key ACTION, not the property name ActionName, because that is the key Load
        /// and Save use.
        /// </summary>
        public String RActionName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(ActionName))
                    throw new MissingRequiredParameterException("ACTION");
                return ActionName;
            }
        }

        /// <summary>
        /// Reports AWSACCOUNT, the stored key behind AccountID.
        /// </summary>
        public String RAccountID
        {
            get
            {
                if (String.IsNullOrWhiteSpace(AccountID))
                    throw new MissingRequiredParameterException("AWSACCOUNT");
                return AccountID;
            }
        }

        /// <summary>
        /// No defaults are applied; a missing key simply leaves the property with whatever
        /// GetString returns for it, and validation is deferred to the R-properties.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            QueueURL = p.GetString("QUEUEURL");
            Label = p.GetString("LABEL");
            ActionName = p.GetString("ACTION");
            AccountID = p.GetString("AWSACCOUNT");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // Each key written here is the same one Load reads, so a Save followed by Load
            // restores the four values.
            p.Set("QUEUEURL", QueueURL);
            p.Set("LABEL", Label);
            p.Set("ACTION", ActionName);
            p.Set("AWSACCOUNT", AccountID);
        }
    }
}
