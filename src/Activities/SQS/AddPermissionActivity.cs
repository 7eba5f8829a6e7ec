/*
 * Registers an SQS "add_permission" step that grants an account an action on a queue. DescribeStep
 * writes the action and queue URL, the permission label and the account ID, and then the session
 * name or the access key according to Mode. Execute gets an SQS client for the binder and context
 * and calls AddPermission inside SQSSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using System.Linq;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "add_permission", BinderType = typeof(AddPermissionBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSAddPermission", TitleResource = "ActivityTitleSQSAddPermission", CategoryResource = "SQSCategoryPermission", KeywordsResource = "KeywordSQSAddPermission", HelpId = 100801)]
    public class AddPermissionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            AddPermissionBinder binder = (AddPermissionBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSQSAddPermission, binder.ActionName, binder.QueueURL);
            args.Builder.AppendFormat(R.ActivitySDSQSPermissionLabel, binder.Label);
            // This line formats with string.Format and then appends the result, which gives the
            // same text AppendFormat would give for a single argument.
            args.Builder.Append(string.Format(R.ActivitySDSQSGivePermissionAccountID, binder.AccountID));

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            AddPermissionBinder binder = (AddPermissionBinder)args.Binder;
            // The arguments go in the order queue URL, label, action name and account ID. All of
            // them come from the R-prefixed members rather than the ones shown in the summary.
            SQSSteps.Run(() => SQSSteps.GetClient(binder, args.Context).AddPermission(binder.RQueueURL, binder.RLabel, binder.RActionName, binder.RAccountID));
        } // end method Execute
    } // end class AddPermissionActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
