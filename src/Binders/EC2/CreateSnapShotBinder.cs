using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for creating a snapshot of a volume; the volume is required, and description and result dataset are
  /// optional.
  /// </summary>
  public class CreateSnapShotBinder : SessionBinder {
    public string VolumeID {
      get {return this._VolumeID;}
      set {this._VolumeID = value; RaisePropertyChanged("VolumeID");}
    }private string _VolumeID;
    public string Description {
      get {return this._Description;}
      set {this._Description = value; RaisePropertyChanged("Description");}
    }private string _Description;
    public string Dataset { get => _Dataset; set { _Dataset = value; RaisePropertyChanged("Dataset"); } }
    private string _Dataset;

    /// <summary>
    /// Throws for a blank volume identifier; description and dataset are never checked.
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
      // Optional values are read only when their key exists.
      if (p.Has("SNAPSHOTDESC")) Description = p.GetString("SNAPSHOTDESC");
      if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("VOLUMEID", VolumeID);
      // Empty description and dataset are dropped from the saved step.
      p.Set("SNAPSHOTDESC", Description, false);
      p.Set("RESULTDATASET", Dataset, false);
    }
  }
}
