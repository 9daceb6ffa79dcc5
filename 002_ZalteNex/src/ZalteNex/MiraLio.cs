/*
 * FrameDataObject is a plain holder for a decoded frame's fields. MiraLio.completeToStream turns a
 * raw frame into its on-wire form. It treats the first and last input bytes as delimiters and
 * discards them, escapes the body, and writes 0x7E at both ends.
 */
using System;
using System.Collections.Generic;
namespace ZalteNex
{
    public class FrameDataObject<T>
    {
        public UInt16 Address { get; set; }
        public Byte Node { get; set; }
        public ENUM_ILK ILK { get; set; }
        public T Data { get; set; }
    }


    public static class MiraLio
    {
        #region Fields
        /// <summary>
        /// One buffer shared by all callers. The lock keeps concurrent calls from interleaving in
        /// it.
        /// </summary>
        static List<byte> stuffedStream = new List<byte>();
        private static object mutex = new object();
        #endregion
        #region Properties
        #endregion
        #region Constructor
        #endregion
        #region Methods

        /// <summary>
        /// Example: 7E 0C 7D 7E becomes 7E 0C 7D 5D 7E. An input shorter than two bytes has no body
        /// and yields 7E 7E.
        /// </summary>
        public static byte[] completeToStream(byte[] rawStream)
        {

            lock (mutex)
            {
                // Clear the old stuff.
                stuffedStream.Clear();

                // Start frame delimiter. This assumes basic structure of sof|data|check|eof
                stuffedStream.Add(0x7E);

                // Byte stuffing of the frame body
                for (int idx = 1; idx < rawStream.Length - 1; idx++)
                {
                    if (rawStream[idx] == (byte)(0x7E))
                    {
                        stuffedStream.Add((byte)(0x7D));
                        stuffedStream.Add((byte)(0x5E));
                    }
                    else if (rawStream[idx] == 0x7D)
                    {
                        stuffedStream.Add((byte)(0x7D));
                        stuffedStream.Add((byte)(0x5D));
                    }
                    else
                    { stuffedStream.Add(rawStream[idx]); }
                }
                stuffedStream.Add(0x7E);
                // ToArray copies, so the returned array stays valid after the next call clears the
                // buffer.
                return stuffedStream.ToArray();
            }
        }

        #endregion
    }
}
