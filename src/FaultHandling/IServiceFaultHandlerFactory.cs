/*
 * Factory contract that creates IServiceFaultHandler instances for handling service faults.
 */
namespace QuareFen.Services.FaultHandling
{
    internal interface IServiceFaultHandlerFactory
    {
        IServiceFaultHandler CreateFaultHandler();
    }
}
