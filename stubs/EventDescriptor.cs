// Stand-in for System.Diagnostics.Eventing.EventDescriptor (System.Core): the fields of an ETW event's descriptor.
// A real descriptor also carries the version, channel, opcode and task; nothing here reads them.
namespace System.Diagnostics.Eventing
{
    public struct EventDescriptor
    {
        public EventDescriptor(int id, byte version, byte channel, byte level, byte opcode, int task, long keywords)
        {
            EventId = id;
            Level = level;
            Keywords = keywords;
        }

        public int EventId { get; }
        public byte Level { get; }
        public long Keywords { get; }
    }
}
