/*
 * Reads and writes the image-listing settings, after the base session settings. RESULTDATASET is
 * always read and written, and the dataset is checked through RDataset. IMAGEID, EXECUTEBY and
 * OWNER are optional filters. They are read only when their key exists and are saved through the
 * three-argument Set with false. The property ExecutableBy is stored under the key EXECUTEBY, so
 * the property name and the key differ.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for listing images into a result dataset, with optional image, executable-by and owner
  /// filters.
  /// </summary>
  public class ListImagesBinder : SessionBinder {
    public string ImageID {get => _ImageID;set {_ImageID=value;RaisePropertyChanged("ImageID");}}private string _ImageID;
    public string ExecutableBy {get => _ExecutableBy;set {_ExecutableBy=value;RaisePropertyChanged("ExecutableBy");}}private string _ExecutableBy;
    public string Owner {get => _Owner;set {_Owner=value;RaisePropertyChanged("Owner");}}private string _Owner;
    public string Dataset { get => _Dataset; set { _Dataset = value; RaisePropertyChanged("Dataset"); } }
    private string _Dataset;

    public string RDataset
    {
      get
      {
        // Throws MissingRequiredParameterException with RESULTDATASET when the name is null, empty
        // or whitespace. None of the filters are checked.
        if (String.IsNullOrWhiteSpace(Dataset)) throw new MissingRequiredParameterException("RESULTDATASET");
        return Dataset;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      Dataset = p.GetString("RESULTDATASET");
      // Of the three filters, only the image identifier passes String.Empty as GetString's
      // default. The other two use the one-argument form.
      if(p.Has("IMAGEID")) ImageID = p.GetString("IMAGEID",String.Empty);
      if(p.Has("EXECUTEBY")) ExecutableBy = p.GetString("EXECUTEBY");
      if(p.Has("OWNER")) Owner = p.GetString("OWNER");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("RESULTDATASET", Dataset);
      p.Set("IMAGEID", ImageID, false);
      p.Set("EXECUTEBY", ExecutableBy, false);
      p.Set("OWNER", Owner, false);
    }
  }
}
