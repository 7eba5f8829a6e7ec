/*
 * Holds the settings of an S3 access-control action and moves them to and from a stored parameter
 * set. Load reads the bucket, the optional key and version, and then picks one of two modes from
 * the keys it finds: a canned ACL value, or an owner with a list of grant objects. Save writes the
 * active mode back in the same shape and clears the owner keys in canned mode. It then replaces
 * all stored objects with the header list, followed by the grants when grants are enabled. The
 * R-prefixed getters are the checked way to read required values.
 */
using System.Collections.ObjectModel;

using BelveNex.Utilities.UI;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Constructs;
using BelveNex.Plugins.Amazon.Constructs.S3;
using Aml.Engine.CAL;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class SetACLBinder : SessionBinder
    {
        /// <summary>
        /// Both collections are created here, so Load and Save can clear, fill and count them
        /// without null checks.
        /// </summary>
        public SetACLBinder()
        {
            this.ItemAttribute = new ObservableCollection<Header>();
            this.ACLListAttribute = new ObservableCollection<S3ACLConstruct>();
        }

        private string _BucketName;
        public string BucketName
        {
            get { return this._BucketName; }
            set
            {
                this._BucketName = value;
                RaisePropertyChanged("BucketName");
            }
        }

        private string _KeyName;
        public string KeyName
        {
            get { return this._KeyName; }
            set
            {
                this._KeyName = value;
                RaisePropertyChanged("KeyName");
            }
        }

        private string _VersionID;
        public string VersionID
        {
            get { return this._VersionID; }
            set
            {
                this._VersionID = value;
                RaisePropertyChanged("VersionID");
            }
        }

        /// <summary>
        /// IsCannedACL and IsAccessControlList together record the mode. Load sets them as a pair,
        /// and Save chooses its branch from IsCannedACL alone.
        /// </summary>
        private bool _IsCannedACL;
        public bool IsCannedACL
        {
            get { return this._IsCannedACL; }
            set
            {
                this._IsCannedACL = value;
                RaisePropertyChanged("IsCannedACL");
            }
        }

        private CannedACL _ACLOptions;
        public CannedACL ACLOptions
        {
            get { return this._ACLOptions; }
            set
            {
                this._ACLOptions = value;
                RaisePropertyChanged("ACLOptions");
            }
        }

        private bool _IsAccessControlList;
        public bool IsAccessControlList
        {
            get { return this._IsAccessControlList; }
            set
            {
                this._IsAccessControlList = value;
                RaisePropertyChanged("IsAccessControlList");
            }
        }

        /// <summary>
        /// Header objects are read from and written to the parameter's object list in either mode.
        /// </summary>
        public ObservableCollection<Header> ItemAttribute { get; set; }

        /// <summary>
        /// Grant entries. Load refills this list only in grant mode, and Save writes it only while
        /// IsAccessControlList is set.
        /// </summary>
        public ObservableCollection<S3ACLConstruct> ACLListAttribute { get; set; }


        private string _OwnerID;
        public string OwnerID
        {
            get { return this._OwnerID; }
            set
            {
                this._OwnerID = value;
                RaisePropertyChanged("OwnerID");
            }
        }

        private string _DisplayName;
        public string DisplayName
        {
            get { return this._DisplayName; }
            set
            {
                this._DisplayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Returns BucketName, or throws MissingRequiredParameterException naming BUCKETNAME when
        /// the value is null, empty or whitespace. ROwnerID and RDisplayName apply the same rule
        /// with their own keys.
        /// </summary>
        public string RBucketName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.BucketName)) throw new MissingRequiredParameterException("BUCKETNAME");
                return this.BucketName;
            }
        }

        public string ROwnerID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.OwnerID)) throw new MissingRequiredParameterException("OWNERID");
                return this.OwnerID;
            }
        }

        public string RDisplayName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.DisplayName)) throw new MissingRequiredParameterException("DISPLAYNAME");
                return this.DisplayName;
            }
        }

        public override void Load(Aml.Engine.AmlParam p, IContext context)
        {
            base.Load(p, context);
            // Canned mode is the starting mode, and ACL falls back to Private when its key is
            // absent, so a parameter set with none of the mode keys loads as canned Private.
            this.IsCannedACL = true;
            this.BucketName = p.GetString("BUCKETNAME");
            if (p.Has("KEYNAME")) this.KeyName = p.GetString("KEYNAME");
            if (p.Has("VERSION")) this.VersionID = p.GetString("VERSION");
            this.ACLOptions = p.GetEnum<CannedACL>("ACL", CannedACL.Private);

            // The checks run in this order, so grant mode wins when both shapes are stored. For
            // example, ACL, OWNERID and DISPLAYNAME together give grant mode. ACL with OWNERID
            // alone stays canned, because the owner branch needs both owner keys.
            if (p.Has("ACL"))
            {
                this.ACLOptions = p.GetEnum<CannedACL>("ACL", CannedACL.Private);
                this.IsCannedACL = true;
                this.IsAccessControlList = false;
            }
            if (p.Has("OWNERID") && p.Has("DISPLAYNAME"))
            {
                this.OwnerID = p.GetString("OWNERID");
                this.DisplayName = p.GetString("DISPLAYNAME");
                this.IsCannedACL = false;
                this.IsAccessControlList = true;
                
                // The list is cleared before it is refilled, so loading twice does not duplicate
                // grants.
                this.ACLListAttribute.Clear();
                foreach (var acl in p.GetObjects<S3ACLConstruct>())
                    this.ACLListAttribute.Add(acl);
            }

            // Headers are reloaded whichever mode was chosen above.
            this.ItemAttribute.Clear();
            foreach (var attribute in p.GetObjects<Header>())
                this.ItemAttribute.Add(attribute);


        }

        public override void Save(Aml.Engine.AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("BUCKETNAME", this.BucketName);

            // Canned mode writes only ACL and removes the owner keys, and grant mode writes owner
            // and display name. Load relies on which keys exist to pick the mode again.
            if (this.IsCannedACL)
            {
                p.Set("ACL", this.ACLOptions);
                p.Set("OWNERID", null);
                p.Set("DISPLAYNAME", null);
            }
            else
            {
                // The ACL key is not cleared in this branch. On the next Load the ACL check first
                // selects canned mode, and then the owner check switches back to grant mode.
                p.Set("OWNERID", this.OwnerID);
                p.Set("DISPLAYNAME", this.DisplayName);
                // Grant mode forces this flag on, so the grant list is written below.
                this.IsAccessControlList = true;
            }

            // Key name and version are optional and are passed with false. This matches Load,
            // which reads them only when their keys are present.
            p.Set("KEYNAME", this.KeyName, false);
            p.Set("VERSION", this.VersionID, false);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (this.ItemAttribute.Count > 0)
            {
                p.AddObjects<Header>(this.ItemAttribute);
            }

            if (this.IsAccessControlList)
            {
                // Grants are appended after any headers written above.
                if (this.ACLListAttribute.Count > 0)
                {
                    p.AddObjects<S3ACLConstruct>(this.ACLListAttribute);
                }
            }
        }







    }
}
