// Replacement for the AWS SDK of that time (stubs/AWSSDK): the EC2 instance calls and their model, handed on to AWSSDK.EC2 v4.
extern alias V4;
using System.Collections.Generic;
using Amazon.EC2.Model;
using V4Model = V4::Amazon.EC2.Model;

namespace Amazon.EC2
{
    public partial class AmazonEC2
    {
        public DescribeInstancesResponse DescribeInstances(DescribeInstancesRequest request)
        {
            V4Model.DescribeInstancesResponse answer = Runtime.V4Call.Wait(() => client.DescribeInstancesAsync(new V4Model.DescribeInstancesRequest { InstanceIds = request.InstanceId }));
            return new DescribeInstancesResponse { DescribeInstancesResult = new DescribeInstancesResult { Reservation = All(answer.Reservations, Map) } };
        }

        public RunInstancesResponse RunInstances(RunInstancesRequest request)
        {
            V4Model.RunInstancesRequest send = new V4Model.RunInstancesRequest
            {
                ImageId = request.ImageId,
                MinCount = (int)request.MinCount,
                MaxCount = (int)request.MaxCount,
                InstanceType = request.InstanceType,
                SecurityGroups = request.SecurityGroup,
                KeyName = request.KeyName,
                KernelId = request.KernelId,
                RamdiskId = request.RamdiskId,
                SubnetId = request.SubnetId,
                UserData = request.UserData
            };
            if (request.Placement != null)
                send.Placement = new V4Model.Placement { AvailabilityZone = request.Placement.AvailabilityZone };
            if (request.Monitoring != null)
                send.Monitoring = request.Monitoring.Enabled;
            V4Model.RunInstancesResponse answer = Runtime.V4Call.Wait(() => client.RunInstancesAsync(send));
            return new RunInstancesResponse { RunInstancesResult = new RunInstancesResult { Reservation = answer.Reservation == null ? null : Map(answer.Reservation) } };
        }

        public StartInstancesResponse StartInstances(StartInstancesRequest request)
        {
            V4Model.StartInstancesResponse answer = Runtime.V4Call.Wait(() => client.StartInstancesAsync(new V4Model.StartInstancesRequest { InstanceIds = request.InstanceId }));
            return new StartInstancesResponse { StartInstancesResult = new StartInstancesResult { StartingInstances = All(answer.StartingInstances, Map) } };
        }

        public StopInstancesResponse StopInstances(StopInstancesRequest request)
        {
            V4Model.StopInstancesResponse answer = Runtime.V4Call.Wait(() => client.StopInstancesAsync(new V4Model.StopInstancesRequest { InstanceIds = request.InstanceId, Force = request.Force }));
            return new StopInstancesResponse { StopInstancesResult = new StopInstancesResult { StoppingInstances = All(answer.StoppingInstances, Map) } };
        }

        public TerminateInstancesResponse TerminateInstances(TerminateInstancesRequest request)
        {
            V4Model.TerminateInstancesResponse answer = Runtime.V4Call.Wait(() => client.TerminateInstancesAsync(new V4Model.TerminateInstancesRequest { InstanceIds = request.InstanceId }));
            return new TerminateInstancesResponse { TerminateInstancesResult = new TerminateInstancesResult { TerminatingInstance = All(answer.TerminatingInstances, Map) } };
        }

        public RebootInstancesResponse RebootInstances(RebootInstancesRequest request)
        {
            Runtime.V4Call.Wait(() => client.RebootInstancesAsync(new V4Model.RebootInstancesRequest { InstanceIds = request.InstanceId }));
            return new RebootInstancesResponse();
        }

        private static Reservation Map(V4Model.Reservation reservation)
        {
            return new Reservation
            {
                GroupName = All(reservation.Groups, g => g.GroupName),
                OwnerId = reservation.OwnerId,
                RequesterId = reservation.RequesterId,
                ReservationId = reservation.ReservationId,
                RunningInstance = All(reservation.Instances, Map)
            };
        }

