/*
 * Reads and writes the volume identifier under VOLUMEID, after the base session settings.
 * RVolumeID throws MissingRequiredParameterException with VOLUMEID when the identifier is null,
 * empty or whitespace.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for deleting one volume, identified by VOLUMEID.
  /// </summary>
  public class DeleteVolumeBinder : SessionBinder{
    public string VolumeID {get => _VolumeID;set {_VolumeID=value;RaisePropertyChanged("VolumeID");}}private string _VolumeID;

    public string RVolumeID
    {
      get
      {
        if (String.IsNullOrWhiteSpace(VolumeID)) throw new MissingRequiredParameterException("VOLUMEID");
        return VolumeID;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      VolumeID = p.GetString("VOLUMEID");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      // Written unconditionally. The identifier is checked only when RVolumeID is read.
      p.Set("VOLUMEID", VolumeID);
    }
  }
}
