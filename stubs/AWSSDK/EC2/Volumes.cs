// Replacement for the AWS SDK of that time (stubs/AWSSDK): the EC2 volume and snapshot calls and their model, handed on to AWSSDK.EC2 v4.
extern alias V4;
using System.Collections.Generic;
using System.Globalization;
using Amazon.EC2.Model;
using V4Model = V4::Amazon.EC2.Model;

namespace Amazon.EC2
{
    public partial class AmazonEC2
    {
        public CreateVolumeResponse CreateVolume(CreateVolumeRequest request)
        {
            V4Model.CreateVolumeRequest send = new V4Model.CreateVolumeRequest
            {
                AvailabilityZone = request.AvailabilityZone,
                Size = int.Parse(request.Size, CultureInfo.InvariantCulture),
                SnapshotId = request.SnapshotId
            };
            V4Model.CreateVolumeResponse answer = Runtime.V4Call.Wait(() => client.CreateVolumeAsync(send));
            return new CreateVolumeResponse { CreateVolumeResult = new CreateVolumeResult { Volume = answer.Volume == null ? null : Map(answer.Volume) } };
        }

        public DeleteVolumeResponse DeleteVolume(DeleteVolumeRequest request)
        {
            Runtime.V4Call.Wait(() => client.DeleteVolumeAsync(new V4Model.DeleteVolumeRequest { VolumeId = request.VolumeId }));
            return new DeleteVolumeResponse();
        }

        public AttachVolumeResponse AttachVolume(AttachVolumeRequest request)
        {
            Runtime.V4Call.Wait(() => client.AttachVolumeAsync(new V4Model.AttachVolumeRequest { VolumeId = request.VolumeId, InstanceId = request.InstanceId, Device = request.Device }));
            return new AttachVolumeResponse();
        }

        public DetachVolumeResponse DetachVolume(DetachVolumeRequest request)
        {
            V4Model.DetachVolumeRequest send = new V4Model.DetachVolumeRequest { VolumeId = request.VolumeId, InstanceId = request.InstanceId, Device = request.Device, Force = request.Force };
            Runtime.V4Call.Wait(() => client.DetachVolumeAsync(send));
            return new DetachVolumeResponse();
        }

        public DescribeVolumesResponse DescribeVolumes(DescribeVolumesRequest request)
        {
            V4Model.DescribeVolumesResponse answer = Runtime.V4Call.Wait(() => client.DescribeVolumesAsync(new V4Model.DescribeVolumesRequest { VolumeIds = request.VolumeId }));
            return new DescribeVolumesResponse { DescribeVolumesResult = new DescribeVolumesResult { Volume = All(answer.Volumes, Map) } };
        }

        public CreateSnapshotResponse CreateSnapshot(CreateSnapshotRequest request)
        {
            V4Model.CreateSnapshotResponse answer = Runtime.V4Call.Wait(() => client.CreateSnapshotAsync(new V4Model.CreateSnapshotRequest { VolumeId = request.VolumeId, Description = request.Description }));
            return new CreateSnapshotResponse { CreateSnapshotResult = answer.Snapshot == null ? null : new CreateSnapshotResult { Snapshot = Map(answer.Snapshot) } };
        }

        public DeleteSnapshotResponse DeleteSnapshot(DeleteSnapshotRequest request)
        {
            Runtime.V4Call.Wait(() => client.DeleteSnapshotAsync(new V4Model.DeleteSnapshotRequest { SnapshotId = request.SnapshotId }));
            return new DeleteSnapshotResponse();
        }

        public DescribeSnapshotsResponse DescribeSnapshots(DescribeSnapshotsRequest request)
        {
            V4Model.DescribeSnapshotsRequest send = new V4Model.DescribeSnapshotsRequest { SnapshotIds = request.SnapshotId };
            if (request.Owner != null)
                send.OwnerIds = new List<string> { request.Owner };
            if (request.RestorableBy != null)
                send.RestorableByUserIds = new List<string> { request.RestorableBy };
            V4Model.DescribeSnapshotsResponse answer = Runtime.V4Call.Wait(() => client.DescribeSnapshotsAsync(send));
            return new DescribeSnapshotsResponse { DescribeSnapshotsResult = new DescribeSnapshotsResult { Snapshot = All(answer.Snapshots, Map) } };
        }

        private static Volume Map(V4Model.Volume volume)
        {
            return new Volume
            {
                AvailabilityZone = volume.AvailabilityZone,
                Attachment = All(volume.Attachments, a => new Attachment { InstanceId = a.InstanceId, Device = a.Device, Status = a.State?.Value }),
                CreateTime = Text(volume.CreateTime),
                Size = Text(volume.Size),
                SnapshotId = volume.SnapshotId,
                Status = volume.State?.Value,
                VolumeId = volume.VolumeId
            };
        }

