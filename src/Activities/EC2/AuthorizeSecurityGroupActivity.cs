/*
 * Describes and runs a step that authorizes a rule on a security group. DescribeStep writes
 * readable text from the binder's plain properties, while Execute reads the R-prefixed ones, gets
 * a client from EC2Steps.GetClient inside EC2Steps.Run and hands one rule object to
 * AuthorizeSecurityGroup. CIDRIPPermission picks the same branch in both methods: either an
 * address-range rule or a source-group rule.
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
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2AuthorizeSecurityGroup",
        TitleResource = "ActivityTitleEC2AuthorizeSecurityGroup", CategoryResource = "EC2CategorySecurityGroup",
        KeywordsResource = "KeywordsEC2AuthorizeSecurityGroup", HelpId = 100305)]
    [Activity(Id = "authorize_security_group", BinderType = typeof(AuthorizeSecurityGroupBinder), BelongsTo = typeof(EC2Action))]
    public class AuthorizeSecurityGroupActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // The cast relies on the Activity attribute naming AuthorizeSecurityGroupBinder as
            // BinderType; any other binder type makes it throw InvalidCastException.
            var binder = (AuthorizeSecurityGroupBinder)args.Binder;
            string securitygroup = binder.SecurityGroup;
            // On either branch the group text is appended first, and the rest follows in the order
            // shown.
            if (binder.CIDRIPPermission)
            {
                args.Builder.AppendFormat(R.
                    ActivitySDEC2AuthorizeSecurityGroup, securitygroup);
                args.Builder.AppendFormat(R.ActivitySDEC2CIDR, binder.CIDRIP);
                args.Builder.AppendFormat(R.ActivitySDEC2IPProtocol, binder.IPProtocolType.ToString());
                args.Builder.AppendFormat(R.ActivitySDEC2PortRange, binder.FromPort, binder.ToPort);
            }
            else
            {
                args.Builder.AppendFormat
                    (R.ActivitySDEC2AuthorizeSecurityGroupPairPermission, securitygroup);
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
            AuthorizeSecurityGroupBinder binder = (AuthorizeSecurityGroupBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // Both rule builders take the target group and user id first; IPProtocolType goes
                // in as it stands, with no R-prefixed form.
                client.AuthorizeSecurityGroup(binder.CIDRIPPermission
                    ? EC2Steps.RangeRule(binder.RSecurityGroup, binder.RUserID, binder.IPProtocolType, binder.RCIDRIP, binder.RFromPort, binder.RToPort)
                    : EC2Steps.SourceRule(binder.RSecurityGroup, binder.RUserID, binder.RSourceSecurityGroup, binder.RSourceOwnerID));
            });
        }

    }
}
