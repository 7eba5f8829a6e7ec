/*
 * Holds the settings for a DynamoDB query: the table, the hash key value and type, an optional
 * range condition made of an operator, a value and a type, and the result dataset name. Load reads
 * each key from an AmlParam after the base session settings, supplying defaults for the enum
 * values. Save writes the keys back, leaving out values that match those defaults. The operator
 * and range type are only saved together with a non-blank range value. Table, hash and dataset
 * have checked R-prefixed getters, and these throw with the matching key constant.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB {
  public class QueryBinder : SessionBinder {
    public const string PTable = "TABLE";
    public const string PHash = "HASH";
    public const string PHashType = "HASHTYPE";
    public const string POperator = "OPERATOR";
    public const string PRange = "RANGE";
    public const string PRangeType = "RANGETYPE";
    /// <summary>
    /// Shared with the scan and get-item settings; the action maps steps saved under the old
    /// spelling RESULTDATSET to it.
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
    public Actions.RangeOperator Operator {
      get {return this._Operator;}
      set {this._Operator = value; RaisePropertyChanged(nameof(Operator));}
    }private Actions.RangeOperator _Operator;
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

    public string RTable {
      get {
        if (String.IsNullOrWhiteSpace(Table)) throw new MissingRequiredParameterException(PTable);
        return Table;
      }
    }
    /// <summary>
    /// Only the hash value is enforced. The range condition is optional, and its operator and type
    /// are not validated here.
    /// </summary>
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
      // Both key types default to String and the operator defaults to Equal when read. Save relies
      // on the same defaults to decide what to leave unwritten.
      HashType = p.GetEnum<Actions.KeyAttributeType>(PHashType,Actions.KeyAttributeType.String);
      Operator = p.GetEnum<Actions.RangeOperator>(POperator, Actions.RangeOperator.Equal);
      Range = p.GetString(PRange);
      RangeType = p.GetEnum<Actions.KeyAttributeType>(PRangeType, Actions.KeyAttributeType.String);
      ResultDataset = p.GetString(PResultDataset);
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      p.Set(PTable, Table);
      p.Set(PHash, Hash);
      if (HashType != Actions.KeyAttributeType.String) p.Set(PHashType, HashType); else p.Set(PHashType, null);
      // The whole range condition depends on Range. With Range "x" and Operator Equal, only RANGE
      // is written and OPERATOR is set to null. With Range blank, all three range keys are set to
      // null, whatever Operator and RangeType hold.
      if (!String.IsNullOrWhiteSpace(Range)) {
        // Equal is the Load default, so only a different operator is stored. The same rule applies
        // to the range type on the lines below, using String.
        if (Operator != Actions.RangeOperator.Equal) p.Set(POperator, Operator); else p.Set(POperator, null);
        p.Set(PRange, Range);
        if (RangeType != Actions.KeyAttributeType.String) p.Set(PRangeType, RangeType); else p.Set(PRangeType, null);
      } else {
        p.Set(POperator, null);
        p.Set(PRange, null);
        p.Set(PRangeType, null);
      }
      // Written as it stands. A blank dataset name is only rejected when RResultDataset is read.
      p.Set(PResultDataset, ResultDataset);
    }
  }
}
