/*
 * Uploads local files or a literal string to S3 and describes that step. DescribeStep chooses
 * between a file sentence and a data sentence, then adds the key, ACL, MD5, content type and
 * timeout settings. In file mode, Execute expands a file mask in one folder and filters the
 * matches by exclude mask and write time. It then puts each match under a key built by Below from
 * KEYNAME and the relative path. In data mode it puts DATA under one key. Request builds the
 * upload request for both modes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelveNex.Libraries.AWS.S3.Filter;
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
		LabelResource = "ActivityLabelS3PutObject",
		TitleResource = "ActivityTitleS3PutObject",
		CategoryResource = "S3CategoryObject",
		KeywordsResource = "KeywordsS3PutObject",
		HelpId = 100514 )]
    [Activity(
		Id = "put_object",
		BinderType = typeof( PutObjectBinder ),
		BelongsTo = typeof( S3Action ),
		DefaultAttribute = "DATA" )]
    public class PutObjectActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            PutObjectBinder binder = (PutObjectBinder)args.Binder;

            if (binder.IsFile)
            {
                args.Builder.AppendFormat(R.ActivitySDS3PutObject, binder.Files, binder.BucketName);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDS3PutData, binder.Data, binder.BucketName);
            }

            if (!string.IsNullOrEmpty(binder.KeyName))
            {
                args.Builder.AppendFormat(R.ActivitySDS3KeyName, binder.KeyName);
            }

            if (binder.ACLOptions != CannedACL.Private)
            {
                args.Builder.AppendFormat(R.ActivitySDS3SetObjectAccessControlList, binder.ACLOptions.ToString());
            }

            if (!string.IsNullOrEmpty(binder.MD5Digest))
            {
                args.Builder.AppendFormat(R.ActivitySDS3MD5Digest, binder.MD5Digest);
            }

            if (!string.IsNullOrEmpty(binder.ContentType))
            {
                args.Builder.AppendFormat(R.ActivitySDS3ContentType, binder.ContentType);
            }

            if (binder.IsGenerateMD5)
            {
                args.Builder.AppendFormat(R.ActivitySDS3GenerateMD5Digest);
            }

            args.Builder.AppendFormat(R.ActivitySDS3Timeout, binder.Timeout.ToString());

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
            PutObjectBinder binder = (PutObjectBinder)args.Binder;
            S3Steps.Run(() =>
            {
                S3Client client = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute, binder.MetaDataAttribute);
                List<S3ObjectItemConstruct> items = new List<S3ObjectItemConstruct>();
                if (binder.IsFile)
                {
                    // FILE is a file or a mask in a folder; each file that passes the filter is put
                    // under its path below that folder, after KEYNAME as a prefix, or under KEYNAME
                    // when FILE names one file.
                    string folder = Path.GetDirectoryName(Path.GetFullPath(binder.RFiles));
                    // The filter holds the binder's exclude and date options; only its
                    // exclude-mask and date checks are used below.
                    S3Filter filter = S3Steps.Filter(string.Empty, binder.MatchCase, binder.ExcludeMask, binder.ExcludeRegularExpression,
                        binder.HasIfNewerThan, binder.IfNewerThan, binder.HasIfOlderThan, binder.IfOlderThan);
                    // Example: RFiles C:\in\*.txt gives folder C:\in and search pattern *.txt;
                    // with IncludeSubFolders the search also walks every subfolder. GetFiles
                    // throws when the folder does not exist.
                    string[] files = Directory.GetFiles(folder, Path.GetFileName(binder.RFiles),
                        binder.IncludeSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                        .Where(file =>
                        {
                            // The write time is passed as a round-trip "o" string, which is the
                            // form IsNewerThan and IsOlderThan take here.
                            string written = File.GetLastWriteTime(file).ToString("o");
                            // The exclude mask sees the '/'-separated path below the folder, such
                            // as sub/a.txt, not the full local path.
                            return filter.CheckExcludeMask(Below(folder, file)) && filter.IsNewerThan(written) && filter.IsOlderThan(written);
                        }).ToArray();
                    // Example: report.csv has no wildcard, so oneFile is true; *.csv or r?.csv
                    // make it false.
                    bool oneFile = Path.GetFileName(binder.RFiles).IndexOfAny(new[] { '*', '?' }) < 0;
                    foreach (string file in files)
                    {
                        // Example: KeyName backup/, folder C:\in and file C:\in\sub\a.txt give
                        // backup/sub/a.txt. With KeyName empty or null the key is sub/a.txt, since
                        // string concatenation treats null as empty. With oneFile and a KeyName,
                        // every match, including same-named files in subfolders, is put under
                        // KeyName itself.
                        string key = oneFile && !string.IsNullOrEmpty(binder.KeyName) ? binder.KeyName : binder.KeyName + Below(folder, file);
                        items.Add(client.PutObject(Request(binder, key, file, null)));
                    }
                }
                else
                {
                    // Data mode reads RKeyName and RData and leaves FilePath null.
                    items.Add(client.PutObject(Request(binder, binder.RKeyName, null, binder.RData)));
                }
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(items, S3Steps.ObjectColumns));
            });
        }

        /// <summary>
        /// Example: folder C:\in and file C:\in\sub\a.txt give sub/a.txt. Where the separator is
        /// already '/', Replace changes nothing.
        /// </summary>
        private static string Below(string folder, string file)
        {
            return Path.GetRelativePath(folder, file).Replace(Path.DirectorySeparatorChar, '/');
        }

        /// <summary>
        /// Each caller here passes exactly one of file and data as non-null. Enum options go by
        /// their ToString names; the MD5 and content type settings pass unchanged.
        /// </summary>
        private static S3ObjectRequestConstruct Request(PutObjectBinder binder, string key, string file, string data)
        {
            return new S3ObjectRequestConstruct
            {
                BucketName = binder.RBucketName,
                Key = key,
                FilePath = file,
                ContentBody = data,
                CannedACL = binder.ACLOptions.ToString(),
                AWSStorageClass = binder.AWSStorageClass.ToString(),
                AWSServerSideEncryption = binder.AWSServerSideEncryption.ToString(),
                ContentType = binder.ContentType,
                GenerateMD5Digest = binder.IsGenerateMD5,
                MD5Digest = binder.MD5Digest,
                // TIMEOUT is in seconds, the request's in milliseconds.
                Timeout = binder.RTimeout * 1000
            };
        }
    }
}
