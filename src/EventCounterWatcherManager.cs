/*
 * Holds a set of watchers under one lock and disposes them together. It does not initialize them.
 */
using Diagnostics.Traces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CMS.Framework.Diagnostics
{
    public class EventCounterWatcherManager : IDisposable
    {
        private readonly List<EventCounterWacher> wachers = new();
        private readonly object locker = new();

        public EventCounterWatcherManager(ICounterStoreProvider counterStoreProvider)
        {
            CounterStoreProvider = counterStoreProvider;
        }

        public ICounterStoreProvider CounterStoreProvider { get; }

        /// <summary>
        /// Reads the count without taking the lock.
        /// </summary>
        public int WatcherCount => wachers.Count;
        public IReadOnlyList<EventCounterCreaterIdentity> Identities
        {
            get
            {
                lock (locker)
                {
                    // Returns a new list, so callers can enumerate it while others add or remove
                    // watchers.
                    return wachers.Select(x => x.Identity).ToList();
                }
            }
        }

        public void AddRange(IEnumerable<EventCounterWacher> wachers)
        {
            lock (locker)
            {
                this.wachers.AddRange(wachers);
            }
        }

        public void Add(EventCounterWacher wacher)
        {
            lock (locker)
            {
                wachers.Add(wacher);
            }
        }

        public void Remove(EventCounterWacher wacher)
        {
            lock (locker)
            {
                // Removing does not dispose the watcher; the caller must dispose it.
                wachers.Remove(wacher);
            }
        }

        /// <summary>
        /// Disposes every watcher, then empties the list. The manager can still be used afterward.
        /// </summary>
        public void Clean()
        {
            lock (locker)
            {
                foreach (var item in wachers)
                {
                    item.Dispose();
                }
                wachers.Clear();
            }
        }

        public void Dispose()
        {
            Clean();
        }
    }
}
