/*
 * Moves a security group permission's settings between a saved parameter block and notifying
 * properties, in an address-range form or a source-group form. Load assumes the address-range form
 * and moves to the source-group form only when SOURCEGROUP is present, reading that form's keys
 * alone. Save looks only at CIDRIPPermission, writes the chosen form's keys and nulls the rest,
 * and sets PairPermission to the opposite flag. The R-prefixed getters reject blank text with the
 * saved key name, and the port getters hand the raw text to GenericBinder.GetInt.
 */
namespace BelveNex.Plugins.Amazon.Binders.EC2
{
    #region using statements

    using BelveNex.Plugins.Amazon.Actions;
    using BelveNex.Plugins.Amazon.Binders.EC2;

    #endregion

    /// <summary>
    /// Closes a security group rule in one of two mutually exclusive forms: an address range with
    /// protocol and ports, or a source group with its owner. This class mirrors the authorize step
    /// key for key, so saved steps of either kind share one layout.
    /// </summary>
    public class RevokeSecurityGroupBinder : SessionBinder
    {
        #region Fields

        private string _SecurityGroup;
        private string _UserID;
        /// <summary>
        /// Form selector, true for the address-range form; whenever Load or Save runs,
        /// _PairPermission is set to its opposite.
        /// </summary>
        private bool _CIDRIPPermission;
        private IPProtocolType _IPProtocolType;
        private string _CIDRIP;
        /// <summary>
        /// Ports are kept as text; only RFromPort and RToPort convert them.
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
            get { if (string.IsNullOrWhiteSpace(SourceSecurityGroup)) throw new MissingRequiredParameterException("SOURCEGROUP"); return SourceSecurityGroup; }
        }

        public string RSourceOwnerID
        {
            // Uses the SOURCEOWNERID key in its message, as Load and Save do.
            get { if (string.IsNullOrWhiteSpace(SourceOwnerID)) throw new MissingRequiredParameterException("SOURCEOWNERID"); return SourceOwnerID; }
        }

        public string RCIDRIP
        {
            get { if (string.IsNullOrWhiteSpace(CIDRIP)) throw new MissingRequiredParameterException("CIDRIP"); return CIDRIP; }
        }

        public int RFromPort
        {
            // Converts on every read; the text in FromPort stays unparsed until then.
            get { return GenericBinder.GetInt("FROMPORT", FromPort); }
        }

        public int RToPort
        {
            // ToPORT is the exact key text Load and Save use for the upper port; the three must
            // stay identical.
            get { return GenericBinder.GetInt("ToPORT", ToPort); }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // The address-range form is the starting point, so a block without SOURCEGROUP needs
            // no further flag change.
            CIDRIPPermission = true;
            PairPermission = false;
            // The protocol is read before the branch, with TCP as the default passed, so the
            // source-group form also ends with a protocol value.
            IPProtocolType = p.GetEnum<IPProtocolType>("IPPROTOCOL", IPProtocolType.TCP, false);

            SecurityGroup = p.GetString("SECURITYGROUP");
            UserID = p.GetString("USERID");
            // Example: a block with SOURCEGROUP and SOURCEOWNERID but no CIDRIP ends with
            // CIDRIPPermission false and PairPermission true, while CIDRIP and the ports keep
            // their values from before Load.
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
                // Address-range form: the source-group properties are not touched, so they keep
                // earlier values.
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
            // The branch depends on CIDRIPPermission only; each branch rewrites both flags, so
            // setting CIDRIPPermission alone is enough to switch forms before saving.
            if (CIDRIPPermission)
            {
                CIDRIPPermission = true;
                PairPermission = false;
                // The enum value is handed to Set directly and read back by GetEnum in Load.
                p.Set("IPPROTOCOL",IPProtocolType);
                p.Set("CIDRIP", CIDRIP);
                p.Set("FROMPORT", FromPort);
                p.Set("ToPORT", ToPort);
                // Saving the address-range form writes null to both source-group keys.
                p.Set("SOURCEGROUP", null);
                p.Set("SOURCEOWNERID", null);
            }
            else
            {
                CIDRIPPermission = false;
                PairPermission = true;
                p.Set("SOURCEGROUP", SourceSecurityGroup);
                p.Set("SOURCEOWNERID", SourceOwnerID);                    
                // Saving the source-group form writes null to the protocol, range and both port
                // keys.
                p.Set("IPPROTOCOL", null);
                p.Set("CIDRIP", null);
                p.Set("FROMPORT", null);
                p.Set("ToPORT", null);
            }
        }
        #endregion
    }
}
