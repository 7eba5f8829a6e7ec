/*
 * Wraps the Amazon EC2 SDK client behind methods that take plain strings and small construct
 * objects and hand back constructs or lists of them. ConnectToAmazon has to run first: it builds
 * the SDK configuration from an EC2ConfigConstruct and stores the client in the single ec2Client
 * field that every other public method calls through. Most methods follow one path: split an
 * optional comma-separated string into a list, fill a request, send it, walk the response behind
 * its IsSet guards, and copy each item into a construct through the private Get* helpers in the
 * Create Constructs region. Those helpers copy only fields the SDK reports as set and flatten
 * list-valued fields into delimited strings. Nothing here catches exceptions, so SDK and file
 * errors reach the caller.
 */
using System;
using System.Collections.Generic;

using BelveNex.Plugins.Amazon.Constructs.EC2;

using Amazon;
namespace BelveNex.Plugins.Amazon.Client
{
    public class EC2Client
    {
        /// <summary>
        /// Stays null until ConnectToAmazon assigns it, so calling any other public method first
        /// throws NullReferenceException at its ec2Client call. Calling ConnectToAmazon again
        /// replaces the client, and later calls use the newer credentials and settings.
        /// </summary>
        private global::Amazon.EC2.AmazonEC2 ec2Client;

        /// <summary>
        /// This method sets up the EC2 client with the appropriate configuration
        /// </summary>
        public void ConnectToAmazon(EC2ConfigConstruct config)
        {
            // The configuration is built before the client because the factory takes it as an
            // argument. A non-numeric ProxyPort or MaxErrorRetry throws here, before ec2Client is
            // touched, so a failed reconnect leaves any earlier client in place.
            global::Amazon.EC2.AmazonEC2Config ec2Config = GetEC2Configuration(config);
            // This is the only line that writes ec2Client. The access key and secret are passed
            // straight from the construct with no checks of their own.
            ec2Client = AWSClientFactory.CreateAmazonEC2Client(config.AccessKeyID, config.SecretAccessKeyID, ec2Config);
        }

        /// <summary>
        /// This method lists all images by a filter of image ids, executablebys, and owners
        /// </summary>
        public List<EC2ImageConstruct> ListImages(string imageIDs, string executableBys, string owners)
        {
            // Created up front and returned even when the response carries no result, so callers
            // get an empty list rather than null.
            List<EC2ImageConstruct> images = new List<EC2ImageConstruct>();

            global::Amazon.EC2.Model.DescribeImagesRequest req = new global::Amazon.EC2.Model.DescribeImagesRequest();
            // Each of the three filters is set only when its string is non-empty. Split on ','
            // does no trimming, so "a,b" yields two ids, "a, b" sends the second as " b" with its
            // leading space, and a trailing comma adds an empty entry.
            if (!string.IsNullOrEmpty(imageIDs))
            {
                List<string> ids = new List<string>();
                ids.AddRange(imageIDs.Split(new char[]{','}));

                req.ImageId = ids;
            }
            if (!string.IsNullOrEmpty(executableBys))
            {
                List<string> executableBy = new List<string>();
                executableBy.AddRange(executableBys.Split(new char[] { ',' }));

                req.ExecutableBy = executableBy;
            }
            if (!string.IsNullOrEmpty(owners))
            {
                List<string> ownerIds = new List<string>();
                ownerIds.AddRange(owners.Split(new char[] { ',' }));

                req.Owner = ownerIds;
            }

            // The call blocks until the service answers; the result is tested with
            // IsSetDescribeImagesResult before any image is read.
            global::Amazon.EC2.Model.DescribeImagesResponse resp = ec2Client.DescribeImages(req);
            if (resp.IsSetDescribeImagesResult())
            {
                // Each SDK image becomes one EC2ImageConstruct, added in the order the response
                // lists them.
                foreach (global::Amazon.EC2.Model.Image image in resp.DescribeImagesResult.Image)
                {
                    EC2ImageConstruct img = GetEC2Image(image);
                    images.Add(img);
                }
            }

            return images;
        }       

        /// <summary>
        /// This method gets a list of instances on running status
        /// </summary>
        public List<EC2RunningInstanceConstruct> GetRunningInstances(string instanceIDs)
        {
            // Returned empty rather than null when no reservation or instance comes back.
            List<EC2RunningInstanceConstruct> runInstances = new List<EC2RunningInstanceConstruct>();

            global::Amazon.EC2.Model.DescribeInstancesRequest req = new global::Amazon.EC2.Model.DescribeInstancesRequest();
            // With an empty or null string no InstanceId list is put on the request; a value like
            // "i-1,i-2" becomes a two-element list.
            if (!string.IsNullOrEmpty(instanceIDs))
            {
                List<string> ins = new List<string>();
                ins.AddRange(instanceIDs.Split(new char[] { ',' }));

                req.InstanceId = ins;
            }

            global::Amazon.EC2.Model.DescribeInstancesResponse resp = ec2Client.DescribeInstances(req);
            if (resp.IsSetDescribeInstancesResult())
            {
                // Instances arrive grouped by reservation. The reservation is passed along with
                // each instance so its group names, owner, requester and reservation id are
                // repeated on every construct; a reservation holding three instances yields three
                // constructs sharing one ReservationId.
                foreach (global::Amazon.EC2.Model.Reservation reservation in resp.DescribeInstancesResult.Reservation)
                {
                    // A reservation that reports no instances adds nothing to the list.
                    if (reservation.IsSetRunningInstance())
                    {
                        foreach (global::Amazon.EC2.Model.RunningInstance runInstance in reservation.RunningInstance)
                        {
                            EC2RunningInstanceConstruct runIns = GetEC2RunningInstance(reservation, runInstance);
                            runInstances.Add(runIns);
                        }
                    }
                }
            }

            return runInstances;
        }

