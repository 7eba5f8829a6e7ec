/*
 * Binds a domain name and a result dataset name to the DOMAIN and RESULTDATASET keys of a stored
 * parameter set. Both values are required and are read through RDomainName and RDataset.
 */
namespace BelveNex.Plugins.Amazon.Binders.SimpleDB
{
    public class GetDomainMetadataBinder : SessionBinder
    {
        private string _DomainName;
        public string DomainName
        {
            get { return this._DomainName; }
            set
            {
                this._DomainName = value;
                RaisePropertyChanged("DomainName");
            }
        }

        private string _Dataset;
        public string Dataset
        {
            get { return this._Dataset; }
            set
            {
                this._Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        public string RDomainName
        {
            get
            {
                // Throws MissingRequiredParameterException naming DOMAIN when DomainName is null,
                // empty or whitespace. RDataset does the same with RESULTDATASET.
                if (string.IsNullOrWhiteSpace(this.DomainName)) throw new MissingRequiredParameterException("DOMAIN");
                return this.DomainName;
            }
        }

        public string RDataset
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.Dataset)) throw new MissingRequiredParameterException("RESULTDATASET");
                return this.Dataset;
            }
        }

        public override void Load(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Load(p, context);

            this.DomainName = p.GetString("DOMAIN");
            this.Dataset = p.GetString("RESULTDATASET");
        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);

            // Both keys are written without the optional flag, matching the unconditional reads in
            // Load.
            p.Set("DOMAIN", this.DomainName);
            p.Set("RESULTDATASET", this.Dataset);
        }
    }
}
