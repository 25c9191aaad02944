/*
 * Checks PackageInstallConfigurationManager against a dictionary registry that holds values under
 * one path, with the product settings read from a temporary JSON file. One test expects the
 * configured product to be read from the matching path, with a single info line logged. The other
 * expects a wrong path, or a missing Product section, to give null data and false from Exists. It
 * also expects an error log and a non-fatal telemetry report, with no exception.
 */
using System.Collections.Generic;
using System.IO;
using QuareFen.Configuration.Installer;
using QuareFen.Core.Configuration;
using QuareFen.Data;
using QuareFen.Services.Configuration;
using QuareFen.Telemetry;
using Xunit;

namespace QuareFen.Services.Tests
{
    public class PackageInstallConfigurationManagerTests
    {
        private readonly RecordingLogger logger = new RecordingLogger();
        private readonly Dictionary<string, string> registryValues = new Dictionary<string, string> { ["InstallDir"] = @"C:\Example", ["Channel"] = "stable" };

        private PackageInstallConfigurationManager CreateManager(string settingsJson)
        {
            // Build loads the JSON into memory and does not reload it by default, so the file can
            // be deleted at once.
            string settingsPath = Path.GetTempFileName();
            File.WriteAllText(settingsPath, settingsJson);
            var configuration = new JsonFileConfiguration(settingsPath);
            File.Delete(settingsPath);
            var registry = new Dictionary<string, IDictionary<string, string>> { [@"Software\QuareFen\Example"] = registryValues };
            return new PackageInstallConfigurationManager(
                logger, new LoggingTelemetry(logger), new RegistryDataSourceFactory(registry), null, null, null, configuration);
        }

        [Fact]
        public void ReadsTheConfiguredProductAtTheConfiguredRegistryPath()
        {
            // In the verbatim string "" is one quote and \\ stays as two backslashes, which JSON
            // reads as one backslash. The path therefore becomes Software\QuareFen\Example,
            // matching the registry key.
            var manager = CreateManager(@"{""Product"": {""Name"": ""Example"", ""RegistryPath"": ""Software\\QuareFen\\Example""}}");

            InstallConfigurationData data = manager.CreateConfigurationData();

            Assert.True(manager.Exists());
            // The record compares Values by reference, so the data must carry the registry's own
            // dictionary.
            Assert.Equal(new InstallConfigurationData("Example", registryValues), data);
            // Exactly one line is logged, so no error and no telemetry line may appear.
            Assert.Equal("INFO InstallConfigurationManager: Reading InstallConfigurationData for main package...", Assert.Single(logger.Lines));
        }

        [Theory]
        [InlineData(@"{""Product"": {""Name"": ""Example"", ""RegistryPath"": ""Software\\QuareFen\\Missing""}}")]
        [InlineData(@"{""Other"": {""Name"": ""Example""}}")]
        public void FailureIsLoggedAndSentToTelemetryAsNonFatal(string settingsJson)
        {
            var manager = CreateManager(settingsJson);

            Assert.Null(manager.CreateConfigurationData());
            Assert.False(manager.Exists());
            // The three lines are the reading notice, the error, and the telemetry report, which
            // LoggingTelemetry writes through the same logger.
            Assert.Equal(3, logger.Lines.Count);
            Assert.StartsWith("ERROR No install configuration", logger.Lines[1]);
            // LoggingTelemetry prints the bool as False, so this shows the report was non-fatal.
            Assert.EndsWith("isFatal False.", logger.Lines[2]);
        }
    }
}
