// Stand-in for the maker's telemetry client: the telemetry server can't be reached here, so each
// report goes to a logger.
using System;
using QuareFen.Core.Contracts.Interfaces;

namespace QuareFen.Telemetry
{
    public interface ITelemetry
    {
        void SendException(Exception exception, bool isFatal);
    }

    public sealed class LoggingTelemetry : ITelemetry
    {
        private readonly ILogger logger;

        public LoggingTelemetry(ILogger logger)
        {
            this.logger = logger;
        }

        public void SendException(Exception exception, bool isFatal)
        {
            logger.LogInfo($"Telemetry: {exception.GetType().Name} '{exception.Message}', isFatal {isFatal}.");
        }
    }
}
