/*
 * Binds one domain name to the DOMAIN key of a stored parameter set, and RDomainName is the
 * checked read.
 */
namespace BelveNex.Plugins.Amazon.Binders.SimpleDB
{
    public class CreateDomainsBinder : SessionBinder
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

        public string RDomainName
        {
            get
            {
                // Throws MissingRequiredParameterException naming DOMAIN when DomainName is null,
                // empty or whitespace, and otherwise returns it unchanged.
                if (string.IsNullOrWhiteSpace(this.DomainName)) throw new MissingRequiredParameterException("DOMAIN");
                return this.DomainName;
            }
        }

        public override void Load(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Load(p, context);

            this.DomainName = p.GetString("DOMAIN");
        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);

            // Written without the optional flag, matching the unconditional read in Load.
            p.Set("DOMAIN", this.DomainName);
        }
    }
}
