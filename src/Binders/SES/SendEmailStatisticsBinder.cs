/*
 * Binds two dataset names to a stored parameter set. The required result dataset is read from the
 * current key or an older key spelling, and the optional statistics dataset is read from its own
 * key.
 */
namespace BelveNex.Plugins.Amazon.Binders.SES
{
    public class SendEmailStatisticsBinder : SessionBinder
    {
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

        private string _StatisticsDataset;
        public string StatisticsDataset
        {
            get { return this._StatisticsDataset; }
            set
            {
                this._StatisticsDataset = value;
                RaisePropertyChanged("StatisticsDataset");
            }
        }

        public string RResultDataset
        {
            get
            {
                // Throws MissingRequiredParameterException naming RESULTDATASET when ResultDataset
                // is null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(this.ResultDataset)) throw new MissingRequiredParameterException("RESULTDATASET");
                return this.ResultDataset;
            }
        }

        public override void Load(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Load(p, context);

            this.ResultDataset = p.GetString("RESULTDATASET");
            // When both spellings are present, the value under the older key overrides the current
            // one.
            if (p.Has("RESULTDATSET"))
            {
                this.ResultDataset = p.GetString("RESULTDATSET");
            }
            this.StatisticsDataset = p.GetString("STATISTICSDATASET");
        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);

            p.Set("RESULTDATASET", this.ResultDataset);

            // The statistics dataset is optional and is passed with false. Only RResultDataset
            // guards a required value.
            p.Set("STATISTICSDATASET", this.StatisticsDataset, false);
        }
    }
}
