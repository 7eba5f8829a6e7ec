/*
 * Reads and writes the security group name and description under SECURITYGROUP and
 * SECURITYGROUPDESC, after the base session settings. Both have checked getters that throw
 * MissingRequiredParameterException naming the key when the value is null, empty or whitespace.
 */
using System;

namespace BelveNex.Plugins.Amazon.Binders.EC2 {
  /// <summary>
  /// Settings for creating a security group; both name and description are required.
  /// </summary>
  public class CreateSecurityGroupBinder : SessionBinder {
    public string GroupName {
      get {return this._GroupName;}
      set {this._GroupName = value;RaisePropertyChanged("GroupName");}
    }private string _GroupName;
    public string GroupDescription {
      get {return this._GroupDescription;}
      set {this._GroupDescription = value;RaisePropertyChanged("GroupDescription");}
    }private string _GroupDescription;

    public string RGroupName {
      get {
        if (String.IsNullOrWhiteSpace(GroupName)) throw new MissingRequiredParameterException("SECURITYGROUP");
        return GroupName;
      }
    }
    public string RGroupDescription {
      get {
        if (String.IsNullOrWhiteSpace(GroupDescription)) throw new MissingRequiredParameterException("SECURITYGROUPDESC");
        return GroupDescription;
      }
    }

    public override void Load(AmlParam p, IContext context) {
      base.Load(p, context);

      // Both keys are read unconditionally, with no Has check, unlike the optional values in other
      // binders.
      GroupName = p.GetString("SECURITYGROUP");
      GroupDescription = p.GetString("SECURITYGROUPDESC");
    }

    public override void Save(AmlParam p, IContext context) {
      base.Save(p, context);

      // Both values are written even when blank, and they are checked only when RGroupName or
      // RGroupDescription is read.
      p.Set("SECURITYGROUP",GroupName);
      p.Set("SECURITYGROUPDESC", GroupDescription);
    }
  }
}
