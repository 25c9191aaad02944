/*
 * Contract for a worker whose Run takes a single untyped parameter.
 */
namespace QuareFen.Services.Execution
{
    internal interface IServiceExecutionWorker
    {
        void Run(object param);
    }
}
