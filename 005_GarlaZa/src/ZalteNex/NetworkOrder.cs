/*
 * Converts numeric values to and from big-endian byte order regardless of the host. HostToStream
 * copies BitConverter's bytes into the target array at offset and reverses that span on
 * little-endian hosts. StreamToHost reverses the span in the caller's array and then reads it. On
 * little-endian hosts this leaves the buffer reordered, so reading the same bytes twice gives a
 * different result.
 */
using System;
using System.Linq;
using System.Text;

namespace ZalteNex
{
    /// <summary>
    /// NetworkOrder change no matter the host is always in network order.
    /// </summary>
    public class NetworkOrder
    {
        /// <summary>
        /// The target needs offset + 8 bytes. Because offset is a byte, it can be at most 255.
        /// </summary>
        public void HostToStream(ref byte[] array, byte offset, double data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 8);
            if (IsLittleEndian) Array.Reverse(array, offset, 8);
        }

        /// <summary>
        /// Floats are stored as their four IEEE 754 bytes, so 1.0f becomes 3F 80 00 00.
        /// </summary>
        public void HostToStream(ref byte[] array, byte offset, float data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 4);
            if (IsLittleEndian) Array.Reverse(array, offset, 4);
        }
        public void HostToStream(ref byte[] array, byte offset, ulong data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 8);
            if (IsLittleEndian) Array.Reverse(array, offset, 8);
        }

        public void HostToStream(ref byte[] array, byte offset, uint data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 4);
            if (IsLittleEndian) Array.Reverse(array, offset, 4);
        }

        /// <summary>
        /// On a little-endian host, BitConverter turns 0x1234 into 34 12, and the reverse then
        /// gives 12 34.
        /// </summary>
        public void HostToStream(ref byte[] array, byte offset, ushort data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 2);
            if (IsLittleEndian) Array.Reverse(array, offset, 2);
        }

        /// <summary>
        /// Signed overloads reuse the unsigned ones by reinterpreting the bits, so -1L writes eight
        /// 0xFF bytes.
        /// </summary>
        public void HostToStream(ref byte[] array, byte offset, long data) =>
            this.HostToStream(ref array, offset, (ulong)data);


        public void HostToStream(ref byte[] array, byte offset, int data) =>
            this.HostToStream(ref array, offset, (uint)data);

        public void HostToStream(ref byte[] array, byte offset, short data) =>
            this.HostToStream(ref array, offset, (ushort)data);

        /// <summary>
        /// Reverses the bytes in place before reading, so the caller's bytes change. Copy them
        /// first if they are needed later.
        /// </summary>
        public void StreamToHost(byte[] array, byte offset, ref double data)
        {
            if (IsLittleEndian) Array.Reverse(array, offset, 8);
            data = BitConverter.ToDouble(array, offset);
        }

        public void StreamToHost(byte[] array, byte offset, ref float data)
        {
            if (IsLittleEndian) Array.Reverse(array, offset, 4);
            data = BitConverter.ToSingle(array, offset);
        }

        public void StreamToHost(byte[] array, byte offset, ref ulong data)
        {
            if (IsLittleEndian) Array.Reverse(array, offset, 8);
            data = BitConverter.ToUInt64(array, offset);
        }

        public void StreamToHost(byte[] array, byte offset, ref uint data)
        {
            if (IsLittleEndian) Array.Reverse(array, offset, 4);
            data = BitConverter.ToUInt32(array, offset);
        }

        /// <summary>
        /// Bytes 12 34 at offset become 34 12 in the array, and a little-endian read then yields
        /// 0x1234.
        /// </summary>
        public void StreamToHost(byte[] array, byte offset, ref ushort data)
        {
            if (IsLittleEndian) Array.Reverse(array, offset, 2);
            data = BitConverter.ToUInt16(array, offset);
        }

        public void StreamToHost(byte[] array, byte offset, ref long data)
        {
            if (IsLittleEndian) Array.Reverse(array, offset, 8);
            data = BitConverter.ToInt64(array, offset);
        }

        public void StreamToHost(byte[] array, byte offset, ref int data)
        {
            if (IsLittleEndian) Array.Reverse(array, offset, 4);
            data = BitConverter.ToInt32(array, offset);
        }

        public void StreamToHost(byte[] array, byte offset, ref short data)
        {
            if (IsLittleEndian) Array.Reverse(array, offset, 2);
            data = BitConverter.ToInt16(array, offset);
        }

        /// <summary>
        /// Captured once per instance from BitConverter.IsLittleEndian.
        /// </summary>
        public bool IsLittleEndian { get; } = BitConverter.IsLittleEndian;

    }
}
