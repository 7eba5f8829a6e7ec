using BelveNex.Plugins.Amazon;
using BelveNex.Plugins.Infrastructure;
using BelveNex.Plugins.Amazon.Commands.S3_;
using BelveNex.Plugins.Amazon.Models;
using BelveNex.Plugins.Amazon.Settings.S3_;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.RDS;
using BelveNex.Plugins.Amazon.Protocols.EC2;
using BelveNex.Plugins.Amazon.Protocols.S3_;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;
using BelveNex.Plugins.Infrastructure.Commands;
using BelveNex.Plugins.Infrastructure.Protocol;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon
{
    /// <summary>
    /// Entry point of the plugin. Group is read from a resource so that the group name can be
    /// localized.
    /// </summary>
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
