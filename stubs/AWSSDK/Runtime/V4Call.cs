// Replacement for the AWS SDK of that time (stubs/AWSSDK): how a call is handed on to the v4 packages.
extern alias V4;

using System;
using System.Threading.Tasks;

namespace Amazon.Runtime
{
    internal static class V4Call
    {
        /// <summary>Waits on a v4 call; its service error becomes the replacement's AmazonServiceException.</summary>
        internal static T Wait<T>(Func<Task<T>> call)
        {
            try
            {
                return call().GetAwaiter().GetResult();
            }
            catch (V4::Amazon.Runtime.AmazonServiceException e)
            {
                throw new AmazonServiceException(e.Message, e.ErrorCode, e.StatusCode, e);
            }
        }
    }
}
