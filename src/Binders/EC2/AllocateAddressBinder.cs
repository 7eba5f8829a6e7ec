/*
 * Stores one text setting, a result variable name, and moves it between a saved parameter block
 * and a property that raises change notifications. Load and Save each let the base session class
 * handle its keys first and then handle RESULTVARIABLE.
 */
namespace BelveNex.Plugins.Amazon.Binders.EC2
{
    #region using statements

    using BelveNex.Plugins.Amazon.Binders;
    using BelveNex.Plugins.Amazon.Actions;



    #endregion

    public class AllocateAddressBinder : SessionBinder
    {
        #region Fields

        private string _ResultVariable;

        #endregion

        #region Properties


        public string ResultVariable
        {
            get { return _ResultVariable; }
            set { _ResultVariable = value; RaisePropertyChanged(nameof(ResultVariable)); }
        }


        #endregion

        #region Required Properties

        public string RResultVariable
        {
            // Null, empty or whitespace-only text, such as "  ", throws with the saved key name
            // instead of the property name.
            get { if (string.IsNullOrWhiteSpace(ResultVariable)) throw new MissingRequiredParameterException("RESULTVARIABLE"); return ResultVariable; }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            ResultVariable = p.GetString("RESULTVARIABLE");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("RESULTVARIABLE", ResultVariable);
        }

        #endregion
    }
}
