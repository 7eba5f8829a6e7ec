/*
 * Reads and writes the one key-pair name under KEYPAIR, after the base session settings.
 * RKeyPairName throws MissingRequiredParameterException with KEYPAIR when the name is null, empty
 * or whitespace.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for deleting a key pair by name.
  /// </summary>
  public class DeleteKeyPairBinder : SessionBinder {
    public string KeyPairName {
      get {return this._KeyPairName;}
      set {this._KeyPairName = value; RaisePropertyChanged("KeyPairName");}
    }private string _KeyPairName;

    public string RKeyPairName {
      get {
        if (String.IsNullOrWhiteSpace(KeyPairName)) throw new MissingRequiredParameterException("KEYPAIR");
        return KeyPairName;
      }
    }
    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      KeyPairName = p.GetString("KEYPAIR");
    }
    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      // Written as it stands. A blank name is rejected only when RKeyPairName is read.
      p.Set("KEYPAIR", KeyPairName);
    }
  }
}
