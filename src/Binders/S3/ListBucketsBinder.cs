/*
 * Binds a list-buckets action's result dataset name and Header list to an AmlParam, on top of the
 * SessionBinder connection settings. Load reads RESULTDATASET and refills the headers; Save writes
 * them back and replaces the stored header objects. RDataset throws
 * MissingRequiredParameterException("RESULTDATASET") when the name is blank.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BelveNex.Plugins.Amazon.Constructs;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class ListBucketsBinder : SessionBinder
    {
        public ListBucketsBinder()
        {
            ItemAttribute = new ObservableCollection<Header>();
        }
        
        #region Dataset

        private string _Dataset;
        public string Dataset
        {
            get => _Dataset;
            set
            {
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        #endregion

        #region Headers

        public ObservableCollection<Header> ItemAttribute { get; set; }

        #endregion

        /// <summary>
        /// The dataset is required here, unlike in AuthorizeSecurityGroupBinder, where
        /// RESULTDATASET is read only when present and saved with the optional form of Set.
        /// </summary>
        public string RDataset
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Dataset))
                    throw new MissingRequiredParameterException("RESULTDATASET");
                return Dataset;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            Dataset = p.GetString("RESULTDATASET");

            ItemAttribute.Clear();
            foreach (var h in p.GetObjects<Header>())
                ItemAttribute.Add(h);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // The dataset name is written with the two-argument Set, matching its required status.
            p.Set("RESULTDATASET", Dataset);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects(ItemAttribute.ToList());
            }
        }
    }
}
