/*
 * Reads and writes a required result dataset name and an optional instance identifier filter,
 * after the base session settings. RDataset throws MissingRequiredParameterException with
 * RESULTDATASET when the name is null, empty or whitespace. The instance identifier has no checked
 * getter.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for listing instances into a result dataset, optionally narrowed to one instance
  /// identifier.
  /// </summary>
  public class ListRunningInstancesBinder: SessionBinder {
    public string InstanceID {
      get {return this._InstanceID;}
      set {this._InstanceID = value; RaisePropertyChanged("InstanceID");}
    }private string _InstanceID;
    public string Dataset { get => _Dataset; set { _Dataset = value; RaisePropertyChanged("Dataset"); } }
    private string _Dataset;

    public string RDataset {
      get {
        if (String.IsNullOrWhiteSpace(Dataset)) throw new MissingRequiredParameterException("RESULTDATASET");
        return Dataset;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      Dataset = p.GetString("RESULTDATASET");
      // Read only when INSTANCEID exists, so an absent key keeps the current value instead of
      // clearing it.
      if (p.Has("INSTANCEID")) InstanceID = p.GetString("INSTANCEID");
    }
    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("RESULTDATASET", Dataset);
      // The filter is saved through the three-argument Set with false, unlike the dataset, which
      // uses the two-argument form.
      p.Set("INSTANCEID", InstanceID, false);
    }
  }
}
