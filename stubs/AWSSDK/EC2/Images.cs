// Replacement for the AWS SDK of that time (stubs/AWSSDK): the EC2 image listing and its model, handed on to AWSSDK.EC2 v4.
extern alias V4;
using System.Collections.Generic;
using Amazon.EC2.Model;
using V4Model = V4::Amazon.EC2.Model;

namespace Amazon.EC2
{
    public partial class AmazonEC2
    {
        public DescribeImagesResponse DescribeImages(DescribeImagesRequest request)
        {
            V4Model.DescribeImagesRequest send = new V4Model.DescribeImagesRequest { ImageIds = request.ImageId, ExecutableUsers = request.ExecutableBy, Owners = request.Owner };
            V4Model.DescribeImagesResponse answer = Runtime.V4Call.Wait(() => client.DescribeImagesAsync(send));
            return new DescribeImagesResponse { DescribeImagesResult = new DescribeImagesResult { Image = All(answer.Images, Map) } };
        }

        private static Image Map(V4Model.Image image)
        {
            // Visibility is rebuilt from v4's Public flag: true gives "public", false gives
            // "private", and an absent flag gives null, so IsSetVisibility is then false.
            return new Image
            {
                Architecture = image.Architecture?.Value,
                Description = image.Description,
                ImageId = image.ImageId,
                ImageLocation = image.ImageLocation,
                ImageOwnerAlias = image.ImageOwnerAlias,
                ImageState = image.State?.Value,
                ImageType = image.ImageType?.Value,
                KernelId = image.KernelId,
                Name = image.Name,
                OwnerId = image.OwnerId,
                Platform = image.Platform?.Value,
                ProductCode = All(image.ProductCodes, c => c.ProductCodeId),
                RamdiskId = image.RamdiskId,
                RootDeviceName = image.RootDeviceName,
                RootDeviceType = image.RootDeviceType?.Value,
                StateReason = Map(image.StateReason),
                Visibility = image.Public.HasValue ? (image.Public.Value ? "public" : "private") : null
            };
        }
    }
}

namespace Amazon.EC2.Model
{
    public class DescribeImagesRequest
    {
        public List<string> ImageId { get; set; }
        public List<string> ExecutableBy { get; set; }
        public List<string> Owner { get; set; }
    }

    public class DescribeImagesResponse
    {
        public DescribeImagesResult DescribeImagesResult { get; set; }
        public bool IsSetDescribeImagesResult() { return DescribeImagesResult != null; }
    }

    public class DescribeImagesResult
    {
        public List<Image> Image { get; set; }
    }

    public class Image
    {
        public string Architecture { get; set; }
        public string Description { get; set; }
        public string ImageId { get; set; }
        public string ImageLocation { get; set; }
        public string ImageOwnerAlias { get; set; }
        public string ImageState { get; set; }
        public string ImageType { get; set; }
        public string KernelId { get; set; }
        public string Name { get; set; }
        public string OwnerId { get; set; }
        public string Platform { get; set; }
        public List<string> ProductCode { get; set; }
        public string RamdiskId { get; set; }
        public string RootDeviceName { get; set; }
        public string RootDeviceType { get; set; }
        public StateReason StateReason { get; set; }
        public string Visibility { get; set; }
        public bool IsSetArchitecture() { return Architecture != null; }
        public bool IsSetDescription() { return Description != null; }
        public bool IsSetImageId() { return ImageId != null; }
        public bool IsSetImageLocation() { return ImageLocation != null; }
        public bool IsSetImageOwnerAlias() { return ImageOwnerAlias != null; }
        public bool IsSetImageState() { return ImageState != null; }
        public bool IsSetImageType() { return ImageType != null; }
        public bool IsSetKernelId() { return KernelId != null; }
        public bool IsSetName() { return Name != null; }
        public bool IsSetOwnerId() { return OwnerId != null; }
        public bool IsSetPlatform() { return Platform != null; }
        public bool IsSetProductCode() { return ProductCode.Count > 0; }
        public bool IsSetRamdiskId() { return RamdiskId != null; }
        public bool IsSetRootDeviceName() { return RootDeviceName != null; }
        public bool IsSetRootDeviceType() { return RootDeviceType != null; }
        public bool IsSetStateReason() { return StateReason != null; }
        public bool IsSetVisibility() { return Visibility != null; }
    }
}