        private static RunningInstance Map(V4Model.Instance instance)
        {
            return new RunningInstance
            {
                AmiLaunchIndex = Text(instance.AmiLaunchIndex),
                Architecture = instance.Architecture?.Value,
                ImageId = instance.ImageId,
                InstanceId = instance.InstanceId,
                InstanceLifecycle = instance.InstanceLifecycle?.Value,
                InstanceState = Map(instance.State),
                InstanceType = instance.InstanceType?.Value,
                IpAddress = instance.PublicIpAddress,
                KernelId = instance.KernelId,
                KeyName = instance.KeyName,
                LaunchTime = Text(instance.LaunchTime),
                Monitoring = instance.Monitoring == null ? null : new Monitoring { MonitoringState = instance.Monitoring.State?.Value },
                Placement = instance.Placement == null ? null : new Placement { AvailabilityZone = instance.Placement.AvailabilityZone },
                Platform = instance.Platform?.Value,
                PrivateDnsName = instance.PrivateDnsName,
                PrivateIpAddress = instance.PrivateIpAddress,
                ProductCode = All(instance.ProductCodes, c => c.ProductCodeId),
                PublicDnsName = instance.PublicDnsName,
                RamdiskId = instance.RamdiskId,
                RootDeviceName = instance.RootDeviceName,
                RootDeviceType = instance.RootDeviceType?.Value,
                SpotInstanceRequestId = instance.SpotInstanceRequestId,
                StateReason = Map(instance.StateReason),
                StateTransitionReason = instance.StateTransitionReason,
                SubnetId = instance.SubnetId,
                VpcId = instance.VpcId
            };
        }

        private static InstanceStateChange Map(V4Model.InstanceStateChange change)
        {
            return new InstanceStateChange { InstanceId = change.InstanceId, CurrentState = Map(change.CurrentState), PreviousState = Map(change.PreviousState) };
        }

        private static InstanceState Map(V4Model.InstanceState state)
        {
            // Only the state name is carried over; the numeric state code that EC2 returns beside
            // each name has no field here and is dropped.
            return state == null ? null : new InstanceState { Name = state.Name?.Value };
        }

        private static StateReason Map(V4Model.StateReason reason)
        {
            // Only the message is kept; the state reason code that EC2 also returns is dropped.
            return reason == null ? null : new StateReason { Message = reason.Message };
        }
    }
}

namespace Amazon.EC2.Model
{
    public class DescribeInstancesRequest
    {
        public List<string> InstanceId { get; set; }
    }

    public class DescribeInstancesResponse
    {
        public DescribeInstancesResult DescribeInstancesResult { get; set; }
        public bool IsSetDescribeInstancesResult() { return DescribeInstancesResult != null; }
    }

    public class DescribeInstancesResult
    {
        public List<Reservation> Reservation { get; set; }
    }

    public class RunInstancesRequest
    {
        public string ImageId { get; set; }
        public decimal MinCount { get; set; }
        public decimal MaxCount { get; set; }
        public string InstanceType { get; set; }
        public Placement Placement { get; set; }
        public List<string> SecurityGroup { get; set; }
        public string KeyName { get; set; }
        public MonitoringSpecification Monitoring { get; set; }
        public string KernelId { get; set; }
        public string RamdiskId { get; set; }
        public string SubnetId { get; set; }
        public string UserData { get; set; }
    }

    public class RunInstancesResponse
    {
        public RunInstancesResult RunInstancesResult { get; set; }
        public bool IsSetRunInstancesResult() { return RunInstancesResult != null; }
    }

    public class RunInstancesResult
    {
        public Reservation Reservation { get; set; }
        public bool IsSetReservation() { return Reservation != null; }
    }

    public class StartInstancesRequest
    {
        public List<string> InstanceId { get; set; }
    }

    public class StartInstancesResponse
    {
        public StartInstancesResult StartInstancesResult { get; set; }
        public bool IsSetStartInstancesResult() { return StartInstancesResult != null; }
    }

    public class StartInstancesResult
    {
        public List<InstanceStateChange> StartingInstances { get; set; }
        /// <summary>
        /// A result built with StartingInstances left null makes this throw a
        /// NullReferenceException. In the AWS SDK of that time, list getters created an empty list,
        /// so the same check returned false.
        /// </summary>
        public bool IsSetStartingInstances() { return StartingInstances.Count > 0; }
    }

    public class StopInstancesRequest
    {
        public List<string> InstanceId { get; set; }
        public bool Force { get; set; }
    }

    public class StopInstancesResponse
    {
        public StopInstancesResult StopInstancesResult { get; set; }
        public bool IsSetStopInstancesResult() { return StopInstancesResult != null; }
    }

    public class StopInstancesResult
    {
        public List<InstanceStateChange> StoppingInstances { get; set; }
        public bool IsSetStoppingInstances() { return StoppingInstances.Count > 0; }
    }

    public class TerminateInstancesRequest
    {
        public List<string> InstanceId { get; set; }
    }

    public class TerminateInstancesResponse
    {
        public TerminateInstancesResult TerminateInstancesResult { get; set; }
        public bool IsSetTerminateInstancesResult() { return TerminateInstancesResult != null; }
    }

    public class TerminateInstancesResult
    {
        public List<InstanceStateChange> TerminatingInstance { get; set; }
        public bool IsSetTerminatingInstance() { return TerminatingInstance.Count > 0; }
    }

