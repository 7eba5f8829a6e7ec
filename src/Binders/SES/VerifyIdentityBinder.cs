/*
 * Binds an identity string, its type and a result variable to a stored parameter set. Load
 * defaults the type to EmailAddress. Save stores the type and the result variable only for Domain,
 * so the default type is represented by the absence of both keys.
 */
using BelveNex.Utilities.UI;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.SES
{
    public class VerifyIdentityBinder : SessionBinder
    {
        public const string PIdentity = "IDENTITY";
        public const string PIdentityType = "IDENTITYTYPE";
        public const string PResultVariable = "RESULTVARIABLE";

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

        /// <summary>
        /// The type decides in Save whether the type and result variable keys are kept.
        /// </summary>
        private IdentityType _IdentityType;
        public IdentityType IdentityType
        {
            get { return this._IdentityType; }
            set
            {
                this._IdentityType = value;
                RaisePropertyChanged("IdentityType");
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

        public string RIdentity
        {
            get
            {
                // Throws MissingRequiredParameterException naming IDENTITY when Identity is null,
                // empty or whitespace. RResultVariable applies the same rule with RESULTVARIABLE.
                if (string.IsNullOrWhiteSpace(this.Identity)) throw new MissingRequiredParameterException(VerifyIdentityBinder.PIdentity);
                return this.Identity;
            }
        }

        public string RResultVariable
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ResultVariable)) throw new MissingRequiredParameterException(VerifyIdentityBinder.PResultVariable);
                return this.ResultVariable;
            }
        }

        public override void Load(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Load(p, context);
            this.Identity = p.GetString(VerifyIdentityBinder.PIdentity);
            // An absent type key loads as EmailAddress, which is the type Save represents by
            // clearing the key.
            this.IdentityType = p.GetEnum<IdentityType>(VerifyIdentityBinder.PIdentityType, IdentityType.EmailAddress);
            this.ResultVariable = p.GetString(VerifyIdentityBinder.PResultVariable);
        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);

            p.Set(VerifyIdentityBinder.PIdentity, this.Identity);

            // For any type other than Domain both keys are cleared. A result variable entered
            // while the type is EmailAddress is therefore not kept across a save and reload; it
            // comes back null.
            if (IdentityType == IdentityType.Domain)
            {
                p.Set(VerifyIdentityBinder.PIdentityType, this.IdentityType);
                p.Set(VerifyIdentityBinder.PResultVariable, this.ResultVariable);
            }
            else
            {
                p.Set(VerifyIdentityBinder.PIdentityType, null);
                p.Set(VerifyIdentityBinder.PResultVariable, null);
            }

        }
    }
}
