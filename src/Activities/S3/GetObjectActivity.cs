/*
 * Downloads S3 objects either into a variable or into files, and describes that step. DescribeStep
 * mentions the file, the variable and the dataset only when each is set. Execute takes one of two
 * paths. With IsStoreVariable it reads one key's body into a string; otherwise it matches keys
 * against the mask and filters and writes each one to disk. Both paths collect the returned item
 * records, which go into a dataset at the end when one is named.
 */
using System.Collections.Generic;
using System.IO;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.S3;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3GetObject",
		TitleResource = "ActivityTitleS3GetObject",
		CategoryResource = "S3CategoryObject",
		KeywordsResource = "KeywordsS3GetObject",
		HelpId = 100510 )]
    [Activity(
		Id = "get_object",
		BinderType = typeof( GetObjectBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class GetObjectActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetObjectBinder binder = (GetObjectBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDS3GetObject, binder.KeyName, binder.BucketName);

            if (!string.IsNullOrEmpty(binder.StoreFile))
            {
                args.Builder.AppendFormat(R.ActivitySDS3StoreItIntoFile, binder.StoreFile);
            }

            if (!string.IsNullOrEmpty(binder.ResultVariable))
            {
                args.Builder.AppendFormat(R.ActivitySDS3StoreItIntoBelvenexVariable, binder.ResultVariable);
            }

            if (!string.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDS3CreatePopulateDatsetWithS3ObjectInfo, binder.Dataset);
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
            GetObjectBinder binder = (GetObjectBinder)args.Binder;
            S3Steps.Run(() =>
            {
                S3Client client = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute);
                List<S3ObjectItemConstruct> items = new List<S3ObjectItemConstruct>();
                // The variable path reads RKeyName as a single key, skips the mask and filters,
                // and passes VersionID as it stands. The item is added before the body is stored,
                // and the body goes to ResultVariable rather than to an R-prefixed property.
                if (binder.IsStoreVariable)
                {
                    string body;
                    items.Add(client.GetObjectInString(binder.RBucketName, binder.RKeyName, binder.VersionID, out body));
                    args.Context.SetVariable(binder.ResultVariable, body);
                }
                else
                {
                    // KEYNAME is a mask: each key that passes the filter goes into the folder FILE
                    // names, under its own name; when FILE is no folder, it is the file written.
                    foreach (string key in S3Steps.Keys(client, binder.RBucketName, binder.RKeyName, binder.MatchCase, binder.ExcludeMask,
                        binder.ExcludeRegularExpression, binder.HasIfNewerThan, binder.IfNewerThan, binder.HasIfOlderThan, binder.IfOlderThan))
                    {
                        // Example: with StoreFile C:\out an existing folder and key docs/a.txt,
                        // Path.Combine gives C:\out\docs/a.txt. When StoreFile is not a folder and
                        // several keys match, every one of them targets that same path.
                        string file = Directory.Exists(binder.StoreFile) ? Path.Combine(binder.StoreFile, key) : binder.StoreFile;
                        // Parent folders are created first, so keys containing '/' land in
                        // subfolders. CreateDirectory does nothing for folders that already exist,
                        // and GetFullPath resolves a relative path against the current directory.
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
                        items.Add(client.GetObjectInFile(binder.RBucketName, key, binder.VersionID, file));
                    }
                }
                // The dataset is set only after every download has finished; a failing download
                // throws before this point.
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(items, S3Steps.ObjectColumns));
            });
        }
    }
}
