// Replacement for the AWS SDK of that time (stubs/AWSSDK): the EC2 security group calls and their model, handed on to AWSSDK.EC2 v4.
extern alias V4;
using System.Collections.Generic;
using Amazon.EC2.Model;
using V4Model = V4::Amazon.EC2.Model;

namespace Amazon.EC2
{
    public partial class AmazonEC2
    {
        public CreateSecurityGroupResponse CreateSecurityGroup(CreateSecurityGroupRequest request)
        {
            // EC2 answers with the new group's ID, but this stub discards the answer and returns
            // an empty response, so callers cannot read the ID.
            Runtime.V4Call.Wait(() => client.CreateSecurityGroupAsync(new V4Model.CreateSecurityGroupRequest { GroupName = request.GroupName, Description = request.GroupDescription }));
            return new CreateSecurityGroupResponse();
        }

        public DeleteSecurityGroupResponse DeleteSecurityGroup(DeleteSecurityGroupRequest request)
        {
            Runtime.V4Call.Wait(() => client.DeleteSecurityGroupAsync(new V4Model.DeleteSecurityGroupRequest { GroupName = request.GroupName }));
            return new DeleteSecurityGroupResponse();
        }

        public DescribeSecurityGroupsResponse DescribeSecurityGroups(DescribeSecurityGroupsRequest request)
        {
            V4Model.DescribeSecurityGroupsResponse answer = Runtime.V4Call.Wait(() => client.DescribeSecurityGroupsAsync(new V4Model.DescribeSecurityGroupsRequest { GroupNames = request.GroupName }));
            return new DescribeSecurityGroupsResponse { DescribeSecurityGroupsResult = new DescribeSecurityGroupsResult { SecurityGroup = All(answer.SecurityGroups, Map) } };
        }

        public AuthorizeSecurityGroupIngressResponse AuthorizeSecurityGroupIngress(AuthorizeSecurityGroupIngressRequest request)
        {
            Runtime.V4Call.Wait(() => client.AuthorizeSecurityGroupIngressAsync(new V4Model.AuthorizeSecurityGroupIngressRequest { GroupName = request.GroupName, IpPermissions = Permissions(request) }));
            return new AuthorizeSecurityGroupIngressResponse();
        }

        public RevokeSecurityGroupIngressResponse RevokeSecurityGroupIngress(RevokeSecurityGroupIngressRequest request)
        {
            Runtime.V4Call.Wait(() => client.RevokeSecurityGroupIngressAsync(new V4Model.RevokeSecurityGroupIngressRequest { GroupName = request.GroupName, IpPermissions = Permissions(request) }));
            return new RevokeSecurityGroupIngressResponse();
        }

        /// <summary>
        /// The old flat ingress fields as v4's one permission: an address range with protocol and
        /// ports, or a source group; a rule with no protocol (a source group) covers all, "-1".
        /// </summary>
        private static List<V4Model.IpPermission> Permissions(IngressRequest request)
        {
            V4Model.IpPermission permission = new V4Model.IpPermission { IpProtocol = request.IpProtocol ?? "-1" };
            if (request.FromPort.HasValue)
                permission.FromPort = (int)request.FromPort.Value;
            if (request.ToPort.HasValue)
                permission.ToPort = (int)request.ToPort.Value;
            if (!string.IsNullOrEmpty(request.CidrIp))
                permission.Ipv4Ranges = new List<V4Model.IpRange> { new V4Model.IpRange { CidrIp = request.CidrIp } };
            if (!string.IsNullOrEmpty(request.SourceSecurityGroupName))
                permission.UserIdGroupPairs = new List<V4Model.UserIdGroupPair>
                {
                    new V4Model.UserIdGroupPair { GroupName = request.SourceSecurityGroupName, UserId = request.SourceSecurityGroupOwnerId }
                };
            return new List<V4Model.IpPermission> { permission };
        }

        private static SecurityGroup Map(V4Model.SecurityGroup group)
        {
            return new SecurityGroup
            {
                GroupDescription = group.Description,
                GroupName = group.GroupName,
                OwnerId = group.OwnerId,
                IpPermission = All(group.IpPermissions, p => new IpPermission
                {
                    FromPort = p.FromPort,
                    ToPort = p.ToPort,
                    IpProtocol = p.IpProtocol,
                    IpRange = All(p.Ipv4Ranges, r => r.CidrIp),
                    UserIdGroupPair = All(p.UserIdGroupPairs, u => new UserIdGroupPair { GroupName = u.GroupName, UserId = u.UserId })
                })
            };
        }
    }
}

namespace Amazon.EC2.Model
{
    public class CreateSecurityGroupRequest
    {
        public string GroupName { get; set; }
        public string GroupDescription { get; set; }
    }

    public class CreateSecurityGroupResponse
    {
    }

    public class DeleteSecurityGroupRequest
    {
        public string GroupName { get; set; }
    }

    public class DeleteSecurityGroupResponse
    {
    }

    public class DescribeSecurityGroupsRequest
    {
        public List<string> GroupName { get; set; }
    }

    public class DescribeSecurityGroupsResponse
    {
        public DescribeSecurityGroupsResult DescribeSecurityGroupsResult { get; set; }
        public bool IsSetDescribeSecurityGroupsResult() { return DescribeSecurityGroupsResult != null; }
    }

    public class DescribeSecurityGroupsResult
    {
        public List<SecurityGroup> SecurityGroup { get; set; }
        /// <summary>
        /// SecurityGroup has no initializer, so a freshly built result throws here instead of
        /// returning false. This is unlike the AWS SDK of that time, whose getter created an empty
        /// list.
        /// </summary>
        public bool IsSetSecurityGroup() { return SecurityGroup.Count > 0; }
    }

    /// <summary>The fields that authorizing and revoking an ingress rule share.</summary>
    public abstract class IngressRequest
    {
        public string GroupName { get; set; }
        /// <summary>Kept for the callers: v4 takes the account from the credentials.</summary>
        public string UserId { get; set; }
        public string IpProtocol { get; set; }
        public decimal? FromPort { get; set; }
        public decimal? ToPort { get; set; }
        public string CidrIp { get; set; }
        public string SourceSecurityGroupName { get; set; }
        public string SourceSecurityGroupOwnerId { get; set; }
    }

    public class AuthorizeSecurityGroupIngressRequest : IngressRequest
    {
    }

    public class AuthorizeSecurityGroupIngressResponse
    {
    }

    public class RevokeSecurityGroupIngressRequest : IngressRequest
    {
    }

    public class RevokeSecurityGroupIngressResponse
    {
    }

    public class SecurityGroup
    {
        public string GroupDescription { get; set; }
        public string GroupName { get; set; }
        public List<IpPermission> IpPermission { get; set; }
        public string OwnerId { get; set; }
        public bool IsSetGroupDescription() { return GroupDescription != null; }
        public bool IsSetGroupName() { return GroupName != null; }
        public bool IsSetIpPermission() { return IpPermission.Count > 0; }
        public bool IsSetOwnerId() { return OwnerId != null; }
    }

    public class IpPermission
    {
        public int? FromPort { get; set; }
        public int? ToPort { get; set; }
        public string IpProtocol { get; set; }
        public List<string> IpRange { get; set; }
        public List<UserIdGroupPair> UserIdGroupPair { get; set; }
    }

    public class UserIdGroupPair
    {
        public string GroupName { get; set; }
        public string UserId { get; set; }
    }
}
