/*
 * Gives SES steps their client and error mapping by handing the SES types to the shared Steps
 * helpers.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.SES;

namespace BelveNex.Plugins.Amazon.Protocols
{
    /// <summary>The client of an SES step, and its errors as SESFailed.</summary>
    public static class SESSteps
    {
        public static SESClient Connect(SESConfigConstruct config)
        {
            SESClient client = new SESClient();
            client.ConnectToAmazon(config);
            return client;
        }

        public static SESClient GetClient(SessionBinder binder, IContext context)
        {
            // The lambda runs only outside session mode, so a session step opens no new
            // connection.
            return Steps.GetClient(binder, context, () => Connect(Steps.Config<SESConfigConstruct>(binder)));
        }

        public static void Run(Action calls)
        {
            // Codes that name an AmazonError member still map to that member.
            Steps.Run(AmazonError.SESFailed, calls);
        }
    }
}
