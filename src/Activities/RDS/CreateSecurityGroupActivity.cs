/*
 * Registers the RDS step that creates a database security group with a name and a description. The
 * step description always names the group and mentions the group description and dataset only when
 * they are set, then adds the session or access key. Execute creates the group through an RDS
 * client and hands the result to RDSSteps.SetDataset.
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
        LabelResource = LocalizableKeys.ActivityLabelRDSCreateSecurityGroup,
        TitleResource = LocalizableKeys.ActivityTitleRDSCreateSecurityGroup,
        CategoryResource = LocalizableKeys.RDSCategorySecuriyGroup,
        KeywordsResource = LocalizableKeys.KeywordsRDSCreateSecurityGroup,
        HelpId = 100403
    )]
    [Activity(Id = "create_security_group",
        BinderType = typeof(CreateSecurityGroupBinder),
        BelongsTo = typeof(RDSAction))]
    public class CreateSecurityGroupActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateSecurityGroupBinder binder = (CreateSecurityGroupBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDRDSCreateSecurityGroup, binder.GroupName);

            // An empty group description is left out of the sentence, although Execute always
            // sends RGroupDescription.
            if (!String.IsNullOrEmpty(binder.GroupDescription))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSSecurityGroupDescription, binder.GroupDescription);
            }

            if (!String.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSStoreRDSDatabaseInfoIntoDataset, binder.Dataset);
            }

            // Session-based mode shows the session name; other modes show the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSecurityGroupBinder binder = (CreateSecurityGroupBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // The creation result goes directly to SetDataset with the plain Dataset name,
                // which may be empty. No separate emptiness check is made here.
                RDSSteps.SetDataset(args.Context, binder.Dataset, client.CreateDBSecurityGroup(binder.RGroupName, binder.RGroupDescription));
            });
        }
    }
}
