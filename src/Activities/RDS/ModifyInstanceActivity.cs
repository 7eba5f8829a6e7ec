/*
 * Changes settings of an existing RDS DB instance. DescribeStep always lists the instance and
 * class, adds storage size, security group, parameter group, backup period, windows and dataset
 * when set, and ends with the credential source. Execute fills an RDSDBInstanceConstruct with
 * those values and calls ModifyDBInstance with the master password and the IsApply flag. It stores
 * the result through RDSSteps.SetDataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.RDS;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.RDS;
using BelveNex.Plugins.Amazon.Protocols.RDS;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [Activity(Id = "modify_instance", BinderType = typeof(ModifyInstanceBinder), BelongsTo = typeof(RDSAction))]
    [ActivityMetadata(ResourceClass = typeof(Resources.Plugins.Amazon.R), LabelResource = "ActivityLabelRDSModifyInstance",
                      TitleResource = "ActivityTitleRDSModifyInstance", CategoryResource = "RDSCategoryInstance", KeywordsResource = "KeywordsRDSModifyInstance",
                      HelpId = 100413)]
    public class ModifyInstanceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (ModifyInstanceBinder)args.Binder;

            // The master password and IsApply are left out of the summary, even though Execute
            // passes both.
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSModifyInstance, binder.InstanceIdentifier);
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSInstanceType, binder.InstanceType);

            if (!string.IsNullOrEmpty(binder.Size))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSDatabaseSize, binder.Size);
            }

            if (!string.IsNullOrEmpty(binder.SecurityGroup))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSSecurityGroup, binder.SecurityGroup);
            }

            if (!string.IsNullOrEmpty(binder.ParameterGroup))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSParameterGroupName, binder.ParameterGroup);
            }

            if (!string.IsNullOrEmpty(binder.BackupPeriod))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSBackupRetentionPeriod, binder.BackupPeriod);
            }

            if (!string.IsNullOrEmpty(binder.BackupWindow))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSPreferedBackupWindow, binder.BackupWindow);
            }

            if (!string.IsNullOrEmpty(binder.MaintenanceWindow))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSPreferedMaintenanceWindow, binder.MaintenanceWindow);
            }

            if (!string.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSStoreRDSDatabaseInfoIntoDataset, binder.Dataset);
            }

            // Session mode shows the session name, and every other mode shows the access key.
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ModifyInstanceBinder binder = (ModifyInstanceBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // Unlike creation, the engine, zone, master user, port and database name are not
                // set on this construct. The lambda means RBackupPeriod is read only when Optional
                // invokes it. The groups and windows pass through as entered and may be empty.
                RDSDBInstanceConstruct instance = new RDSDBInstanceConstruct
                {
                    DBInstanceIdentifier = binder.RInstanceIdentifier,
                    DBInstanceClass = binder.RInstanceType,
                    AllocatedStorage = binder.RSize,
                    BackupRetentionPeriod = RDSSteps.Optional(binder.BackupPeriod, () => binder.RBackupPeriod),
                    DBSecurityGroup = binder.SecurityGroup,
                    DBParameterGroup = binder.ParameterGroup,
                    PreferredBackupWindow = binder.BackupWindow,
                    PreferredMaintenanceWindow = binder.MaintenanceWindow
                };
                // As in creation, the password is passed beside the construct rather than inside
                // it, and IsApply goes straight to ModifyDBInstance. SetDataset receives the
                // result only after that call returns.
                RDSSteps.SetDataset(args.Context, binder.Dataset, client.ModifyDBInstance(instance, binder.MasterPassword, binder.IsApply));
            });
        }
    }
}
