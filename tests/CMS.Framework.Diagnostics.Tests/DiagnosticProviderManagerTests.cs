/*
 * Checks that a DiagnosticProviderManager keeps providers in the order they were added, throws on
 * a second provider with a name it already holds, answers HadName by name, and refuses replacement
 * through its indexer.
 */
using System;
using System.Linq;
using Xunit;

namespace CMS.Framework.Diagnostics.Tests
{
    public class DiagnosticProviderManagerTests
    {
        private static DiagnosticProvider Provider(string name)
        {
            return new DiagnosticProvider(name, new[] { name }, Array.Empty<string>(), Array.Empty<string>());
        }

        [Fact]
        public void KeepsProvidersInOrderAndRejectsAHeldName()
        {
            var manager = new DiagnosticProviderManager { Provider("http"), Provider("sql") };

            Assert.Throws<InvalidOperationException>(() => manager.Add(Provider("http")));
            // The rejected add leaves the list unchanged: still two entries, in insertion order.
            Assert.Equal(new[] { "http", "sql" }, manager.Select(x => x.EventName));
            Assert.True(manager.HadName("sql"));
            Assert.False(manager.HadName("redis"));
            Assert.Throws<NotSupportedException>(() => manager[0] = Provider("redis"));
        }
    }
}
