/*
 * Registers the RDS create-instance step: DescribeStep turns the binder's settings into a readable
 * summary, and Execute sends them to RDS. Execute gets a client from RDSSteps.GetClient using the
 * binder and run context. It copies binder values into an RDSDBInstanceConstruct and calls
 * CreateDBInstance with the master password passed beside the construct. The result goes to
 * RDSSteps.SetDataset under the binder's dataset name. The Activity attribute names
 * CreateInstanceBinder as the binder type, so both methods cast args.Binder to it.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.RDS;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.RDS;
using BelveNex.Plugins.Amazon.Protocols.RDS;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [Activity(Id = "create_instance", BinderType = typeof(CreateInstanceBinder), BelongsTo = typeof(RDSAction))]
    [ActivityMetadata(ResourceClass = typeof(Resources.Plugins.Amazon.R), LabelResource = "ActivityLabelRDSCreateInstance",
                      TitleResource = "ActivityTitleRDSCreateInstance", CategoryResource = "RDSCategoryInstance", KeywordsResource = "KeywordsRDSCreateInstance",
                      HelpId = 100402)]
    public class CreateInstanceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (CreateInstanceBinder)args.Binder;

            // The first five lines always print, even when their value is empty. The later lines
            // appear only for non-empty values, so the summary lists just the optional settings
            // the user filled in.
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSCreateInstance, binder.InstanceIdentifier);
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSInstanceType, binder.InstanceType);
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSAvailabilityZone, binder.AvailabilityZone);
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSMasterUser, binder.MasterUserName);
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSPort, binder.Port);
            if (!string.IsNullOrEmpty(binder.Engine))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSEngine, binder.Engine);
            }

            if (!string.IsNullOrEmpty(binder.SecurityGroup))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSSecurityGroup, binder.SecurityGroup);
            }

            if (!string.IsNullOrEmpty(binder.ParameterGroup))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSParameterGroupName, binder.ParameterGroup);
            }

            if (!string.IsNullOrEmpty(binder.DatabaseName))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSDatabaseName, binder.DatabaseName);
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

            // Only one credential source is shown: the session name in session mode, otherwise the
            // access key. The master password is never written into the summary.
            if(binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateInstanceBinder binder = (CreateInstanceBinder)args.Binder;
            // Getting the client, building the construct, sending the request and storing the
            // result all run inside the delegate given to RDSSteps.Run, so a failure at any of
            // these steps happens within that call.
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // Identifier, class, zone, master user, port and size are read through the
                // R-prefixed accessors. Engine, the groups, the database name and the two windows
                // are passed as entered and may be empty, as DescribeStep's checks allow. The zone
                // is compared with the NoPreference parameter string and sent as null on a match.
                // For BackupRetentionPeriod, the lambda delays reading RBackupPeriod until
                // RDSSteps.Optional invokes it.
                RDSDBInstanceConstruct instance = new RDSDBInstanceConstruct
                {
                    DBInstanceIdentifier = binder.RInstanceIdentifier,
                    DBInstanceClass = binder.RInstanceType,
                    // "No Preference" stands for no zone chosen.
                    AvailabilityZone = binder.RAvailabilityZone == AvaibilityZoneType.NoPreference.GetParameter() ? null : binder.RAvailabilityZone,
                    MasterUsername = binder.RMasterUserName,
                    EndPointPort = binder.RPort,
                    AllocatedStorage = binder.RSize,
                    Engine = binder.Engine,
                    DBSecurityGroup = binder.SecurityGroup,
                    DBParameterGroup = binder.ParameterGroup,
                    DBName = binder.DatabaseName,
                    BackupRetentionPeriod = RDSSteps.Optional(binder.BackupPeriod, () => binder.RBackupPeriod),
                    PreferredBackupWindow = binder.BackupWindow,
                    PreferredMaintenanceWindow = binder.MaintenanceWindow
                };
                // CreateDBInstance is evaluated before SetDataset is called, so the creation
                // request is sent even when binder.Dataset is empty. The password travels as a
                // separate argument rather than inside the construct.
                RDSSteps.SetDataset(args.Context, binder.Dataset, client.CreateDBInstance(instance, binder.MasterPassword));
            });
        }
    }
}
