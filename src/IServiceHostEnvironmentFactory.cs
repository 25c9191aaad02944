/*
 * Factory that creates a host environment, optionally registering the process for restart on
 * crash.
 */
namespace QuareFen.Services
{
    internal interface IServiceHostEnvironmentFactory
    {
        IServiceHostEnvironment Create(bool registerProcessForRestartOnCrash);
    }
}
