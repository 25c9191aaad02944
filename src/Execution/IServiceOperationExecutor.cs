/*
 * Contract for running a described service, cancellable, reporting success as bool.
 */
using System.Threading;

namespace QuareFen.Services.Execution
{
    internal interface IServiceOperationExecutor
    {
        bool TryExecute(ServiceDescriptor serviceDescriptor, CancellationToken cancellationToken);
    }
}
