/*
 * Adds the SimpleDB step that reads the attributes of one item into a two-column dataset.
 * DescribeStep names the item, domain, dataset and credentials. Execute fetches a client, asks for
 * the item's attributes and turns each one into a Name/Value row before storing the dataset.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBGetAttributes", TitleResource = "ActivityTitleSimpleDBGetAttributes", CategoryResource = "SimpleDBCategoryAttribute", KeywordsResource = "KeywordsSimpleDBGetAttributes", HelpId = 100706)]
    [Activity(Id = "get_attributes", BinderType = typeof(GetAttributesBinder), BelongsTo = typeof(SimpleDBAction))]
    public class GetAttributesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetAttributesBinder binder = (GetAttributesBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBGetAttributes, binder.ItemName, binder.DomainName, binder.Dataset);

            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            GetAttributesBinder binder = (GetAttributesBinder)args.Binder;
            SimpleDBSteps.Run(() =>
            {
                SimpleDBClient client = SimpleDBSteps.GetClient(binder, args.Context);
                // The columns are created before any rows, so an item with no returned attributes
                // still yields a stored dataset with Name and Value columns and zero rows.
                DataSet dataSet = new DataSet("Name", "Value");
                // The attribute filter and the IsRead flag are passed through unchanged, and rows
                // keep the order the client returns them in.
                foreach (Constructs.Attribute attribute in client.GetAttributes(binder.RDomainName, binder.RItemName, binder.Attributes, binder.IsRead))
                    dataSet.Rows.Add(dataSet.CreateRow(attribute.Name, attribute.Value));
                args.Context.SetDataset(binder.RDataset, dataSet);
            });
        }
    }
}
