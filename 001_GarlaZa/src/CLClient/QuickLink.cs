/*
 * Encodes a PAL object and a 16-bit address as one key: the object goes in bit 16 and up, the
 * address in the low 16 bits. An object value of 2 with address 68 gives 131140. GetKey also
 * stores the key in QLKey under a lock.
 */
using System;
using System.Collections.Concurrent;

using TelbeRix;

namespace CLClient
{
    public class QuickLink
    {
        private object lockMe = new object();
        /// <summary>
        /// 256 * 256 * 256 - 1 is 16777215, the value QLKey holds before any key is set.
        /// </summary>
        public UInt32 QLKey = 256 * 256 * 256 - 1; /// Initialized as an invalid address

        public QuickLink()
        {
            /// Nothing to do here
        }

        public QuickLink(PALOBJECTS pal, UInt16 addr)
        {
            QLKey = ((UInt32)pal << 16) + addr;             /// this "QuickLink" is effectliy an encoded Channel # and address
        }

        public UInt32 GetKey(PALOBJECTS pal, UInt16 addr)
        {
            lock (lockMe)                                   /// we don't want a race condition where the caller gets the wrong key anywhere,
            {                                               /// especially considering we always want to lock and return the correct one.
                QLKey = ((UInt32)pal << 16) + addr;         /// this "QuickLink" is effectliy an encoded Channel # and address
                return (QLKey);                             /// do this even if init'd in the ctor/
            }
        }
    }
}
