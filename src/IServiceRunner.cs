/*
 * Contract for a runner that exposes its service name and is controlled through Start and Stop.
 */
namespace QuareFen.Services
{
    internal interface IServiceRunner
    {
        string ServiceName { get; }
        void Start();
        void Stop();
    }
}
