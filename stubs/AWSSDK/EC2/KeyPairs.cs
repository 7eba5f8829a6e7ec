// Replacement for the AWS SDK of that time (stubs/AWSSDK): the EC2 key pair and availability zone calls and their model, handed on to AWSSDK.EC2 v4.
extern alias V4;
using System.Collections.Generic;
using Amazon.EC2.Model;
using V4Model = V4::Amazon.EC2.Model;

namespace Amazon.EC2
{
    public partial class AmazonEC2
    {
        public CreateKeyPairResponse CreateKeyPair(CreateKeyPairRequest request)
        {
            V4Model.CreateKeyPairResponse answer = Runtime.V4Call.Wait(() => client.CreateKeyPairAsync(new V4Model.CreateKeyPairRequest { KeyName = request.KeyName }));
            return new CreateKeyPairResponse { CreateKeyPairResult = new CreateKeyPairResult { KeyPair = new KeyPair { KeyName = answer.KeyPair?.KeyName, KeyMaterial = answer.KeyPair?.KeyMaterial } } };
        }

        public DeleteKeyPairResponse DeleteKeyPair(DeleteKeyPairRequest request)
        {
            Runtime.V4Call.Wait(() => client.DeleteKeyPairAsync(new V4Model.DeleteKeyPairRequest { KeyName = request.KeyName }));
            return new DeleteKeyPairResponse();
        }

        public DescribeKeyPairsResponse DescribeKeyPairs(DescribeKeyPairsRequest request)
        {
            // The request is not passed on, so every key pair of the account comes back. Each one
            // carries only its name, and the fingerprint that EC2 returns is dropped.
            V4Model.DescribeKeyPairsResponse answer = Runtime.V4Call.Wait(() => client.DescribeKeyPairsAsync(new V4Model.DescribeKeyPairsRequest()));
            return new DescribeKeyPairsResponse { DescribeKeyPairsResult = new DescribeKeyPairsResult { KeyPair = All(answer.KeyPairs, k => new KeyPair { KeyName = k.KeyName }) } };
        }

        public DescribeAvailabilityZonesResponse DescribeAvailabilityZones(DescribeAvailabilityZonesRequest request)
        {
            // The request is ignored and each zone keeps only its name; the zone state and region
            // name that EC2 returns are dropped.
            V4Model.DescribeAvailabilityZonesResponse answer = Runtime.V4Call.Wait(() => client.DescribeAvailabilityZonesAsync(new V4Model.DescribeAvailabilityZonesRequest()));
            List<AvailabilityZone> zones = All(answer.AvailabilityZones, z => new AvailabilityZone { ZoneName = z.ZoneName });
            return new DescribeAvailabilityZonesResponse { DescribeAvailabilityZonesResult = new DescribeAvailabilityZonesResult { AvailabilityZone = zones } };
        }
    }
}

namespace Amazon.EC2.Model
{
    public class CreateKeyPairRequest
    {
        public string KeyName { get; set; }
    }

    public class CreateKeyPairResponse
    {
        public CreateKeyPairResult CreateKeyPairResult { get; set; }
        public bool IsSetCreateKeyPairResult() { return CreateKeyPairResult != null; }
    }

    public class CreateKeyPairResult
    {
        public KeyPair KeyPair { get; set; }
    }

    public class DeleteKeyPairRequest
    {
        public string KeyName { get; set; }
    }

    public class DeleteKeyPairResponse
    {
    }

    public class DescribeKeyPairsRequest
    {
    }

    public class DescribeKeyPairsResponse
    {
        public DescribeKeyPairsResult DescribeKeyPairsResult { get; set; }
        public bool IsSetDescribeKeyPairsResult() { return DescribeKeyPairsResult != null; }
    }

    public class DescribeKeyPairsResult
    {
        public List<KeyPair> KeyPair { get; set; }
        public bool IsSetKeyPair() { return KeyPair.Count > 0; }
    }

    public class KeyPair
    {
        public string KeyName { get; set; }
        public string KeyMaterial { get; set; }
        public bool IsSetKeyName() { return KeyName != null; }
    }

    public class DescribeAvailabilityZonesRequest
    {
    }

    public class DescribeAvailabilityZonesResponse
    {
        public DescribeAvailabilityZonesResult DescribeAvailabilityZonesResult { get; set; }
        public bool IsSetDescribeAvailabilityZonesResult() { return DescribeAvailabilityZonesResult != null; }
    }

    public class DescribeAvailabilityZonesResult
    {
        public List<AvailabilityZone> AvailabilityZone { get; set; }
        public bool IsSetAvailabilityZone() { return AvailabilityZone.Count > 0; }
    }

    public class AvailabilityZone
    {
        public string ZoneName { get; set; }
        public bool IsSetZoneName() { return ZoneName != null; }
    }
}
