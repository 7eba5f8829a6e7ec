/*
 * Describes and runs a step that deletes a security group by name. DescribeStep names the group,
 * then the session or access key. Execute gets a client inside EC2Steps.Run and passes the
 * R-prefixed group name to DeleteSecurityGroup.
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
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2DeleteSecurityGroup",
        TitleResource = "ActivityTitleEC2DeleteSecurityGroup", CategoryResource = "EC2CategorySecurityGroup",
        KeywordsResource = "KeywordsEC2DeleteSecurityGroup", HelpId = 100312)]
    [Activity(Id = "delete_security_group", BinderType = typeof(DeleteSecurityGroupBinder), BelongsTo = typeof(EC2Action))]
    public class DeleteSecurityGroupActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (DeleteSecurityGroupBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2DeleteSecurityGroup, binder.GroupName);
            // Session mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteSecurityGroupBinder binder = (DeleteSecurityGroupBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                // The client is made inside the Run delegate, so a failure in GetClient passes
                // through EC2Steps.Run in the same way as a failure of the delete.
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                client.DeleteSecurityGroup(binder.RGroupName);
            });
        }

    }
}
