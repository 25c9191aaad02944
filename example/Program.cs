/*
 * Runs the install configuration manager and the uninstall analytics end to end, with a console
 * logger and in-memory data. The registry dictionary is keyed by the registry path read from
 * appsettings.json, which is where the manager looks. The analytics sender prints each request to
 * the console instead of posting it.
 */
using System;
using System.Collections.Generic;
using QuareFen.Configuration.Analytics;
using QuareFen.Configuration.Installer;
using QuareFen.Core.Configuration;
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.Data;
using QuareFen.GA4Analytics;
using QuareFen.Services;
using QuareFen.Services.Analytics;
using QuareFen.Services.Configuration;
using QuareFen.Telemetry;
using QuareFen.Windows;

ILogger logger = new ConsoleLogger();
IReadOnlyConfiguration configuration = new JsonFileConfiguration("appsettings.json");
// If the settings lack this key, the indexer gives null, and adding a null key to a Dictionary
// throws ArgumentNullException.
var registry = new Dictionary<string, IDictionary<string, string>>
{
    [configuration[ProductSettingsConfigKeys.RegistryPath]] = new Dictionary<string, string>
    {
        ["InstallDir"] = @"C:\Program Files\Example",
        ["Channel"] = "stable",
    },
};

var configurationManager = new PackageInstallConfigurationManager(
    logger,
    new LoggingTelemetry(logger),
    new RegistryDataSourceFactory(registry),
    null,
    null,
    null,
    configuration);
Console.WriteLine($"Install configuration exists: {configurationManager.Exists()}");
InstallConfigurationData data = configurationManager.CreateConfigurationData();
// Each pair of the dictionary prints as [key, value], for example [Channel, stable].
Console.WriteLine($"Install configuration of {data.ProductName}: {string.Join(", ", data.Values)}");

var analytics = new ServiceHostAnalytics(
    logger,
    new TextWriterEventSender(Console.Out),
    new AnalyticsConfigurationProvider(new GA4Configuration("G-EXAMPLE", "example-secret")),
    new InstallDataRegistries(new Dictionary<string, string> { ["ClientId"] = "555.777", ["InstallerId"] = "example-installer" }),
    new DeploymentContext(DeploymentType.SideLoading),
    new ServiceHostAnalyticsSettings(configuration[ProductSettingsConfigKeys.ApplicationId]));
var uninstallSender = new UninstallAnalyticsEventSender(logger, analytics);
// true marks an update. The analytics tests expect only a log line for an update, and an
// app_uninstall request for false.
uninstallSender.OnPackageUninstalling(true);
uninstallSender.OnPackageUninstalling(false);
