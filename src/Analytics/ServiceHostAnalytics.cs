/*
 * Sends one GA4 event synchronously, adding application id, app version, deployment type,
 * installer id and device id as event parameters, and UI language and OS details as user
 * properties. The GA4 client id comes from install data; if it is missing, the method logs a
 * warning and sends nothing. The stream configuration (measurement id and API secret) is fetched
 * on every call, after the request is built, and the fetch is timed for the log. The request is
 * then handed to the blocking sender with the caller's timeout.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using QuareFen.Configuration.Analytics;
using QuareFen.Configuration.Installer;
using QuareFen.Constants.Analytics;
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.GA4Analytics;
using QuareFen.Utils;
using QuareFen.Windows;

namespace QuareFen.Services.Analytics
{
    public sealed class ServiceHostAnalytics : IServiceHostAnalytics
    {
        private readonly ILogger logger;
        private readonly IBlockingEventSender eventSender;
        private readonly IAnalyticsConfigurationProvider analyticsConfigurationProvider;
        private readonly IInstallDataRegistries installDataRegistries;
        private readonly IDeploymentContext deploymentContext;
        /// <summary>
        /// Supplies the ApplicationId sent as the "application_id" parameter.
        /// </summary>
        private readonly ServiceHostAnalyticsSettings settings;

        public ServiceHostAnalytics(
            ILogger logger,
            IBlockingEventSender eventSender,
            IAnalyticsConfigurationProvider analyticsConfigurationProvider,
            IInstallDataRegistries installDataRegistries,
            IDeploymentContext deploymentContext,
            ServiceHostAnalyticsSettings settings)
        {
            this.logger = logger;
            this.eventSender = eventSender;
            this.analyticsConfigurationProvider = analyticsConfigurationProvider;
            this.installDataRegistries = installDataRegistries;
            this.deploymentContext = deploymentContext;
            this.settings = settings;
        }

        public void SendBlocking(Event.Builder eventBuilder, TimeSpan timeout)
        {
            // Returning here also skips the configuration lookup, so nothing beyond install data
            // is touched when no client id exists.
            if (!InstallDataClientId.TryRead(installDataRegistries, out string clientId))
            {
                logger.LogWarn($"{nameof(ServiceHostAnalytics)}: the install data holds no GA client id; no event sent.");
                return;
            }

            // The result is ignored. A null, empty or whitespace installer id is sent as a null
            // "iid", and any other value is trimmed first, e.g. " ab12 " becomes "ab12".
            installDataRegistries.TryReadInstallerId(out string installerId);
            Event evnt = eventBuilder
                .SetParameter("application_id", settings.ApplicationId)
                .SetParameter("app_version", ApplicationVersion.GetCurrentApplicationVersion().ToString())
                .SetParameter("deployment_type", deploymentContext.DeploymentType.ToString())
                .SetParameter("iid", string.IsNullOrWhiteSpace(installerId) ? null : installerId.Trim())
                .SetParameter("device_id", MsDeviceId.GetDeviceId())
                .Build();

            // The culture name is lowercased, e.g. "en-US" becomes "en-us". The system type is
            // "64-bit" or "32-bit", taken from the OS bitness rather than the process bitness.
            EventRequest request = new EventRequest.Builder()
                .SetClientId(clientId)
                .AddUserProperty("language", CultureInfo.CurrentUICulture.Name.ToLowerInvariant())
                .AddUserProperty("os", "Windows")
                .AddUserProperty("os_version", Environment.OSVersion.Version.ToString())
                .AddUserProperty("os_system_type", Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit")
                .AddEvent(evnt)
                .Build();

            // Only GetConfiguration is timed; ElapsedMilliseconds is read when the log message is
            // formatted, just after the lookup returns.
            Stopwatch resolveStopwatch = Stopwatch.StartNew();
            GA4Configuration analyticsConfiguration = analyticsConfigurationProvider.GetConfiguration();
            logger.LogInfo(string.Format(
                CultureInfo.InvariantCulture,
                "ServiceHostAnalytics: resolving GA4 stream {0} took {1} ms.",
                analyticsConfiguration.MeasurementId,
                resolveStopwatch.ElapsedMilliseconds));

            // There is no catch here, so any exception from the sender reaches the caller, and the
            // success log below is then not written.
            eventSender.Send(
                request,
                new TransportConfig(
                    analyticsConfiguration.MeasurementId,
                    analyticsConfiguration.ApiSecret,
                    false),
                timeout);

            logger.LogInfo(string.Format(
                CultureInfo.InvariantCulture,
                "ServiceHostAnalytics: sent '{0}' to GA4 stream {1}.",
                evnt.Name,
                analyticsConfiguration.MeasurementId));
        }
    }
}
