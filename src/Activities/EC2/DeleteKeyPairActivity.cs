/*
 * Describes and runs a step that deletes a key pair by name. DescribeStep names the key, then the
 * session or access key. Execute gets a client inside EC2Steps.Run and passes the R-prefixed name
 * to DeleteKeyPair.
 */
using BelveNex.Plugins;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Actions;
using Amazon.Runtime;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2DeleteKeyPair",
        TitleResource = "ActivityTitleEC2DeleteKeyPair", CategoryResource = "EC2CategoryKeyPair",
        KeywordsResource = "KeywordsEC2DeleteKeyPair", HelpId = 100311)]
    [Activity(Id = "delete_keypair", BinderType = typeof(DeleteKeyPairBinder), BelongsTo = typeof(EC2Action))]
    public class DeleteKeyPairActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (DeleteKeyPairBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2DeleteKeyPair, binder.KeyPairName);
            // Session mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteKeyPairBinder binder = (DeleteKeyPairBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // Unlike CreateKeyPairActivity, this step takes no file path and makes no local
                // file check.
                client.DeleteKeyPair(binder.RKeyPairName);
            });
        }

    }
}
