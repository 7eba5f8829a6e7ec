/*
 * Registers the EC2 step that lists machine images into a dataset. The description always names
 * the dataset, adds the image ID, executable-by and owner filters only when each is set, and
 * closes with the session or access key. Execute fetches the list with the three filters and
 * writes it to the dataset.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    /// <summary>
    /// This activity create a list of the available images on Amazon EC2 instance
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelEC2ListImages,
        TitleResource = LocalizableKeys.ActivityTitleEC2ListImages,
        CategoryResource = LocalizableKeys.EC2CategoryInstance,
        KeywordsResource = LocalizableKeys.KeywordsEC2ListImages,
        HelpId = 100320
    )]
    [Activity(Id = "list_images",
       BinderType = typeof(ListImagesBinder),
       BelongsTo = typeof(EC2Action))]
    public class ListImagesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {

            ListImagesBinder binder = (ListImagesBinder)args.Binder;

            // Unlike the instance steps, the dataset clause comes first and is unconditional,
            // because this step always stores its list.
            args.Builder.AppendFormat(R.ActivitySDEC2ListImages, binder.Dataset);

            // Empty filters are left out of the sentence, and Execute passes them through
            // unchanged.
            if (!String.IsNullOrEmpty(binder.ImageID))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2ImageID, binder.ImageID);
            }

            if (!String.IsNullOrEmpty(binder.ExecutableBy))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2ImageCanBeExecutedBy, binder.ExecutableBy);
            }

            if (!String.IsNullOrEmpty(binder.Owner))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2ImageOwner, binder.Owner);
            }

            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListImagesBinder binder = (ListImagesBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // The filters use the plain properties, which may be empty, while the dataset name
                // comes from RDataset. The list is converted with Steps.ToDataSet before it is
                // stored.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(client.ListImages(binder.ImageID, binder.ExecutableBy, binder.Owner)));
            });
        }
    }
}
