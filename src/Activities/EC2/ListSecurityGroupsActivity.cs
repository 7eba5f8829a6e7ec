/*
 * Describes and runs a step that lists security groups into a named dataset, optionally for one
 * group name. Execute passes GroupName as it stands to ListSecurityGroups, converts the result
 * with Steps.ToDataSet and stores it under RDataset.
 */
using System;
using BelveNex.Plugins;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Actions;
using Amazon.Runtime;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2ListSecurityGroups", 
        TitleResource = "ActivityTitleEC2ListSecurityGroups", CategoryResource = "EC2CategorySecurityGroup",
        KeywordsResource = "KeywordsEC2ListSecurityGroups", HelpId = 100323)]
    [Activity(Id = "list_security_groups", BinderType = typeof(ListSecurityGroupsBinder), BelongsTo = typeof(EC2Action))]
    public class ListSecurityGroupsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (ListSecurityGroupsBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2ListSecurityGroups, binder.Dataset);

            // The group text is added only when GroupName is non-empty.
            if (!String.IsNullOrEmpty(binder.GroupName))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSSecurityGroup, binder.GroupName);
            }
            // Session mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListSecurityGroupsBinder binder = (ListSecurityGroupsBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // GroupName goes in with no R-prefixed form, so an empty value reaches
                // ListSecurityGroups unchanged, while the dataset name uses RDataset.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(client.ListSecurityGroups(binder.GroupName)));
            });
        }

    }
}
