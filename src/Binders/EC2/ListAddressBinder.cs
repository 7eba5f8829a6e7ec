/*
 * Holds the settings for listing addresses: a required result dataset name and an optional public
 * address filter. Load and Save handle the base session settings first. RDataset throws
 * MissingRequiredParameterException with RESULTDATASET when the name is null, empty or whitespace.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  public class ListAddressBinder: SessionBinder {
    public string PublicIP {
      get {return this._PublicIP;}
      set {this._PublicIP = value; RaisePropertyChanged("PublicIP");}
    }private string _PublicIP;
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
      // The filter is read only when PUBLICIP exists, so an absent key leaves the property
      // unchanged.
      if (p.Has("PUBLICIP")) PublicIP = p.GetString("PUBLICIP");
    }
    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("RESULTDATASET", Dataset);
      // The optional filter uses the three-argument Set with false, while the dataset always uses
      // the two-argument form.
      p.Set("PUBLICIP", PublicIP, false);
    }
  }
}
