/*
 * Test doubles for the service tests. One is a logger that records each line with its level
 * prefix, in call order. The other is an event sender that records the timeout, then either throws
 * the preset Failure or serializes the request through TextWriterEventSender into Output. Tests
 * assert on Lines, Timeout and Output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.GA4Analytics;

namespace QuareFen.Services.Tests
{
    internal sealed class RecordingLogger : ILogger
    {
        public List<string> Lines { get; } = new List<string>();

        public void LogInfo(string message)
        {
            Lines.Add("INFO " + message);
        }

        public void LogWarn(string message)
        {
            Lines.Add("WARN " + message);
        }

        public void LogError(string message, Exception exception)
        {
            Lines.Add($"ERROR {message} {exception.Message}");
        }

        public void LogError(Exception exception)
        {
            Lines.Add("ERROR " + exception.Message);
        }
    }

    /// <summary>
    /// Records the timeout, then throws Failure or hands on to the stand-in sender.
    /// </summary>
    internal sealed class RecordingSender : IBlockingEventSender
    {
        public StringWriter Output { get; } = new StringWriter();
        /// <summary>
        /// Null means Send never ran.
        /// </summary>
        public TimeSpan? Timeout { get; private set; }
        public Exception Failure { get; set; }

        public void Send(EventRequest request, TransportConfig transportConfig, TimeSpan timeout)
        {
            // The timeout is recorded before any throw, so a failing send still shows up.
            Timeout = timeout;
            if (Failure != null)
            {
                throw Failure;
            }

            new TextWriterEventSender(Output).Send(request, transportConfig, timeout);
        }
    }
}
