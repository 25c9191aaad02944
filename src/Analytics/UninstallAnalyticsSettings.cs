/*
 * Immutable settings record holding one string, SideLoadingApplicationId.
 */
namespace QuareFen.Services.Analytics
{
    public sealed record UninstallAnalyticsSettings(string SideLoadingApplicationId);
}
