/*
 * Holds the name of the dataset that a DynamoDB list-tables step fills, stored under the
 * RESULTDATASET key after the base class's own Load and Save.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB
{
    public class ListTablesBinder : SessionBinder
    {
        public const String PResultDataset = "RESULTDATASET";

        private String _ResultDataset;

        public String ResultDataset
        {
            get { return _ResultDataset; }
            set
            {
                _ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
            }
        }

        public string RResultDataset
        {
            get
            {
                // A null, empty or whitespace-only name throws MissingRequiredParameterException
                // carrying RESULTDATASET, so the step fails at the point the dataset name is read.
                if (string.IsNullOrWhiteSpace(ResultDataset))
                {
                    throw new MissingRequiredParameterException(PResultDataset);
                }

                return ResultDataset;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            ResultDataset = p.GetString(PResultDataset);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PResultDataset, ResultDataset);
        }
    }
}
