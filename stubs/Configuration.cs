// Stand-in for the maker's configuration libraries: the GA4 stream settings, the install data
// that the installer writes to the registry, and the install configuration read from a registry
// path. A dictionary stands in for the Windows registry.
using System;
using System.Collections.Generic;
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.Data;

namespace QuareFen.Configuration.Analytics
{
    public sealed record GA4Configuration(string MeasurementId, string ApiSecret);

    public interface IAnalyticsConfigurationProvider
    {
        GA4Configuration GetConfiguration();
    }

    public sealed class AnalyticsConfigurationProvider : IAnalyticsConfigurationProvider
    {
        private readonly GA4Configuration configuration;

        public AnalyticsConfigurationProvider(GA4Configuration configuration)
        {
            this.configuration = configuration;
        }

        public GA4Configuration GetConfiguration()
        {
            return configuration;
        }
    }
}

namespace QuareFen.Configuration.Installer
{
    public interface IInstallDataRegistries
    {
        bool TryReadValue(string name, out string value);
    }

    public sealed class InstallDataRegistries : IInstallDataRegistries
    {
        private readonly IDictionary<string, string> values;

        public InstallDataRegistries(IDictionary<string, string> values)
        {
            this.values = values;
        }

        public bool TryReadValue(string name, out string value)
        {
            return values.TryGetValue(name, out value);
        }
    }

    public static class InstallDataClientId
    {
        /// <summary>
        /// False when the install data holds no ClientId, or a blank one.
        /// </summary>
        public static bool TryRead(IInstallDataRegistries registries, out string clientId)
        {
            return registries.TryReadValue("ClientId", out clientId) && !string.IsNullOrWhiteSpace(clientId);
        }
    }

    public static class InstallDataRegistriesExtensions
    {
        public static bool TryReadInstallerId(this IInstallDataRegistries registries, out string installerId)
        {
            return registries.TryReadValue("InstallerId", out installerId);
        }
    }

    public interface IInstallConfigurationManager
    {
        InstallConfigurationData CreateConfigurationData();
        bool Exists();
    }

    /// <summary>
    /// ReadValues returns null when the registry path holds nothing.
    /// </summary>
    public interface IInstallConfigurationDataSourceFactory
    {
        IDictionary<string, string> ReadValues(string registryPath);
    }

    public sealed class RegistryDataSourceFactory : IInstallConfigurationDataSourceFactory
    {
        private readonly IDictionary<string, IDictionary<string, string>> registry;

        public RegistryDataSourceFactory(IDictionary<string, IDictionary<string, string>> registry)
        {
            this.registry = registry;
        }

        public IDictionary<string, string> ReadValues(string registryPath)
        {
            return registryPath != null && registry.TryGetValue(registryPath, out IDictionary<string, string> values)
                ? values
                : null;
        }
    }

    // Taken by InstallConfigurationManagerBase and not used by this stand-in; callers pass null.
    public interface IInstallConfigurationNonTransientDataStoreFactory
    {
    }

    public interface IFileInstallConfigurationDataStore
    {
    }

    public interface IAppInstallerInstallConfigurationDataSource
    {
    }

    public abstract class InstallConfigurationManagerBase
    {
        protected readonly ILogger logger;
        private readonly IInstallConfigurationDataSourceFactory dataSourceFactory;

        protected InstallConfigurationManagerBase(
            ILogger logger,
            IInstallConfigurationDataSourceFactory dataSourceFactory,
            IInstallConfigurationNonTransientDataStoreFactory nonTransientDataStoreFactory,
            IFileInstallConfigurationDataStore globalDataStore,
            IAppInstallerInstallConfigurationDataSource appInstallerDataSource)
        {
            this.logger = logger;
            this.dataSourceFactory = dataSourceFactory;
        }

        public abstract InstallConfigurationData CreateConfigurationData();

        public abstract bool Exists();

        protected InstallConfigurationData CreateConfigurationDataForProduct(string productName, string registryPath)
        {
            IDictionary<string, string> values = dataSourceFactory.ReadValues(registryPath)
                ?? throw new InvalidOperationException($"No install configuration for {productName} at '{registryPath}'.");
            return new InstallConfigurationData(productName, values);
        }

        protected bool Exists(string registryPath)
        {
            return dataSourceFactory.ReadValues(registryPath) != null;
        }
    }
}

namespace QuareFen.Data
{
    public sealed record InstallConfigurationData(string ProductName, IDictionary<string, string> Values);
}
