using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for deleting one snapshot, identified by SNAPSHOTID.
  /// </summary>
  public class DeleteSnapShotBinder : SessionBinder{
    public string SnapShotID {
      get {return this._SnapShotID;}
      set {this._SnapShotID = value; RaisePropertyChanged("SnapShotID");}
    }private string _SnapShotID;

    /// <summary>
    /// Throws for a blank or whitespace snapshot identifier.
    /// </summary>
    public string RSnapShotID {
      get {
        if (String.IsNullOrWhiteSpace(SnapShotID)) throw new MissingRequiredParameterException("SNAPSHOTID");
        return SnapShotID;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      SnapShotID = p.GetString("SNAPSHOTID");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      // Always written, even when empty, unlike the optional snapshot filter in the list settings.
      p.Set("SNAPSHOTID", SnapShotID);
    }
  }
}
