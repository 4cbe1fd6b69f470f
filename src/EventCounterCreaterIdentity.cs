/*
 * Pairs a name with an IEventSampleCreator.
 */
using System;
using Diagnostics.Helpers;

namespace CMS.Framework.Diagnostics
{ 
    public class EventCounterCreaterIdentity
    {
        public EventCounterCreaterIdentity(string name, IEventSampleCreator creator)
        {
            // Both values are required, and a null for either throws at construction.
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Creator = creator ?? throw new ArgumentNullException(nameof(creator));
        }

        public string Name { get; }
        public IEventSampleCreator Creator { get; }
    }
}
