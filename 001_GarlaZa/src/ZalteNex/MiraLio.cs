/*
 * Collects the framing helpers. completeToStream turns a raw frame into a delimited, escaped byte
 * stream, and the frame classes here build their raw arrays and pass them to it. Every raw array
 * keeps its first and last slots as placeholders that completeToStream replaces with 0x7E, so only
 * the bytes between are sent as content. NetworkOrder converts numbers between host order and
 * big-endian byte arrays. FrameDataObject and NodeError simply hold a node, an address and a kind.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ZalteNex
{
    public static class MiraLio
    {
        /// <summary>
        /// Output buffer shared by every caller. The lock keeps concurrent calls from interleaving,
        /// and ToArray returns a copy, so the buffer can be reused.
        /// </summary>
        static List<byte> stuffedStream = new List<byte>();
        static object mutex = new Object();
        
        /// <summary>
        /// Writes 0x7E, then each byte from index 1 to Length-2 with 0x7E and 0x7D escaped, then
        /// 0x7E; the input's own first and last bytes are never read. Example: 7E 41 7D 7E gives 7E
        /// 41 7D 5D 7E. An input of two bytes or fewer gives just 7E 7E.
        /// </summary>
        public static byte[] completeToStream(byte[] rawStream)
        {
            lock (mutex)
            {
                stuffedStream.Clear();
                stuffedStream.Add(0x7E);
                for (int c = 1; c < rawStream.Length - 1; c++)
                {
                    if (rawStream[c] == 0x7E)
                    {
                        stuffedStream.Add(0x7D);// x7e becomes x7d 0x5e
                        stuffedStream.Add(0x5E);
                    }
                    else if (rawStream[c] == 0x7D)
                    {
                        stuffedStream.Add(0x7D);// x7d becomes x7d 0x5d
                        stuffedStream.Add(0x5D);
                    }
                    else
                    {
                        stuffedStream.Add(rawStream[c]);
                    }
                }
                stuffedStream.Add(0x7E);
                return stuffedStream.ToArray();
            }
        }
    }

    /// <summary>
    /// The only content byte is the zero at index 1, so the stream is 7E 00 7E; the node argument
    /// is not used.
    /// </summary>
    public class CLHeartbeatFrame : BasicFrameInterfaceStream<byte>
    {
        private byte[] raw = new byte[] { 0x7e, 0x00, 0x7e };

        public CLHeartbeatFrame() 
        {
        }

        public byte[] toStream(byte node)
        {
            return MiraLio.completeToStream(raw);
        }
    }

    public class CLMacFrame : BasicFrameInterfaceStream<byte[]>
    {
        /// <summary>
        /// Index 1 holds the MAC frame kind and indexes 2-7 the MAC. Index 8 is a zero sent as
        /// content, and the outer slots are the delimiters.
        /// </summary>
        private byte[] raw = new byte[] { 0x7e, (byte)ZalteNex.ENUM_ILK.CL_MAC_ADDR_FRAME,
                                                0x0,0x0,0x0,0x0,0x0,0x0, 0x0, 0x7e };

        /// <summary>
        /// The getter returns a fresh six-byte copy, so changing the returned array does not alter
        /// the frame.
        /// </summary>
        public byte[] LocalMAC { get
            {
                var mac = new byte[6];
                mac[0] = raw[2];
                mac[1] = raw[3];
                mac[2] = raw[4];
                mac[3] = raw[5];
                mac[4] = raw[6];
                mac[5] = raw[7];
                return mac;
            }
            private set
            {
                raw[2] = value[0];
                raw[3] = value[1];
                raw[4] = value[2];
                raw[5] = value[3];
                raw[6] = value[4];
                raw[7] = value[5];
            }
        }

        public CLMacFrame() 
        {
        }

        /// <summary>
        /// Takes the MAC from the first six bytes of stream, which are read as bare MAC bytes with
        /// no frame around them; stream needs at least six bytes.
        /// </summary>
        public CLMacFrame( byte[] stream)
        {
            raw[2] = stream[0];
            raw[3] = stream[1];
            raw[4] = stream[2];
            raw[5] = stream[3];
            raw[6] = stream[4];
            raw[7] = stream[5];
        }

        /// <summary>
        /// Stores the given MAC in the raw array before framing, so it also replaces LocalMAC for
        /// later reads; localmac needs six bytes.
        /// </summary>
        public byte[] toStream( byte[] localmac)
        {
            LocalMAC = localmac;
            return MiraLio.completeToStream(raw);
        }
    }

    /// <summary>
    /// REGISTER frame represents THE register that an application will use to enable and disable cl trigger frames.
    /// </summary>
    public class CLRegisterFrame: BasicFrameInterfaceStream<ENUM_ILK>
    {
        private byte[] raw = new byte[] { 0x7E,0x00,0x00, 0x00, 0x7E};

        public byte Node { get; set; } = 0xFF;
        public ushort Address { get; set; } = 0xFFFF;
        public ENUM_ILK Ilk { get; set; } = ENUM_ILK.CL_REGISTER_FRAME;

        /// <summary>
        /// raw is copied into the frame only when it is exactly five bytes long. The header fields
        /// are read from it either way, which needs at least four bytes.
        /// </summary>
        public CLRegisterFrame(byte[]raw)
        {
            if (raw.Length == this.raw.Length)
            {
                raw.CopyTo(this.raw, 0);
            }
            Ilk = (ENUM_ILK)raw[1];
            Node = (byte)(0x1F & (raw[2] >> 3));
            Address = (ushort)(raw[2] << 8);
            Address += raw[3];
            // Only 11 address bits are kept here. Example: 0x2B and 0x10 give Node 5 and Address
            // 0x310.
            Address &= 0x7FF;
        }

        /// <summary>
        /// Returns an empty array unless the type's numeric value is 30 to 39 and both Node and
        /// Address are set. The type only gates the call: on success, byte 1 is set to 19 whatever
        /// type was passed.
        /// </summary>
        public byte[] toStream(ENUM_ILK type)
        {
            if ((int)type >= 30 && (int)type <= 39)
            {
                if (Node != 0xFF && Address != 0xFFFF)
                {
                    raw[1] = 19;
                    // Same packing as the constructor decodes: the node goes in the top five bits
                    // and address bits 8-10 in the low three.
                    raw[2] = (byte)((Node << 3) + ((Address & 0x700) >> 8));
                    raw[3] = (byte)(0x00FF & Address);
                    return MiraLio.completeToStream(raw);
                }
            }
            return new byte[] { };
        }
    }

    /// <summary>
    /// Plain holder that pairs a decoded value with its frame's node, address and kind.
    /// </summary>
    public class FrameDataObject<T>
    {
        public ushort Address { get; set; }
        public byte Node { get; set; }
        public ENUM_ILK ILK { get; set; }
        public T Data { get; set; }
    }

    /// <summary>
    /// Gives big-endian conversion on any host by reversing the bytes after copying, or before
    /// reading, when the host is little-endian.
    /// </summary>
    public class NetworkOrder
    {
        public bool IsLittleEndian { get; } = BitConverter.IsLittleEndian;

        /// <summary>
        /// offset is a byte, so writes start no later than index 255, and the array must hold
        /// offset plus the value's size.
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
        public void HostToStream(ref byte[] array, byte offset, ulong data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 8);
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 8);
            }
        }
        public void HostToStream(ref byte[] array, byte offset, uint data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 4);
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 4);
            }

        }
        public void HostToStream(ref byte[] array, byte offset, ushort data)
        {
            Array.Copy(BitConverter.GetBytes(data), 0, array, offset, 2);
            if (IsLittleEndian)
            {
                Array.Reverse(array, offset, 2);
            }
        }
        /// <summary>
        /// The signed overloads reinterpret the bits as the unsigned type of the same width, so the
        /// bytes written are the two's complement.
        /// </summary>
        public void HostToStream(ref byte[] array, byte offset, long data)
        {
            HostToStream(ref array, offset, (ulong)data);
        }
        public void HostToStream(ref byte[] array, byte offset, int data)
        {
            HostToStream(ref array, offset, (uint)data);
        }
        public void HostToStream(ref byte[] array, byte offset, short data)
        {
            HostToStream(ref array, offset, (ushort)data);
        }

        /// <summary>
        /// Reverses the bytes inside the caller's array before reading, so on a little-endian host
        /// the array is left reversed and a second read gives a different value.
        /// </summary>
        public void StreamToHost(byte[] array, byte offset, ref double data)
        {
            if (IsLittleEndian)
                Array.Reverse(array, offset, 8);

            data = BitConverter.ToDouble(array, offset);
        }
        public void StreamToHost(byte[] array, byte offset, ref float data)
        {
            if (IsLittleEndian)
                Array.Reverse(array, offset, 4);

            data = BitConverter.ToSingle(array, offset);

        }
        public void StreamToHost(byte[] array, byte offset, ref ulong data)
        {
            if (IsLittleEndian)
                Array.Reverse(array, offset, 8);

            data = BitConverter.ToUInt64(array, offset);

        }
        public void StreamToHost(byte[] array, byte offset, ref uint data)
        {
            if (IsLittleEndian)
                Array.Reverse(array, offset, 4);

            data = BitConverter.ToUInt32(array, offset);
        }
        public void StreamToHost(byte[] array, byte offset, ref ushort data)
        {
            if (IsLittleEndian)
                Array.Reverse(array, offset, 2);

            // Example: bytes 0x12 and 0x34 at offset 0 yield 0x1234 on either kind of host.
            data = BitConverter.ToUInt16(array, offset);
        }

        public void StreamToHost(byte[] array, byte offset, ref long data)
        {
            if (IsLittleEndian)
                Array.Reverse(array, offset, 8);

            data = BitConverter.ToInt64(array, offset);

        }
        public void StreamToHost(byte[] array, byte offset, ref int data)
        {
            if (IsLittleEndian)
                Array.Reverse(array, offset, 4);

            data = BitConverter.ToInt32(array, offset);
        }
        public void StreamToHost(byte[] array, byte offset, ref short data)
        {
            if (IsLittleEndian)
                Array.Reverse(array, offset, 2);

            data = BitConverter.ToInt16(array, offset);
        }

    }

    /// <summary>
    /// Plain holder of a kind, node and address, defaulting to CL_EOE, 0 and 0.
    /// </summary>
    public class NodeError
    {
        public ENUM_ILK Ilk = ENUM_ILK.CL_EOE;
        public byte Node = 0;
        public ushort Address = 0;
    }
}
