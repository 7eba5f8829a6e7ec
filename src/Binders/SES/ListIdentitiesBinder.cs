/*
 * Binds one result dataset name to a stored parameter set. It is read from either the current key
 * or an older key spelling, and is always saved under the current one.
 */
namespace BelveNex.Plugins.Amazon.Binders.SES
{
    public class ListIdentitiesBinder : SessionBinder
    {
        public const string PResultDataset = "RESULTDATASET";
        /// <summary>
        /// Older key spelling that is kept only for reading; Save passes null for it.
        /// </summary>
        public const string PResultDatasetOLD = "RESULTDATSET";

        private string _ResultDataset;
        public string ResultDataset
        {
            get { return this._ResultDataset; }
            set
            {
                this._ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
            }
        }

        public string RResultDataset
        {
            get
            {
                // Throws MissingRequiredParameterException naming RESULTDATASET when the value is
                // null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(this.ResultDataset)) throw new MissingRequiredParameterException(ListIdentitiesBinder.PResultDataset);
                return this.ResultDataset;
            }
        }

        public override void Load(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Load(p, context);
            this.ResultDataset = p.GetString(ListIdentitiesBinder.PResultDataset);
            // A value under the older key overrides the current one. For this reason Save passes
            // null for that key, which stops a stale value from winning on every later Load.
            if (p.Has(ListIdentitiesBinder.PResultDatasetOLD))
            {
                this.ResultDataset = p.GetString(ListIdentitiesBinder.PResultDatasetOLD);
            }
        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);
            p.Set(ListIdentitiesBinder.PResultDataset, this.ResultDataset);
            p.Set(ListIdentitiesBinder.PResultDatasetOLD, null);
        }
    }
}
