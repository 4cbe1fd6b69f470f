// Stand-in for the package Diagnostics.Helpers, which no registry here serves: only the members that
// CMS.Framework.Diagnostics calls. It reads EventCounters with an in-process EventListener.
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Linq;

namespace Diagnostics.Helpers
{
    /// <summary>
    /// Names one EventSource and the EventCounter names it publishes.
    /// </summary>
    public interface IEventSampleCreator
    {
        string EventSourceName { get; }

        IReadOnlyList<string> EventNames { get; }
    }

    public abstract class EventSampleCreator : IEventSampleCreator
    {
        protected EventSampleCreator(string eventSourceName, params string[] eventNames)
        {
            EventSourceName = eventSourceName;
            EventNames = eventNames;
        }

        public string EventSourceName { get; }
        public IReadOnlyList<string> EventNames { get; }
    }

    public sealed class RuntimeEventSampleCreator : EventSampleCreator
    {
        public static readonly RuntimeEventSampleCreator Instance = new();

        private RuntimeEventSampleCreator()
            : base("System.Runtime", "cpu-usage", "working-set", "gc-heap-size", "gen-0-gc-count", "gen-1-gc-count",
                "gen-2-gc-count", "threadpool-thread-count", "monitor-lock-contention-count", "threadpool-queue-length",
                "threadpool-completed-items-count", "alloc-rate", "active-timer-count", "gc-fragmentation", "gc-committed",
                "exception-count", "time-in-gc", "gen-0-gc-budget", "gen-0-size", "gen-1-size", "gen-2-size", "loh-size",
                "poh-size", "assembly-count", "il-bytes-jitted", "methods-jitted-count", "time-in-jit", "total-pause-time-by-gc")
        {
        }
    }

    public sealed class KestrelEventSampleCreator : EventSampleCreator
    {
        public static readonly KestrelEventSampleCreator Instance = new();

        private KestrelEventSampleCreator()
            : base("Microsoft-AspNetCore-Server-Kestrel", "connections-per-second", "total-connections",
                "tls-handshakes-per-second", "total-tls-handshakes", "current-tls-handshakes", "failed-tls-handshakes",
                "current-connections", "connection-queue-length", "request-queue-length", "current-upgraded-requests")
        {
        }
    }

    public sealed class AspNetCoreHostingEventSampleCreator : EventSampleCreator
    {
        public static readonly AspNetCoreHostingEventSampleCreator Instance = new();

        private AspNetCoreHostingEventSampleCreator()
            : base("Microsoft.AspNetCore.Hosting", "requests-per-second", "total-requests", "current-requests", "failed-requests")
        {
        }
    }

    public sealed class AspNetCoreHttpConnectionEventSampleCreator : EventSampleCreator
    {
        public static readonly AspNetCoreHttpConnectionEventSampleCreator Instance = new();

        private AspNetCoreHttpConnectionEventSampleCreator()
            : base("Microsoft.AspNetCore.Http.Connections", "connections-started", "connections-stopped",
                "connections-timed-out", "current-connections", "connections-duration")
        {
        }
    }

    public sealed class NetHttpEventSampleCreator : EventSampleCreator
    {
        public static readonly NetHttpEventSampleCreator Instance = new();

        private NetHttpEventSampleCreator()
            : base("System.Net.Http", "requests-started", "requests-started-rate", "requests-failed", "requests-failed-rate",
                "current-requests", "http11-connections-current-total", "http20-connections-current-total",
                "http30-connections-current-total", "http11-requests-queue-duration", "http20-requests-queue-duration",
                "http30-requests-queue-duration")
        {
        }
    }

    public sealed class EFCoreEventSampleCreator : EventSampleCreator
    {
        public static readonly EFCoreEventSampleCreator Instance = new();

        private EFCoreEventSampleCreator()
            : base("Microsoft.EntityFrameworkCore", "active-db-contexts", "total-queries", "queries-per-second",
                "total-save-changes", "save-changes-per-second", "compiled-query-cache-hit-rate",
                "total-execution-strategy-operation-failures", "execution-strategy-operation-failures-per-second",
                "total-optimistic-concurrency-failures", "optimistic-concurrency-failures-per-second")
        {
        }
    }

    public interface ISampleProvider
    {
        EventCounterValues Counter { get; }
    }

    /// <summary>
    /// The newest value of each counter name, null where none has come yet.
    /// </summary>
    public sealed class EventCounterValues
    {
        private readonly Dictionary<string, int> indexes;
        private readonly double?[] values;

        public EventCounterValues(IReadOnlyList<string> eventNames)
        {
            EventNames = eventNames;
            indexes = eventNames.Select((name, index) => (name, index)).ToDictionary(x => x.name, x => x.index);
            values = new double?[eventNames.Count];
        }

        public IReadOnlyList<string> EventNames { get; }
        public int EventNameCount => EventNames.Count;

        public void CopyValueTo(double?[] buffer)
        {
            lock (values)
            {
                Array.Copy(values, buffer, values.Length);
            }
        }

        internal void Set(string name, double value)
        {
            if (indexes.TryGetValue(name, out var index))
            {
                lock (values)
                {
                    values[index] = value;
                }
            }
        }
    }

    public static class EventSampleCreatorCreateHelper
    {
        public static ISampleProvider GetIntervalSample(IEventSampleCreator creator, TimeSpan interval)
        {
            return new IntervalSampleProvider(creator, interval);
        }

        private sealed class IntervalSampleProvider : EventListener, ISampleProvider
        {
            private readonly string? eventSourceName;
            private readonly Dictionary<string, string?> arguments;

            public IntervalSampleProvider(IEventSampleCreator creator, TimeSpan interval)
            {
                arguments = new() { ["EventCounterIntervalSec"] = interval.TotalSeconds.ToString(CultureInfo.InvariantCulture) };
                Counter = new EventCounterValues(creator.EventNames);
                // The base constructor reported the sources that already exist before these fields were set.
                eventSourceName = creator.EventSourceName;
                foreach (var source in EventSource.GetSources())
                {
                    OnEventSourceCreated(source);
                }
            }

            public EventCounterValues Counter { get; }

            protected override void OnEventSourceCreated(EventSource eventSource)
            {
                if (eventSourceName != null && eventSource.Name == eventSourceName)
                {
                    EnableEvents(eventSource, EventLevel.Critical, EventKeywords.None, arguments);
                }
            }

            protected override void OnEventWritten(EventWrittenEventArgs eventData)
            {
                // Self-describing events such as EventCounters reach every listener, enabled or not.
                if (eventData.EventName == "EventCounters" && eventData.EventSource.Name == eventSourceName
                    && eventData.Payload?[0] is IDictionary<string, object> payload
                    && payload["Name"] is string name)
                {
                    Counter.Set(name, Convert.ToDouble(payload.TryGetValue("Mean", out var mean) ? mean : payload["Increment"]));
                }
            }
        }
    }
}