        private static Snapshot Map(V4Model.Snapshot snapshot)
        {
            return new Snapshot
            {
                Description = snapshot.Description,
                OwnerAlias = snapshot.OwnerAlias,
                OwnerId = snapshot.OwnerId,
                Progress = snapshot.Progress,
                SnapshotId = snapshot.SnapshotId,
                StartTime = Text(snapshot.StartTime),
                Status = snapshot.State?.Value,
                VolumeId = snapshot.VolumeId,
                VolumeSize = Text(snapshot.VolumeSize)
            };
        }
    }
}

namespace Amazon.EC2.Model
{
    public class CreateVolumeRequest
    {
        public string AvailabilityZone { get; set; }
        public string Size { get; set; }
        public string SnapshotId { get; set; }
    }

    public class CreateVolumeResponse
    {
        public CreateVolumeResult CreateVolumeResult { get; set; }
        public bool IsSetCreateVolumeResult() { return CreateVolumeResult != null; }
    }

    public class CreateVolumeResult
    {
        public Volume Volume { get; set; }
        public bool IsSetVolume() { return Volume != null; }
    }

    public class DeleteVolumeRequest
    {
        public string VolumeId { get; set; }
    }

    public class DeleteVolumeResponse
    {
    }

    public class AttachVolumeRequest
    {
        public string VolumeId { get; set; }
        public string InstanceId { get; set; }
        public string Device { get; set; }
    }

    public class AttachVolumeResponse
    {
    }

    public class DetachVolumeRequest
    {
        public string VolumeId { get; set; }
        public string InstanceId { get; set; }
        public string Device { get; set; }
        public bool Force { get; set; }
    }

    public class DetachVolumeResponse
    {
    }

    public class DescribeVolumesRequest
    {
        public List<string> VolumeId { get; set; }
    }

    public class DescribeVolumesResponse
    {
        public DescribeVolumesResult DescribeVolumesResult { get; set; }
        public bool IsSetDescribeVolumesResult() { return DescribeVolumesResult != null; }
    }

    public class DescribeVolumesResult
    {
        public List<Volume> Volume { get; set; }
        /// <summary>
        /// Volume has no initializer, so a new result throws here instead of returning false,
        /// unlike the AWS SDK of that time.
        /// </summary>
        public bool IsSetVolume() { return Volume.Count > 0; }
    }

    public class CreateSnapshotRequest
    {
        public string VolumeId { get; set; }
        public string Description { get; set; }
    }

    public class CreateSnapshotResponse
    {
        public CreateSnapshotResult CreateSnapshotResult { get; set; }
        public bool IsSetCreateSnapshotResult() { return CreateSnapshotResult != null; }
    }

    public class CreateSnapshotResult
    {
        public Snapshot Snapshot { get; set; }
    }

    public class DeleteSnapshotRequest
    {
        public string SnapshotId { get; set; }
    }

    public class DeleteSnapshotResponse
    {
    }

    public class DescribeSnapshotsRequest
    {
        public List<string> SnapshotId { get; set; }
        public string Owner { get; set; }
        public string RestorableBy { get; set; }
    }

    public class DescribeSnapshotsResponse
    {
        public DescribeSnapshotsResult DescribeSnapshotsResult { get; set; }
        public bool IsSetDescribeSnapshotsResult() { return DescribeSnapshotsResult != null; }
    }

    public class DescribeSnapshotsResult
    {
        public List<Snapshot> Snapshot { get; set; }
        public bool IsSetSnapshot() { return Snapshot.Count > 0; }
    }

    public class Volume
    {
        public string AvailabilityZone { get; set; }
        public List<Attachment> Attachment { get; set; }
        public string CreateTime { get; set; }
        public string Size { get; set; }
        public string SnapshotId { get; set; }
        public string Status { get; set; }
        public string VolumeId { get; set; }
        public bool IsSetAvailabilityZone() { return AvailabilityZone != null; }
        public bool IsSetAttachment() { return Attachment.Count > 0; }
        public bool IsSetCreateTime() { return CreateTime != null; }
        public bool IsSetSize() { return Size != null; }
        public bool IsSetSnapshotId() { return SnapshotId != null; }
        public bool IsSetStatus() { return Status != null; }
        public bool IsSetVolumeId() { return VolumeId != null; }
    }

    public class Attachment
    {
        public string InstanceId { get; set; }
        public string Device { get; set; }
        public string Status { get; set; }
    }

    public class Snapshot
    {
        public string Description { get; set; }
        public string OwnerAlias { get; set; }
        public string OwnerId { get; set; }
        public string Progress { get; set; }
        public string SnapshotId { get; set; }
        public string StartTime { get; set; }
        public string Status { get; set; }
        public string VolumeId { get; set; }
        public string VolumeSize { get; set; }
        public bool IsSetDescription() { return Description != null; }
        public bool IsSetOwnerAlias() { return OwnerAlias != null; }
        public bool IsSetOwnerId() { return OwnerId != null; }
        public bool IsSetProgress() { return Progress != null; }
        public bool IsSetSnapshotId() { return SnapshotId != null; }
        public bool IsSetStartTime() { return StartTime != null; }
        public bool IsSetStatus() { return Status != null; }
        public bool IsSetVolumeId() { return VolumeId != null; }
        public bool IsSetVolumeSize() { return VolumeSize != null; }
    }
}
