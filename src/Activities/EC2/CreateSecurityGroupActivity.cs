/*
 * Describes and runs a step that creates a security group from a name and a description.
 * DescribeStep appends the group name, then the description, then the session or access-key text.
 * Execute gets a client inside EC2Steps.Run and passes the R-prefixed name and description to
 * CreateSecurityGroup.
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
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2CreateSecurityGroup",
        TitleResource = "ActivityTitleEC2CreateSecurityGroup", CategoryResource = "EC2CategorySecurityGroup",
        KeywordsResource = "KeywordsEC2CreateSecurityGroup", HelpId = 100307)]
    [Activity(Id = "create_security_group", BinderType = typeof(CreateSecurityGroupBinder), BelongsTo = typeof(EC2Action))]
    public class CreateSecurityGroupActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (CreateSecurityGroupBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2CreateSecurityGroup, binder.GroupName);
            args.Builder.AppendFormat(R.ActivitySDEC2GroupDescription, binder.GroupDescription);
            // Session mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSecurityGroupBinder binder = (CreateSecurityGroupBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                // The client is made inside the Run delegate, so a failure in GetClient passes
                // through EC2Steps.Run in the same way as a failure of the create call.
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                client.CreateSecurityGroup(binder.RGroupName, binder.RGroupDescription);
            });
        }

    }
}
