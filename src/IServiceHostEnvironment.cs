/*
 * Disposable environment that tries to start a named host exclusively, returning it.
 */
using System;

namespace QuareFen.Services
{
    public interface IServiceHostEnvironment : IDisposable
    {
        bool TryStartExclusive(string name, out IServiceHost serviceHost);
    }
}
