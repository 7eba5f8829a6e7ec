/*
 * Reads and writes the result dataset name under RESULTDATASET, after the base session settings.
 * RDataset throws MissingRequiredParameterException with that key when the name is null, empty or
 * whitespace.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for listing key pairs; the only value is the result dataset name.
  /// </summary>
  public class ListKeyPairsBinder: SessionBinder {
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
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      // Written even when blank. Validation happens only through RDataset.
      p.Set("RESULTDATASET", Dataset);
    }
  }
}
