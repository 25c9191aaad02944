/*
 * Disposable service contract whose Run method takes a cancellation token.
 */
using System;
using System.Threading;

namespace QuareFen.Services
{
    public interface IService : IDisposable
    {
        void Run(CancellationToken cancellationToken);
    }
}
