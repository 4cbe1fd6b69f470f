/*
 * Runs watchers over the runtime counter source against a recording store. They check that rows
 * reach the store on a 200 ms interval and stop once a watcher is disposed, either alone or
 * through the manager's Clean. Each watcher writes rows under its identity's name, so several
 * watchers that share one creator stay apart in the store.
 */
using Diagnostics.Traces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace CMS.Framework.Diagnostics.Tests
{
    public class EventCounterWacherTests
    {
        /// <summary>
        /// Short enough that several rows arrive within the polling loop below; AssertNoMoreRows
        /// scales its pauses from this value.
        /// </summary>
        private static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(200);

        /// <summary>
        /// The caller's store: keeps each store's column names and a copy of each row it is given.
        /// </summary>
        private sealed class RecordingStore : ICounterStoreProvider
        {
            public ConcurrentDictionary<string, string[]> Columns { get; } = new();
            public ConcurrentQueue<(string Name, double?[] Values)> Rows { get; } = new();

            public Task InitializeAsync(string name, IEnumerable<CounterStoreColumn> columns)
            {
                Columns[name] = columns.Select(x => x.Name).ToArray();
                return Task.CompletedTask;
            }

            public Task InsertAsync(string name, double?[] values)
            {
                // A copy keeps each recorded row fixed even if the array passed in is written
                // again later.
                Rows.Enqueue((name, (double?[])values.Clone()));
                return Task.CompletedTask;
            }
        }

        private static EventCounterWacher RuntimeWacher(string name, RecordingStore store)
        {
            // Borrows the runtime creator but gives the identity a name chosen by the test, so one
            // counter source can back several watchers with distinct store names.
            var runtime = KnowsCounterProvider.GetIdentities().Single(x => x.Name == KnowsCounterProvider.Runtime);
            return new EventCounterWacher(Interval, new EventCounterCreaterIdentity(name, runtime.Creator), store);
        }

        private static async Task WaitUntil(Func<bool> condition)
        {
            // Polls up to 100 times at 100 ms, about ten seconds in all, then asserts once more so
            // that a timeout fails with the condition still false.
            for (var i = 0; i < 100 && !condition(); i++)
            {
                await Task.Delay(100);
            }
            Assert.True(condition());
        }

        private static async Task AssertNoMoreRows(RecordingStore store)
        {
            // The first pause lets a tick already under way finish; the count taken after it must
            // then hold through five more intervals.
            await Task.Delay(Interval * 2);
            var count = store.Rows.Count;
            await Task.Delay(Interval * 5);
            Assert.Equal(count, store.Rows.Count);
        }

        [Fact]
        public async Task WritesRuntimeCountersToTheStoreUntilDisposed()
        {
            var store = new RecordingStore();
            var wacher = RuntimeWacher(KnowsCounterProvider.Runtime, store);

            await wacher.InitializeAsync();
            var columns = store.Columns[KnowsCounterProvider.Runtime];
            Assert.Contains("cpu-usage", columns);
            var workingSet = Array.IndexOf(columns, "working-set");
            Assert.True(workingSet >= 0);

            // The lifted comparison on double? is false for null, so rows sent before any
            // working-set event arrived don't satisfy the wait.
            await WaitUntil(() => store.Rows.Any(x => x.Name == KnowsCounterProvider.Runtime && x.Values[workingSet] > 0));
            wacher.Dispose();
            await AssertNoMoreRows(store);
        }

        [Fact]
        public async Task ManagerNamesItsWatchersAndCleanDisposesThem()
        {
            var store = new RecordingStore();
            var manager = new EventCounterWatcherManager(store);
            var wachers = new[] { "first", "second", "third" }.Select(x => RuntimeWacher(x, store)).ToArray();
            foreach (var wacher in wachers)
            {
                await wacher.InitializeAsync();
            }

            manager.Add(wachers[0]);
            // Add and AddRange together keep insertion order, as the Identities check below shows.
            manager.AddRange(wachers.Skip(1));
            Assert.Equal(new[] { "first", "second", "third" }, manager.Identities.Select(x => x.Name));
            // Three distinct names mean each of the three watchers has written at least one row.
            await WaitUntil(() => store.Rows.Select(x => x.Name).Distinct().Count() == 3);

            // Clean leaves the manager with no watchers, and the pause below shows that none of
            // them writes again.
            manager.Clean();
            Assert.Equal(0, manager.WatcherCount);
            await AssertNoMoreRows(store);
        }
    }
}
