/*
 * Adds the SimpleDB step that writes attributes to one item in a domain, optionally only when a
 * condition on another attribute holds. DescribeStep writes the item, the domain, any condition,
 * and the credentials. Execute hands the item's attribute list and a condition from
 * SimpleDBSteps.Condition to the client's PutAttributes inside SimpleDBSteps.Run.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;
using System.Linq;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBPutAttributes", TitleResource = "ActivityTitleSimpleDBPutAttributes", CategoryResource = "SimpleDBCategoryAttribute", KeywordsResource = "KeywordsSimpleDBPutAttributes", HelpId = 100709)]
    [Activity(Id = "put_attributes", BinderType = typeof(PutAttributesBinder), BelongsTo = typeof(SimpleDBAction))]
    public class PutAttributesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            PutAttributesBinder binder = (PutAttributesBinder)args.Binder;
            string attributeName = binder.AttributeName;
            string attributeValue = binder.AttributeValue;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBPutAttributes, binder.ItemName);
            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBDomainName, binder.DomainName);
            // The condition text depends on emptiness alone. Name "status" with value "done" gives
            // the exist phrase, a name alone gives the does-not-exist phrase, and an empty name
            // adds nothing.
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
            PutAttributesBinder binder = (PutAttributesBinder)args.Binder;
            // The condition actually sent also depends on IsCondition and IsExist, which the
            // summary ignores. ToList gives the client a new list built from ItemAttribute.
            SimpleDBSteps.Run(() => SimpleDBSteps.GetClient(binder, args.Context).PutAttributes(binder.RDomainName, binder.RItemName,
                binder.ItemAttribute.ToList(), SimpleDBSteps.Condition(binder.IsCondition, binder.AttributeName, binder.AttributeValue, binder.IsExist)));
        }
    }
}
