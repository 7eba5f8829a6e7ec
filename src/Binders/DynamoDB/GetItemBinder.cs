/*
 * Holds the settings for reading one DynamoDB item by key: the table, the hash key value and type,
 * an optional range key value and type, and the result dataset name. Load fills the properties
 * from an AmlParam after the base session settings are loaded, and Save writes them back after the
 * base settings. Every setter raises a change notification with the property's name. The
 * R-prefixed getters are the checked accessors, and each reports the same key constant that Load
 * and Save use.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB {
  public class GetItemBinder : SessionBinder {
    public const string PTable = "TABLE";
    public const string PHash = "HASH";
    public const string PHashType = "HASHTYPE";
    public const string PRange = "RANGE";
    public const string PRangeType = "RANGETYPE";
    /// <summary>
    /// The action maps the old spelling RESULTDATSET to this key, shared with the query and scan settings.
    /// </summary>
    public const string PResultDataset = "RESULTDATASET";

    public string Table {
      get {return this._Table;}
      set {this._Table = value; RaisePropertyChanged(nameof(Table));}
    }private string _Table;
    public string Hash {
      get {return this._Hash;}
      set {this._Hash = value; RaisePropertyChanged(nameof(Hash));}
    }private string _Hash;
    public Actions.KeyAttributeType HashType {
      get {return this._HashType;}
      set {this._HashType = value; RaisePropertyChanged(nameof(HashType));}
    }private Actions.KeyAttributeType _HashType;
    public string Range {
      get {return this._Range;}
      set {this._Range = value; RaisePropertyChanged(nameof(Range));}
    }private string _Range;
    public Actions.KeyAttributeType RangeType {
      get {return this._RangeType;}
      set {this._RangeType = value; RaisePropertyChanged(nameof(RangeType));}
    }private Actions.KeyAttributeType _RangeType;
    public string ResultDataset {
      get {return this._ResultDataset;}
      set {this._ResultDataset = value; RaisePropertyChanged(nameof(ResultDataset));}
    }private string _ResultDataset;

    /// <summary>
    /// Throws MissingRequiredParameterException with the TABLE key when Table is null, empty or
    /// whitespace, and otherwise returns it unchanged. Range is never checked, so a get-item step
    /// may carry only a hash key.
    /// </summary>
    public string RTable {
      get {
        if (String.IsNullOrWhiteSpace(Table)) throw new MissingRequiredParameterException(PTable);
        return Table;
      }
    }
    public string RHash {
      get {
        if (String.IsNullOrWhiteSpace(Hash)) throw new MissingRequiredParameterException(PHash);
        return Hash;
      }
    }
    public string RResultDataset {
      get {
        if (String.IsNullOrWhiteSpace(ResultDataset)) throw new MissingRequiredParameterException(PResultDataset);
        return ResultDataset;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      Table = p.GetString(PTable);
      Hash = p.GetString(PHash);
      // String is the default passed for both key types, and Save matches it by writing a null
      // value for String. Changing this default means changing both Save branches as well.
      HashType = p.GetEnum<Actions.KeyAttributeType>(PHashType,Actions.KeyAttributeType.String);
      Range = p.GetString(PRange);
      RangeType = p.GetEnum<Actions.KeyAttributeType>(PRangeType, Actions.KeyAttributeType.String);
      ResultDataset = p.GetString(PResultDataset);
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set(PTable, Table);
      p.Set(PHash, Hash);
      // Only a type other than String is written. For String the key is set to null, which is the
      // same value Load passes as its default.
      if (HashType != Actions.KeyAttributeType.String) p.Set(PHashType, HashType); else p.Set(PHashType, null);
      // The range type is tied to the range value. If Range is null, empty or whitespace, RANGE
      // and RANGETYPE are both set to null, even when RangeType holds a type other than String.
      if (!String.IsNullOrWhiteSpace(Range)) {
        p.Set(PRange, Range);
        if (RangeType != Actions.KeyAttributeType.String) p.Set(PRangeType, RangeType); else p.Set(PRangeType, null);
      } else {
        p.Set(PRange, null);
        p.Set(PRangeType, null);
      }
      // Written without a check, so an unset dataset is saved as it stands. The check happens only
      // when RResultDataset is read.
      p.Set(PResultDataset, ResultDataset);
    }
  }
}
