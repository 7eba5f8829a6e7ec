/*
 * Registers the RDS step that grants access to a database security group, either for a CIDR range
 * or for an EC2 security group with its owner. The CIDRIP flag picks the branch in both the
 * description and the request. Execute calls the client through RDSSteps.Run and passes the
 * returned security groups to RDSSteps.SetDataset with the binder's dataset name.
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
        LabelResource = LocalizableKeys.ActivityLabelRDSAuthorizeSecurityGroup,
        TitleResource = LocalizableKeys.ActivityTitleRDSAuthorizeSecurityGroup,
        CategoryResource = LocalizableKeys.RDSCategorySecuriyGroup,
        KeywordsResource = LocalizableKeys.KeywordsRDSAuthorizeSecurityGroup,
        HelpId = 100401
    )]
    [Activity(Id = "authorize_security_group",
        BinderType = typeof(AuthorizeSecurityGroupBinder),
        BelongsTo = typeof(RDSAction))]
    public class AuthorizeSecurityGroupActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            AuthorizeSecurityGroupBinder binder = (AuthorizeSecurityGroupBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDRDSAuthorizeSecurityGroup, binder.GroupName);

            // With CIDRIP set, only the range is described. Otherwise the EC2 group name and owner
            // ID are both shown, matching the arguments Execute sends.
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
            AuthorizeSecurityGroupBinder binder = (AuthorizeSecurityGroupBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // Both branches call the same client method and pass null for the unused source. A
                // CIDR request therefore carries no EC2 group or owner, and an EC2 request carries
                // no range.
                List<RDSSecurityGroupConstruct> groups = binder.CIDRIP
                    ? client.AuthorizeDBSecurityGroup(binder.RGroupName, binder.RCIDRIPName, null, null)
                    : client.AuthorizeDBSecurityGroup(binder.RGroupName, null, binder.REC2SecurityName, binder.ROwnerID);
                // The plain Dataset name is passed, possibly empty, and SetDataset receives the
                // groups from either branch.
                RDSSteps.SetDataset(args.Context, binder.Dataset, groups);
            });
        }
    }
}
