/*
 * Moves image, instance type, network and launch options between a saved parameter block and
 * notifying properties. Image and instance type are translated both ways: Load turns a saved id
 * into a display label when it parses as a member of the matching enum, and Save compares the
 * label against the R labels to write the id back, passing unmatched text through. Zone and
 * instance count fall back to values from Parameters, while KernalID, RAMDiskID, user data,
 * subnet, monitoring and result dataset are read only when their keys exist. Instance count stays
 * text until RNumberInstance converts it.
 */
namespace BelveNex.Plugins.Amazon.Binders.EC2
{
    using BelveNex.Plugins.Amazon.Actions;
    using BelveNex.Plugins.Amazon.Binders;
    using BelveNex.Resources.Plugins.Amazon;

    /// <summary>
    /// Holds everything needed to launch instances. Image and instance type are each kept both as a
    /// display label and as the raw saved value, the *Parameter properties.
    /// </summary>
    public class LaunchInstanceBinder : SessionBinder
    {
        #region Fields

        /// <summary>
        /// Display label for the image; Save maps it back to an id.
        /// </summary>
        private string _ImageID;
        /// <summary>
        /// Raw IMAGEID text as last read by Load; Save never writes it.
        /// </summary>
        private string _ImageIDParameter;
        /// <summary>
        /// Display label for the instance type, paired with the raw _InstanceTypeParameter the same
        /// way as the image fields.
        /// </summary>
        private string _InstanceType;
        private string _InstanceTypeParameter;
        private string _SecurityGroup;
        private string _KeyPairName;
        private string _AvailabilityZone;
        private AvaibilityZoneType _AvaibilityZoneType;
        /// <summary>
        /// Kept as text; RNumberInstance converts it under the TOTALINSTANCES key.
        /// </summary>
        private string _NumberInstance;
        private string _Dataset;
        private string _KernalID;
        private string _RAMDiskID;
        private string _UserData;
        private string _SubnetID;
        /// <summary>
        /// Monitoring flag, read from and saved to the MONITORING key.
        /// </summary>
        private bool _IsEnable;

        #endregion

        #region Properties

        public string ImageID
        {
            get { return _ImageID; }
            set { _ImageID = value; RaisePropertyChanged(nameof(ImageID)); }
        }

        public string ImageIDParameter
        {
            get { return _ImageIDParameter; }
            set { _ImageIDParameter = value; RaisePropertyChanged(nameof(ImageIDParameter)); }
        }

        public string InstanceType
        {
            get { return _InstanceType; }
            set { _InstanceType = value; RaisePropertyChanged(nameof(InstanceType)); }
        }

        public string InstanceTypeParameter
        {
            get { return _InstanceTypeParameter; }
            set { _InstanceTypeParameter = value; RaisePropertyChanged(nameof(InstanceTypeParameter)); }
        }

        public string SecurityGroup
        {
            get { return _SecurityGroup; }
            set { _SecurityGroup = value; RaisePropertyChanged(nameof(SecurityGroup)); }
        }

        public string KeyPairName
        {

            get { return _KeyPairName; }
            set { _KeyPairName = value; RaisePropertyChanged(nameof(KeyPairName)); }
        }

        public string AvailabilityZone
        {
            get { return _AvailabilityZone; }
            set { _AvailabilityZone = value; RaisePropertyChanged(nameof(AvailabilityZone)); }
        }

        public AvaibilityZoneType AvaibilityZoneType
        {
            get { return _AvaibilityZoneType; }
            set { _AvaibilityZoneType = value; RaisePropertyChanged(nameof(AvaibilityZoneType)); }
        }

        public string NumberInstance
        {
            get { return _NumberInstance; }
            set { _NumberInstance = value; RaisePropertyChanged(nameof(NumberInstance)); }
        }

        public string Dataset
        {
            get { return _Dataset; }
            set { _Dataset = value; RaisePropertyChanged(nameof(Dataset)); }
        }


        public string KernalID
        {
            get { return _KernalID; }
            set { _KernalID = value; RaisePropertyChanged(nameof(KernalID)); }
        }

        public string RAMDiskID
        {
            get { return _RAMDiskID; }
            set { _RAMDiskID = value; RaisePropertyChanged(nameof(RAMDiskID)); }
        }

        public string UserData
        {
            get { return _UserData; }
            set { _UserData = value; RaisePropertyChanged(nameof(UserData)); }
        }

        public string SubnetID
        {
            get { return _SubnetID; }
            set { _SubnetID = value; RaisePropertyChanged(nameof(SubnetID)); }
        }

