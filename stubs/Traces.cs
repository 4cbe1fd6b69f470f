// Stand-in for the package Diagnostics.Traces, which no registry here serves: only the members that
// CMS.Framework.Diagnostics calls.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Diagnostics.Traces
{
    /// <summary>
    /// A store of counter rows, handed in by the library's caller.
    /// </summary>
    public interface ICounterStoreProvider
    {
        Task InitializeAsync(string name, IEnumerable<CounterStoreColumn> columns);

        Task InsertAsync(string name, double?[] values);
    }

    public class CounterStoreColumn
    {
        public CounterStoreColumn(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Calls the handler once each interval, awaiting each call before the next, until disposed.
    /// </summary>
    public sealed class AsyncTimerHandler : IDisposable
    {
        private readonly CancellationTokenSource cancellation = new();

        public AsyncTimerHandler(TimeSpan interval, Func<Task> handler)
        {
            _ = RunAsync(interval, handler);
        }

        private async Task RunAsync(TimeSpan interval, Func<Task> handler)
        {
            using var timer = new PeriodicTimer(interval);
            try
            {
                while (await timer.WaitForNextTickAsync(cancellation.Token) && !cancellation.IsCancellationRequested)
                {
                    await handler();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void Dispose()
        {
            cancellation.Cancel();
        }
    }
}
