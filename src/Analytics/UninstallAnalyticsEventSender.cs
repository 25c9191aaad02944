/*
 * Sends an "app_uninstall" analytics event when the package is removed, but not when it is only
 * being updated. The send blocks for at most the fixed timeout, and any exception is logged rather
 * than rethrown.
 */
using System;
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.GA4Analytics;
using QuareFen.Windows.Packages;

namespace QuareFen.Services.Analytics
{
    public sealed class UninstallAnalyticsEventSender : IPackageUninstallConsumer
    {
        public const string EventName = "app_uninstall";

        /// <summary>
        /// 1500 ms caps how long the uninstall callback waits on the send.
        /// </summary>
        internal static readonly TimeSpan SendTimeout = TimeSpan.FromMilliseconds(1500);

        private readonly ILogger logger;
        private readonly IServiceHostAnalytics analytics;

        public UninstallAnalyticsEventSender(ILogger logger, IServiceHostAnalytics analytics)
        {
            this.logger = logger;
            this.analytics = analytics;
        }

        public void OnPackageUninstalling(bool isUpdate)
        {
            if (isUpdate)
            {
                logger.LogInfo($"{nameof(UninstallAnalyticsEventSender)}: the package is being updated, not uninstalled; no event sent.");
                return;
            }

            try
            {
                analytics.SendBlocking(new Event.Builder(EventName, null), SendTimeout);
            }
            catch (Exception e)
            {
                // The exception is caught here, so a failed send never escapes
                // OnPackageUninstalling.
                logger.LogError($"{nameof(UninstallAnalyticsEventSender)}: sending the uninstall event failed.", e);
            }
        }
    }
}
