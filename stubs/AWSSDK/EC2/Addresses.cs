// Replacement for the AWS SDK of that time (stubs/AWSSDK): the EC2 address calls and their model, handed on to AWSSDK.EC2 v4.
extern alias V4;
using System.Collections.Generic;
using Amazon.EC2.Model;
using V4Model = V4::Amazon.EC2.Model;

namespace Amazon.EC2
{
    public partial class AmazonEC2
    {
        public AllocateAddressResponse AllocateAddress(AllocateAddressRequest request)
        {
            V4Model.AllocateAddressResponse answer = Runtime.V4Call.Wait(() => client.AllocateAddressAsync(new V4Model.AllocateAddressRequest()));
            // Only PublicIp is copied. The SDK's result also gives the allocation id and domain,
            // which callers of this stub never see.
            return new AllocateAddressResponse { AllocateAddressResult = new AllocateAddressResult { PublicIp = answer.PublicIp } };
        }

        public AssociateAddressResponse AssociateAddress(AssociateAddressRequest request)
        {
            Runtime.V4Call.Wait(() => client.AssociateAddressAsync(new V4Model.AssociateAddressRequest { InstanceId = request.InstanceId, PublicIp = request.PublicIp }));
            return new AssociateAddressResponse();
        }

        public DisassociateAddressResponse DisassociateAddress(DisassociateAddressRequest request)
        {
            Runtime.V4Call.Wait(() => client.DisassociateAddressAsync(new V4Model.DisassociateAddressRequest { PublicIp = request.PublicIp }));
            return new DisassociateAddressResponse();
        }

        public ReleaseAddressResponse ReleaseAddress(ReleaseAddressRequest request)
        {
            Runtime.V4Call.Wait(() => client.ReleaseAddressAsync(new V4Model.ReleaseAddressRequest { PublicIp = request.PublicIp }));
            return new ReleaseAddressResponse();
        }

        public DescribeAddressesResponse DescribeAddresses(DescribeAddressesRequest request)
        {
            V4Model.DescribeAddressesResponse answer = Runtime.V4Call.Wait(() => client.DescribeAddressesAsync(new V4Model.DescribeAddressesRequest { PublicIps = request.PublicIp }));
            List<Address> addresses = All(answer.Addresses, a => new Address { InstanceId = a.InstanceId, PublicIp = a.PublicIp });
            return new DescribeAddressesResponse { DescribeAddressesResult = new DescribeAddressesResult { Address = addresses } };
        }
    }
}

namespace Amazon.EC2.Model
{
    public class AllocateAddressRequest
    {
    }

    public class AllocateAddressResponse
    {
        public AllocateAddressResult AllocateAddressResult { get; set; }
        public bool IsSetAllocateAddressResult() { return AllocateAddressResult != null; }
    }

    public class AllocateAddressResult
    {
        public string PublicIp { get; set; }
        public bool IsSetPublicIp() { return PublicIp != null; }
    }

    public class AssociateAddressRequest
    {
        public string InstanceId { get; set; }
        public string PublicIp { get; set; }
    }

    public class AssociateAddressResponse
    {
    }

    public class DisassociateAddressRequest
    {
        public string PublicIp { get; set; }
    }

    public class DisassociateAddressResponse
    {
    }

    public class ReleaseAddressRequest
    {
        public string PublicIp { get; set; }
    }

    public class ReleaseAddressResponse
    {
    }

    public class DescribeAddressesRequest
    {
        public List<string> PublicIp { get; set; }
    }

    public class DescribeAddressesResponse
    {
        public DescribeAddressesResult DescribeAddressesResult { get; set; }
        public bool IsSetDescribeAddressesResult() { return DescribeAddressesResult != null; }
    }

    public class DescribeAddressesResult
    {
        public List<Address> Address { get; set; }
        public bool IsSetAddress() { return Address.Count > 0; }
    }

    public class Address
    {
        public string InstanceId { get; set; }
        public string PublicIp { get; set; }
        public bool IsSetInstanceId() { return InstanceId != null; }
        public bool IsSetPublicIp() { return PublicIp != null; }
    }
}
