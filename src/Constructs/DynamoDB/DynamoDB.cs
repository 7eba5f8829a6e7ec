/*
 * Holds DynamoDB inputs as plain properties: an item with its table and its hash and range
 * attribute names and types, a key-based item lookup, and a table definition with read and write
 * capacity. Nothing here validates the values or sends them anywhere.
 */
using System;
using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Data;

namespace BelveNex.Plugins.Amazon.Constructs.DynamoDB
{
    
    #region ItemConstruct

    public class ItemConstruct
    {
        public String TableName { get; set; }
        public String HashAttributeName { get; set; }
        public String HashAttributeType { get; set; }
        public String RangeAttributeName { get; set; }
        public String RangeAttributeType { get; set; }
        public String Attributes { get; set; }

        /// <summary>
        /// Qualified with Data. because an unqualified Attribute here would resolve to
        /// Constructs.Attribute from the enclosing namespace, which has Replace instead of Type.
        /// </summary>
        public List<Data.Attribute> ItemAttribute { get; set; }

        public bool Overwrite { get; set; }
        public RangeOperator Operator { get; set; }

    }

    #endregion

    #region GetItemsConstruct

    public class GetItemsConstruct
    {
        public String TableName { get; set; }
        public String HashAttributeName { get; set; }
        public String HashAttributeType { get; set; }
        public String RangeAttributeName { get; set; }
        public String RangeAttributeType { get; set; }
        public String Attributes { get; set; }
    }

    #endregion

    #region CreateTableConstruct

	public class CreateTableConstruct
	{
		public String Name { get; set; }
		public String HashAttributeName { get; set; }
		public String HashAttributeType { get; set; }
		public String RangeAttributeName { get; set; }
		public String RangeAttributeType { get; set; }
		/// <summary>
		/// Both capacities start at 0 when unset, and nothing here rejects zero or negative values.
		/// </summary>
		public Int64 ReadCapacity { get; set; }
		public Int64 WriteCapacity { get; set; }
	}

	#endregion
}
