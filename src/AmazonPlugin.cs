/*
 * Describes the Amazon plugin as a PluginInfo subclass. Its only override, Group, returns
 * R.PluginGroup on each read, and the class keeps no state of its own.
 */
using BelveNex.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.RDS;
using BelveNex.Plugins.Amazon.Protocols.EC2;
using BelveNex.Plugins.Amazon.Protocols.S3;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon
{
    public class AmazonPlugin : PluginInfo
    {
        public override string Group
        {
            get
            {
                return R.PluginGroup;
            }
        }
    }
}
