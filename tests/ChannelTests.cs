/*
 * Checks that each generated DUMMY_EVENT writer sends event 100 only to sessions listening to its
 * own provider GUID, with the text as null-terminated UTF-16 followed by the number as a
 * little-endian uint. Sessions sit in one process-wide list from creation until Dispose, so each
 * test creates its listeners before writing and disposes them so that later tests don't receive
 * its events.
 */
using System;
using System.Diagnostics.Eventing;
using System.Linq;
using System.Text;
using WecFwdChans.DummyEvent;
using Xunit;

// One class, so that its tests, which share the listening sessions, never run at the same time.
public class ChannelTests
{
    static readonly (Guid Provider, Func<string, uint, bool> Write)[] Channels =
    {
        (new Guid("ea76befc-2be5-4a24-bfab-3d9303ac27d5"), WecFwdLog_Domain_Clients_EVENTS.EventWriteDUMMY_EVENT),
        (new Guid("4f365d6b-57ea-466d-ad6e-22864307ad5f"), WecFwdLog_Domain_Controllers_EVENTS.EventWriteDUMMY_EVENT),
        (new Guid("47e1763d-1e45-435f-9073-70c1c08f70ee"), WecFwdLog_Domain_Members_EVENTS.EventWriteDUMMY_EVENT),
        (new Guid("5bb6e603-33c4-4be3-bf40-102476243076"), WecFwdLog_Domain_Misc_EVENTS.EventWriteDUMMY_EVENT),
        (new Guid("c00ccb56-d596-40de-9a88-4e6c2a4244d4"), WecFwdLog_Domain_Privileged_EVENTS.EventWriteDUMMY_EVENT),
        (new Guid("1673d607-4c45-4cbf-80ee-554eaf561626"), WecFwdLog_Domain_Servers_EVENTS.EventWriteDUMMY_EVENT),
    };

    [Fact]
    public void WritesTheStringAndNumberAsEvent100()
    {
        using var session = new EventTraceSession(Channels[0].Provider);

        Assert.True(WecFwdLog_Domain_Clients_EVENTS.EventWriteDUMMY_EVENT("abc", 7));

        var received = Assert.Single(session.Events);
        Assert.Equal(100, received.Descriptor.EventId);
        Assert.Equal(Encoding.Unicode.GetBytes("abc\0").Concat(new byte[] { 7, 0, 0, 0 }), received.Data);
    }

    [Fact]
    public void EachChannelReachesItsOwnSessionAlone()
    {
        // All six listen before any write, so a stray delivery would leave a second event and fail
        // Assert.Single.
        var sessions = Channels.Select(channel => new EventTraceSession(channel.Provider)).ToArray();
        try
        {
            for (int i = 0; i < Channels.Length; i++)
                Assert.True(Channels[i].Write("channel", (uint)i));

            for (int i = 0; i < Channels.Length; i++)
                Assert.Equal((uint)i, BitConverter.ToUInt32(Assert.Single(sessions[i].Events).Data, 16));
        }
        finally
        {
            foreach (var session in sessions)
                session.Dispose();
        }
    }

    [Fact]
    public void AWriteThatNoSessionListensToReturnsTrueAndReachesNothing()
    {
        Assert.True(WecFwdLog_Domain_Misc_EVENTS.EventWriteDUMMY_EVENT("nobody", 1));

        // A session disposed before the write must stay empty, and its Events stays readable after
        // Dispose.
        var session = new EventTraceSession(Channels[3].Provider);
        session.Dispose();

        Assert.True(WecFwdLog_Domain_Misc_EVENTS.EventWriteDUMMY_EVENT("gone", 2));
        Assert.Empty(session.Events);
    }
}
