/*
 * Holds the settings for a DynamoDB scan, which are just the table name and the result dataset
 * name. Load reads both keys from an AmlParam after the base session settings, and Save writes
 * both back after the base settings. RTable and RResultDataset throw
 * MissingRequiredParameterException with the key constant when their value is null, empty or
 * whitespace.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.DynamoDB {
  public class ScanBinder : SessionBinder {
    public const string PTable = "TABLE";
    /// <summary>
    /// Same key as the query and get-item settings (RESULTDATSET is mapped to it); all three must stay in step.
    /// </summary>
    public const string PResultDataset = "RESULTDATASET";

    public string Table {
      get {return this._Table;}
      set {this._Table = value; RaisePropertyChanged(nameof(Table));}
    }private string _Table;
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
    public string RResultDataset {
      get {
        if (String.IsNullOrWhiteSpace(ResultDataset)) throw new MissingRequiredParameterException(PResultDataset);
        return ResultDataset;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      Table = p.GetString(PTable);
      ResultDataset = p.GetString(PResultDataset);
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);
      // Both values are written even when blank. Validation happens only through the R getters.
      p.Set(PTable, Table);
      p.Set(PResultDataset, ResultDataset);
    }
  }
}
