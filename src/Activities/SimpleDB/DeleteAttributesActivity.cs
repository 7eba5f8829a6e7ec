/*
 * Adds the SimpleDB step that deletes attributes of one item in a domain, optionally only when a
 * condition on another attribute holds. DescribeStep writes the item, the domain, the condition if
 * any, and the credentials. Execute passes the item's attribute list and a condition built by
 * SimpleDBSteps.Condition to the client's DeleteAttributes inside SimpleDBSteps.Run.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;
using System.Linq;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBDeleteAttributes", TitleResource = "ActivityTitleSimpleDBDeleteAttributes", CategoryResource = "SimpleDBCategoryAttribute", KeywordsResource = "KeywordsSimpleDBDeleteAttributes", HelpId = 100703)]
    [Activity(Id = "delete_attributes", BinderType = typeof(DeleteAttributesBinder), BelongsTo = typeof(SimpleDBAction))]
    public class DeleteAttributesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteAttributesBinder binder = (DeleteAttributesBinder)args.Binder;
            string attributeName = binder.AttributeName;
            string attributeValue = binder.AttributeValue;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBDeleteAttributes, binder.ItemName);
            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBDomainName, binder.DomainName);
            // The summary's condition text depends only on whether the name and value are empty.
            // Name "status" with value "done" gives the exist phrase with both values. Name
            // "status" with no value gives the does-not-exist phrase. No name gives no condition
            // line.
            if (!string.IsNullOrEmpty(attributeName))
            {
                if (!string.IsNullOrEmpty(attributeValue))
                {
                    args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBExecuteWhenAttributeExist, attributeName, attributeValue);
                }
                else
                {
                    args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBExecuteWhenAttributeDoesNotExist, attributeName);
                }
            }

            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteAttributesBinder binder = (DeleteAttributesBinder)args.Binder;
            // Execute also uses IsCondition and IsExist to build the condition, which the summary
            // does not read. ToList builds a new list from ItemAttribute before the call.
            SimpleDBSteps.Run(() => SimpleDBSteps.GetClient(binder, args.Context).DeleteAttributes(binder.RDomainName, binder.RItemName,
                binder.ItemAttribute.ToList(), SimpleDBSteps.Condition(binder.IsCondition, binder.AttributeName, binder.AttributeValue, binder.IsExist)));
        }
    }
}
