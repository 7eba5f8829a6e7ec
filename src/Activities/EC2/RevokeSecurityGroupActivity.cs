/*
 * Describes and runs a step that revokes a rule from a security group. DescribeStep writes
 * readable text from the binder's plain properties, while Execute reads the R-prefixed ones, gets
 * a client inside EC2Steps.Run and hands one rule object to RevokeSecurityGroup. CIDRIPPermission
 * picks the same branch in both methods: either an address-range rule or a source-group rule.
 */
using BelveNex.Plugins;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Actions;
using Amazon.Runtime;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2RevokeSecurityGroup",
        TitleResource = "ActivityTitleEC2RevokeSecurityGroup", CategoryResource = "EC2CategorySecurityGroup",
        KeywordsResource = "KeywordsEC2RevokeSecurityGroup", HelpId = 100328)]
    [Activity(Id = "revoke_security_group", BinderType = typeof(RevokeSecurityGroupBinder), BelongsTo = typeof(EC2Action))]
    public class RevokeSecurityGroupActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // The cast relies on the Activity attribute naming RevokeSecurityGroupBinder as
            // BinderType; any other binder type makes it throw InvalidCastException.
            var binder = (RevokeSecurityGroupBinder)args.Binder;
            string securitygroup = binder.SecurityGroup;
            // True gives range text with the CIDR, the protocol and the FromPort to ToPort span;
            // false gives group-pair text with the source group and its owner.
            if (binder.CIDRIPPermission)
            {
                args.Builder.AppendFormat(R.ActivitySDEC2RevokeSecurityGroup, securitygroup);
                args.Builder.AppendFormat(R.ActivitySDEC2CIDR, binder.CIDRIP);
                args.Builder.AppendFormat(R.ActivitySDEC2IPProtocol, binder.IPProtocolType.ToString());
                args.Builder.AppendFormat(R.ActivitySDEC2PortRange, binder.FromPort, binder.ToPort);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDEC2AuthorizeRevokeGroupPairPermission, securitygroup);
                args.Builder.AppendFormat(R.ActivitySDEC2SourceSecurityGroup, binder.SourceSecurityGroup);
                args.Builder.AppendFormat(R.ActivitySDEC2SourceSecurityGroupOwner, binder.SourceOwnerID);
            }
            // Session mode shows the session name; every other mode shows the access key instead.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        }

        public override void Execute(ExecuteStepArgs args)
        {
            RevokeSecurityGroupBinder binder = (RevokeSecurityGroupBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // The same RangeRule and SourceRule builders as in AuthorizeSecurityGroupActivity
                // are called with the same arguments, so for equal binder values revoke and
                // authorize build their rules the same way.
                client.RevokeSecurityGroup(binder.CIDRIPPermission
                    ? EC2Steps.RangeRule(binder.RSecurityGroup, binder.RUserID, binder.IPProtocolType, binder.RCIDRIP, binder.RFromPort, binder.RToPort)
                    : EC2Steps.SourceRule(binder.RSecurityGroup, binder.RUserID, binder.RSourceSecurityGroup, binder.RSourceOwnerID));
            });
        }

    }
}
