/*
 * Describes and runs a step that creates an EC2 key pair for a local file path. DescribeStep
 * mentions overwriting only when IsOverwrite is set. Execute checks the target file before any
 * call to the service, then passes the key name and the path to the client's CreateKeyPair.
 */
using BelveNex.Plugins;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Actions;
using Amazon.Runtime;
using System.IO;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2CreateKeyPair",
        TitleResource = "ActivityTitleEC2CreateKeyPair", CategoryResource = "EC2CategoryKeyPair",
        KeywordsResource = "KeywordsEC2CreateKeyPair", HelpId = 100306)]
    [Activity(Id = "create_keypair", BinderType = typeof(CreateKeyBinder), BelongsTo = typeof(EC2Action))]
    public class CreateKeyPairActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (CreateKeyBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2CreateKeyPair, binder.KeyPairName, binder.FilePath);
            // The overwrite text comes only when the flag is set, between the key and file text
            // and the credential text.
            if (binder.IsOverwrite)
            {
                args.Builder.AppendFormat(R.ActivitySDEC2OverWriteFile);
            }
            // Session mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateKeyBinder binder = (CreateKeyBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                // Name and path are read once here, so the File.Exists check and the CreateKeyPair
                // call use the same path.
                string keyName = binder.RKeyPairName;
                string file = binder.RFilePath;
                // The key material comes only once: without OVERWRITEFILE an existing file stops the step before the key is made.
                if (!binder.IsOverwrite && File.Exists(file))
                    throw new ActivityException(AmazonError.FileAlreadyExist, R.ErrorFileAlreadyExist);
                EC2Steps.GetClient(binder, args.Context).CreateKeyPair(keyName, file);
            });
        }

    }
}