        /// <summary>
        /// This method launches an EC2 instance
        /// </summary>
        public List<EC2RunningInstanceConstruct> LaunchInstance(EC2RunInstancesRequestConstruct runRequest)
        {
            List<EC2RunningInstanceConstruct> runInstances = new List<EC2RunningInstanceConstruct>();

            // The SDK request is assembled by GetRunInstancesRequest, which fixes MinCount at 1
            // and takes MaxCount from the construct.
            global::Amazon.EC2.Model.RunInstancesRequest req = GetRunInstancesRequest(runRequest); 
            global::Amazon.EC2.Model.RunInstancesResponse resp = ec2Client.RunInstances(req);
            // Each level, result, reservation and instance list, is checked in turn; a missing
            // level leaves the list empty instead of failing.
            if(resp.IsSetRunInstancesResult())
            {
                if(resp.RunInstancesResult.IsSetReservation())
                {
                    // The launch result holds one reservation, so unlike GetRunningInstances there
                    // is no outer loop over reservations.
                    global::Amazon.EC2.Model.Reservation reservation = resp.RunInstancesResult.Reservation;
                    if (reservation.IsSetRunningInstance())
                    {
                        foreach (global::Amazon.EC2.Model.RunningInstance runInstance in reservation.RunningInstance)
                        {
                            // The same mapper as GetRunningInstances is used, so launched and
                            // described instances produce constructs with identical field layouts.
                            EC2RunningInstanceConstruct runIns = GetEC2RunningInstance(reservation, runInstance);
                            runInstances.Add(runIns);
                        }
                    }
                }
            }

            return runInstances;
        }

        /// <summary>
        /// This method starts the instance
        /// </summary>
        public List<EC2InstanceStateChangeConstruct> StartInstance(string instanceIDs)
        {
            // Start, stop and terminate share this shape: split the ids, send the request, and map
            // each state change the result reports.
            List<EC2InstanceStateChangeConstruct> insStateChangedList = new List<EC2InstanceStateChangeConstruct>();

            global::Amazon.EC2.Model.StartInstancesRequest req = new global::Amazon.EC2.Model.StartInstancesRequest();
            // An empty or null string leaves the request without instance ids.
            if (!string.IsNullOrEmpty(instanceIDs))
            {
                List<string> ins = new List<string>();
                ins.AddRange(instanceIDs.Split(new char[] { ',' }));

                req.InstanceId = ins;
            }

            global::Amazon.EC2.Model.StartInstancesResponse resp = ec2Client.StartInstances(req);
            if (resp.IsSetStartInstancesResult())
            {
                if (resp.StartInstancesResult.IsSetStartingInstances())
                {
                    foreach (global::Amazon.EC2.Model.InstanceStateChange insStateChanged in resp.StartInstancesResult.StartingInstances)
                    {
                        // Each entry carries the instance id with the names of its previous and
                        // current state, read by GetEC2InstanceStateChange.
                        EC2InstanceStateChangeConstruct insStateChange = GetEC2InstanceStateChange(insStateChanged);
                        insStateChangedList.Add(insStateChange);
                    }
                }
            }

            return insStateChangedList;
        }

        /// <summary>
        /// This method stops the specified EC2 instance
        /// </summary>
        public List<EC2InstanceStateChangeConstruct> StopInstance(string instanceIDs, bool force)
        {
            List<EC2InstanceStateChangeConstruct> insStateChangedList = new List<EC2InstanceStateChangeConstruct>();

            global::Amazon.EC2.Model.StopInstancesRequest req = new global::Amazon.EC2.Model.StopInstancesRequest();
            if (!string.IsNullOrEmpty(instanceIDs))
            {
                List<string> ins = new List<string>();
                ins.AddRange(instanceIDs.Split(new char[] { ',' }));

                req.InstanceId = ins;
            }
            // Force is written on every call, so false is sent explicitly rather than left unset.
            req.Force = force;

            global::Amazon.EC2.Model.StopInstancesResponse resp = ec2Client.StopInstances(req);
            if (resp.IsSetStopInstancesResult())
            {
                if (resp.StopInstancesResult.IsSetStoppingInstances())
                {
                    // The result's StoppingInstances list is read, matching StartingInstances in
                    // StartInstance.
                    foreach (global::Amazon.EC2.Model.InstanceStateChange insStateChanged in resp.StopInstancesResult.StoppingInstances)
                    {
                        EC2InstanceStateChangeConstruct insStateChange = GetEC2InstanceStateChange(insStateChanged);
                        insStateChangedList.Add(insStateChange);
                    }
                }
            }

            return insStateChangedList;
        }

        /// <summary>
        /// This method terminates the specified EC2 instance
        /// </summary>
        public List<EC2InstanceStateChangeConstruct> TerminateInstance(string instanceIDs)
        {
            List<EC2InstanceStateChangeConstruct> insStateChangedList = new List<EC2InstanceStateChangeConstruct>();

            global::Amazon.EC2.Model.TerminateInstancesRequest req = new global::Amazon.EC2.Model.TerminateInstancesRequest();
            if (!string.IsNullOrEmpty(instanceIDs))
            {
                List<string> ins = new List<string>();
                ins.AddRange(instanceIDs.Split(new char[] { ',' }));

                req.InstanceId = ins;
            }

            global::Amazon.EC2.Model.TerminateInstancesResponse resp = ec2Client.TerminateInstances(req);
            if (resp.IsSetTerminateInstancesResult())
            {
                // The SDK names this list TerminatingInstance in the singular, unlike the
                // StartingInstances and StoppingInstances lists the other two state methods read.
                if (resp.TerminateInstancesResult.IsSetTerminatingInstance())
                {
                    foreach (global::Amazon.EC2.Model.InstanceStateChange insStateChanged in resp.TerminateInstancesResult.TerminatingInstance)
                    {
                        EC2InstanceStateChangeConstruct insStateChange = GetEC2InstanceStateChange(insStateChanged);
                        insStateChangedList.Add(insStateChange);
                    }
                }
            }

            return insStateChangedList;
        }

        /// <summary>
        /// This method reboots the specific EC2 instance
        /// </summary>
        public void RebootInstance(string instanceIDs)
        {
            global::Amazon.EC2.Model.RebootInstancesRequest req = new global::Amazon.EC2.Model.RebootInstancesRequest();
            if (!string.IsNullOrEmpty(instanceIDs))
            {
                List<string> ins = new List<string>();
                ins.AddRange(instanceIDs.Split(new char[] { ',' }));

                req.InstanceId = ins;
            }

            // The method returns nothing; a failure shows up only as an exception from this call.
            global::Amazon.EC2.Model.RebootInstancesResponse resp = ec2Client.RebootInstances(req);
        }

