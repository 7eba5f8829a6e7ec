/*
 * Registers the EC2 step that launches one or more instances from an image. DescribeStep builds a
 * readable sentence from the binder, adds optional clauses only for fields that are set, and ends
 * with either the session name or the access key, depending on the binder's mode. Execute gets a
 * client, maps the binder onto a run-instances request and launches. When a dataset name is given,
 * it stores the returned running instances in that dataset.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Resources.Plugins.Amazon;
using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.EC2;
using BelveNex.Plugins.Amazon.Constructs.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    /// <summary>
    /// This activity launches an instance on Amazon EC2 service
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelEC2LaunchInstance,
        TitleResource = LocalizableKeys.ActivityTitleEC2LaunchInstance,
        CategoryResource = LocalizableKeys.EC2CategoryInstance,
        KeywordsResource = LocalizableKeys.KeywordsEC2LaunchInstance,
        HelpId = 100318
    )]
    [Activity(Id = "launch_instance",
       BinderType = typeof(LaunchInstanceBinder),
       BelongsTo = typeof(EC2Action))]
    public class LaunchInstanceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {

            LaunchInstanceBinder binder = (LaunchInstanceBinder)args.Binder;

            // The count is compared as text, so only exactly "1" picks the singular wording. "3"
            // yields the plural wording with 3 filled in, and "01" or an empty value also falls to
            // the plural form.
            if (binder.NumberInstance == "1")
                args.Builder.AppendFormat(R.ActivitySDEC2LaunchOneInstance, binder.ImageID);
            else
                args.Builder.AppendFormat(R.ActivitySDEC2LaunchInstance, binder.NumberInstance, binder.ImageID);

            // The type, security group and key pair clauses are always appended, even when empty.
            args.Builder.AppendFormat(R.ActivitySDRDSInstanceType, binder.InstanceType);

            args.Builder.AppendFormat(R.ActivitySDEC2SecurityGroup, binder.SecurityGroup);

            args.Builder.AppendFormat(R.ActivitySDEC2KeyPair, binder.KeyPairName);

            // The kernel, RAM disk and user data clauses appear only when their value is
            // non-empty.
            if (!String.IsNullOrEmpty(binder.KernalID))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2KernalID, binder.KernalID);
            }

            if (!String.IsNullOrEmpty(binder.RAMDiskID))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2RamDiskID, binder.RAMDiskID);
            }

            if (!String.IsNullOrEmpty(binder.UserData))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2UserData, binder.UserData);
            }

            // The monitoring clause takes no argument and is added only when the flag is set.
            if (binder.IsEnable)
            {
                args.Builder.AppendFormat(R.ActivitySDEC2EnableCloudWatchMonitoring);
            }

            if (!String.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2StoreEC2InstanceIntoDataset, binder.Dataset);
            }

            // Session-based mode reports the session name; any other mode reports the access key
            // instead.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            LaunchInstanceBinder binder = (LaunchInstanceBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // Required fields come from the R-prefixed binder properties. Kernel, RAM disk,
                // user data and subnet pass through as entered, possibly empty. The subnet is sent
                // even though DescribeStep never mentions it.
                EC2RunInstancesRequestConstruct request = new EC2RunInstancesRequestConstruct
                {
                    ImageId = binder.RImageIDParameter,
                    InstanceType = binder.RInstanceTypeParameter,
                    SecurityGroup = binder.RSecurityGroup,
                    KeyName = binder.RKeyPairName,
                    // The default zone, "No Preference", leaves the placement to the service.
                    Placement = binder.RAvailabilityZone == Parameters.Default_EC2AvailabilityZone ? null : binder.RAvailabilityZone,
                    MaxCount = binder.RNumberInstance,
                    KernelId = binder.KernalID,
                    RamdiskId = binder.RAMDiskID,
                    UserData = binder.UserData,
                    SubnetId = binder.SubnetID,
                    Monitoring = binder.IsEnable
                };
                // The launch result is the list of running instances reported back for this
                // request.
                List<EC2RunningInstanceConstruct> instances = client.LaunchInstance(request);
                // The dataset is optional here: the launch happens either way, and results are
                // kept only when a name is set. This matches the clause DescribeStep adds.
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(instances));
            });
        }
    }
}
