/*
 * Holds the settings of a DynamoDB delete-item step: the table name, the hash key value and type,
 * and an optional range key value and type. Load reads every key and falls back to String for both
 * key types. Save writes the table and hash and stores null for a String type. When the range is
 * blank, Save stores null for both range keys, so defaults reload unchanged.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB
{
    public class DeleteItemBinder : SessionBinder
    {
        public DeleteItemBinder()
        {
        }

        public const String PTable = "TABLE";

        public const String PHash = "HASH";

        public const String PHashType = "HASHTYPE";

        public const String PRange = "RANGE";

        public const String PRangeType = "RANGETYPE";

        private String _Table;

        private String _Hash;

        private KeyAttributeType _HashType;

        private String _Range;

        private KeyAttributeType _RangeType;

        public String Table
        {
            get { return _Table; }
            set
            {
                _Table = value;
                RaisePropertyChanged("Table");
            }
        }

        public String Hash
        {
            get { return _Hash; }
            set
            {
                _Hash = value;
                RaisePropertyChanged("Hash");
            }
        }

        public KeyAttributeType HashType
        {
            get { return _HashType; }
            set
            {
                _HashType = value;
                RaisePropertyChanged("HashType");
            }
        }

        public String Range
        {
            get { return _Range; }
            set
            {
                _Range = value;
                RaisePropertyChanged("Range");
            }
        }

        public KeyAttributeType RangeType
        {
            get { return _RangeType; }
            set
            {
                _RangeType = value;
                RaisePropertyChanged("RangeType");
            }
        }

        public string RTable
        {
            get
            {
                // A null, empty or whitespace-only table name throws
                // MissingRequiredParameterException with the TABLE key; RHash does the same with
                // the HASH key.
                if (string.IsNullOrWhiteSpace(Table))
                {
                    throw new MissingRequiredParameterException(PTable);
                }

                return Table;
            }
        }

        public string RHash
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Hash))
                {
                    throw new MissingRequiredParameterException(PHash);
                }

                return Hash;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            Table = p.GetString(PTable);
            Hash = p.GetString(PHash);
            // A missing type key loads as String, which is why Save stores null instead of String.
            HashType = p.GetEnum<KeyAttributeType>(PHashType, KeyAttributeType.String);
            // Range is read without validation and has no checked accessor, so an empty range
            // passes through as is.
            Range = p.GetString(PRange);
            RangeType = p.GetEnum<KeyAttributeType>(PRangeType, KeyAttributeType.String);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PTable, Table);
            p.Set(PHash, Hash);
            // Any hash type other than String is written out. String is stored as null and comes
            // back through the Load fallback.
            if (HashType != KeyAttributeType.String)
            {
                p.Set(PHashType, HashType);
            }
            else
            {
                p.Set(PHashType, null);
            }

            // Range counts as absent when null, empty or whitespace. In that case RangeType is
            // nulled too, so a type without a range is not kept and reloads as String.
            if (!String.IsNullOrWhiteSpace(Range))
            {
                p.Set(PRange, Range);
                if (RangeType != KeyAttributeType.String)
                {
                    p.Set(PRangeType, RangeType);
                }
                else
                {
                    p.Set(PRangeType, null);
                }
            }
            else
            {
                p.Set(PRange, null);
                p.Set(PRangeType, null);
            }
        }
    }
}
