/*
 * Binds the settings of an attribute read to a stored parameter set: the domain, the item, the
 * result dataset, an optional attribute list and a consistent-read flag. Load reads the first
 * three unconditionally and the last two only when their keys exist. Save writes the flag as the
 * text yes or clears its key.
 */
namespace BelveNex.Plugins.Amazon.Binders.SimpleDB
{
    public class GetAttributesBinder : SessionBinder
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

        private string _ItemName;
        public string ItemName
        {
            get { return this._ItemName; }
            set
            {
                this._ItemName = value;
                RaisePropertyChanged("ItemName");
            }
        }

        private string _Attributes;
        public string Attributes
        {
            get { return this._Attributes; }
            set
            {
                this._Attributes = value;
                RaisePropertyChanged("Attributes");
            }
        }

        private bool _IsRead;
        public bool IsRead
        {
            get { return this._IsRead; }
            set
            {
                this._IsRead = value;
                RaisePropertyChanged("IsRead");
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

        /// <summary>
        /// RDomainName, RItemName and RDataset each throw MissingRequiredParameterException with
        /// their stored key name when the value is null, empty or whitespace. RDataset reports
        /// RESULTDATASET, not the property name.
        /// </summary>
        public string RDomainName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.DomainName)) throw new MissingRequiredParameterException("DOMAIN");
                return this.DomainName;
            }
        }

        public string RItemName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ItemName)) throw new MissingRequiredParameterException("ITEM");
                return this.ItemName;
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
            this.ItemName = p.GetString("ITEM");
            this.Dataset = p.GetString("RESULTDATASET");
            // When ATTR or CONSISTENTREAD is absent, the property keeps whatever it held before
            // Load and is not reset.
            if (p.Has("ATTR")) this.Attributes = p.GetString("ATTR");
            if (p.Has("CONSISTENTREAD")) this.IsRead = p.GetBoolean("CONSISTENTREAD");
        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);

            p.Set("DOMAIN", this.DomainName);
            p.Set("ITEM", this.ItemName);
            p.Set("RESULTDATASET", this.Dataset);
            // The attribute list is optional and is passed with false, unlike the three required
            // keys above.
            p.Set("ATTR", this.Attributes, false);
            // The flag is stored as yes when set and cleared otherwise. An unset flag leaves no
            // key, and Load then skips it.
            if (this.IsRead) p.Set("CONSISTENTREAD", "yes"); else p.Set("CONSISTENTREAD", null);
        }


    }
}
