/*
 * Declares the RDS action. Attributes on RDSAction give its tag, its default activity, a
 * parameter-name mapping, and metadata such as help, title, licence and category resources.
 * DeclareExceptions builds the list of exceptions the action can raise: first from the base class,
 * then generic plugin exceptions, then the RDS-specific AmazonError codes. GetActivityOrder
 * returns the activity types in a fixed sequence, and CryptPassphrase supplies a constant string.
 */
using System;
using System.Collections.Generic;
using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Actions
{
    /// <summary>
    /// The default activity is CreateInstanceActivity, which also appears third in
    /// GetActivityOrder. ParameterMap maps the parameter name RESULTDATSET to RESULTDATASET.
    /// </summary>
    [ActionAttribute(Tag = "amawsrds", DefaultActivity = typeof(Activities.RDS.CreateInstanceActivity))]

    [ParameterMap(From = "RESULTDATSET", To = "RESULTDATASET")]

    [ActionMetadata(ResourceClass = typeof(Resources.Plugins.Amazon.R), HelpId = 100400, TitleResource = "ActionTitleRDS", DescriptionResource = "ActionDescriptionRDS1", KeywordsResource = "KeywordsRDSAction", LicenseId = "FB365035-D61A-44A3-A159-257C8895657E", Category = ActionCategory.Amazon, LicenseNeeded = LicenseType.StandardRequired)]
    public class RDSAction : ActionInfo
    {

        /// <summary>
        /// Returns the same constant text on every call; no input or state is involved.
        /// </summary>
        public override string CryptPassphrase { get { return "CRYPT_PASSPHRASE_PLACEHOLDER"; } }

        /// <summary>
        /// Appends to the caller's list instead of returning a new one, so the order of the Add
        /// calls fixes the order of the entries.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base class adds its entries first, so everything added below follows them in the
            // list.
            base.DeclareExceptions(exceptions);
            // any actions that we choose not to support are exceptions
            exceptions.Add(new ActionNotSupportedException());
            // for any command that requires a parameter of any type, if its missing - throw this
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            // session based functionality
            exceptions.Add(new SessionInUseException());
            exceptions.Add(new SessionNotFoundException());
            exceptions.Add(new DatasetPopulationException());

            exceptions.Add(new SyntaxException());
            #region Error Codes
            // exception codes specific to RDS (48017-48024)
            exceptions.Add(new ActivityException(AmazonError.DBInstanceAlreadyExists, Resources.Plugins.Amazon.R.DatabaseInstanceExist));
            // Each RDS code is paired with its message resource, one entry per code from 48017 to
            // 48024, eight in all.
            exceptions.Add(new ActivityException(AmazonError.DBInstanceNotFound, Resources.Plugins.Amazon.R.DatabaseInstanceNotfound));
            exceptions.Add(new ActivityException(AmazonError.DBSnapshotAlreadyExists, Resources.Plugins.Amazon.R.DatabaseSnapshotExist));
            exceptions.Add(new ActivityException(AmazonError.DBSnapshotNotFound, Resources.Plugins.Amazon.R.DatabaseSnapshotnotFound));
            exceptions.Add(new ActivityException(AmazonError.DBSecurityGroupAlreadyExists, Resources.Plugins.Amazon.R.DatabaseSecurityGroupExist));
            exceptions.Add(new ActivityException(AmazonError.DBSecurityGroupNotFound, Resources.Plugins.Amazon.R.DatabaseSecurityGroupnotFound));
            exceptions.Add(new ActivityException(AmazonError.AuthorizationAlreadyExists, Resources.Plugins.Amazon.R.AuthorizationExist));
            exceptions.Add(new ActivityException(AmazonError.AuthorizationNotFound, Resources.Plugins.Amazon.R.AuthorizationNotFound));
            #endregion
        }
        /// <summary>
        /// Returns a new array of 15 types on each call: the two session activities, then the
        /// instance, snapshot and security group activities. global:: makes each name resolve from
        /// the root namespace rather than from within the enclosing BelveNex.Plugins.Amazon
        /// namespace.
        /// </summary>
        protected override System.Type[] GetActivityOrder()
        {
            // session activities come first in order to show up on top - the rest are
            // loosely organized
            return new Type[] {
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.CreateSessionActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.EndSessionActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.CreateInstanceActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.DeleteInstanceActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.ModifyInstanceActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.RebootInstanceActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.ListInstancesActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.CreateSnapShotActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.DeleteSnapShotActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.ListSnapShotsActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.CreateSecurityGroupActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.DeleteSecurityGroupActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.AuthorizeSecurityGroupActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.RevokeSecurityGroupActivity),
                typeof(global::BelveNex.Plugins.Amazon.Activities.RDS.ListSecurityGroupsActivity)
            };
        }
    }


}
