using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for deleting a login key by name.
  /// </summary>
  public class DeleteKeyPairBinder : SessionBinder {
    public string KeypairName {
      get {return this._KeypairName;}
      set {this._KeypairName = value; RaisePropertyChanged("KeypairName");}
    }private string _KeypairName;

    /// <summary>
    /// Throws with key KEYPAIR when the name is blank or whitespace.
    /// </summary>
    public string RKeypairName {
      get {
        if (String.IsNullOrWhiteSpace(KeypairName)) throw new MissingRequiredParameterException("KEYPAIR");
        return KeypairName;
      }
    }
    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      KeypairName = p.GetString("KEYPAIR");
    }
    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      // Written unconditionally; the same KEYPAIR key is used by the create settings.
      p.Set("KEYPAIR", KeypairName);
    }
  }
}
