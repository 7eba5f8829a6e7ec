/*
 * Defines the SES action, tagged amawsses with SendEmailActivity as its default activity, and
 * built the same way as the DynamoDB action. It declares the same exception list, a fixed order of
 * seven activities, and the same rename of RESULTDATSET to RESULTDATASET in both the ParameterMap
 * attribute and UpgradeAML.
 */
using BelveNex.Plugins.Amazon.Activities.SES;
using BelveNex.Resources.Plugins.Amazon;
using System;
using System.Collections.Generic;
using System.Text;

namespace BelveNex.Plugins.Amazon.Actions
{
    [ParameterMap(From = "RESULTDATSET", To = "RESULTDATASET")]
    [ActionMetadata(ResourceClass = typeof(R), LicenseNeeded = LicenseType.System_Plugins, HelpId = 100600, TitleResource = "ActionTitleSES", DescriptionResource = "ActionDescriptionSES1", KeywordsResource = "KeywordsSESAction", LicenseId = "2C169DD0-81EB-4E8F-A989-25D46AC87BA0", Category = ActionCategory.Connectivity)]
    [Action(Tag = "amawsses", DefaultActivity = typeof(SendEmailActivity))]
    public class SESAction : ActionInfo
    {
        public override string CryptPassphrase
        {
            get { return "CRYPT_PASSPHRASE_PLACEHOLDER";}
        }

        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base class adds its entries first, and the SES-specific types are then appended
            // to the same list in place.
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
        /// The two session activities come first, then sending and send statistics, then the three
        /// identity activities. The trailing comma after the last entry is legal in a C# array
        /// initializer.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new[]
            {
                typeof(CreateSessionActivity),
                typeof(EndSessionActivity),
                typeof(SendEmailActivity),
                typeof(SendEmailStatisticsActivity),
                typeof(ListIdentitiesActivity),
                typeof(VerifyIdentityActivity),
                typeof(DeleteIdentityActivity),
            };
        }

        public override string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
        {
            StringBuilder strNewTagline = new StringBuilder(strTagline);

            // The match is case-sensitive. A null tagline cannot reach Replace, because Contains
            // is called on it first.
            if (strTagline.Contains("RESULTDATSET"))
            {
                // Every occurrence is replaced. For example, RESULTDATSET="out" becomes
                // RESULTDATASET="out".
                strNewTagline.Replace("RESULTDATSET", "RESULTDATASET");
            }

            return strNewTagline.ToString();
        }
    }

}
