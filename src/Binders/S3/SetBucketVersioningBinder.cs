/*
 * Binds a set-bucket-versioning action's bucket name, versioning state, MFA delete option, MFA
 * code and Header list to an AmlParam, after the SessionBinder base handles the connection
 * settings. Load applies fallbacks for the two enums and refills the header collection in place.
 * Save writes every field back, including enum values that equal their load fallbacks, then
 * replaces the stored header objects. RBucketName and RMFACode check for blank values and throw
 * MissingRequiredParameterException keyed by the storage name.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Constructs;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class SetBucketVersioningBinder : SessionBinder
    {
        public SetBucketVersioningBinder()
        {
            ItemAttribute = new ObservableCollection<Header>();
        }

        #region Bucket Name

        private string _BucketName;
        public string BucketName
        {
            get => _BucketName;
            set
            {
                _BucketName = value;
                RaisePropertyChanged("BucketName");
            }
        }

        #endregion

        #region Versions

        private Versioning _Versions;
        public Versioning Versions
        {
            get => _Versions;
            set
            {
                _Versions = value;
                RaisePropertyChanged("Versions");
            }
        }

        #endregion

        #region MFC

        /// <summary>
        /// This class never reads MFC before RMFACode, so whether a code is needed for a given
        /// option is left to whoever calls RMFACode.
        /// </summary>
        private MFCOptions _MFC;
        public MFCOptions MFC
        {
            get => _MFC;
            set
            {
                _MFC = value;
                RaisePropertyChanged("MFC");
            }
        }

        #endregion

        #region MFCODE

        private string _MFACode;
        public string MFACode
        {
            get => _MFACode;
            set
            {
                _MFACode = value;
                RaisePropertyChanged("MFACode");
            }
        }

        #endregion

        #region Headers

        public ObservableCollection<Header> ItemAttribute { get; set; }

        #endregion

        public string RBucketName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(BucketName))
                    throw new MissingRequiredParameterException(nameof(BucketName).ToUpper());
                return BucketName;
            }
        }

        /// <summary>
        /// Throws with "MFACODES", the key Load and Save use, when the code is null, empty or
        /// whitespace.
        /// </summary>
        public string RMFACode
        {
            get
            {
                if (string.IsNullOrWhiteSpace(MFACode))
                    throw new MissingRequiredParameterException("MFACODES");
                return MFACode;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            BucketName = p.GetString("BUCKETNAME");
            // An absent VERSIONING loads as Versioning.Enabled and an absent ENABLEMFADELETE as
            // MFCOptions.DoesntMatter.
            Versions = p.GetEnum("VERSIONING", Versioning.Enabled, false);
            MFC = p.GetEnum("ENABLEMFADELETE", MFCOptions.DoesntMatter, false);
            MFACode = p.GetString("MFACODES");

            // Headers from an earlier Load are dropped before the stored ones are added to the
            // same collection.
            ItemAttribute.Clear();
            foreach (var h in p.GetObjects<Header>())
                ItemAttribute.Add(h);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);
            // Unlike the region and protocol in other binders, these enums are written even at
            // their fallback values, so saving after loading empty data stores Enabled and
            // DoesntMatter explicitly.
            p.Set("VERSIONING", Versions);
            p.Set("ENABLEMFADELETE", MFC);
            // The MFA code is written with the two-argument Set, the same form as the bucket name,
            // even though only RMFACode requires it.
            p.Set("MFACODES", MFACode);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects(ItemAttribute.ToList());
            }
        }
    }
}
