using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalteNex
{
    public static class MiraLio
    {
        /// <summary>
        /// Stuff Stream:* for any match with delimitter and 
        /// escape byte, 0x7E and 0x7D insert trans. byte 0x7d.
        /// </summary>
        /// <param name="rawStream">
        /// raw Stream with delimitter opening and closing, which are not stuffed *
        /// </param>
        private static List<byte> stuffedStream = new List<byte>();
        private static Object mutex = new Object();
        /// <summary>
        /// Frames the bytes between the first and the last input byte; those two are skipped. The
        /// output always starts and ends with 0x7E. Example: an interior 0x7E becomes 0x7D 0x5E,
        /// and 0x7D becomes 0x7D 0x5D.
        /// </summary>
        public static byte[] completeToStream(byte[] rawStream)
        {
            // The stuffing buffer is static and shared, so the lock serialises callers, and
            // ToArray gives each caller its own copy.
            lock (MiraLio.mutex)
            {
                MiraLio.stuffedStream.Clear();
                MiraLio.stuffedStream.Add(0x7E);

                for (int c = 1; c < (rawStream.Length - 1); c++)
                {
                    if (rawStream[c] == 0x7E)
                    {
                        MiraLio.stuffedStream.Add((byte)0x7D);
                        MiraLio.stuffedStream.Add((byte)0x5E);
                    }
                    else if (rawStream[c] == 0x7D)
                    {
                        MiraLio.stuffedStream.Add((byte)0x7D);
                        MiraLio.stuffedStream.Add((byte)0x5D);
                    }
                    else
                    {
                        MiraLio.stuffedStream.Add(rawStream[c]);
                    }
                }

                MiraLio.stuffedStream.Add(0x7E);
                return MiraLio.stuffedStream.ToArray();
            }
        }
    }
}
