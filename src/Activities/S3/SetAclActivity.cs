/*
 * Sets the access control list of an S3 bucket or object, either as a canned ACL or as an owner
 * with a list of grants. DescribeStep names the canned ACL or uses a general sentence, then adds
 * the bucket, key and version when they are set. Execute fills one S3SetACLRequestConstruct for
 * the chosen mode, then gets the client and sends the request with SetACL.
 */
using System.Linq;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Constructs.S3;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3SetAcl",
		TitleResource = "ActivityTitleS3SetAcl",
		CategoryResource = "S3CategoryAcl",
		KeywordsResource = "KeywordsS3SetAcl",
		HelpId = 100515 )]
    [Activity(
		Id = "set_acl",
		BinderType = typeof( SetACLBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class SetAclActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            SetACLBinder binder = (SetACLBinder)args.Binder;

            if (binder.IsCannedACL)
            {
                args.Builder.AppendFormat(R.ActivitySDS3SetAcl, binder.ACLOptions.ToString());
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDS3SetAclUsing);
            }

            if (!string.IsNullOrEmpty(binder.BucketName))
            {
                args.Builder.AppendFormat(R.ActivitySDS3BucketName, binder.BucketName);
            }

            if (!string.IsNullOrEmpty(binder.KeyName))
            {
                args.Builder.AppendFormat(R.ActivitySDS3KeyName, binder.KeyName);
            }

            if (!string.IsNullOrEmpty(binder.VersionID))
            {
                args.Builder.AppendFormat(R.ActivitySDS3VersionID, binder.VersionID);
            }

            if (binder.Mode == Provider.Session_Based)
            {
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
            }
        }

        public override void Execute(ExecuteStepArgs args)
        {
            SetACLBinder binder = (SetACLBinder)args.Binder;
            S3Steps.Run(() =>
            {
                // Bucket, key and version are set for both modes; KeyName and VersionID pass as
                // they stand, empty or not.
                S3SetACLRequestConstruct request = new S3SetACLRequestConstruct { BucketName = binder.RBucketName, Key = binder.KeyName, VersionId = binder.VersionID };
                // The two modes fill separate fields: canned mode sets only CannedACL, and the
                // other mode sets only OwnerID, DisplayName and ACL.
                if (binder.IsCannedACL)
                {
                    request.CannedACL = binder.ACLOptions.ToString();
                }
                else
                {
                    request.OwnerID = binder.ROwnerID;
                    request.DisplayName = binder.RDisplayName;
                    // ToList copies the items of ACLListAttribute into a new list for the request.
                    request.ACL = binder.ACLListAttribute.ToList();
                }
                // The client is obtained only after the request is fully built.
                S3Steps.GetClient(binder, args.Context, binder.ItemAttribute).SetACL(request);
            });
        }
    }
}
