/*
 * Sends the sample event through a provider created with this class's own GUID. The descriptor
 * carries id 100, and its version, channel, level, opcode, task and keyword are all zero.
 */
namespace WecFwdChans.DummyEvent
{
    //
    // This file was automatically generated.
    //

    using System;
    using System.Security;
    using System.Runtime.InteropServices;
    using System.Diagnostics.Eventing;

    public static class WecFwdLog_Domain_Servers_EVENTS
    {

        internal static EventProviderVersionTwo m_provider = new EventProviderVersionTwo(new Guid("1673d607-4c45-4cbf-80ee-554eaf561626"));
        static EventDescriptor DUMMY_EVENT = new EventDescriptor(
            100, // id
            0, // version
            0, // channel
            0, // level
            0, // opcode
            0, // task
            0); // keyword

        public static bool EventWriteDUMMY_EVENT(string PropUnicodeString, uint PropUInt32)
        {
            // A disabled provider reports true, the same as a successful write, so callers can't
            // tell the two apart.
            if (!m_provider.IsEnabled())
                return true;
            return m_provider.TemplateDUMMY_TEMPLATE(ref DUMMY_EVENT, PropUnicodeString, PropUInt32);
        }

    }

}
