/*
 * Lists six fixed counter names, each paired with a singleton sample creator. EventCounterWacher
 * uses each name as its store name.
 */
using Diagnostics.Helpers;
using System.Collections.Generic;

namespace CMS.Framework.Diagnostics
{
    public static class KnowsCounterProvider
    {
        public const string Runtime = "runtime";
        public const string Kestrel = "kestrel";
        public const string AspNetCore = "aspnetcore";
        public const string AspNetCoreHttpConnection = "aspnetcore.httpconnection";
        public const string NetHttp = "net.http";
        public const string EFCoreSockets = "ef";

        /// <summary>
        /// This is a lazy iterator, so each enumeration builds new identity objects in this fixed
        /// order, while the creator instances are shared.
        /// </summary>
        public static IEnumerable<EventCounterCreaterIdentity> GetIdentities()
        {
            yield return new EventCounterCreaterIdentity(Runtime, RuntimeEventSampleCreator.Instance);
            yield return new EventCounterCreaterIdentity(Kestrel, KestrelEventSampleCreator.Instance);
            yield return new EventCounterCreaterIdentity(AspNetCore, AspNetCoreHostingEventSampleCreator.Instance);
            yield return new EventCounterCreaterIdentity(AspNetCoreHttpConnection, AspNetCoreHttpConnectionEventSampleCreator.Instance);
            yield return new EventCounterCreaterIdentity(NetHttp, NetHttpEventSampleCreator.Instance);
            yield return new EventCounterCreaterIdentity(EFCoreSockets, EFCoreEventSampleCreator.Instance);
        }
    }
}