        public bool IsEnable
        {
            get { return _IsEnable; }
            set { _IsEnable = value; RaisePropertyChanged(nameof(IsEnable)); }
        }
        #endregion

        #region Required Properties

        public string RImageID
        {
            get { if (string.IsNullOrWhiteSpace(ImageID)) throw new MissingRequiredParameterException("IMAGEID"); return ImageID; }
        }

        public string RImageIDParameter
        {
            // Both image getters throw with IMAGEID, so the error names the key whichever of the
            // two the caller reads.
            get { if (string.IsNullOrWhiteSpace(ImageIDParameter)) throw new MissingRequiredParameterException("IMAGEID"); return ImageIDParameter; }
        }

        public string RInstanceType
        {
            get { if (string.IsNullOrWhiteSpace(InstanceType)) throw new MissingRequiredParameterException("INSTANCETYPE"); return InstanceType; }
        }

        public string RInstanceTypeParameter
        {
            get { if (string.IsNullOrWhiteSpace(InstanceTypeParameter)) throw new MissingRequiredParameterException("INSTANCETYPE"); return InstanceTypeParameter; }
        }

        public string RSecurityGroup
        {
            get { if (string.IsNullOrWhiteSpace(SecurityGroup)) throw new MissingRequiredParameterException("SECURITYGROUP"); return SecurityGroup; }
        }

        public string RKeyPairName
        {
            get { if (string.IsNullOrWhiteSpace(KeyPairName)) throw new MissingRequiredParameterException("KEYPAIR"); return KeyPairName; }
        }

        public string RAvailabilityZone
        {
            get { if (string.IsNullOrWhiteSpace(AvailabilityZone)) throw new MissingRequiredParameterException("ZONE"); return AvailabilityZone; }
        }

