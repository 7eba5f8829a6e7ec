/*
 * Registers the RDS step that lists database security groups into a dataset. The description names
 * the dataset and adds group name, marker and maximum-record clauses only when each is set.
 * Execute turns the optional record count into a number, queries the client with the group name
 * and marker as entered, and stores the list under the dataset name.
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
        LabelResource = LocalizableKeys.ActivityLabelRDSListSecurityGroups,
        TitleResource = LocalizableKeys.ActivityTitleRDSListSecurityGroups,
        CategoryResource = LocalizableKeys.RDSCategorySecuriyGroup,
        KeywordsResource = LocalizableKeys.KeywordsRDSListSecurityGroups,
        HelpId = 100411
    )]
    [Activity(Id = "list_security_groups",
        BinderType = typeof(ListSecurityGroupBinder),
        BelongsTo = typeof(RDSAction))]
    public class ListSecurityGroupsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ListSecurityGroupBinder binder = (ListSecurityGroupBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDRDSListSecurityGroups, binder.Dataset);

            if (!String.IsNullOrEmpty(binder.GroupName))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSSecurityGroupName, binder.GroupName);
            }

            if (!String.IsNullOrEmpty(binder.Marker))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSMarker, binder.Marker);
            }

            // Records is held as text, so the clause is skipped when it is null or empty. This is
            // the same text Execute hands to RDSSteps.Optional.
            if (!String.IsNullOrEmpty(binder.Records))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSMaxRecords, binder.Records);
            }

            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListSecurityGroupBinder binder = (ListSecurityGroupBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // RRecords is wrapped in a lambda, so it is read only if Optional invokes it.
                // Optional receives the raw Records text to decide which integer to use.
                int records = RDSSteps.Optional(binder.Records, () => binder.RRecords);
                // The group name and marker pass through unchanged, possibly empty, and the
                // dataset name comes from RDataset.
                RDSSteps.SetDataset(args.Context, binder.RDataset, client.ListDBSecurityGroups(binder.GroupName, binder.Marker, records));
            });
        }
    }
}
