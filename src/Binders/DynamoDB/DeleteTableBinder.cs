/*
 * Holds the table name for a DynamoDB delete-table step, loading and saving it under the NAME key
 * after the base class's own Load and Save.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB
{
    public class DeleteTableBinder : SessionBinder
    {
        // parameters
        public const String PName = "NAME";

        // fields
        private String _Name;

        // properties
        public String Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string RName
        {
            get
            {
                // A null, empty or whitespace-only name throws MissingRequiredParameterException
                // naming the NAME key. A missing table therefore fails when the value is read, not
                // when it is loaded.
                if (string.IsNullOrWhiteSpace(Name))
                {
                    throw new MissingRequiredParameterException(PName);
                }

                return Name;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            Name = p.GetString(PName);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PName, Name);
        }
    }
}
