// The host's part: starts a trace session on each channel's provider GUID, writes DUMMY_EVENT to each channel,
// and prints what each session received.
using System;
using System.Buffers.Binary;
using System.Diagnostics.Eventing;
using System.Linq;
using System.Text;
using WecFwdChans.DummyEvent;

// Both arguments are required: args[0] is the text and args[1] must parse as a uint. "abc 7" runs,
// while "abc -1" or a single argument prints usage and exits with code 1.
if (args.Length < 2 || !uint.TryParse(args[1], out uint number))
{
    Console.Error.WriteLine("usage: dotnet run --project example -- TEXT NUMBER");
    return 1;
}

var channels = new (string Name, Guid Provider, Func<string, uint, bool> Write)[]
{
    (nameof(WecFwdLog_Domain_Clients_EVENTS), new Guid("ea76befc-2be5-4a24-bfab-3d9303ac27d5"), WecFwdLog_Domain_Clients_EVENTS.EventWriteDUMMY_EVENT),
    (nameof(WecFwdLog_Domain_Controllers_EVENTS), new Guid("4f365d6b-57ea-466d-ad6e-22864307ad5f"), WecFwdLog_Domain_Controllers_EVENTS.EventWriteDUMMY_EVENT),
    (nameof(WecFwdLog_Domain_Members_EVENTS), new Guid("47e1763d-1e45-435f-9073-70c1c08f70ee"), WecFwdLog_Domain_Members_EVENTS.EventWriteDUMMY_EVENT),
    (nameof(WecFwdLog_Domain_Misc_EVENTS), new Guid("5bb6e603-33c4-4be3-bf40-102476243076"), WecFwdLog_Domain_Misc_EVENTS.EventWriteDUMMY_EVENT),
    (nameof(WecFwdLog_Domain_Privileged_EVENTS), new Guid("c00ccb56-d596-40de-9a88-4e6c2a4244d4"), WecFwdLog_Domain_Privileged_EVENTS.EventWriteDUMMY_EVENT),
    (nameof(WecFwdLog_Domain_Servers_EVENTS), new Guid("1673d607-4c45-4cbf-80ee-554eaf561626"), WecFwdLog_Domain_Servers_EVENTS.EventWriteDUMMY_EVENT),
};

// Every session is created before any write, because a write reaches only the sessions registered
// at that moment; each session filters by its own GUID, so session i collects only channel i's
// event.
var sessions = channels.Select(channel => new EventTraceSession(channel.Provider)).ToArray();
for (int i = 0; i < channels.Length; i++)
{
    bool written = channels[i].Write(args[0], number);
    Console.Write($"{channels[i].Name}: returned {written}, ");
    foreach (var (descriptor, data) in sessions[i].Events)
    {
        // The payload is UTF-16 text ending in a null char, then a little-endian uint; for "abc"
        // and 7, end is 3 and the number is read from byte (3 + 1) * 2 = 8.
        string payload = Encoding.Unicode.GetString(data);
        int end = payload.IndexOf('\0');
        uint received = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan((end + 1) * 2));
        Console.Write($"received event {descriptor.EventId}: \"{payload.Substring(0, end)}\", {received}");
    }
    Console.WriteLine();
    // Disposing removes the session from the shared listening list.
    sessions[i].Dispose();
}
return 0;
