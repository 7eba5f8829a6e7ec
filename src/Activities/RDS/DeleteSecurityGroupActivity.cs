/*
 * Registers the RDS step that deletes a database security group by name. The description names the
 * group and then the session or access key. Execute obtains an RDS client inside RDSSteps.Run and
 * requests the deletion.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.RDS;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.RDS;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelRDSDeleteSecurityGroup,
        TitleResource = LocalizableKeys.ActivityTitleRDSDeleteSecurityGroup,
        CategoryResource = LocalizableKeys.RDSCategorySecuriyGroup,
        KeywordsResource = LocalizableKeys.KeywordsRDSDeleteSecurityGroup,
        HelpId = 100407
    )]
    [Activity(Id = "delete_security_group",
        BinderType = typeof(DeleteSecurityGroupBinder),
        BelongsTo = typeof(RDSAction))]
    public class DeleteSecurityGroupActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteSecurityGroupBinder binder = (DeleteSecurityGroupBinder)args.Binder;

            // The description uses the plain GroupName, while Execute sends RGroupName.
            args.Builder.AppendFormat(R.ActivitySDRDSDeleteSecurityGroup, binder.GroupName);

            // Session-based mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteSecurityGroupBinder binder = (DeleteSecurityGroupBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // Any result of the call is discarded, and this step has no dataset option.
                client.DeleteDBSecurityGroup(binder.RGroupName);
            });
        }
    }
}
