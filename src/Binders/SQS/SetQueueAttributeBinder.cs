/*
 * Holds a queue URL and an editable list of attribute objects to apply to an SQS queue. Load reads
 * the URL and then rebuilds the list from the child objects stored in the AmlParam; Save writes
 * the URL and replaces those child objects with the current list. RQueueURL is the checked read
 * for the URL.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class SetQueueAttributeBinder: SessionBinder
    {
        private string _QueueURL;
        /// <summary>
        /// The collection is created here so Load and Save can use it without null checks; neither
        /// method ever replaces the instance.
        /// </summary>
        public SetQueueAttributeBinder()
        { 
            Attributes = new ObservableCollection<Constructs.Attribute>();
        }
        /// <summary>
        /// Attributes to apply
        /// </summary>
        public ObservableCollection<BelveNex.Plugins.Amazon.Constructs.Attribute> Attributes
        {
            get;
            set;
        }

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

            // The existing collection is cleared and refilled rather than replaced, because the
            // Attributes setter raises no property change; refilling the same ObservableCollection
            // lets anything watching it see the new items through its own change events.
            Attributes.Clear();
            foreach (var attr in p.GetObjects<BelveNex.Plugins.Amazon.Constructs.Attribute>())
                Attributes.Add(attr);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("QUEUEURL", QueueURL);

            // Old child objects are removed before adding, so the stored list matches
            // Attributes exactly, even when it is empty.
            p.RemoveObjects();
            if (Attributes.Count > 0)
            {
                p.AddObjects<BelveNex.Plugins.Amazon.Constructs.Attribute>(Attributes);
            }
        }
    }
}
