/*
 * Moves three text settings, a volume ID, an instance ID and a device name, between a saved
 * parameter block and notifying properties. Load reads VOLUMEID, INSTANCEID and DEVICE after the
 * base class loads its keys, and Save writes the same three after the base class saves. The
 * R-prefixed getters each throw MissingRequiredParameterException with their key name when the
 * value is null, empty or whitespace.
 */
namespace BelveNex.Plugins.Amazon.Binders.EC2
{
    #region using statements

    using BelveNex.Plugins.Amazon.Binders;
    using BelveNex.Plugins.Amazon.Actions;

    #endregion

    /// <summary>
    /// Holds the volume, the target instance and the device name to attach it under.
    /// </summary>
    public class AttachVolumeBinder : SessionBinder
    {
        #region Fields

        private string _VolumeID;
        private string _InstanceID;
        private string _Device;

        #endregion

        #region Properties
     

        public string VolumeID
        {
            get { return _VolumeID; }
            set { _VolumeID = value; RaisePropertyChanged(nameof(VolumeID)); }
        }

        public string InstanceID
        {
            get { return _InstanceID; }
            set { _InstanceID = value; RaisePropertyChanged(nameof(InstanceID)); }
        }

        public string Device
        {
            get { return _Device; }
            set { _Device = value; RaisePropertyChanged(nameof(Device)); }
        }

        #endregion

        #region Required Properties

        /// <summary>
        /// Checks only for blank text; no format check is made on the ID.
        /// </summary>
        public string RVolumeID
        {
            get { if (string.IsNullOrWhiteSpace(VolumeID)) throw new MissingRequiredParameterException("VOLUMEID"); return VolumeID; }
        }

        public string RInstanceID
        {
            get { if (string.IsNullOrWhiteSpace(InstanceID)) throw new MissingRequiredParameterException("INSTANCEID"); return InstanceID; }
        }

        public string RDevice
        {
            // A whitespace-only device such as " " counts as missing, the same as null.
            get { if (string.IsNullOrWhiteSpace(Device)) throw new MissingRequiredParameterException("DEVICE"); return Device; }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // GetString is called for each key without a default, so the value for an absent key
            // comes from GetString itself.
            VolumeID = p.GetString("VOLUMEID");
            InstanceID = p.GetString("INSTANCEID");
            Device = p.GetString("DEVICE");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("VOLUMEID", VolumeID);
            p.Set("INSTANCEID", InstanceID);
            p.Set("DEVICE", Device);
        }
        #endregion
    }
}
