/*
 * Reads and writes the group name under SECURITYGROUP, after the base session settings. RGroupName
 * throws MissingRequiredParameterException with that key when the name is null, empty or
 * whitespace.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for deleting a security group by name.
  /// </summary>
  public class DeleteSecurityGroupBinder : SessionBinder{
    public string GroupName {
      get {return this._GroupName;}
      set {this._GroupName = value; RaisePropertyChanged("GroupName");}
    }private string _GroupName;

    public string RGroupName {
      get {
        if (String.IsNullOrWhiteSpace(GroupName)) throw new MissingRequiredParameterException("SECURITYGROUP");
        return GroupName;
      }
    }
    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      GroupName = p.GetString("SECURITYGROUP");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      // Saved even when blank. The check happens only through RGroupName.
      p.Set("SECURITYGROUP", GroupName);
    }
  }
}
