/*
 * Converts numbers to and from big-endian (network order) byte runs, and declares the interface
 * that the frame classes implement. HostToStream writes a value's bytes into a caller array at an
 * offset and reverses them on little-endian hosts. StreamToHost reverses the caller's bytes in
 * place and then reads them. Offsets are bytes, so positions past 255 cannot be reached, and the
 * array must hold the offset plus the value's width.
 */
using System;
using System.Text;
using System.IO;
using MiraLio;

namespace ZalteNex
{
    public interface BasicFrameInterfaceStream<T>
    {
        /// <summary>
        /// Returns the encoded frame. Several frame classes return an empty array instead of null
        /// when their node or address is unset.
        /// </summary>
        byte[] toStream(T data);
    }

    public class NetworkOrder
    {
        /// <summary>
        /// Read from the host once per instance. It decides whether bytes are reversed.
        /// </summary>
        public bool IsLittleEndian { get; } = BitConverter.IsLittleEndian;

        #region Host->Stream
        /// <summary>
        /// Example: 1.0 on a little-endian host gives 00 00 00 00 00 00 F0 3F from GetBytes, which
        /// is reversed to 3F F0 00 00 00 00 00 00 at array[offset].
        /// </summary>
        public void HostToStream(ref byte[] array, byte offset, double data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 8);
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 8);
            }
        }
        public void HostToStream(ref byte[] array, byte offset, float data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 4);
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 4);
            }
        }
        public void HostToStream(ref byte[] array, byte offset, UInt64 data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 8);
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 8);
            }
        }
        public void HostToStream(ref byte[] array, byte offset, UInt32 data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 4);
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 4);
            }
        }
        /// <summary>
        /// Example: 0x1234 gives 34 12 from GetBytes on a little-endian host, which is reversed to
        /// 12 34.
        /// </summary>
        public void HostToStream(ref byte[] array, byte offset, UInt16 data)
        {
            Array.Copy(BitConverter.GetBytes(data) ,0,array, offset, 2);
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 2);
            }
        }
        /// <summary>
        /// Signed values reuse the unsigned path. In the default unchecked context the cast keeps
        /// the two's-complement bits, so -1 becomes eight FF bytes.
        /// </summary>
        public void HostToStream(ref byte[] array, byte offset, Int64 data)
        {
            HostToStream(ref array, offset, (UInt64)data);
        }
        public void HostToStream(ref byte[] array, byte offset, Int32 data)
        {
          
            HostToStream( ref array, offset, (UInt32)data);
        }
        public void HostToStream(ref byte[] array, byte offset, Int16 data)
        {
            HostToStream(ref array, offset, (UInt16)data);
        }
     
        #endregion

        #region Stream->Host
        /// <summary>
        /// Reverses the caller's array in place before reading. Decode each region only once, since
        /// later readers of the same bytes see them reversed.
        /// </summary>
        public void StreamToHost(Byte[] array, byte offset, ref Double data)
        {

            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 8);
            }

            data = BitConverter.ToDouble(array, offset);
        }
        public void StreamToHost(Byte[] array, byte offset, ref float data)
        {
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 4);
            }
            data = BitConverter.ToSingle(array, offset);

        }
        public void StreamToHost(Byte[] array, byte offset, ref UInt64 data)
        {
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 8);
            }

            data = BitConverter.ToUInt64(array, offset);
        }
        public void StreamToHost(Byte[] array, byte offset, ref UInt32 data)
        {
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 4);
            }
            data = BitConverter.ToUInt32(array, offset); 
        }
        public void StreamToHost(Byte[] array, byte offset, ref UInt16 data)
        {
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 2);
            }
            data = BitConverter.ToUInt16(array,offset);
        }
        /// <summary>
        /// The signed readers call BitConverter directly, with no cast. They handle the same bytes
        /// as their unsigned counterparts.
        /// </summary>
        public void StreamToHost(Byte[] array, byte offset, ref Int64 data)
        {
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 8);
            }
            data = BitConverter.ToInt64(array,offset);
        }
        public void StreamToHost(Byte[] array, byte offset, ref Int32 data)
        {
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 4);
            }
            data = BitConverter.ToInt32(array, offset);
        }
        public void StreamToHost(Byte[] array, byte offset, ref Int16 data)
        {
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 2);
            }
            data = BitConverter.ToInt16(array, offset);
        }
        #endregion
    }
}
