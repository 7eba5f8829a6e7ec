/*
 * Holds the settings of a DynamoDB create-item step: a table name and a list of item attributes.
 * Load reads the table key and refills the attribute collection from the stored objects. Save
 * writes the table key and replaces the stored objects with the current list.
 */
using System;
using System.Collections.ObjectModel;
using BelveNex.Plugins.Amazon.Data;
using Attribute = BelveNex.Plugins.Amazon.Data.Attribute;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB
{
    public class CreateItemBinder : SessionBinder
    {
        public CreateItemBinder()
        {
            // The collection is created once here and afterwards only cleared and refilled, so
            // anything holding this instance keeps receiving its change notifications.
            ItemAttribute = new ObservableCollection<Attribute>();
        }

        public const String PTable = "TABLE";

        private String _Table;

        public String Table
        {
            get { return _Table; }
            set
            {
                _Table = value;
                RaisePropertyChanged("Table");
            }
        }

        public ObservableCollection<Attribute> ItemAttribute { get; set; }

        public string RTable
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Table))
                {
                    // A null, empty or whitespace-only table name throws
                    // MissingRequiredParameterException carrying the TABLE key.
                    throw new MissingRequiredParameterException(PTable);
                }

                return Table;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            Table = p.GetString(PTable);

            ItemAttribute.Clear();
            foreach (var att in p.GetObjects<Attribute>())
            {
                ItemAttribute.Add(att);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PTable, Table);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects(ItemAttribute);
            }
        }
    }
}
