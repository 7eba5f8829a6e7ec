/*
 * Adds the SimpleDB step that lists domain names into a one-column dataset, with paging through a
 * next token. DescribeStep mentions the input token, and the variable that receives the next one,
 * only when each is set. Execute passes a limit and the input token to ListDomains, fills the
 * dataset and, when a result variable is named, stores the returned token.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;
using BelveNex.Plugins.Types;
using System.Collections.Generic;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBListDomains", TitleResource = "ActivityTitleSimpleDBListDomains", CategoryResource = "SimpleDBCategoryDomain", KeywordsResource = "KeywordsSimpleDBListDomains", HelpId = 100708)]
    [Activity(Id = "list_domains", BinderType = typeof(ListDomainsBinder), BelongsTo = typeof(SimpleDBAction))]
    public class ListDomainsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ListDomainsBinder binder = (ListDomainsBinder)args.Binder;
            string nextToken = binder.NextToken;
            // The variable that receives the outgoing token is the binder's ResultVariable.
            string nextTokenVar = binder.ResultVariable;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBListDomains, binder.Dataset);

            if (!string.IsNullOrEmpty(nextToken))
            {
                args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBNextToken, nextToken);
            }
            if (!string.IsNullOrEmpty(nextTokenVar))
            {
                args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBPopulateVariableWithNextToken, nextTokenVar);
            }

            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListDomainsBinder binder = (ListDomainsBinder)args.Binder;
            SimpleDBSteps.Run(() =>
            {
                SimpleDBClient client = SimpleDBSteps.GetClient(binder, args.Context);
                string nextToken;
                // An empty MaxNo sends 0 as the limit. Any other text goes through
                // GenericBinder.GetInt with the "MAXDOMAIN" label.
                List<string> domains = client.ListDomains(string.IsNullOrEmpty(binder.MaxNo) ? 0 : GenericBinder.GetInt("MAXDOMAIN", binder.MaxNo),
                    binder.NextToken, out nextToken);
                DataSet dataSet = new DataSet("DomainName");
                // A null list from the client is treated as empty, leaving a DomainName column
                // with no rows.
                foreach (string domain in domains ?? new List<string>())
                    dataSet.Rows.Add(dataSet.CreateRow(domain));
                args.Context.SetDataset(binder.RDataset, dataSet);
                // The dataset is stored first. The token is written only when ResultVariable is
                // non-empty, so a step without one discards the returned token.
                if (!string.IsNullOrEmpty(binder.ResultVariable))
                    args.Context.SetVariable(binder.ResultVariable, nextToken);
            });
        }
    }
}
