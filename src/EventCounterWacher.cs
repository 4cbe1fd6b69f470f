/*
 * Samples the counters of one creator and writes each sample as a row to a counter store.
 * InitializeAsync must be awaited first: it sets up the store under Identity.Name, with one column
 * per event name. Only then does it hand Handle to an AsyncTimerHandler at IntervalTime.
 */
using Diagnostics.Helpers;
using Diagnostics.Traces;
using System.Linq;
using System;
using System.Threading.Tasks;

namespace CMS.Framework.Diagnostics
{
    public class EventCounterWacher : IDisposable
    {
        private readonly ISampleProvider sampleProvider;
        private AsyncTimerHandler? writeHandler;
        private readonly double?[] buffer;

        public EventCounterWacher(TimeSpan intervalTime, EventCounterCreaterIdentity identity, ICounterStoreProvider counterStoreProvider)
        {
            IntervalTime = intervalTime;
            Identity = identity;
            CounterStoreProvider = counterStoreProvider;
            sampleProvider = EventSampleCreatorCreateHelper.GetIntervalSample(Identity.Creator, intervalTime);
            // Has one slot per event name, in the same order as the columns created in
            // InitializeAsync.
            buffer = new double?[sampleProvider.Counter.EventNameCount];
        }

        public ICounterStoreProvider CounterStoreProvider { get; }
        public TimeSpan IntervalTime { get; }
        public AsyncTimerHandler? WriteHandler => writeHandler;
        public EventCounterCreaterIdentity Identity { get; }

        public async Task InitializeAsync()
        {
            await CounterStoreProvider.InitializeAsync(Identity.Name, sampleProvider.Counter.EventNames.Select(x => new CounterStoreColumn(x)));
            writeHandler = new AsyncTimerHandler(IntervalTime, Handle);
        }

        private async Task Handle()
        {
            // Refills the same buffer array on every call, so InsertAsync always gets that one
            // shared instance.
            sampleProvider.Counter.CopyValueTo(buffer);
            await CounterStoreProvider.InsertAsync(Identity.Name, buffer);
        }

        /// <summary>
        /// Before InitializeAsync no handler exists, so this does nothing.
        /// </summary>
        public void Dispose()
        {
            writeHandler?.Dispose();
        }
    }
}
