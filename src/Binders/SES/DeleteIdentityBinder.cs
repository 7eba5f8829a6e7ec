/*
 * Binds one identity string to the IDENTITY key of a stored parameter set. Load reads it, Save
 * writes it back, and RIdentity is the checked read.
 */
namespace BelveNex.Plugins.Amazon.Binders.SES
{
    public class DeleteIdentityBinder : SessionBinder
    {
        /// <summary>
        /// Key name shared by Load, Save and the error raised from RIdentity.
        /// </summary>
        public const string PIdentity = "IDENTITY";

        private string _Identity;
        public string Identity
        {
            get { return this._Identity; }
            set
            {
                this._Identity = value;
                RaisePropertyChanged("Identity");
            }
        }

        public string RIdentity
        {
            get
            {
                // Throws MissingRequiredParameterException naming IDENTITY when Identity is null,
                // empty or whitespace, and otherwise returns the value unchanged.
                if (string.IsNullOrWhiteSpace(this.Identity)) throw new MissingRequiredParameterException(DeleteIdentityBinder.PIdentity);
                return this.Identity;
            }
        }

        public override void Load(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Load(p, context);
            this.Identity = p.GetString(DeleteIdentityBinder.PIdentity);
        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);

            p.Set(DeleteIdentityBinder.PIdentity, this.Identity);
        }
    }
}
