using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for detaching a volume; only the volume identifier is required, while instance, device and
  /// force are optional.
  /// </summary>
  public class DetachVolumeBinder : SessionBinder {
    public string VolumeID {
      get {return this._VolumeID;}
      set {this._VolumeID = value; RaisePropertyChanged("VolumeID");}
    }private string _VolumeID;
    public string InstanceID {
      get {return this._InstanceID;}
      set {this._InstanceID = value; RaisePropertyChanged("InstanceID");}
    }private string _InstanceID;
    public string Device {
      get {return this._Device;}
      set {this._Device = value; RaisePropertyChanged("Device");}
    }private string _Device;
    public bool IsForce {
      get {return this._IsForce;}
      set {this._IsForce = value; RaisePropertyChanged("IsForce");}
    }private bool _IsForce;

    /// <summary>
    /// Only the volume is enforced; instance and device may be left empty.
    /// </summary>
    public string RVolumeID {
      get {
        if (String.IsNullOrWhiteSpace(VolumeID)) throw new MissingRequiredParameterException("VOLUMEID");
        return VolumeID;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      VolumeID = p.GetString("VOLUMEID");
      if (p.Has("INSTANCEID")) InstanceID = p.GetString("INSTANCEID");
      if (p.Has("DEVICE")) Device = p.GetString("DEVICE");
      // IsForce stays at its current value, false on a new object, when FORCE is absent.
      if (p.Has("FORCE")) IsForce = p.GetBoolean("FORCE");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("VOLUMEID", VolumeID);
      p.Set("INSTANCEID", InstanceID, false);
      p.Set("DEVICE", Device, false);
      // Only true is stored, as "yes"; false is expressed by leaving the key out, which Load reads
      // back as no change.
      if (IsForce) p.Set("FORCE", "yes"); else p.Set("FORCE", null);
    }
  }
}
