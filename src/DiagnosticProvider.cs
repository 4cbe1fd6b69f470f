/*
 * Carries one named diagnostic entry with three string lists, grouped by source type;
 * DiagnosticProviderManager keys each entry on its EventName.
 */
using System.Collections.Generic;

namespace CMS.Framework.Diagnostics
{
    public class DiagnosticProvider
    {
        /// <summary>
        /// Stores the arguments as given, with no null checks or copying, so the caller's lists
        /// stay shared with this instance.
        /// </summary>
        public DiagnosticProvider(string eventName, IList<string> eventSource, IList<string> activitySource, IList<string> meter)
        {
            EventName = eventName;
            EventSource = eventSource;
            ActivitySource = activitySource;
            Meter = meter;
        }

        public string EventName { get; }
        public IList<string> EventSource { get; }
        public IList<string> ActivitySource { get; }
        public IList<string> Meter { get; }
    }
}
