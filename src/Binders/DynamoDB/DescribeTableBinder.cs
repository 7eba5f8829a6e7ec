/*
 * Holds the settings of a DynamoDB describe-table step: the table name and the dataset that
 * receives the result. Load accepts the result dataset under either the current key or a
 * misspelled older key. Save writes only the current key, so loading and saving an old step moves
 * the value onto the current key.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB
{
    public class DescribeTableBinder : SessionBinder
    {
        public const String PName = "NAME";

        public const String PResultDataset = "RESULTDATASET";

        /// <summary>
        /// This should not be used, but here for backwards compatibility
        /// </summary>
        public const String PResultDatasetOLD = "RESULTDATSET";

        private String _Name;

        private String _ResultDataset;

        public String Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                RaisePropertyChanged("Name");
            }
        }

        public String ResultDataset
        {
            get { return _ResultDataset; }
            set
            {
                _ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
            }
        }

        public string RName
        {
            get
            {
                // A blank or whitespace-only name throws MissingRequiredParameterException with
                // the NAME key.
                if (string.IsNullOrWhiteSpace(Name))
                {
                    throw new MissingRequiredParameterException(PName);
                }

                return Name;
            }
        }

        /// <summary>
        /// A blank value throws with the current key, even when the value was loaded from the old
        /// one.
        /// </summary>
        public string RResultDataset
        {
            get
            {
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
            Name = p.GetString(PName);
            ResultDataset = p.GetString(PResultDataset);
            // The old misspelled key wins over the new one when both exist. Save writes the new
            // key and removes the old one.
            if (p.Has(PResultDatasetOLD))
            {
                ResultDataset = p.GetString(PResultDatasetOLD);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PName, Name);
            p.Set(PResultDataset, ResultDataset);
            // The old key is set to null on every save, because Load gives that key priority
            // whenever p.Has reports it.
            p.Set(PResultDatasetOLD, null);
        }
    }
}
