/*
 * Reads and writes a required result dataset name and an optional group name filter, after the
 * base session settings. The filter uses the same SECURITYGROUP key as the create and delete group
 * settings. RDataset throws with RESULTDATASET when the name is null, empty or whitespace.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for listing security groups into a result dataset, optionally narrowed to one group
  /// name.
  /// </summary>
  public class ListSecurityGroupsBinder: SessionBinder {
    public string GroupName {
      get {return this._GroupName;}
      set {this._GroupName = value; RaisePropertyChanged("GroupName");}
    }private string _GroupName;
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
      // Read only when SECURITYGROUP exists, so an absent key leaves GroupName unchanged.
      if (p.Has("SECURITYGROUP")) GroupName = p.GetString("SECURITYGROUP");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("RESULTDATASET", Dataset);
      // The optional filter goes through the three-argument Set with false, while the dataset is
      // always written with the two-argument form.
      p.Set("SECURITYGROUP", GroupName, false);
    }
  }
}
