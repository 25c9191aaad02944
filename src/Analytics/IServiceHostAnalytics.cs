/*
 * Contract for sending one analytics event synchronously within a caller-given timeout.
 */
using System;
using QuareFen.GA4Analytics;

namespace QuareFen.Services.Analytics
{
    public interface IServiceHostAnalytics
    {
        void SendBlocking(Event.Builder eventBuilder, TimeSpan timeout);
    }
}
