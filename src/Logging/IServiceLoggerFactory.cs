/*
 * Factory contract that creates an ILogger for a given log file path.
 */
using QuareFen.Core.Contracts.Interfaces;

namespace QuareFen.Services.Logging
{
    internal interface IServiceLoggerFactory
    {
        ILogger CreateLogger(string logFilePath);
    }
}
