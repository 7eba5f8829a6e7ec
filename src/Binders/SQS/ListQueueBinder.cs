/*
 * Holds an optional name prefix and the name of the dataset that receives the listed SQS queues,
 * copying both to and from an AmlParam after the base session data. Only the dataset name is
 * required, enforced by RDataset.
 */
using System;
using System.Text;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SQS
{
    public class ListQueueBinder: SessionBinder
    {
        private String _Prefix;
        private string _Dataset;

        public string Prefix
        {
            get { return _Prefix; }
            set
            {
                _Prefix = value;
                RaisePropertyChanged("Prefix");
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

        /// <summary>
        /// Throws with RESULTDATASET when the dataset name is null, empty or whitespace; the prefix
        /// has no checked read and may stay empty.
        /// </summary>
        public String RDataset
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Dataset))
                    throw new MissingRequiredParameterException("RESULTDATASET");
                return Dataset;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // PREFIX is read only when present, so a missing key leaves Prefix as it was (null on
            // a fresh binder) instead of overwriting it.
            if (p.Has("PREFIX"))
                Prefix = p.GetString("PREFIX");
            Dataset = p.GetString("RESULTDATASET");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("PREFIX", Prefix, false);
            p.Set("RESULTDATASET", Dataset);
        }
    }
}
