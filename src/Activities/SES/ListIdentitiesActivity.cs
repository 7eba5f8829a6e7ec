/*
 * Lists the SES identities into a dataset. DescribeStep summarizes the step with the dataset name
 * and either the session or the access key. Execute gets a client from SESSteps.GetClient, calls
 * ListIdentities, and stores the result under RResultDataset, all inside SESSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SES;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SES
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSESListIdentities", TitleResource = "ActivityTitleSESListIdentities", CategoryResource = "SESCategoryIdentity", KeywordsResource = "KeywordSESListIdentities", HelpId = 100604)]
    [Activity(Id = "list_identities", BinderType = typeof(ListIdentitiesBinder), BelongsTo = typeof(SESAction))]
    public class ListIdentitiesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var profile = (ListIdentitiesBinder)args.Binder;

            // No identity argument exists, so the summary names the result dataset from
            // ResultDataset.
            args.Builder.AppendFormat(R.ActivitySDSESListIdentities, profile.ResultDataset);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListIdentitiesBinder binder = (ListIdentitiesBinder)args.Binder;
            // Getting the client, listing and storing happen in one expression, so SetDataset runs
            // only after ListIdentities returns.
            SESSteps.Run(() => args.Context.SetDataset(binder.RResultDataset, SESSteps.GetClient(binder, args.Context).ListIdentities()));
        }
    }
}
