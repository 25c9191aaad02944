/*
 * Reads the main package's install configuration through the base class helpers, using the product
 * name and registry path taken from configuration. If the read throws, the exception is logged and
 * sent to telemetry, and null is returned instead. Exists checks only the registry path.
 */
using System;
using QuareFen.Configuration.Installer;
using QuareFen.Core.Configuration;
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.Data;
using QuareFen.Telemetry;

namespace QuareFen.Services.Configuration
{
    internal class PackageInstallConfigurationManager : InstallConfigurationManagerBase, IInstallConfigurationManager
    {
        private readonly ITelemetry telemetry;
        private readonly IReadOnlyConfiguration configuration;

        public PackageInstallConfigurationManager(
            ILogger logger,
            ITelemetry telemetry,
            IInstallConfigurationDataSourceFactory installConfigurationDataSourceFactory,
            IInstallConfigurationNonTransientDataStoreFactory installConfigurationNonTransientDataStoreFactory,
            IFileInstallConfigurationDataStore globalInstallConfigurationDataStore,
            IAppInstallerInstallConfigurationDataSource appInstallerConfigurationDataSource,
            IReadOnlyConfiguration configuration)
            : base(logger, installConfigurationDataSourceFactory, installConfigurationNonTransientDataStoreFactory, globalInstallConfigurationDataStore, appInstallerConfigurationDataSource)
        {
            this.telemetry = telemetry;
            this.configuration = configuration;
        }

        public override InstallConfigurationData CreateConfigurationData()
        {
            // Stays null if CreateConfigurationDataForProduct throws, so callers must handle a
            // null result.
            InstallConfigurationData configurationData = null;
            logger.LogInfo("InstallConfigurationManager: Reading InstallConfigurationData for main package...");

            try
            {
                // Both values come from the "Product:Name" and "Product:RegistryPath" keys. The
                // same registry path is used by Exists.
                configurationData =
                    CreateConfigurationDataForProduct(configuration[ProductSettingsConfigKeys.ProductNameKeyName],
                        configuration[ProductSettingsConfigKeys.RegistryPath]);
            }
            catch (Exception e)
            {
                logger.LogError(e);
                // The exception is reported here rather than rethrown, so a failed read does not
                // stop the caller.
                telemetry.SendException(e, false);
            }

            return configurationData;
        }

        public override bool Exists()
        {
            // The product name plays no part here; only the registry path is passed to the base
            // check.
            return Exists(configuration[ProductSettingsConfigKeys.RegistryPath]);
        }
    }
}
