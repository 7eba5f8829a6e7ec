/*
 * Holds the settings of a DynamoDB update-table step: the table name and the new read and write
 * capacities. Load falls back to 5 for a missing capacity. Save stores null for 5 or for any value
 * not above zero, so defaults are not written out.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB
{
    public class UpdateTableBinder : SessionBinder
    {
        // parameters
        public const String PName = "NAME";

        public const String PRead = "READ";

        public const String PWrite = "WRITE";

        // default values
        public const Int32 Default_CapacityUnits = 5;

        // fields
        private String _Name;

        private Int64 _Read;

        private Int64 _Write;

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
                // A null, empty or whitespace-only table name throws
                // MissingRequiredParameterException with the NAME key.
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

            // Capacities are stored as strings and parsed here, so a stored non-numeric value
            // makes Convert.ToInt64 throw a FormatException.
            Read = Convert.ToInt64(p.GetString(PRead, Default_CapacityUnits.ToString()));
            Write = Convert.ToInt64(p.GetString(PWrite, Default_CapacityUnits.ToString()));
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PName, Name);

            // For example, Read = 20 saves "20" and reloads as 20, while Read = 5 or Read = -1
            // saves null and reloads as 5. A non-positive capacity therefore cannot survive a save
            // and reload.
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
