/*
 * Reads and writes the settings for creating a volume, after the base session settings. The keys
 * are SIZE and ZONE, which are required through checked getters, and SNAPSHOTID and RESULTDATASET,
 * which are optional. The key strings are literals repeated in Load, Save and the checked getters.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for creating a volume; size and zone are required, and a source snapshot and result
  /// dataset are optional.
  /// </summary>
  public class CreateVolumeBinder : SessionBinder{
    /// <summary>
    /// Kept as text. RVolumeSize checks only that the value is not blank and does not parse it as a
    /// number.
    /// </summary>
    public string VolumeSize {
      get {return this._VolumeSize;}
      set {this._VolumeSize = value; RaisePropertyChanged("VolumeSize");}
    }private string _VolumeSize;
    public string AvailabilityZone {
      get {return this._AvailabilityZone;}
      set {this._AvailabilityZone = value; RaisePropertyChanged("AvailabilityZone");}
    }private string _AvailabilityZone;
    public string SnapShotID {
      get {return this._SnapShotID;}
      set {this._SnapShotID = value; RaisePropertyChanged("SnapShotID");}
    }private string _SnapShotID;
    public string Dataset { get => _Dataset; set { _Dataset = value; RaisePropertyChanged("Dataset"); } }
    private string _Dataset;

    public string RVolumeSize
    {
      get
      {
        if (String.IsNullOrWhiteSpace(VolumeSize)) throw new MissingRequiredParameterException("SIZE");
        return VolumeSize;
      }
    }

    public string RAvailabilityZone
    {
      get
      {
        if (String.IsNullOrWhiteSpace(AvailabilityZone)) throw new MissingRequiredParameterException("ZONE");
        return AvailabilityZone;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      VolumeSize = p.GetString("SIZE");
      // The zone falls back to Actions.Parameters.Default_EC2AvailabilityZone through GetString's
      // default argument.
      AvailabilityZone = p.GetString("ZONE", Actions.Parameters.Default_EC2AvailabilityZone);
      // The optional values are read only when their key exists. An absent key keeps whatever the
      // property already holds.
      if (p.Has("SNAPSHOTID")) SnapShotID = p.GetString("SNAPSHOTID");
      if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("SIZE", VolumeSize);
      p.Set("ZONE", AvailabilityZone);
      // The optional values go through the three-argument Set, passing false, while SIZE and ZONE
      // use the two-argument form.
      p.Set("SNAPSHOTID", SnapShotID, false);
      p.Set("RESULTDATASET", Dataset, false);
    }
  }
}