        /// <summary>
        /// This method creates a volume based on availability zone, size of the volume, and the snapshot to be based on
        /// </summary>
        public EC2VolumeConstruct CreateVolume(string availabilityZone, string size, string snapshotId)
        {
            global::Amazon.EC2.Model.CreateVolumeRequest req = new global::Amazon.EC2.Model.CreateVolumeRequest();
            // Availability zone and size are always assigned, even when empty; size stays the
            // caller's string and is not parsed here.
            req.AvailabilityZone = availabilityZone;
            req.Size = size;

            // Without a snapshot id the request names no source snapshot.
            if (!string.IsNullOrEmpty(snapshotId))
                req.SnapshotId = snapshotId;

            global::Amazon.EC2.Model.CreateVolumeResponse resp = ec2Client.CreateVolume(req);
            // The volume in the result goes through GetEC2Volume, the same mapper ListVolumes
            // uses.
            if (resp.IsSetCreateVolumeResult())
            {
                if (resp.CreateVolumeResult.IsSetVolume())
                {
                    return GetEC2Volume(resp.CreateVolumeResult.Volume);
                }
            }

            // null, not an empty construct, signals that no volume came back, so callers must test
            // the result before using it.
            return null;
        }

        /// <summary>
        /// This method deletes the volume
        /// </summary>
        public void DeleteVolume(string volumeId)
        {
            global::Amazon.EC2.Model.DeleteVolumeRequest req = new global::Amazon.EC2.Model.DeleteVolumeRequest();
            // The volume id is sent as given; the response is not inspected, so success is only
            // the absence of an exception.
            req.VolumeId = volumeId;

            global::Amazon.EC2.Model.DeleteVolumeResponse resp = ec2Client.DeleteVolume(req);
        }

        /// <summary>
        /// This method attaches the volume to the instance specified
        /// </summary>
        public void AttachVolume(string volumeId, string instanceID, string device)
        {
            global::Amazon.EC2.Model.AttachVolumeRequest req = new global::Amazon.EC2.Model.AttachVolumeRequest();
            // All three values are assigned as given, with no emptiness checks, in contrast to
            // DetachVolume.
            req.VolumeId = volumeId;
            req.InstanceId = instanceID;
            req.Device = device;

            global::Amazon.EC2.Model.AttachVolumeResponse resp = ec2Client.AttachVolume(req);
        }

        /// <summary>
        /// This method detaches the volume from the instance it is attached to
        /// </summary>
        public void DetachVolume(string volumeId, string instanceID, string device, bool force)
        {
            global::Amazon.EC2.Model.DetachVolumeRequest req = new global::Amazon.EC2.Model.DetachVolumeRequest();
            req.VolumeId = volumeId;
            // Instance and device are optional here: empty or null values leave them unset, so
            // only the volume id and Force are sure to be on the request.
            if (!string.IsNullOrEmpty(instanceID))
                req.InstanceId = instanceID;
            if (!string.IsNullOrEmpty(device))
                req.Device = device;
            // Like StopInstance, Force is always written, including false.
            req.Force = force;

            global::Amazon.EC2.Model.DetachVolumeResponse resp = ec2Client.DetachVolume(req);
        }

        /// <summary>
        /// This method lists the volumes specified. If nothing is specified, it lists all the volumes
        /// </summary>
        public List<EC2VolumeConstruct> ListVolumes(string volumeIds)
        {
            List<EC2VolumeConstruct> volumeList = new List<EC2VolumeConstruct>();

            global::Amazon.EC2.Model.DescribeVolumesRequest req = new global::Amazon.EC2.Model.DescribeVolumesRequest();
            // Same comma splitting as the other id filters; an empty string leaves VolumeId unset.
            if (!string.IsNullOrEmpty(volumeIds))
            {
                List<string> volumeIDs = new List<string>();
                volumeIDs.AddRange(volumeIds.Split(new char[] { ',' }));

                req.VolumeId = volumeIDs;
            }

            global::Amazon.EC2.Model.DescribeVolumesResponse resp = ec2Client.DescribeVolumes(req);
            if (resp.IsSetDescribeVolumesResult())
            {
                if (resp.DescribeVolumesResult.IsSetVolume())
                {
                    foreach (global::Amazon.EC2.Model.Volume volume in resp.DescribeVolumesResult.Volume)
                    {
                        // GetEC2Volume flattens each volume's attachments into one delimited
                        // string.
                        EC2VolumeConstruct vol = GetEC2Volume(volume);
                        volumeList.Add(vol);
                    }
                }
            }

            return volumeList;
        }

        /// <summary>
        /// This method gets a list of snapshots by filter. If nothing is specified, it lists all snapshots
        /// </summary>
        public List<EC2SnapshotConstruct> ListSnapshots(string snapshotIds, string owner, string restorableBy)
        {
            List<EC2SnapshotConstruct> snapshotsList = new List<EC2SnapshotConstruct>();

            global::Amazon.EC2.Model.DescribeSnapshotsRequest req = new global::Amazon.EC2.Model.DescribeSnapshotsRequest();
            // Snapshot ids are split on commas like the other id filters.
            if(!string.IsNullOrEmpty(snapshotIds))
            {
                List<string> snapIDs = new List<string>();
                snapIDs.AddRange(snapshotIds.Split(new char[] { ',' }));

                req.SnapshotId = snapIDs;
            }
            // Owner and RestorableBy are taken as single strings and not split, so "a,b" is sent
            // as one value.
            if (!string.IsNullOrEmpty(owner))
                req.Owner = owner;
            if (!string.IsNullOrEmpty(restorableBy))
                req.RestorableBy = restorableBy;

            global::Amazon.EC2.Model.DescribeSnapshotsResponse resp = ec2Client.DescribeSnapshots(req);
            if (resp.IsSetDescribeSnapshotsResult())
            {
                if (resp.DescribeSnapshotsResult.IsSetSnapshot())
                {
                    foreach (global::Amazon.EC2.Model.Snapshot snapshot in resp.DescribeSnapshotsResult.Snapshot)
                    {
                        EC2SnapshotConstruct snapShot = GetEC2Snapshot(snapshot);
                        snapshotsList.Add(snapShot);
                    }
                }
            }

            return snapshotsList;
        }

