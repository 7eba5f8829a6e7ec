// Replacement for the AWS SDK of that time (stubs/AWSSDK): the factory's EC2 client.
namespace Amazon
{
    public static partial class AWSClientFactory
    {
        public static EC2.AmazonEC2 CreateAmazonEC2Client(string awsAccessKey, string awsSecretAccessKey, EC2.AmazonEC2Config config)
        {
            return new EC2.AmazonEC2(awsAccessKey, awsSecretAccessKey, config);
        }
    }
}
