/*
 * Contract for trying to handle a service fault, cancellable, reporting success.
 */
using System.Threading;

namespace QuareFen.Services.FaultHandling
{
    internal interface IServiceFaultHandler
    {
        bool TryHandleFault(CancellationToken cancellationToken);
    }
}