        /// <summary>
        /// This method creates a snapshot
        /// </summary>
        public EC2SnapshotConstruct CreateSnapshot(string volumeId, string description)
        {
            global::Amazon.EC2.Model.CreateSnapshotRequest req = new global::Amazon.EC2.Model.CreateSnapshotRequest();
            req.VolumeId = volumeId;
            if (!string.IsNullOrEmpty(description))
                req.Description = description;

            global::Amazon.EC2.Model.CreateSnapshotResponse resp = ec2Client.CreateSnapshot(req);
            // A missing result returns null; otherwise the result's Snapshot is converted by
            // GetEC2Snapshot.
            if (resp.IsSetCreateSnapshotResult())
            {
                return GetEC2Snapshot(resp.CreateSnapshotResult.Snapshot);
            }
            else
                return null;
        }

        /// <summary>
        /// This method deletes a snapshot
        /// </summary>
        public void DeleteSnapshot(string snapshotId)
        {
            global::Amazon.EC2.Model.DeleteSnapshotRequest req = new global::Amazon.EC2.Model.DeleteSnapshotRequest();
            req.SnapshotId = snapshotId;

            // The snapshot id is sent as given and the method returns nothing.
            global::Amazon.EC2.Model.DeleteSnapshotResponse resp = ec2Client.DeleteSnapshot(req);
        }

        /// <summary>
        /// This method allocates an address
        /// </summary>
        public string AllocateAddress()
        {
            // The allocation request carries no parameters.
            global::Amazon.EC2.Model.AllocateAddressRequest req = new global::Amazon.EC2.Model.AllocateAddressRequest();
            global::Amazon.EC2.Model.AllocateAddressResponse resp = ec2Client.AllocateAddress(req);
            if (resp.IsSetAllocateAddressResult())
            {
                if (resp.AllocateAddressResult.IsSetPublicIp())
                    return resp.AllocateAddressResult.PublicIp;
            }

            // An empty string, not null, marks that no public IP came back, so callers should test
            // with string.IsNullOrEmpty.
            return string.Empty;
        }

        /// <summary>
        /// This method associates an address
        /// </summary>
        public void AssociateAddress(string publicIP, string instanceID)
        {
            global::Amazon.EC2.Model.AssociateAddressRequest req = new global::Amazon.EC2.Model.AssociateAddressRequest();
            // The address is identified by its public IP alone and tied to the given instance id;
            // both are sent without checks.
            req.InstanceId = instanceID;
            req.PublicIp = publicIP;

            global::Amazon.EC2.Model.AssociateAddressResponse resp = ec2Client.AssociateAddress(req);
        }

        /// <summary>
        /// This method dissociates an address
        /// </summary>
        public void DisassociateAddress(string publicIP)
        {
            global::Amazon.EC2.Model.DisassociateAddressRequest req = new global::Amazon.EC2.Model.DisassociateAddressRequest();
            // Disassociate and release both identify the address only by its public IP.
            req.PublicIp = publicIP;

            global::Amazon.EC2.Model.DisassociateAddressResponse resp = ec2Client.DisassociateAddress(req);
        }
        /// <summary>
        /// This method releases an address
        /// </summary>
        public void ReleaseAddress(string publicIP)
        {
            global::Amazon.EC2.Model.ReleaseAddressRequest req = new global::Amazon.EC2.Model.ReleaseAddressRequest();
            req.PublicIp = publicIP;

            global::Amazon.EC2.Model.ReleaseAddressResponse resp = ec2Client.ReleaseAddress(req);
        }

        /// <summary>
        /// This method lists the addresses by filter. If nothing is specified, it lists all addresses
        /// </summary>
        public List<EC2AddressConstruct> ListAddresses(string publicIPs)
        {
            List<EC2AddressConstruct> addresses = new List<EC2AddressConstruct>();

            global::Amazon.EC2.Model.DescribeAddressesRequest req = new global::Amazon.EC2.Model.DescribeAddressesRequest();
            // A value like "ip1,ip2" becomes a two-element filter; empty or null leaves it unset.
            if (!string.IsNullOrEmpty(publicIPs))
            {
                List<string> ips = new List<string>();
                ips.AddRange(publicIPs.Split(new char[] { ',' }));

                req.PublicIp = ips;
            }

            global::Amazon.EC2.Model.DescribeAddressesResponse resp = ec2Client.DescribeAddresses(req);
            if (resp.IsSetDescribeAddressesResult())
            {
                if (resp.DescribeAddressesResult.IsSetAddress())
                {
                    foreach (global::Amazon.EC2.Model.Address address in resp.DescribeAddressesResult.Address)
                    {
                        // Address constructs are built inline rather than by a helper. Only
                        // instance id and public IP are copied, so an address not tied to an
                        // instance keeps the construct's own InstanceId value.
                        EC2AddressConstruct add = new EC2AddressConstruct();
                        if (address.IsSetInstanceId())
                            add.InstanceId = address.InstanceId;
                        if (address.IsSetPublicIp())
                            add.PublicIp = address.PublicIp;

                        addresses.Add(add);
                    }
                }
            }

            return addresses;
        }

        /// <summary>
        /// This method creates the security group
        /// </summary>
        public void CreateSecurityGroup(string groupName, string groupDesc)
        {
            global::Amazon.EC2.Model.CreateSecurityGroupRequest req = new global::Amazon.EC2.Model.CreateSecurityGroupRequest();
            // Name and description are both sent as given.
            req.GroupName = groupName;
            req.GroupDescription = groupDesc;

            global::Amazon.EC2.Model.CreateSecurityGroupResponse resp = ec2Client.CreateSecurityGroup(req);
        }

        /// <summary>
        /// This method deletes the specified security group
        /// </summary>
        public void DeleteSecurityGroup(string groupName)
        {
            global::Amazon.EC2.Model.DeleteSecurityGroupRequest req = new global::Amazon.EC2.Model.DeleteSecurityGroupRequest();
            // Groups are deleted by name only.
            req.GroupName = groupName;

            global::Amazon.EC2.Model.DeleteSecurityGroupResponse resp = ec2Client.DeleteSecurityGroup(req);
        }

