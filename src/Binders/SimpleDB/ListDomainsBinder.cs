/*
 * Binds the settings of a domain listing to a stored parameter set: a maximum count kept as text,
 * a next token, a result variable and a required result dataset. Load fills the maximum from
 * Actions.Parameters.Default_MaxNumDomain when its key is absent. It reads the token and the
 * variable only when their keys are present.
 */
namespace BelveNex.Plugins.Amazon.Binders.SimpleDB
{
    public class ListDomainsBinder : SessionBinder
    {
        /// <summary>
        /// Kept as a string, so this class does no numeric or range check on it.
        /// </summary>
        private string _MaxNo;
        public string MaxNo
        {
            get { return this._MaxNo; }
            set
            {
                this._MaxNo = value;
                RaisePropertyChanged("MaxNo");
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

        public string RDataset
        {
            get
            {
                // Throws MissingRequiredParameterException naming RESULTDATASET when Dataset is
                // null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(this.Dataset)) throw new MissingRequiredParameterException("RESULTDATASET");
                return this.Dataset;
            }
        }

        public override void Load(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Load(p, context);

            this.MaxNo = p.GetString("MAXDOMAIN", Actions.Parameters.Default_MaxNumDomain);
            // An absent NEXTTOKEN or RESULTVARIABLE key leaves the property at the value it held
            // before Load.
            if (p.Has("NEXTTOKEN")) this.NextToken = p.GetString("NEXTTOKEN");
            if (p.Has("RESULTVARIABLE")) this.ResultVariable = p.GetString("RESULTVARIABLE");
            this.Dataset = p.GetString("RESULTDATASET");
        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);

            // The dataset is the only key written without the optional flag, matching its role as
            // the one checked value.
            p.Set("RESULTDATASET", this.Dataset);
            // MAXDOMAIN, NEXTTOKEN and RESULTVARIABLE are optional and are passed with false. An
            // empty maximum is therefore not written and comes back as the default on the next
            // Load.
            p.Set("MAXDOMAIN", this.MaxNo, false);
            p.Set("NEXTTOKEN", this.NextToken, false);
            p.Set("RESULTVARIABLE", this.ResultVariable, false);
        }
    }
}
