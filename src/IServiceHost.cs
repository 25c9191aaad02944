/*
 * Contract for a service host that is started through a parameterless Run.
 */
namespace QuareFen.Services
{
    public interface IServiceHost
    {
        void Run();
    }
}