        /// <summary>
        /// This method lists the security groups by filter. If nothing is specified, it lists all security groups available
        /// </summary>
        public List<EC2SecurityGroupConstruct> ListSecurityGroups(string groupName)
        {
            List<EC2SecurityGroupConstruct> secGrpList = new List<EC2SecurityGroupConstruct>();

            global::Amazon.EC2.Model.DescribeSecurityGroupsRequest req = new global::Amazon.EC2.Model.DescribeSecurityGroupsRequest();
            // The argument may hold several names separated by commas, split like the id filters.
            if (!string.IsNullOrEmpty(groupName))
            {
                List<string> grpName = new List<string>();
                grpName.AddRange(groupName.Split(new char[] { ',' }));

                req.GroupName = grpName;
            }

            global::Amazon.EC2.Model.DescribeSecurityGroupsResponse resp = ec2Client.DescribeSecurityGroups(req);
            if (resp.IsSetDescribeSecurityGroupsResult())
            {
                if (resp.DescribeSecurityGroupsResult.IsSetSecurityGroup())
                {
                    foreach (global::Amazon.EC2.Model.SecurityGroup securityGrp in resp.DescribeSecurityGroupsResult.SecurityGroup)
                    {
                        // One construct per group; description, name, permissions and owner are
                        // filled only when set.
                        EC2SecurityGroupConstruct secGrp = new EC2SecurityGroupConstruct();
                        if (securityGrp.IsSetGroupDescription())
                            secGrp.GroupDescription = securityGrp.GroupDescription;
                        if (securityGrp.IsSetGroupName())
                            secGrp.GroupName = securityGrp.GroupName;
                        if (securityGrp.IsSetIpPermission())
                        {
                            foreach (global::Amazon.EC2.Model.IpPermission ipPermission in securityGrp.IpPermission)
                            {
                                // Each permission reads as from-to(protocol) followed by its IP
                                // ranges joined with commas; ports 22 to 22 over tcp with ranges
                                // rA and rB give "22-22(tcp)rA,rB".
                                string ipPerms = string.Format("{0}-{1}({2}){3}", ipPermission.FromPort, ipPermission.ToPort, ipPermission.IpProtocol, string.Join(",", ipPermission.IpRange.ToArray()));
                                string userPair = string.Empty;
                                foreach (global::Amazon.EC2.Model.UserIdGroupPair pair in ipPermission.UserIdGroupPair)
                                {
                                    // Each group pair is added as "(groupName,userId)" after the
                                    // port text.
                                    userPair += string.Format("({0},{1})", pair.GroupName, pair.UserId);
                                }

                                // Permissions after the first are prefixed with "==". With a
                                // second permission 80-80 over tcp, range rC and pair (web,u1),
                                // the field becomes "22-22(tcp)rA,rB==80-80(tcp)rC(web,u1)", given
                                // the construct starts with an empty IpPermission.
                                if (secGrp.IpPermission != string.Empty)
                                    secGrp.IpPermission += string.Format("=={0}{1}", ipPerms, userPair);
                                else
                                    secGrp.IpPermission = ipPerms + userPair;
                            }
                        }
                        if (securityGrp.IsSetOwnerId())
                            secGrp.OwnerId = securityGrp.OwnerId;

                        secGrpList.Add(secGrp);
                    }
                }
            }

            return secGrpList;
        }

        /// <summary>
        /// This method revokes an ingress rule of a security group
        /// </summary>
        public void RevokeSecurityGroup(EC2AuthorizeSecurityGroupConstruct revokeSecurityGroup)
        {
            global::Amazon.EC2.Model.RevokeSecurityGroupIngressRequest req = new global::Amazon.EC2.Model.RevokeSecurityGroupIngressRequest();
            // Target group name and user id are sent in both branches below.
            req.GroupName = revokeSecurityGroup.GroupName;
            req.UserId = revokeSecurityGroup.UserId;

            // A non-empty CidrIp selects an address-range rule: protocol, ports and range are sent
            // and the source-group fields stay unset. Otherwise the rule names a source group and
            // its owner, and protocol and ports are not sent at all.
            if (!string.IsNullOrEmpty(revokeSecurityGroup.CidrIp))
            {
                req.IpProtocol = revokeSecurityGroup.IpProtocol;
                req.FromPort = revokeSecurityGroup.FromPort;
                req.ToPort = revokeSecurityGroup.ToPort;
                req.CidrIp = revokeSecurityGroup.CidrIp;
            }
            else
            {
                req.SourceSecurityGroupName = revokeSecurityGroup.SourceSecurityGroupName;
                req.SourceSecurityGroupOwnerId = revokeSecurityGroup.SourceSecurityGroupOwnerId;
            }

            global::Amazon.EC2.Model.RevokeSecurityGroupIngressResponse resp = ec2Client.RevokeSecurityGroupIngress(req);
        }

        /// <summary>
        /// This method authorizes an ingress rule of a security group
        /// </summary>
        public void AuthorizeSecurityGroup(EC2AuthorizeSecurityGroupConstruct authSecurityGroup)
        {
            global::Amazon.EC2.Model.AuthorizeSecurityGroupIngressRequest req = new global::Amazon.EC2.Model.AuthorizeSecurityGroupIngressRequest();
            req.GroupName = authSecurityGroup.GroupName;
            req.UserId = authSecurityGroup.UserId;
            // Same branching as RevokeSecurityGroup, so both build their requests from the same
            // construct fields in the same way.
            if (!string.IsNullOrEmpty(authSecurityGroup.CidrIp))
            {
                req.IpProtocol = authSecurityGroup.IpProtocol;
                req.FromPort = authSecurityGroup.FromPort;
                req.ToPort = authSecurityGroup.ToPort;
                req.CidrIp = authSecurityGroup.CidrIp;
            }
            else
            {
                req.SourceSecurityGroupName = authSecurityGroup.SourceSecurityGroupName;
                req.SourceSecurityGroupOwnerId = authSecurityGroup.SourceSecurityGroupOwnerId;
            }

            global::Amazon.EC2.Model.AuthorizeSecurityGroupIngressResponse resp = ec2Client.AuthorizeSecurityGroupIngress(req);
        }