    public class RebootInstancesRequest
    {
        public List<string> InstanceId { get; set; }
    }

    public class RebootInstancesResponse
    {
    }

    public class Reservation
    {
        public List<string> GroupName { get; set; }
        public string OwnerId { get; set; }
        public string RequesterId { get; set; }
        public string ReservationId { get; set; }
        public List<RunningInstance> RunningInstance { get; set; }
        /// <summary>
        /// GroupName has no initializer, so on a new Reservation this throws instead of returning
        /// false. This is unlike the AWS SDK of that time, which handed out an empty list; the same
        /// holds for every other list-backed IsSet method here.
        /// </summary>
        public bool IsSetGroupName() { return GroupName.Count > 0; }
        public bool IsSetOwnerId() { return OwnerId != null; }
        public bool IsSetRequesterId() { return RequesterId != null; }
        public bool IsSetReservationId() { return ReservationId != null; }
        public bool IsSetRunningInstance() { return RunningInstance.Count > 0; }
    }

    public class RunningInstance
    {
        public string AmiLaunchIndex { get; set; }
        public string Architecture { get; set; }
        public string ImageId { get; set; }
        public string InstanceId { get; set; }
        public string InstanceLifecycle { get; set; }
        public InstanceState InstanceState { get; set; }
        public string InstanceType { get; set; }
        public string IpAddress { get; set; }
        public string KernelId { get; set; }
        public string KeyName { get; set; }
        public string LaunchTime { get; set; }
        public Monitoring Monitoring { get; set; }
        public Placement Placement { get; set; }
        public string Platform { get; set; }
        public string PrivateDnsName { get; set; }
        public string PrivateIpAddress { get; set; }
        public List<string> ProductCode { get; set; }
        public string PublicDnsName { get; set; }
        public string RamdiskId { get; set; }
        public string RootDeviceName { get; set; }
        public string RootDeviceType { get; set; }
        public string SpotInstanceRequestId { get; set; }
        public StateReason StateReason { get; set; }
        public string StateTransitionReason { get; set; }
        public string SubnetId { get; set; }
        public string VpcId { get; set; }
        public bool IsSetAmiLaunchIndex() { return AmiLaunchIndex != null; }
        public bool IsSetArchitecture() { return Architecture != null; }
        public bool IsSetImageId() { return ImageId != null; }
        public bool IsSetInstanceId() { return InstanceId != null; }
        public bool IsSetInstanceLifecycle() { return InstanceLifecycle != null; }
        public bool IsSetInstanceState() { return InstanceState != null; }
        public bool IsSetInstanceType() { return InstanceType != null; }
        public bool IsSetIpAddress() { return IpAddress != null; }
        public bool IsSetKernelId() { return KernelId != null; }
        public bool IsSetKeyName() { return KeyName != null; }
        public bool IsSetLaunchTime() { return LaunchTime != null; }
        public bool IsSetMonitoring() { return Monitoring != null; }
        public bool IsSetPlacement() { return Placement != null; }
        public bool IsSetPlatform() { return Platform != null; }
        public bool IsSetPrivateDnsName() { return PrivateDnsName != null; }
        public bool IsSetPrivateIpAddress() { return PrivateIpAddress != null; }
        public bool IsSetProductCode() { return ProductCode.Count > 0; }
        public bool IsSetPublicDnsName() { return PublicDnsName != null; }
        public bool IsSetRamdiskId() { return RamdiskId != null; }
        public bool IsSetRootDeviceName() { return RootDeviceName != null; }
        public bool IsSetRootDeviceType() { return RootDeviceType != null; }
        public bool IsSetSpotInstanceRequestId() { return SpotInstanceRequestId != null; }
        public bool IsSetStateReason() { return StateReason != null; }
        public bool IsSetStateTransitionReason() { return StateTransitionReason != null; }
        public bool IsSetSubnetId() { return SubnetId != null; }
        public bool IsSetVpcId() { return VpcId != null; }
    }

    public class InstanceStateChange
    {
        public string InstanceId { get; set; }
        public InstanceState CurrentState { get; set; }
        public InstanceState PreviousState { get; set; }
    }

    public class InstanceState
    {
        public string Name { get; set; }
    }

    public class Monitoring
    {
        public string MonitoringState { get; set; }
    }

    public class MonitoringSpecification
    {
        public bool Enabled { get; set; }
    }

    public class Placement
    {
        public string AvailabilityZone { get; set; }
    }

    public class StateReason
    {
        public string Message { get; set; }
        public bool IsSetMessage() { return Message != null; }
    }
}
