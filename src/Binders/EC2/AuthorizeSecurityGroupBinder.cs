/*
 * Moves a security group permission's settings between a saved parameter block and notifying
 * properties, in either an address-range form or a source-group form. Load starts in the
 * address-range form and switches to the source-group form only when the block has SOURCEGROUP,
 * reading just that form's keys. Save branches on CIDRIPPermission alone, writes that form's keys,
 * writes null to the other form's keys and resets PairPermission to the opposite flag. Ports stay
 * as text until RFromPort or RToPort convert them through GenericBinder.GetInt.
 */
namespace BelveNex.Plugins.Amazon.Binders.EC2
{
    #region using statements

    using BelveNex.Plugins.Amazon.Binders;
    using BelveNex.Plugins.Amazon.Actions;

    #endregion

    /// <summary>
    /// Opens a security group rule in one of two mutually exclusive forms: an address range with protocol
    /// and ports, or a source group with its owner. CIDRIPPermission and PairPermission pick the
    /// form and are kept as opposites.
    /// </summary>
    public class AuthorizeSecurityGroupBinder : SessionBinder
    {
        #region Fields

        private string _SecurityGroup;
        private string _UserID;
        /// <summary>
        /// True selects the address-range form; Load and Save set it together with _PairPermission.
        /// </summary>
        private bool _CIDRIPPermission;
        private IPProtocolType _IPProtocolType;
        private string _CIDRIP;
        /// <summary>
        /// Port values are held as raw text; conversion to int happens only in RFromPort and
        /// RToPort.
        /// </summary>
        private string _FromPort;
        private string _ToPort;
        private bool _PairPermission;
        private string _SourceSecurityGroup;
        private string _SourceOwnerID;

        #endregion

        #region Properties
        public string SecurityGroup
        {
            get { return _SecurityGroup; }
            set { _SecurityGroup = value; RaisePropertyChanged(nameof(SecurityGroup)); }
        }

        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; RaisePropertyChanged(nameof(UserID)); }
        }

        public bool CIDRIPPermission
        {
            get { return _CIDRIPPermission; }
            set { _CIDRIPPermission = value; RaisePropertyChanged(nameof(CIDRIPPermission)); }
        }

        public IPProtocolType IPProtocolType
        {
            get { return _IPProtocolType; }
            set { _IPProtocolType = value; RaisePropertyChanged(nameof(IPProtocolType)); }

        }

        public string CIDRIP
        {
            get { return _CIDRIP; }
            set { _CIDRIP = value; RaisePropertyChanged(nameof(CIDRIP)); }
        }

        public string FromPort
        {
            get { return _FromPort; }
            set { _FromPort = value; RaisePropertyChanged(nameof(FromPort)); }
        }

        public string ToPort
        {
            get { return _ToPort; }
            set { _ToPort = value; RaisePropertyChanged(nameof(ToPort)); }
        }

        public bool PairPermission
        {
            get { return _PairPermission; }
            set { _PairPermission = value; RaisePropertyChanged(nameof(PairPermission)); }
        }

        public string SourceSecurityGroup
        {
            get { return _SourceSecurityGroup; }
            set { _SourceSecurityGroup = value; RaisePropertyChanged(nameof(SourceSecurityGroup)); }
        }

        public string SourceOwnerID
        {
            get { return _SourceOwnerID; }
            set { _SourceOwnerID = value; RaisePropertyChanged(nameof(SourceOwnerID)); }
        }

        #endregion

        #region Required Properties

        public string RSecurityGroup
        {
            get { if (string.IsNullOrWhiteSpace(SecurityGroup)) throw new MissingRequiredParameterException("SECURITYGROUP"); return SecurityGroup; }
        }

        public string RUserID
        {
            get { if (string.IsNullOrWhiteSpace(UserID)) throw new MissingRequiredParameterException("USERID"); return UserID; }
        }

        public string RSourceSecurityGroup
        {
            // Throws with SOURCEGROUP, the key Load and Save use, not the property name.
            get { if (string.IsNullOrWhiteSpace(SourceSecurityGroup)) throw new MissingRequiredParameterException("SOURCEGROUP"); return SourceSecurityGroup; }
        }

        public string RSourceOwnerID
        {
            get { if (string.IsNullOrWhiteSpace(SourceOwnerID)) throw new MissingRequiredParameterException("SOURCEOWNERID"); return SourceOwnerID; }
        }

        public string RCIDRIP
        {
            get { if (string.IsNullOrWhiteSpace(CIDRIP)) throw new MissingRequiredParameterException("CIDRIP"); return CIDRIP; }
        }

        public int RFromPort
        {
            // Passes the key name with the raw text to GenericBinder.GetInt, so each read converts
            // afresh from FromPort.
            get { return GenericBinder.GetInt("FROMPORT", FromPort); }
        }

        public int RToPort
        {
            // The key text ToPORT here must match the spelling Load and Save use for the upper
            // port.
            get { return GenericBinder.GetInt("ToPORT", ToPort); }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // Defaults to the address-range form before any key is read, so the branch below only
            // has to switch when SOURCEGROUP appears.
            CIDRIPPermission = true;
            PairPermission = false;
            // Read ahead of the branch so the protocol gets a value, with TCP as the default
            // passed, in the source-group form too.
            IPProtocolType = p.GetEnum<IPProtocolType>("IPPROTOCOL", IPProtocolType.TCP, false);

            SecurityGroup = p.GetString("SECURITYGROUP");
            UserID = p.GetString("USERID");
            // Presence of SOURCEGROUP alone picks the form. For a block holding SOURCEGROUP and
            // SOURCEOWNERID, the flags become false and true, and CIDRIP and both ports keep
            // whatever they held before Load.
            if (p.Has("SOURCEGROUP"))
            {
                CIDRIPPermission = false;
                PairPermission = true;
                SourceSecurityGroup = p.GetString("SOURCEGROUP");
                SourceOwnerID = p.GetString("SOURCEOWNERID");
            }
            else
            {
                CIDRIPPermission = true;
                PairPermission = false;
                IPProtocolType = p.GetEnum<IPProtocolType>("IPPROTOCOL", IPProtocolType.TCP, false);
                // Without SOURCEGROUP the source-group properties are left as they were and only
                // the address-range keys are read.
                CIDRIP = p.GetString("CIDRIP");
                FromPort = p.GetString("FROMPORT");
                ToPort = p.GetString("ToPORT");

            }



        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("SECURITYGROUP", SecurityGroup);
            p.Set("USERID", UserID);
            // Only CIDRIPPermission is tested; PairPermission is overwritten to its opposite in
            // each branch, so a caller that changed just one flag ends with a matching pair after
            // saving.
            if (CIDRIPPermission)
            {
                CIDRIPPermission = true;
                PairPermission = false;
                // The enum value itself is passed, matching the GetEnum read in Load.
                p.Set("IPPROTOCOL",IPProtocolType);
                p.Set("CIDRIP", CIDRIP);
                p.Set("FROMPORT", FromPort);
                p.Set("ToPORT", ToPort);
                p.Set("SOURCEGROUP", null);
                p.Set("SOURCEOWNERID", null);
            }
            else
            {
                CIDRIPPermission = false;
                PairPermission = true;
                // Source-group form: the address-range keys, protocol included, are written as
                // null after the group and owner.
                p.Set("SOURCEGROUP", SourceSecurityGroup);
                p.Set("SOURCEOWNERID", SourceOwnerID);                    
                p.Set("IPPROTOCOL", null);
                p.Set("CIDRIP", null);
                p.Set("FROMPORT", null);
                p.Set("ToPORT", null);
            }
        }
        #endregion
    }
}
