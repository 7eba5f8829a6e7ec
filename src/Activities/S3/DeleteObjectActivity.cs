/*
 * Deletes S3 objects and describes that step. DescribeStep names the key and bucket, then either
 * the session or the access key. Execute picks the keys the same way copy_object does and deletes
 * each in turn with the same version and MFA code.
 */
using System.Collections.Generic;
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
	[ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3DeleteObject",
		TitleResource = "ActivityTitleS3DeleteObject",
		CategoryResource = "S3CategoryObject",
		KeywordsResource = "KeywordsS3DeleteObject",
		HelpId = 100505 )]
	[Activity(
		Id = "delete_object",
		BinderType = typeof( DeleteObjectBinder ),
		BelongsTo = typeof( S3Action ) )]
	public class DeleteObjectActivity : ActivityInfo
	{
		public override void DescribeStep( DescribeStepArgs args )
		{
			DeleteObjectBinder binder = ( DeleteObjectBinder ) args.Binder;

			args.Builder.AppendFormat( R.ActivitySDS3DeleteObject, binder.KeyName, binder.BucketName );

			if( binder.Mode == Provider.Session_Based )
			{
				args.Builder.AppendFormat( R.ActivitySDSession, binder.SessionName );
			}
			else
			{
				args.Builder.AppendFormat( R.ActivitySDAccessKey, binder.AccessKey );
			}
		}

		public override void Execute( ExecuteStepArgs args )
		{
			DeleteObjectBinder binder = ( DeleteObjectBinder ) args.Binder;
			S3Steps.Run( () =>
			{
				// Deletes run one by one; if one throws, the loop stops and the keys before it
				// stay deleted. An empty key list deletes nothing. The version and MFA code are
				// passed as they stand, even when empty, for every key.
				S3Client client = S3Steps.GetClient( binder, args.Context, binder.ItemAttribute );
				// KEYNAME is a mask, as in get_object, unless VERSION names one version of one key.
				foreach ( string key in string.IsNullOrEmpty( binder.VersionID )
					? S3Steps.Keys( client, binder.RBucketName, binder.RKeyName, binder.MatchCase, binder.ExcludeMask, binder.ExcludeRegularExpression,
						binder.HasIfNewerThan, binder.IfNewerThan, binder.HasIfOlderThan, binder.IfOlderThan )
					: new List<string> { binder.RKeyName } )
					client.DeleteObject( binder.RBucketName, key, binder.VersionID, binder.MFACode );
			} );
		}
	}
}
