/*
 * Registers an SQS "remove_permission" step that removes a permission, identified by its label,
 * from a queue. DescribeStep writes the label and the queue URL, then the session name or the
 * access key by Mode. Execute calls RemovePermission on a client from SQSSteps.GetClient inside
 * SQSSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "remove_permission", BinderType = typeof(RemovePermissionBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSRemovePermission", TitleResource = "ActivityTitleSQSRemovePermission", CategoryResource = "SQSCategoryPermission", KeywordsResource = "KeywordSQSRemovePermission", HelpId = 100811)]
    public class RemovePermissionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            RemovePermissionBinder binder = (RemovePermissionBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSQSRemovePermission, binder.Label, binder.QueueURL);

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            RemovePermissionBinder binder = (RemovePermissionBinder)args.Binder;
            // Only the queue URL and the label are passed, matching the label argument that
            // AddPermission receives in the add_permission step. Nothing is written to the
            // context.
            SQSSteps.Run(() => SQSSteps.GetClient(binder, args.Context).RemovePermission(binder.RQueueURL, binder.RLabel));
        } // end method Execute
    } // end class RemovePermissionActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
