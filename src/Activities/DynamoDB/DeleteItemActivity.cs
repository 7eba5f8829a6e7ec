using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    /// <summary>
    /// Deletes one item from a DynamoDB table; the description names only the table.
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBDeleteItem", TitleResource = "ActivityTitleDynamoDBDeleteItem", CategoryResource = "DynamoDBCategoryItem", KeywordsResource = "KeywordDynamoDBDeleteItem", HelpId = 100204)]
    [Activity(Id = "delete_item", BinderType = typeof(DeleteItemBinder), BelongsTo = typeof(DynamoDBAction))]
    public class DeleteItemActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteItemBinder profile = (DeleteItemBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDDynamoDBDeleteItem, profile.Table);
            // Session-based steps are described by session name, others by access key, never both.
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }
    }
}
