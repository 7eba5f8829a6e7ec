/*
 * Registers the RDS step that withdraws access from a database security group, either for a CIDR
 * range or for an EC2 security group with its owner. The CIDRIP flag chooses the branch in the
 * description and in the request alike. Execute calls the client inside RDSSteps.Run and passes
 * the returned groups to RDSSteps.SetDataset under the binder's dataset name.
 */
using System.Collections.Generic;
using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.RDS;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.RDS;
using BelveNex.Plugins.Amazon.Protocols.RDS;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelRDSRevokeSecurityGroup,
        TitleResource = LocalizableKeys.ActivityTitleRDSRevokeSecurityGroup,
        CategoryResource = LocalizableKeys.RDSCategorySecuriyGroup,
        KeywordsResource = LocalizableKeys.KeywordsRDSRevokeSecurityGroup,
        HelpId = 100415
    )]
    [Activity(Id = "revoke_security_group",
        BinderType = typeof(RevokeSecurityGroupBinder),
        BelongsTo = typeof(RDSAction))]
    public class RevokeSecurityGroupActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            RevokeSecurityGroupBinder binder = (RevokeSecurityGroupBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivityRDSRevokeSecurityGroup, binder.GroupName);

            // With CIDRIP set, only the range is described. Otherwise both the EC2 group and its
            // owner ID appear, matching what Execute sends.
            if (binder.CIDRIP)
            {
                args.Builder.AppendFormat(R.ActivitySDRDSCIDRIP, binder.CIDRIPName);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDRDSEC2Group, binder.EC2SecurityName);

                args.Builder.AppendFormat(R.ActivitySDRDSEC2Owner, binder.OwnerID);
            }

            if (!String.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSStoreRDSDatabaseInfoIntoDataset, binder.Dataset);
            }

            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            RevokeSecurityGroupBinder binder = (RevokeSecurityGroupBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // Both branches call RevokeDBSecurityGroup and pass null for the unused source. A
                // CIDR revoke therefore carries no EC2 group or owner, and an EC2 revoke carries
                // no range.
                List<RDSSecurityGroupConstruct> groups = binder.CIDRIP
                    ? client.RevokeDBSecurityGroup(binder.RGroupName, binder.RCIDRIPName, null, null)
                    : client.RevokeDBSecurityGroup(binder.RGroupName, null, binder.REC2SecurityName, binder.ROwnerID);
                // SetDataset gets the plain Dataset name, possibly empty, with the groups from
                // either branch.
                RDSSteps.SetDataset(args.Context, binder.Dataset, groups);
            });
        }
    }
}