        public int RNumberInstance
        {
            // Passes the TOTALINSTANCES key name and the raw text to GenericBinder.GetInt on each
            // read.
            get { return GenericBinder.GetInt("TOTALINSTANCES", NumberInstance); }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            AWSEC2ImageID amiImageName;
            AWSEC2InstanceType instanceType;

            // When IMAGEID exists, the raw text goes to ImageIDParameter and dashes are removed
            // before Enum.TryParse, so "ami-1234abcd" is tried as ami1234abcd; a match gives
            // ImageID the member's GetLabel text, anything else keeps the raw text. When absent,
            // ImageIDParameter keeps its earlier value and ImageID takes the default text passed
            // to GetString.
            if (p.Has("IMAGEID"))
            {
                ImageIDParameter = p.GetString("IMAGEID");
                string ImageId = p.GetString("IMAGEID").Replace("-", string.Empty);
                // This TryParse overload is case-sensitive, so an id differing from a member name
                // only in letter case falls to the raw-text branch.
                if (System.Enum.TryParse<AWSEC2ImageID>(ImageId, out amiImageName))
                {
                    ImageID = amiImageName.GetLabel();
                }
                else
                {
                    ImageID = p.GetString("IMAGEID");
                }
            }
            else
                ImageID = p.GetString("IMAGEID", "(ami-b232d0db) Getting Started on Fedora Core 8");

            // Same scheme for the instance type with dots removed instead: m1.small is tried as
            // m1small, and if the resulting label equals R.EnumLabelm1small, Save writes m1.small
            // back.
            if (p.Has("INSTANCETYPE"))
            {
                InstanceTypeParameter = p.GetString("INSTANCETYPE");
                string instanceTypeName = p.GetString("INSTANCETYPE").Replace(".", string.Empty);
                if (System.Enum.TryParse<AWSEC2InstanceType>(instanceTypeName, out instanceType))
                {
                    InstanceType = instanceType.GetLabel();
                }
                else
                {
                    InstanceType = p.GetString("INSTANCETYPE");
                }
            }
            else
                InstanceType = p.GetString("INSTANCETYPE", "(m1.small) Small (32-bit)");

            // SECURITYGROUP and KEYPAIR are read with no default; RSecurityGroup and RKeyPairName
            // reject them later if blank.
            SecurityGroup = p.GetString("SECURITYGROUP");
            KeyPairName = p.GetString("KEYPAIR");
            // Absent ZONE and TOTALINSTANCES take their defaults from Parameters.
            AvailabilityZone = p.GetString("ZONE", Parameters.Default_EC2AvailabilityZone);
            NumberInstance = p.GetString("TOTALINSTANCES", Parameters.Default_EC2NoOfInstances);
            // Optional values are read only when present, so previously held values survive an
            // absent key.
            if (p.Has("KernalID")) KernalID = p.GetString("KernalID");
            if (p.Has("RAMDISKID")) RAMDiskID = p.GetString("RAMDISKID");
            if (p.Has("USERDATA")) UserData = p.GetString("USERDATA");
            if (p.Has("SUBNETID")) SubnetID = p.GetString("SUBNETID");
            // GetBoolean reads the same key that Save fills with yes or null.
            if (p.Has("MONITORING")) IsEnable = p.GetBoolean("MONITORING");
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");

        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // ImageIDParameter is not consulted; the saved id is rebuilt from the display label
            // alone, so a change to ImageID is what reaches the block.
            string imageLabel = ImageID;
            // Labels are compared ignoring case under the invariant culture. Each branch pairs one
            // R label with its id, so supporting a new image means a branch here plus an enum
            // member for Load's TryParse.
            if (imageLabel.Equals(R.EnumLabelamib232d0db, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("IMAGEID", "ami-b232d0db");
            }
            else if (imageLabel.Equals(R.EnumLabelami22b0534b, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("IMAGEID", "ami-22b0534b");
            }
            else if (imageLabel.Equals(R.EnumLabelami2cb05345, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("IMAGEID", "ami-2cb05345");
            }
            else if (imageLabel.Equals(R.EnumLabelami84db39ed, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("IMAGEID", "ami-84db39ed");
            }
            else if (imageLabel.Equals(R.EnumLabelami86db39ef, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("IMAGEID", "ami-86db39ef");
            }
            else if (imageLabel.Equals(R.EnumLabelami69c32f00, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("IMAGEID", "ami-69c32f00");
            }
            else if (imageLabel.Equals(R.EnumLabelami45c22e2c, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("IMAGEID", "ami-45c22e2c");
            }
            else if (imageLabel.Equals(R.EnumLabelamicdc22ea4, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("IMAGEID", "ami-cdc22ea4");
            }
            else if (imageLabel.Equals(R.EnumLabelami2bc32f42, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("IMAGEID", "ami-2bc32f42");
            }
            else
            {
                // Text matching no label, such as an id that Load couldn't parse or one typed by
                // hand, is written back unchanged.
                p.Set("IMAGEID", ImageID);
            }

            // Same label-to-id mapping for the instance type, using the instance type labels on R.
            string instanceTypeLabel = InstanceType;
            if (instanceTypeLabel.Equals(R.EnumLabelm1small, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("INSTANCETYPE", "m1.small");
            }
            else if (instanceTypeLabel.Equals(R.EnumLabelc1medium, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("INSTANCETYPE", "c1.medium");
            }
            else if (instanceTypeLabel.Equals(R.EnumLabelm1large, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("INSTANCETYPE", "m1.large");
            }
            else if (instanceTypeLabel.Equals(R.EnumLabelm1xlarge, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("INSTANCETYPE", "m1.xlarge");
            }
            else if (instanceTypeLabel.Equals(R.EnumLabelm2xlarge, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("INSTANCETYPE", "m2.xlarge");
            }
            else if (instanceTypeLabel.Equals(R.EnumLabelm22xlarge, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("INSTANCETYPE", "m2.2xlarge");
            }
            else if (instanceTypeLabel.Equals(R.EnumLabelm24xlarge, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("INSTANCETYPE", "m2.4xlarge");
            }
            else if (instanceTypeLabel.Equals(R.EnumLabelc1xlarge, System.StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set("INSTANCETYPE", "c1.xlarge");
            }
            else
            {
                // Unmatched text, including an id Load kept raw, passes through unchanged.
                p.Set("INSTANCETYPE", InstanceType);
            }

            p.Set("SECURITYGROUP", SecurityGroup);
            p.Set("KEYPAIR", KeyPairName);
            p.Set("ZONE", AvailabilityZone);
            // Saved as the text held, not the converted int.
            p.Set("TOTALINSTANCES", NumberInstance);
            // Optional keys are written with a false third argument, unlike the required keys
            // above; Load reads each of them only when present.
            p.Set("KernalID", KernalID, false);
            p.Set("RAMDISKID", RAMDiskID, false);
            p.Set("USERDATA", UserData, false);
            p.Set("SUBNETID", SubnetID, false);
            // The flag is saved as the text yes when set and as null otherwise, under the key Load
            // reads back through GetBoolean.
            if (IsEnable)
            {
                p.Set("MONITORING", "yes");
            }
            else
            {
                p.Set("MONITORING", null);
            }
            // Result dataset name, the optional key Load reads only when present.
            p.Set("RESULTDATASET", Dataset, false);
        }
        #endregion
    
    }
}
