// Replacement for the AWS SDK of that time (stubs/AWSSDK): the client factory. Each service's
// file adds its Create method to this partial class.
namespace Amazon
{
    public static partial class AWSClientFactory
    {
    }
}
