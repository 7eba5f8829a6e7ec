/*
 * Defines the DynamoDB action: its attributes give it the tag amawsdynamodb and make
 * ListTablesActivity the default activity. Its overrides supply the exception types the action may
 * raise, the fixed sequence of its twelve activities and a tagline upgrade. The ParameterMap
 * attribute and UpgradeAML both rename the parameter RESULTDATSET to RESULTDATASET, so taglines
 * written with the old name map onto the new one.
 */
using BelveNex.Plugins.Amazon.Activities.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;
using System;
using System.Collections.Generic;
using System.Text;

namespace BelveNex.Plugins.Amazon.Actions
{
    [ParameterMap(From = "RESULTDATSET", To = "RESULTDATASET")]
    [ActionMetadata(ResourceClass = typeof(R),LicenseNeeded = LicenseType.System_Plugins, HelpId = 100200, TitleResource = "ActionTitleDynamoDB", DescriptionResource = "ActionDescriptionDynamoDB1", KeywordsResource = "KeywordsDynamoDBAction", LicenseId = "0A38F77B-678F-44FD-8079-54A1FE842B65", Category = ActionCategory.Connectivity)]
    [Action(Tag = "amawsdynamodb", DefaultActivity = typeof(ListTablesActivity))]
    public class DynamoDBAction : ActionInfo
    {
        public override string CryptPassphrase
        {
            get { return "CRYPT_PASSPHRASE_PLACEHOLDER";}
        }

        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // Base entries are added first, so the DynamoDB-specific types come after whatever the
            // base class adds. The list is filled in place rather than returned.
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new SessionInUseException());
            exceptions.Add(new SessionNotFoundException());
            exceptions.Add(new DatasetPopulationException());
            exceptions.Add(new SyntaxException());
        }

        /// <summary>
        /// Session activities come first, then table activities, then item activities.
        /// ListTablesActivity, the default, is third of the twelve.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new[]
            {
                typeof(CreateSessionActivity),
                typeof(EndSessionActivity),
                typeof(ListTablesActivity),
                typeof(CreateTableActivity),
                typeof(UpdateTableActivity),
                typeof(DeleteTableActivity),
                typeof(DescribeTableActivity),
                typeof(QueryActivity),
                typeof(ScanActivity),
                typeof(CreateItemActivity),
                typeof(DeleteItemActivity),
                typeof(GetItemActivity)
            };
        }

        public override string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
        {
            StringBuilder strNewTagline = new StringBuilder(strTagline);

            // Contains is case-sensitive, so a tagline with lower-case resultdatset is returned
            // unchanged. strTagline must not be null, because Contains is called on it directly.
            if (strTagline.Contains("RESULTDATSET"))
            {
                // Every occurrence is replaced. For example, RESULTDATSET="ds1" becomes
                // RESULTDATASET="ds1", and the rest of the tagline is kept as it was.
                strNewTagline.Replace("RESULTDATSET", "RESULTDATASET");
            }

            return strNewTagline.ToString();
        }
    }

}
