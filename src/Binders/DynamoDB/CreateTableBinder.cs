/*
 * Holds the settings of a DynamoDB create-table step: table name, hash key and type, optional
 * range key and type, and read and write capacity. Load reads each value, falling back to String
 * for key types and 5 for capacities. Save writes only values that differ from those fallbacks and
 * stores null for the rest, so a default reloads as the same default. RName and RHash are the
 * checked accessors and throw when their value is blank.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB
{
    public class CreateTableBinder : SessionBinder
    {
        public CreateTableBinder()
        {
        }

        public const String PName = "NAME";

        public const String PHash = "HASH";

        public const String PHashType = "HASHTYPE";

        public const String PRange = "RANGE";

        public const String PRangeType = "RANGETYPE";

        public const String PRead = "READ";

        public const String PWrite = "WRITE";

        /// <summary>
        /// Fallback read and write capacity. Load uses it when no value is stored, and Save stores
        /// null in its place.
        /// </summary>
        public const Int32 Default_CapacityUnits = 5;

        private String _Name;

        private String _Hash;

        private KeyAttributeType _HashType;

        private String _Range;

        private KeyAttributeType _RangeType;

        private Int64 _Read;

        private Int64 _Write;

        public String Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                // The compiler does not check this property name string, so renaming the property
                // requires changing this literal to match.
                RaisePropertyChanged("Name");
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

        public Int64 Read
        {
            get { return _Read; }
            set
            {
                _Read = value;
                RaisePropertyChanged("Read");
            }
        }

        public Int64 Write
        {
            get { return _Write; }
            set
            {
                _Write = value;
                RaisePropertyChanged("Write");
            }
        }

        public string RName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Name))
                {
                    throw new MissingRequiredParameterException(PName);
                }

                return Name;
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
            Name = p.GetString(PName);
            Hash = p.GetString(PHash);
            HashType = p.GetEnum<KeyAttributeType>(PHashType, KeyAttributeType.String);
            Range = p.GetString(PRange);
            RangeType = p.GetEnum<KeyAttributeType>(PRangeType, KeyAttributeType.String);
            // The capacity is kept as a string and parsed here. A stored value that is not a whole
            // number makes Convert.ToInt64 throw a FormatException.
            Read = Convert.ToInt64(p.GetString(PRead, Default_CapacityUnits.ToString()));
            Write = Convert.ToInt64(p.GetString(PWrite, Default_CapacityUnits.ToString()));
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PName, Name);
            p.Set(PHash, Hash);
            // String is the Load fallback, so it is stored as null and HashType reloads as String.
            // Any other type is written out.
            if (HashType != KeyAttributeType.String)
            {
                p.Set(PHashType, HashType);
            }
            else
            {
                p.Set(PHashType, null);
            }

            // Without a range key, the range type is dropped too, whatever it holds, so it reloads
            // as String.
            if (!string.IsNullOrWhiteSpace(Range))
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

            // Zero, negative and default capacities are all stored as null and therefore reload as
            // 5. For example, Read = 0 saves null and loads as 5, while Read = 10 saves "10" and
            // loads as 10.
            if (Read > 0 && Read != Default_CapacityUnits)
            {
                p.Set(PRead, Read.ToString());
            }
            else
            {
                p.Set(PRead, null);
            }

            if (Write > 0 && Write != Default_CapacityUnits)
            {
                p.Set(PWrite, Write.ToString());
            }
            else
            {
                p.Set(PWrite, null);
            }
        }
    }
}
