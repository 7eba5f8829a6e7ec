/*
 * Reads and writes the snapshot-listing settings under RESULTDATASET, OWNER, SNAPSHOTID and
 * RESTOREABLEBY, after the base session settings. Owner and dataset are always read and written
 * and have checked getters. The two filters are read only when their key exists, and they are
 * saved through the three-argument Set with false.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for listing snapshots; owner and result dataset are required, while snapshot identifier
  /// and restore permission are optional filters.
  /// </summary>
  public class ListSnapShotsBinder: SessionBinder {
    public string SnapShotID {
      get {return this._SnapShotID;}
      set {this._SnapShotID = value; RaisePropertyChanged("SnapShotID");}
    }private string _SnapShotID;
    public string Owner {
      get {return this._Owner;}
      set {this._Owner = value; RaisePropertyChanged("Owner");}
    }private string _Owner;
    /// <summary>
    /// Stored under the key RESTOREABLEBY, whose spelling differs from the property name. Load and
    /// Save must keep using that exact key.
    /// </summary>
    public string RestorableBy {
      get {return this._RestorableBy;}
      set {this._RestorableBy = value; RaisePropertyChanged("RestorableBy");}
    }private string _RestorableBy;
    public string Dataset { get => _Dataset; set { _Dataset = value; RaisePropertyChanged("Dataset"); } }
    private string _Dataset;

    /// <summary>
    /// Throws MissingRequiredParameterException with OWNER when the owner is null, empty or
    /// whitespace. Because Load supplies a default, this mainly fires when the property is cleared
    /// after loading.
    /// </summary>
    public string ROwner {
      get {
        if (String.IsNullOrWhiteSpace(this.Owner)) throw new MissingRequiredParameterException("OWNER");
        return this.Owner;
      }
    }

    public string RDataset {
      get {
        if (String.IsNullOrWhiteSpace(Dataset)) throw new MissingRequiredParameterException("RESULTDATASET");
        return Dataset;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      Dataset = p.GetString("RESULTDATASET");
      // A missing OWNER key falls back to Actions.Parameters.Default_Owner through GetString's
      // default argument.
      Owner = p.GetString("OWNER", Actions.Parameters.Default_Owner);
      if (p.Has("SNAPSHOTID")) SnapShotID = p.GetString("SNAPSHOTID");
      if (p.Has("RESTOREABLEBY")) RestorableBy = p.GetString("RESTOREABLEBY");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("RESULTDATASET", Dataset);
      // The owner is always written with the two-argument Set, even when it equals the default.
      p.Set("OWNER", Owner);
      p.Set("SNAPSHOTID", SnapShotID, false);
      p.Set("RESTOREABLEBY", RestorableBy, false);
    }
  }
}
