/*
 * Describes and runs a step that lists volumes into a named dataset, optionally for one volume id.
 * DescribeStep works from the binder, while GetStepDescription builds similar text from an
 * AmlParam by key. Execute passes VolumeID to ListVolumes, converts the result with
 * Steps.ToDataSet and stores it under RDataset.
 */
using System;
using System.Linq;
using System.Text;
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
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2ListVolumes",
        TitleResource = "ActivityTitleEC2ListVolumes", CategoryResource = "EC2CategoryVolume",
        KeywordsResource = "KeywordsEC2ListVolumes", HelpId = 100325)]
    [Activity(Id = "list_volumes", BinderType = typeof(ListVolumesBinder), BelongsTo = typeof(EC2Action))]
    public class ListVolumesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (ListVolumesBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2ListVolumes, binder.Dataset);

            // Volume id text appears only for a non-empty VolumeID.
            if (!String.IsNullOrEmpty(binder.VolumeID))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2VolumeID, binder.VolumeID);
            }
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListVolumesBinder binder = (ListVolumesBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // VolumeID goes in with no R-prefixed form, so an empty value reaches ListVolumes
                // as it stands.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(client.ListVolumes(binder.VolumeID)));
            });
        }
        /// <summary>
        /// Reads RESULTDATASET, VOLUMEID and ACCESSKEY from the parameters and joins the dataset,
        /// volume and credential texts in that order.
        /// </summary>
        public override string GetStepDescription(AmlParam p)
        {
            var sb = new StringBuilder();
            sb.Append(string.Format(R.ActivitySDEC2ListVolumes, p.GetString("RESULTDATASET")));
            if (!string.IsNullOrEmpty(p.GetString("VOLUMEID")))
                sb.Append(string.Format(R.ActivitySDEC2VolumeID, p.GetString("VOLUMEID")));
            string accessKey = p.GetString("ACCESSKEY");
            // An ACCESSKEY equal to String.Empty picks the session text from GetSessionName; any
            // other value is shown as the key. For example, ACCESSKEY "" with VOLUMEID "" yields
            // only the dataset text and the session text.
            if (accessKey == String.Empty)
            {
                sb.AppendFormat(R.Session, GetSessionName(p));
            }
            else
                sb.Append(string.Format(R.ActivitySDAmazonAccessKey, accessKey));

            return sb.ToString();
        }
    }
}
