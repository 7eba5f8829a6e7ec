/*
 * Reads and writes the instance identifier under INSTANCEID, after the base session settings.
 * RInstanceID throws MissingRequiredParameterException with INSTANCEID when the identifier is
 * null, empty or whitespace, and otherwise returns it unchanged.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for rebooting one instance; the instance identifier is the only value it holds.
  /// </summary>
  public class RebootInstanceBinder: SessionBinder {
    public string InstanceID {
      get {return this._InstanceID;}
      set {this._InstanceID = value; RaisePropertyChanged("InstanceID");}
    }private string _InstanceID;

    public string RInstanceID {
      get {
        if (String.IsNullOrWhiteSpace(this.InstanceID)) throw new MissingRequiredParameterException("INSTANCEID");
        return this.InstanceID;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      // Read unconditionally, so loading parameters without INSTANCEID overwrites any identifier
      // already set.
      this.InstanceID = p.GetString("INSTANCEID");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      // Saved even when blank. The check happens only through RInstanceID.
      p.Set("INSTANCEID", this.InstanceID);
    }
  }
}
