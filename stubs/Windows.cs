// Stand-in for the maker's Windows library: the deployment context, the device id and the
// package uninstall hook that Windows calls.
using System.IO;

namespace QuareFen.Windows
{
    public enum DeploymentType
    {
        Store,
        SideLoading,
    }

    public interface IDeploymentContext
    {
        DeploymentType DeploymentType { get; }
    }

    public sealed record DeploymentContext(DeploymentType DeploymentType) : IDeploymentContext;

    public static class MsDeviceId
    {
        /// <summary>
        /// Stands in for the Windows device id: the machine id where /etc/machine-id exists, else null.
        /// </summary>
        public static string GetDeviceId()
        {
            return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : null;
        }
    }
}

namespace QuareFen.Windows.Packages
{
    public interface IPackageUninstallConsumer
    {
        void OnPackageUninstalling(bool isUpdate);
    }
}
