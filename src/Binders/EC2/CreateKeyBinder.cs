/*
 * Reads and writes the key-pair creation settings under the KEYPAIR, FILE and OVERWRITEFILE keys,
 * with the base session settings handled first. The key strings appear as literals in Load, Save
 * and the R getters, so they must be changed in all three places together.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for creating a key pair and writing it to a file, with an optional overwrite flag.
  /// </summary>
  public class CreateKeyBinder : SessionBinder {
    public string KeyPairName {
      get {return this._KeyPairName;}
      set {this._KeyPairName = value; RaisePropertyChanged("KeyPairName");}
    }private string _KeyPairName;
    public string FilePath {
      get {return this._FilePath;}
      set {this._FilePath = value; RaisePropertyChanged("FilePath");}
    }private string _FilePath;
    public bool IsOverwrite {
      get {return this._IsOverwrite;}
      set {this._IsOverwrite = value; RaisePropertyChanged("IsOverwrite");}
    }private bool _IsOverwrite;

    public string RKeyPairName {
      get {
        // Throws MissingRequiredParameterException with KEYPAIR when the name is null, empty or
        // whitespace. RFilePath below does the same with FILE.
        if (String.IsNullOrWhiteSpace(KeyPairName)) throw new MissingRequiredParameterException("KEYPAIR");
        return KeyPairName;
      }
    }
    public string RFilePath {
      get {
        if (String.IsNullOrWhiteSpace(FilePath)) throw new MissingRequiredParameterException("FILE");
        return FilePath;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      KeyPairName = p.GetString("KEYPAIR");
      FilePath = p.GetString("FILE");
      // Read only when the key exists, so an absent OVERWRITEFILE leaves IsOverwrite unchanged
      // rather than resetting it to false.
      if (p.Has("OVERWRITEFILE")) IsOverwrite = p.GetBoolean("OVERWRITEFILE");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set("KEYPAIR", KeyPairName);
      p.Set("FILE", FilePath);
      // True is stored as "yes", and false sets the key to null instead of writing a false value.
      if (IsOverwrite) p.Set("OVERWRITEFILE", "yes"); else p.Set("OVERWRITEFILE", null);
    }
  }
}
