/*
 * Checks the uninstall path, UninstallAnalyticsEventSender over ServiceHostAnalytics, with a
 * RecordingSender capturing what would go to GA4 and a RecordingLogger capturing log lines in
 * order. xUnit builds a fresh instance for each test, so each test starts from the same install
 * data, sender and logger. The tests pin the JSON body, the timeout, the exact sequence of log
 * lines, and which failures reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using QuareFen.Configuration.Analytics;
using QuareFen.Configuration.Installer;
using QuareFen.GA4Analytics;
using QuareFen.Services.Analytics;
using QuareFen.Utils;
using QuareFen.Windows;
using Xunit;

namespace QuareFen.Services.Tests
{
    public class AnalyticsTests
    {
        private readonly RecordingLogger logger = new RecordingLogger();
        private readonly RecordingSender sender = new RecordingSender();
        /// <summary>
        /// InstallDataRegistries keeps this dictionary itself rather than a copy, so a test can add
        /// InstallerId or remove ClientId after the analytics is built, and the analytics sees the
        /// change.
        /// </summary>
        private readonly Dictionary<string, string> installData = new Dictionary<string, string> { ["ClientId"] = "123.456" };
        private readonly ServiceHostAnalytics analytics;

        public AnalyticsTests()
        {
            this.analytics = new ServiceHostAnalytics(
                logger,
                sender,
                new AnalyticsConfigurationProvider(new GA4Configuration("G-TEST", "secret")),
                new InstallDataRegistries(installData),
                new DeploymentContext(DeploymentType.SideLoading),
                new ServiceHostAnalyticsSettings("app-1"));
        }

        /// <summary>
        /// The test expects the installer id to be trimmed into iid, and an all-blank installer id
        /// to be sent as a null iid.
        /// </summary>
        [Theory]
        [InlineData("  iid-7 ", "iid-7")]
        [InlineData("   ", null)]
        public void UninstallSendsAppUninstallWithTheInstallData(string installerId, string expectedIid)
        {
            installData["InstallerId"] = installerId;

            new UninstallAnalyticsEventSender(logger, analytics).OnPackageUninstalling(false);

            // The test passes no timeout, so the 1500 ms value must come from the uninstall hook.
            Assert.Equal(TimeSpan.FromMilliseconds(1500), sender.Timeout);
            // The sender writes "measurementId body" on one line. A limit of 2 keeps any spaces
            // inside the JSON in output[1], as in "G-TEST {...}".
            string[] output = sender.Output.ToString().Split(' ', 2);
            Assert.Equal("G-TEST", output[0]);
            JsonElement body = JsonDocument.Parse(output[1]).RootElement;
            Assert.Equal("123.456", body.GetProperty("client_id").GetString());
            // This is sequence equality, so there must be exactly these four properties, in this
            // order.
            Assert.Equal(
                new[] { "language", "os", "os_version", "os_system_type" },
                body.GetProperty("user_properties").EnumerateObject().Select(p => p.Name));
            JsonElement evnt = Assert.Single(body.GetProperty("events").EnumerateArray());
            Assert.Equal("app_uninstall", evnt.GetProperty("name").GetString());
            // app_version and device_id come from the same helpers the code uses, so the test
            // holds on any machine. Where /etc/machine-id is missing, device_id is null and
            // round-trips as JSON null.
            var expectedParameters = new Dictionary<string, string>
            {
                ["application_id"] = "app-1",
                ["app_version"] = ApplicationVersion.GetCurrentApplicationVersion().ToString(),
                ["deployment_type"] = "SideLoading",
                ["iid"] = expectedIid,
                ["device_id"] = MsDeviceId.GetDeviceId(),
            };
            Assert.Equal(expectedParameters, evnt.GetProperty("params").Deserialize<Dictionary<string, string>>());
            // There must be exactly two lines, with resolving before sending.
            Assert.Collection(
                logger.Lines,
                line => Assert.Contains("resolving GA4 stream G-TEST", line),
                line => Assert.Contains("sent 'app_uninstall' to GA4 stream G-TEST", line));
        }

        [Fact]
        public void NothingIsSentOnUpdateOrWithoutClientId()
        {
            new UninstallAnalyticsEventSender(logger, analytics).OnPackageUninstalling(true);
            installData.Remove("ClientId");
            analytics.SendBlocking(new Event.Builder("app_uninstall", null), TimeSpan.FromSeconds(1));

            // A Timeout that is still null shows that Send ran for neither the update nor the call
            // made without a client id.
            Assert.Null(sender.Timeout);
            Assert.Collection(
                logger.Lines,
                line => Assert.Contains("the package is being updated", line),
                line => Assert.StartsWith("WARN ServiceHostAnalytics: the install data holds no GA client id", line));
        }

        [Fact]
        public void SendFailureReachesSendBlockingCallerButIsOnlyLoggedOnUninstall()
        {
            sender.Failure = new InvalidOperationException("network down");

            Assert.Throws<InvalidOperationException>(
                () => analytics.SendBlocking(new Event.Builder("app_uninstall", null), TimeSpan.FromSeconds(1)));
            // The hook must swallow the same failure, because any throw here fails the test.
            new UninstallAnalyticsEventSender(logger, analytics).OnPackageUninstalling(false);

            // The line follows the LogError(message, exception) format: the message, a space, then
            // the exception's message.
            Assert.Equal("ERROR UninstallAnalyticsEventSender: sending the uninstall event failed. network down", logger.Lines.Last());
        }
    }
}
