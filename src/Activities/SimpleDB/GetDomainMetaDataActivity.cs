/*
 * Adds the SimpleDB step that reads a domain's metadata into a dataset with at most one row.
 * DescribeStep names the domain, dataset and credentials. Execute fetches the metadata through the
 * client, copies its seven fields into a fixed column layout, and stores the dataset under
 * RDataset inside SimpleDBSteps.Run.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;
using GetDomainMetadataBinder = BelveNex.Plugins.Amazon.Binders.SimpleDB.GetDomainMetadataBinder;
using BelveNex.Plugins.Amazon.Constructs.SimpleDB;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBGetDomainMetaData", TitleResource = "ActivityTitleSimpleDBGetDomainMetaData", CategoryResource = "SimpleDBCategoryDomain", KeywordsResource = "KeywordsSimpleDBGetDomainMetaData", HelpId = 100707)]
    [Activity(Id = "get_domain_metadata", BinderType = typeof(GetDomainMetadataBinder), BelongsTo = typeof(SimpleDBAction))]
    public class GetDomainMetaDataActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetDomainMetadataBinder binder = (GetDomainMetadataBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBGetDomainMetaData, binder.DomainName, binder.Dataset);

            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            GetDomainMetadataBinder binder = (GetDomainMetadataBinder)args.Binder;
            SimpleDBSteps.Run(() =>
            {
                SimpleDBMetadataConstruct metadata = SimpleDBSteps.GetClient(binder, args.Context).DomainMetadata(binder.RDomainName);
                // Values go into these columns by position, so this order must match the argument
                // order of CreateRow below, from item count first to timestamp last.
                DataSet dataSet = new DataSet("ItemCount", "ItemNamesSizeBytes", "AttributeNameCount", "AttributeNamesSizeBytes",
                    "AttributeValueCount", "AttributeValuesSizeBytes", "Timestamp");
                // When the client returns null, the dataset is still stored, with all seven
                // columns and no rows. Otherwise it holds exactly one row.
                if (metadata != null)
                    dataSet.Rows.Add(dataSet.CreateRow(metadata.ItemCount, metadata.ItemNamesSizeBytes, metadata.AttributeNameCount,
                        metadata.AttributeNamesSizeBytes, metadata.AttributeValueCount, metadata.AttributeValuesSizeBytes, metadata.Timestamp));
                args.Context.SetDataset(binder.RDataset, dataSet);
            });
        }
    }
}
