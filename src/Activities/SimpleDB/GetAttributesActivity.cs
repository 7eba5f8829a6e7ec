using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    /// <summary>
    /// Registers the step that reads an item's attributes into a dataset.
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBGetAttributes", TitleResource = "ActivityTitleSimpleDBGetAttributes", CategoryResource = "SimpleDBCategoryAttribute", KeywordsResource = "KeywordsSimpleDBGetAttributes", HelpId = 100706)]
    [Activity(Id = "get_attributes", BinderType = typeof(GetAttributesBinder), BelongsTo = typeof(SimpleDBAction))]
    public class GetAttributesActivity : ActivityInfo
    {
        /// <summary>
        /// Summary fills item {0}, domain {1} and dataset {2}, then one credential clause.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetAttributesBinder binder = (GetAttributesBinder)args.Binder;
            string domain = binder.DomainName;
            string itemname = binder.ItemName;
            string dataset = binder.Dataset;

            args.Builder.AppendFormat(string.Format(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBGetAttributes, itemname, domain, dataset));

            // Session mode names the session; otherwise the access key is shown.
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }
    }
}
