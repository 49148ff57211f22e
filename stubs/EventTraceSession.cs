// Stand-in for an ETW trace session, which on Windows a controller starts for a provider's GUID.
// Not part of System.Diagnostics.Eventing: it listens from its creation until it is disposed and holds what it received.
namespace System.Diagnostics.Eventing
{
    using System.Collections.Generic;
    using System.Linq;

    public sealed class EventTraceSession : IDisposable
    {
        static readonly List<EventTraceSession> listening = new List<EventTraceSession>();
        readonly List<(EventDescriptor Descriptor, byte[] Data)> events = new List<(EventDescriptor, byte[])>();
        readonly Guid providerId;

        public EventTraceSession(Guid providerGuid)
        {
            providerId = providerGuid;
            lock (listening)
                listening.Add(this);
        }

        public IReadOnlyList<(EventDescriptor Descriptor, byte[] Data)> Events
        {
            get { lock (events) return events.ToArray(); }
        }

        public void Dispose()
        {
            lock (listening)
                listening.Remove(this);
        }

        internal static EventTraceSession[] ListeningTo(Guid providerGuid)
        {
            lock (listening)
                return listening.Where(session => session.providerId == providerGuid).ToArray();
        }

        internal void Receive(EventDescriptor descriptor, byte[] data)
        {
            lock (events)
                events.Add((descriptor, data));
        }
    }
}
