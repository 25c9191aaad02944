/*
 * Immutable settings record with the application id that ServiceHostAnalytics attaches to every
 * event.
 */
namespace QuareFen.Services.Analytics
{
    public sealed record ServiceHostAnalyticsSettings(string ApplicationId);
}
