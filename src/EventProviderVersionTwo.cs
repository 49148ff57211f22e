/*
 * Writes one event holding a string and an unsigned 32-bit number through the base EventProvider.
 * The template builds two 16-byte data descriptors on the stack, one for the string and one for
 * the number. It calls WriteEvent only when the provider is enabled for the descriptor's level and
 * keywords.
 */
namespace WecFwdChans.DummyEvent
{
    //
    // EventProvider version two class & templates. These helpers make it
    // easier to call into EventProvider.
    //
    using System;
    using System.Security;
    using System.Runtime.InteropServices;
    using System.Diagnostics.Eventing;

    class EventProviderVersionTwo : EventProvider
    {
        internal EventProviderVersionTwo(Guid id)
            : base(id)
        {
        }

        //
        // Stores the provider metadata in a format that EventProvider can consume. 
        //
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        private struct EventData
        {
            /// <summary>
            /// The pointer takes 64 bits at offset 0 on any platform, the size sits at 8 and the
            /// reserved field at 12, filling the 16 bytes.
            /// </summary>
            [FieldOffset(0)]
            internal ulong DataPointer;

            [FieldOffset(8)]
            internal uint Size;

            [FieldOffset(12)]
            internal int Reserved;
        }

        internal unsafe bool TemplateDUMMY_TEMPLATE(ref EventDescriptor eventDescriptor, string PropUnicodeString, uint PropUInt32)
        {
            int argumentCount = 2;
            bool status = true;

            // When this check fails, nothing is allocated or written and status stays true.
            if (IsEnabled(eventDescriptor.Level, eventDescriptor.Keywords))
            {
                byte* pointer = stackalloc byte[sizeof(EventData) * argumentCount];
                EventData* userData = (EventData*)pointer;

                // The size counts the terminating null char: "abc" gives (3 + 1) * 2 = 8 bytes. A
                // null string throws here.
                userData->Size = (uint)(PropUnicodeString.Length + 1) * sizeof(char);

                // The address of the parameter stays valid until this method returns, which covers
                // the WriteEvent call.
                userData[1].DataPointer = (ulong)&PropUInt32;
                userData[1].Size = sizeof(uint);

                fixed (char* pArg1 = PropUnicodeString)
                {
                    // The pinned pointer is only valid inside the fixed block, so WriteEvent has
                    // to be called here.
                    userData->DataPointer = (ulong)pArg1;
                    status = WriteEvent(ref eventDescriptor, argumentCount, (IntPtr)pointer);
                }
            }

            return status;
        }
    }
}
