/*
 * Binds a query text, a result dataset, a next token, a result variable and a consistent-read flag
 * to a stored parameter set. Query and dataset are required and are read through RQuery and
 * RDataset. Token and variable are optional, and Load reads them only when their keys exist.
 */
namespace BelveNex.Plugins.Amazon.Binders.SimpleDB
{
    public class QueryBinder : SessionBinder
    {
        private string _Query;
        public string Query
        {
            get { return this._Query; }
            set
            {
                this._Query = value;
                RaisePropertyChanged("Query");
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

        private string _NextToken;
        public string NextToken
        {
            get { return this._NextToken; }
            set
            {
                this._NextToken = value;
                RaisePropertyChanged("NextToken");
            }
        }

        private string _ResultVariable;
        public string ResultVariable
        {
            get { return this._ResultVariable; }
            set
            {
                this._ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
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

        public string RQuery
        {
            get
            {
                // Throws MissingRequiredParameterException naming QUERY when Query is null, empty
                // or whitespace. RDataset does the same with RESULTDATASET.
                if (string.IsNullOrWhiteSpace(this.Query)) throw new MissingRequiredParameterException("QUERY");
                return this.Query;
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

            this.Query = p.GetString("QUERY");
            this.Dataset = p.GetString("RESULTDATASET");
            // An absent NEXTTOKEN or RESULTVARIABLE key leaves the property at the value it held
            // before Load.
            if (p.Has("NEXTTOKEN")) this.NextToken = p.GetString("NEXTTOKEN");
            if (p.Has("RESULTVARIABLE")) this.ResultVariable = p.GetString("RESULTVARIABLE");
            // The flag is read without a presence check, so an absent key sets it from the
            // GetBoolean result instead of keeping the previous value.
            this.IsRead = p.GetBoolean("CONSISTENTREAD");
        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);

            p.Set("QUERY", this.Query);
            p.Set("RESULTDATASET", this.Dataset);
            // Token and variable are optional and are passed with false. Query and dataset above
            // are always written.
            p.Set("NEXTTOKEN", this.NextToken, false);
            p.Set("RESULTVARIABLE", this.ResultVariable, false);
            // Stored as yes when set and cleared otherwise, so the key exists only while the flag
            // is on.
            if (this.IsRead) p.Set("CONSISTENTREAD", "yes"); else p.Set("CONSISTENTREAD", null);
        }
    }
}
