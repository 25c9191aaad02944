namespace QuareFen.Services
{
    /// <summary>
    /// Names a service for IServiceOperationExecutor; nothing reads a member of it yet.
    /// </summary>
    public sealed class ServiceDescriptor
    {
    }
}
