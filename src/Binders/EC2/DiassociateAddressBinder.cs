/*
 * Reads and writes the address under PUBLICIP, after the base session settings. RPublicIP throws
 * MissingRequiredParameterException with PUBLICIP when the value is null, empty or whitespace.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for releasing a public address from its instance; the address is required.
  /// </summary>
  public class DiassociateAddressBinder : SessionBinder {
    public string PublicIP {
      get {return this._PublicIP;}
      set {this._PublicIP = value; RaisePropertyChanged("PublicIP");}
    }private string _PublicIP;

    public string RPublicIP {
      get {
        if (String.IsNullOrWhiteSpace(PublicIP)) throw new MissingRequiredParameterException("PUBLICIP");
        return PublicIP;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      PublicIP = p.GetString("PUBLICIP");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      // Written even when blank, and it is validated only through RPublicIP, not here.
      p.Set("PUBLICIP", PublicIP);
    }
  }
}
