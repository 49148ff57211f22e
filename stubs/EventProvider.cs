// Stand-in for System.Diagnostics.Eventing.EventProvider (System.Core), which writes to Event Tracing for Windows.
// Here the events go to the EventTraceSession objects that listen to the provider's GUID.
namespace System.Diagnostics.Eventing
{
    using System.IO;

    public class EventProvider
    {
        readonly Guid providerId;

        public EventProvider(Guid providerGuid)
        {
            providerId = providerGuid;
        }

        public bool IsEnabled()
        {
            return EventTraceSession.ListeningTo(providerId).Length > 0;
        }

        // A session enables every level and keyword, as an ETW session started with the provider's GUID alone does.
        public bool IsEnabled(byte level, long keywords)
        {
            return IsEnabled();
        }

        // data points at dataCount descriptors of 16 bytes: an 8-byte address, a 4-byte size and 4 reserved bytes.
        protected unsafe bool WriteEvent(ref EventDescriptor eventDescriptor, int dataCount, IntPtr data)
        {
            var payload = new MemoryStream();
            byte* descriptor = (byte*)data;
            for (int i = 0; i < dataCount; i++, descriptor += 16)
                payload.Write(new ReadOnlySpan<byte>((void*)*(ulong*)descriptor, (int)*(uint*)(descriptor + 8)));

            byte[] bytes = payload.ToArray();
            foreach (EventTraceSession session in EventTraceSession.ListeningTo(providerId))
                session.Receive(eventDescriptor, bytes);
            return true;
        }
    }
}
