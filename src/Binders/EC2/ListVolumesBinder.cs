using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for listing volumes into a named result dataset, optionally narrowed to one volume.
  /// </summary>
  public class ListVolumesBinder : SessionBinder {
    public string VolumeID { get => _VolumeID; set { _VolumeID = value; RaisePropertyChanged("VolumeID"); } }
    private string _VolumeID;
    public string Dataset { get => _Dataset; set { _Dataset = value; RaisePropertyChanged("Dataset"); } }
    private string _Dataset;

    /// <summary>
    /// The dataset name is required; whitespace alone counts as missing.
    /// </summary>
    public string RDataset {
      get {
        if (String.IsNullOrWhiteSpace(Dataset)) throw new MissingRequiredParameterException("RESULTDATASET");
        return Dataset;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      Dataset = p.GetString("RESULTDATASET");
      // The volume filter is read only when the key exists, so an absent key leaves the property
      // unchanged.
      if (p.Has("VOLUMEID")) VolumeID = p.GetString("VOLUMEID");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("RESULTDATASET", Dataset);
      // An empty filter is not written, which keeps the key absent and means no narrowing on
      // reload.
      p.Set("VOLUMEID", VolumeID, false);
    }
  }
}
