/*
 * Holds one SimpleDB item as two strings, its name and its attributes text. Both start empty
 * rather than null, so readers need no null check before the setters are used.
 */
using System;

namespace BelveNex.Plugins.Amazon.Constructs.SimpleDB
{
    public class SimpleDBItemConstruct
    {
        public String ItemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        public String Attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }

        private String _itemName;
        private String _attributes;

        public SimpleDBItemConstruct()
        {
            _itemName = String.Empty;
            _attributes = String.Empty;
        }
    }
}
