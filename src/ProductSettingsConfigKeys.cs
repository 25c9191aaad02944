/*
 * Configuration key names for product settings, all starting with "Product:". They are read
 * through IReadOnlyConfiguration indexers; for example, PackageInstallConfigurationManager reads
 * the name and registry path keys.
 */
namespace QuareFen.Services
{
    public static class ProductSettingsConfigKeys
    {
        public const string ProductNameKeyName = "Product:Name";
        public const string ProtocolHandlerKeyName = "Product:ProtocolHandler";
        public const string ApplicationId = "Product:ApplicationId";
        public const string TelemetryHost = "Product:TelemetryHost";
        public const string RegistryPath = "Product:RegistryPath";
        public const string ServiceHostInitializedEventWaitHandleName = "Product:ServiceHostInitializedEventWaitHandleName";
        public const string SettingsDirectoryName = "Product:SettingsDirectoryName";
    }
}
