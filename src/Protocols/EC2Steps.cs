using System;
using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.EC2;

namespace BelveNex.Plugins.Amazon.Protocols.EC2
{
    /// <summary>
    /// What the EC2 steps share: the client of a step, the mapping of an EC2 error, and the
    /// ingress rules.
    /// </summary>
    public static class EC2Steps
    {
        public static EC2Client Connect(EC2ConfigConstruct config)
        {
            EC2Client c = new EC2Client();
            c.ConnectToAmazon(config);
            return c;
        }

        public static EC2Client GetClient(SessionBinder binder, IContext context)
        {
            return Steps.GetClient(binder, context, () => Connect(Steps.Config<EC2ConfigConstruct>(binder)));
        }

        public static void Run(Action calls)
        {
            Steps.Run(AmazonError.EC2Failed, calls);
        }

        /// <summary>An ingress rule for an address range: protocol, range and ports.</summary>
        public static EC2AuthorizeSecurityGroupConstruct RangeRule(string groupName, string userId, IPProtocolType protocol, string cidrIp, int fromPort, int toPort)
        {
            return new EC2AuthorizeSecurityGroupConstruct
            {
                GroupName = groupName,
                UserId = userId,
                IpProtocol = protocol.ToString().ToLowerInvariant(),
                CidrIp = cidrIp,
                FromPort = fromPort,
                ToPort = toPort
            };
        }

        /// <summary>An ingress rule for a source group and its owner.</summary>
        public static EC2AuthorizeSecurityGroupConstruct SourceRule(string groupName, string userId, string sourceGroup, string sourceOwnerId)
        {
            return new EC2AuthorizeSecurityGroupConstruct
            {
                GroupName = groupName,
                UserId = userId,
                SourceSecurityGroupName = sourceGroup,
                SourceSecurityGroupOwnerId = sourceOwnerId
            };
        }

    }
}