        /// <summary>
        /// This method creates a key pair and writes its key material to the given file
        /// </summary>
        public void CreateKeyPair(string keyName, string fileName)
        {
            global::Amazon.EC2.Model.CreateKeyPairRequest req = new global::Amazon.EC2.Model.CreateKeyPairRequest();
            req.KeyName = keyName;

            // The service call runs before the file is opened.
            global::Amazon.EC2.Model.CreateKeyPairResponse resp = ec2Client.CreateKeyPair(req);
            // Declared outside the try so finally can close whichever of the two was opened.
            System.IO.FileStream fs = null;
            System.IO.StreamWriter sw = null;
            try
            {
                if (resp.IsSetCreateKeyPairResult())
                {
                    // FileMode.Create overwrites any existing file at fileName. When the response
                    // has no result, no file is opened or created.
                    fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    sw = new System.IO.StreamWriter(fs);
                    // The key material is written as text with StreamWriter's default encoding.
                    sw.Write(resp.CreateKeyPairResult.KeyPair.KeyMaterial);
                }
            }
            finally
            {
                // The writer is closed first so its buffered text is flushed into fs; closing fs
                // alone would drop what the writer still holds. Closing fs afterwards does no
                // harm, since closing an already closed FileStream does nothing.
                if (sw != null)
                    sw.Close();
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// This method deletes the key pair
        /// </summary>
        public void DeleteKeyPair(string keyName)
        {
            global::Amazon.EC2.Model.DeleteKeyPairRequest req = new global::Amazon.EC2.Model.DeleteKeyPairRequest();
            // Key pairs are deleted by name only.
            req.KeyName = keyName;

            global::Amazon.EC2.Model.DeleteKeyPairResponse resp = ec2Client.DeleteKeyPair(req);
        }

        /// <summary>
        /// This method lists all security groups available
        /// </summary>
        public List<string> GetSecurityGroups()
        {
            List<string> groups = new List<string>();
            // Unlike ListSecurityGroups this takes no filter and returns only names; groups
            // without a name are skipped.
            global::Amazon.EC2.Model.DescribeSecurityGroupsRequest req = new global::Amazon.EC2.Model.DescribeSecurityGroupsRequest();

            global::Amazon.EC2.Model.DescribeSecurityGroupsResponse resp = ec2Client.DescribeSecurityGroups(req);
            if (resp.IsSetDescribeSecurityGroupsResult())
            {
                if (resp.DescribeSecurityGroupsResult.IsSetSecurityGroup())
                {
                    foreach (global::Amazon.EC2.Model.SecurityGroup securityGrp in resp.DescribeSecurityGroupsResult.SecurityGroup)
                    {
                        if (securityGrp.IsSetGroupName())
                            groups.Add(securityGrp.GroupName);
                    }
                }
            }

            return groups;
        }

        /// <summary>
        /// This method lists all key pairs available
        /// </summary>
        public List<string> GetKeyPairs()
        {
            List<string> keypairs = new List<string>();
            // No filter is set; key pairs without a name are skipped, so the list holds names
            // only.
            global::Amazon.EC2.Model.DescribeKeyPairsRequest req = new global::Amazon.EC2.Model.DescribeKeyPairsRequest();

            global::Amazon.EC2.Model.DescribeKeyPairsResponse resp = ec2Client.DescribeKeyPairs(req);
            if (resp.IsSetDescribeKeyPairsResult())
            {
                if (resp.DescribeKeyPairsResult.IsSetKeyPair())
                {
                    foreach (global::Amazon.EC2.Model.KeyPair key in resp.DescribeKeyPairsResult.KeyPair)
                    {
                        if (key.IsSetKeyName())
                            keypairs.Add(key.KeyName);
                    }
                }
            }

            return keypairs;
        }

        /// <summary>
        /// This method lists all available zones to use with the client account.
        /// </summary>
        public List<string> GetAvailabilityZones()
        {
            List<string> availZone = new List<string>();
            // No filter is set; only zone names are kept, and zones without one are skipped.
            global::Amazon.EC2.Model.DescribeAvailabilityZonesRequest req = new global::Amazon.EC2.Model.DescribeAvailabilityZonesRequest();

            global::Amazon.EC2.Model.DescribeAvailabilityZonesResponse resp = ec2Client.DescribeAvailabilityZones(req);
            if (resp.IsSetDescribeAvailabilityZonesResult())
            {
                if (resp.DescribeAvailabilityZonesResult.IsSetAvailabilityZone())
                {
                    foreach (global::Amazon.EC2.Model.AvailabilityZone zone in resp.DescribeAvailabilityZonesResult.AvailabilityZone)
                    {
                        if (zone.IsSetZoneName())
                            availZone.Add(zone.ZoneName);
                    }
                }
            }

            return availZone;
        }

        #region "Create Constructs"

        /// <summary>
        /// This method creates an EC2 Config from the EC2 Config Construct
        /// </summary>
        private static global::Amazon.EC2.AmazonEC2Config GetEC2Configuration(EC2ConfigConstruct config)
        {
            // Starts from the SDK's defaults and overwrites only the settings the construct gives
            // as non-empty strings, so an empty field keeps the default rather than clearing it.
            global::Amazon.EC2.AmazonEC2Config ec2Config = new global::Amazon.EC2.AmazonEC2Config();

            if (!string.IsNullOrEmpty(config.ServiceURL))
                ec2Config.ServiceURL = config.ServiceURL;
            if (!string.IsNullOrEmpty(config.UserAgent))
                ec2Config.UserAgent = config.UserAgent;
            if (!string.IsNullOrEmpty(config.ProxyHost))
                ec2Config.ProxyHost = config.ProxyHost;
            // ProxyPort and MaxErrorRetry arrive as strings and are parsed with Convert.ToInt32:
            // "8080" becomes 8080, "80a" throws FormatException, and a value beyond int.MaxValue
            // throws OverflowException.
            if (!string.IsNullOrEmpty(config.ProxyPort))
                ec2Config.ProxyPort = Convert.ToInt32(config.ProxyPort);
            if (!string.IsNullOrEmpty(config.ProxyUsername))
                ec2Config.ProxyUsername = config.ProxyUsername;
            if (!string.IsNullOrEmpty(config.ProxyPassword))
                ec2Config.ProxyPassword = config.ProxyPassword;
            if (!string.IsNullOrEmpty(config.MaxErrorRetry))
                ec2Config.MaxErrorRetry = Convert.ToInt32(config.MaxErrorRetry);
            // Signature method and version are passed through as strings without checks.
            if (!string.IsNullOrEmpty(config.SignatureMethod))
                ec2Config.SignatureMethod = config.SignatureMethod;
            if (!string.IsNullOrEmpty(config.SignatureVersion))
                ec2Config.SignatureVersion = config.SignatureVersion;

            return ec2Config;
        }

        /// <summary>
        /// This method creates an EC2 Running Instance Construct
        /// </summary>
        private static EC2RunningInstanceConstruct GetEC2RunningInstance(global::Amazon.EC2.Model.Reservation reservation, global::Amazon.EC2.Model.RunningInstance runInstance)
        {
            // Reservation fields are copied first, then instance fields; each is copied only when
            // its IsSet check passes, so unset fields keep the construct's defaults.
            EC2RunningInstanceConstruct runIns = new EC2RunningInstanceConstruct();

            // Group names are joined with commas: groups web and db become "web,db".
            if (reservation.IsSetGroupName())
                runIns.GroupName = string.Join(",", reservation.GroupName.ToArray());
            if (reservation.IsSetOwnerId())
                runIns.OwnerId = reservation.OwnerId;
            if (reservation.IsSetRequesterId())
                runIns.RequesterId = reservation.RequesterId;
            if (reservation.IsSetReservationId())
                runIns.ReservationId = reservation.ReservationId;
            if (runInstance.IsSetAmiLaunchIndex())
                runIns.AmiLaunchIndex = runInstance.AmiLaunchIndex;
            if (runInstance.IsSetArchitecture())
                runIns.Architecture = runInstance.Architecture;
            if (runInstance.IsSetImageId())
                runIns.ImageId = runInstance.ImageId;
            if (runInstance.IsSetInstanceId())
                runIns.InstanceId = runInstance.InstanceId;
            if (runInstance.IsSetInstanceLifecycle())
                runIns.InstanceLifecycle = runInstance.InstanceLifecycle;
            // Only the Name of the state object is kept.
            if (runInstance.IsSetInstanceState())
                runIns.InstanceState = runInstance.InstanceState.Name;
            if (runInstance.IsSetInstanceType())
                runIns.InstanceType = runInstance.InstanceType;
            if (runInstance.IsSetIpAddress())
                runIns.IpAddress = runInstance.IpAddress;
            if (runInstance.IsSetKernelId())
                runIns.KernelId = runInstance.KernelId;
            if (runInstance.IsSetKeyName())
                runIns.KeyName = runInstance.KeyName;
            if (runInstance.IsSetLaunchTime())
                runIns.LaunchTime = runInstance.LaunchTime;
            // Nested objects are reduced to one value each: monitoring to its MonitoringState,
            // placement to its AvailabilityZone.
            if (runInstance.IsSetMonitoring())
                runIns.Monitoring = runInstance.Monitoring.MonitoringState;
            if (runInstance.IsSetPlacement())
                runIns.Placement = runInstance.Placement.AvailabilityZone;
            if (runInstance.IsSetPlatform())
                runIns.Platform = runInstance.Platform;
            if (runInstance.IsSetPrivateDnsName())
                runIns.PrivateDnsName = runInstance.PrivateDnsName;
            if (runInstance.IsSetPrivateIpAddress())
                runIns.PrivateIpAddress = runInstance.PrivateIpAddress;
            // Product codes are joined with commas, as group names are above.
            if (runInstance.IsSetProductCode())
                runIns.ProductCode = string.Join(",", runInstance.ProductCode.ToArray());
            if (runInstance.IsSetPublicDnsName())
                runIns.PublicDnsName = runInstance.PublicDnsName;
            if (runInstance.IsSetRamdiskId())
                runIns.RamdiskId = runInstance.RamdiskId;
            if (runInstance.IsSetRootDeviceName())
                runIns.RootDeviceName = runInstance.RootDeviceName;
            if (runInstance.IsSetRootDeviceType())
                runIns.RootDeviceType = runInstance.RootDeviceType;
            if (runInstance.IsSetSpotInstanceRequestId())
                runIns.SpotInstanceRequestId = runInstance.SpotInstanceRequestId;
            // Both checks are needed because the reason object can be set while its Message is
            // not; only a set message is copied.
            if (runInstance.IsSetStateReason() && runInstance.StateReason.IsSetMessage())
                runIns.StateReason = runInstance.StateReason.Message;
            if (runInstance.IsSetStateTransitionReason())
                runIns.StateTransitionReason = runInstance.StateTransitionReason;
            if (runInstance.IsSetSubnetId())
                runIns.SubnetId = runInstance.SubnetId;
            if (runInstance.IsSetVpcId())
                runIns.VpcId = runInstance.VpcId;

            return runIns;
        }

        /// <summary>
        /// This method creates an EC2 Image Construct
        /// </summary>
        private static EC2ImageConstruct GetEC2Image(global::Amazon.EC2.Model.Image image)
        {
            // Copies each image field the SDK reports as set, one to one, except product codes.
            EC2ImageConstruct img = new EC2ImageConstruct();

            if (image.IsSetArchitecture())
                img.Architecture = image.Architecture;
            if (image.IsSetDescription())
                img.Description = image.Description;
            if (image.IsSetImageId())
                img.ImageId = image.ImageId;
            if (image.IsSetImageLocation())
                img.ImageLocation = image.ImageLocation;
            if (image.IsSetImageOwnerAlias())
                img.ImageOwnerAlias = image.ImageOwnerAlias;
            if (image.IsSetImageState())
                img.ImageState = image.ImageState;
            if (image.IsSetImageType())
                img.ImageType = image.ImageType;
            if (image.IsSetKernelId())
                img.KernelId = image.KernelId;
            if (image.IsSetName())
                img.Name = image.Name;
            if (image.IsSetOwnerId())
                img.OwnerId = image.OwnerId;
            if (image.IsSetPlatform())
                img.Platform = image.Platform;
            // Product codes are flattened into one comma-joined string, e.g. codes p1 and p2
            // become "p1,p2".
            if (image.IsSetProductCode())
                img.ProductCode = string.Join(",", image.ProductCode.ToArray());
            if (image.IsSetRamdiskId())
                img.RamdiskId = image.RamdiskId;
            if (image.IsSetRootDeviceName())
                img.RootDeviceName = image.RootDeviceName;
            if (image.IsSetRootDeviceType())
                img.RootDeviceType = image.RootDeviceType;
            // As with instances, the state reason is copied only when both the object and its
            // message are set.
            if (image.IsSetStateReason() && image.StateReason.IsSetMessage())
                img.StateReason = image.StateReason.Message;
            if (image.IsSetVisibility())
                img.Visibility = image.Visibility;

            return img;
        }

        /// <summary>
        /// This method creates an EC2 Instance State Change Construct
        /// </summary>
        private static EC2InstanceStateChangeConstruct GetEC2InstanceStateChange(global::Amazon.EC2.Model.InstanceStateChange insStateChanged)
        {
            // Keeps three values: the instance id and the names of its current and previous
            // states.
            EC2InstanceStateChangeConstruct insStateChange = new EC2InstanceStateChangeConstruct();

            insStateChange.InstanceId = insStateChanged.InstanceId;
            insStateChange.CurrentState = insStateChanged.CurrentState.Name;
            insStateChange.PreviousState = insStateChanged.PreviousState.Name;

            return insStateChange;
        }

        /// <summary>
        /// This method creates an EC2 Run Instances Request from the Run Instances Request Construct
        /// </summary>
        private static global::Amazon.EC2.Model.RunInstancesRequest GetRunInstancesRequest(EC2RunInstancesRequestConstruct runRequest)
        {
            global::Amazon.EC2.Model.RunInstancesRequest req = new global::Amazon.EC2.Model.RunInstancesRequest();
            // ImageId and MaxCount are always copied, with no emptiness checks.
            req.ImageId = runRequest.ImageId;
            req.MaxCount = runRequest.MaxCount;
            if (!string.IsNullOrEmpty(runRequest.InstanceType))
                req.InstanceType = runRequest.InstanceType;
            if (!string.IsNullOrEmpty(runRequest.Placement))
            {
                // The placement string is wrapped in a Placement object that holds only the
                // availability zone.
                global::Amazon.EC2.Model.Placement placement = new global::Amazon.EC2.Model.Placement();
                placement.AvailabilityZone = runRequest.Placement;
                req.Placement = placement;
            }
            if (!string.IsNullOrEmpty(runRequest.SecurityGroup))
            {
                List<string> groups = new List<string>();
                // Security groups come as one comma-separated string and are split like the id
                // filters.
                groups.AddRange(runRequest.SecurityGroup.Split(new char[] { ',' }));

                req.SecurityGroup = groups;
            }
            // KeyName is assigned even when empty, unlike the optional fields guarded around it.
            req.KeyName = runRequest.KeyName;
            // A monitoring specification is always attached, carrying the construct's Monitoring
            // flag whether true or false.
            global::Amazon.EC2.Model.MonitoringSpecification monitor = new global::Amazon.EC2.Model.MonitoringSpecification();
            monitor.Enabled = runRequest.Monitoring;
            req.Monitoring = monitor;
            // MinCount is fixed at 1, so the launch accepts any count from 1 up to MaxCount; with
            // MaxCount 5 the service may start from one to five instances.
            req.MinCount = 1;
            if (!string.IsNullOrEmpty(runRequest.KernelId))
                req.KernelId = runRequest.KernelId;
            if (!string.IsNullOrEmpty(runRequest.RamdiskId))
                req.RamdiskId = runRequest.RamdiskId;
            if (!string.IsNullOrEmpty(runRequest.SubnetId))
                req.SubnetId = runRequest.SubnetId;
            // User data is passed exactly as given, with no encoding done here.
            if (!string.IsNullOrEmpty(runRequest.UserData))
                req.UserData = runRequest.UserData;

            return req;
        }

        /// <summary>
        /// This method creates an EC2 Volume Construct
        /// </summary>
        private static EC2VolumeConstruct GetEC2Volume(global::Amazon.EC2.Model.Volume volume)
        {
            // Copies each volume field the SDK reports as set and flattens the attachment list
            // into one string.
            EC2VolumeConstruct vol = new EC2VolumeConstruct();

            if (volume.IsSetAvailabilityZone())
                vol.AvailabilityZone = volume.AvailabilityZone;
            if (volume.IsSetAttachment())
            {
                foreach (global::Amazon.EC2.Model.Attachment attach in volume.Attachment)
                {
                    // Entries are joined with '&' and each reads instanceId:device (status); two
                    // attachments give "i-1:/dev/sdf (attached)&i-2:/dev/sdg (attaching)", given
                    // the construct starts with an empty Attachment.
                    if (vol.Attachment != string.Empty)
                        vol.Attachment += string.Format("&{0}:{1} ({2})", attach.InstanceId, attach.Device, attach.Status);
                    else
                        vol.Attachment += string.Format("{0}:{1} ({2})", attach.InstanceId, attach.Device, attach.Status);
                }
            }
            if (volume.IsSetCreateTime())
                vol.CreateTime = volume.CreateTime;
            if (volume.IsSetSize())
                vol.Size = volume.Size;
            if (volume.IsSetSnapshotId())
                vol.SnapshotId = volume.SnapshotId;
            if (volume.IsSetStatus())
                vol.Status = volume.Status;
            if (volume.IsSetVolumeId())
                vol.VolumeId = volume.VolumeId;

            return vol;
        }

        /// <summary>
        /// This method creates an EC2 Snapshot Construct
        /// </summary>
        private static EC2SnapshotConstruct GetEC2Snapshot(global::Amazon.EC2.Model.Snapshot snapshot)
        {
            // Copies each snapshot field the SDK reports as set, with no reformatting, so Progress
            // and StartTime keep the SDK's values as they are.
            EC2SnapshotConstruct snapShot = new EC2SnapshotConstruct();

            if (snapshot.IsSetDescription())
                snapShot.Description = snapshot.Description;
            if (snapshot.IsSetOwnerAlias())
                snapShot.OwnerAlias = snapshot.OwnerAlias;
            if (snapshot.IsSetOwnerId())
                snapShot.OwnerId = snapshot.OwnerId;
            if (snapshot.IsSetProgress())
                snapShot.Progress = snapshot.Progress;
            if (snapshot.IsSetSnapshotId())
                snapShot.SnapshotId = snapshot.SnapshotId;
            if (snapshot.IsSetStartTime())
                snapShot.StartTime = snapshot.StartTime;
            if (snapshot.IsSetStatus())
                snapShot.Status = snapshot.Status;
            if (snapshot.IsSetVolumeId())
                snapShot.VolumeId = snapshot.VolumeId;
            if (snapshot.IsSetVolumeSize())
                snapShot.VolumeSize = snapshot.VolumeSize;

            return snapShot;
        }

        #endregion
    }
}
