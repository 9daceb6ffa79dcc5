/*
 * Builds typed data frames. Each toStream overload writes a start flag, the T-range ILK for its
 * type, two node/address bytes, the value in big-endian order through NetworkOrder, and a
 * placeholder byte. It then passes the list to completeToStream, which drops the first and last
 * bytes, escapes the body and writes 0x7E at both ends. Each overload needs Node and Address moved
 * off their 0xFF/0xFFFF defaults, or it returns an empty array. The raw list is shared and cleared
 * on every call, so one instance must not serialize on two threads at once. The byte-array
 * constructor parses a header back into Ilk, Node and Address.
 */
using System;
using System.Collections.Generic;

namespace ZalteNex
{
    /// <summary>
    /// Implements the interface once per type, so a caller can hold it as
    /// BasicFrameInterfaceStream&lt;T&gt; for any of these ten types. The argument's static type
    /// picks the overload, and with it the ILK: a literal such as 5 goes to the Int32 overload.
    /// </summary>
    public class CLDataTFrame : BasicFrameInterfaceStream<Byte>, BasicFrameInterfaceStream<SByte>, BasicFrameInterfaceStream<UInt16>, BasicFrameInterfaceStream<Int16>, BasicFrameInterfaceStream<UInt32>, BasicFrameInterfaceStream<Int32>, BasicFrameInterfaceStream<UInt64>, BasicFrameInterfaceStream<Int64>, BasicFrameInterfaceStream<float>, BasicFrameInterfaceStream<Double>
    {

        #region Fields
        /// <summary>
        /// Reused scratch buffer. Each toStream clears it first, so the bytes from the previous
        /// call are lost.
        /// </summary>
        List<Byte> raw = new List<byte>();
        /// <summary>
        /// Turns multi-byte values into big-endian bytes before they are appended.
        /// </summary>
        NetworkOrder hoDor = new NetworkOrder();
        #endregion

        #region Properties
        public ENUM_ILK Ilk { get; set; }
        /// <summary>
        /// 0xFF marks the node as unset, and toStream builds no frame while it holds this value.
        /// Only 5 bits survive packing, so usable nodes are 0 to 31.
        /// </summary>
        public Byte Node { get; set; } = 0xFF;
        /// <summary>
        /// 0xFFFF marks the address as unset. Only the low 11 bits (0 to 0x7FF) are packed into a
        /// frame.
        /// </summary>
        public UInt16 Address { get; set; } = 0xFFFF;
        #endregion

        #region Constructor
        public CLDataTFrame()
        {
        }

        /// <summary>
        /// Parses a received frame laid out as start flag, ILK, node/address byte, address byte. It
        /// needs at least four bytes, or indexing throws. Example: 7E 16 29 23 gives Ilk 0x16, Node
        /// 5 (0x29 &gt;&gt; 3) and Address 0x123.
        /// </summary>
        public CLDataTFrame(byte[] raw)
        {
            this.raw.AddRange(raw);
           
            // Decompose the bytes back into their corresponding variable
            Ilk = (ENUM_ILK)raw[1];
            // The top 5 bits of byte 2 hold the node.
            Node = (byte)(0x01F & (raw[2] >> 3));
            // Byte 2 becomes the high byte. The 0x07FF mask below strips the node bits and keeps
            // its low 3 bits as address bits 8 to 10.
            Address = (ushort)(((ushort)(raw[2])) << 8);
            Address += (raw[3]);
            Address &= 0x07FF;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Frame for an unsigned 8-bit value, before stuffing: 7E, 0x14, node/address, address,
        /// value, 0x00. That is six bytes, which matches CLDataTU8Length.
        /// </summary>
        public byte[] toStream(Byte data)
        {
            // Both identifiers must be set. Otherwise no frame is built and an empty array comes
            // back.
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TU8_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                // Example: Node 5 and Address 0x123 give 0x29 in the previous byte (5 << 3 plus
                // high bits 1) and 0x23 here. A node above 31 loses its top bits when the shifted
                // value is cast to byte.
                raw.Add((byte)((byte)0xFF & Address));

                // Add the data.
                raw.Add(data);
                // Placeholder at the end. completeToStream never copies the last input byte and
                // writes its own 0x7E in its place.
                raw.Add(0x00);

                // ToArray passes a copy, so completeToStream never sees later changes to raw.
                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        /// <summary>
        /// A signed 8-bit value is written as its two's-complement byte in the default unchecked
        /// context, so -1 goes out as 0xFF. Only 0x7E and 0x7D are escaped, so 0xFF is not.
        /// </summary>
        public byte[] toStream(SByte data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TS8_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                raw.Add((byte)((byte)0xFF & Address));

                // Add the data.
                raw.Add((byte)data);
                raw.Add(0x00);

                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        /// <summary>
        /// Two big-endian value bytes: 0x1234 is written as 12 34. That makes the frame seven bytes
        /// before stuffing, as in CLDataTU16Length.
        /// </summary>
        public byte[] toStream(UInt16 data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TU16_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                raw.Add((byte)((byte)0xFF & Address));
                // Temporary buffer sized to the value's width. HostToStream fills it from offset
                // 0.
                Byte[] buffData = new byte[2];
                
                hoDor.HostToStream(ref buffData, 0, (UInt16)data);
                // Bytes are appended in the order HostToStream left them, most significant first.
                foreach(var bit in buffData)
                    raw.Add(bit);
                
                raw.Add(0x00);

                // The sent length can exceed the nominal one, because each 0x7E or 0x7D in the
                // body becomes two bytes.
                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        /// <summary>
        /// NetworkOrder's signed overload reuses the unsigned bit pattern, so -2 becomes FF FE.
        /// </summary>
        public byte[] toStream(Int16 data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TS16_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                raw.Add((byte)((byte)0xFF & Address));
                Byte[] buffData = new byte[2];
               
                hoDor.HostToStream(ref buffData, 0, (Int16)data);
                foreach (var bit in buffData)
                    raw.Add(bit);
                raw.Add(0x00);

                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        /// <summary>
        /// Four value bytes give nine bytes before stuffing, as in CLDataTU32Length.
        /// </summary>
        public byte[] toStream(UInt32 data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TU32_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                raw.Add((byte)((byte)0xFF & Address));
                Byte[] buffData = new byte[4];

                hoDor.HostToStream(ref buffData, 0, (UInt32)data);
                foreach (var bit in buffData)
                    raw.Add(bit);
                raw.Add(0x00);

                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        public byte[] toStream(Int32 data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TS32_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                raw.Add((byte)((byte)0xFF & Address));
                Byte[] buffData = new byte[4];
                
                hoDor.HostToStream(ref buffData, 0, (Int32)data);
                // The foreach body is only raw.Add(bit). The raw.Add(0x00) on the same line runs
                // once, after the loop, as the separate line does in the other overloads.
                foreach (var bit in buffData)
                    raw.Add(bit);raw.Add(0x00);

                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        /// <summary>
        /// Eight value bytes give 13 bytes before stuffing, as in CLDataTU64Length.
        /// </summary>
        public byte[] toStream(UInt64 data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TU64_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                raw.Add((byte)(0xFF & Address));
                Byte[] buffData = new byte[8];

                hoDor.HostToStream(ref buffData, 0, (UInt64)data);
                foreach (var bit in buffData)
                    raw.Add(bit);
                raw.Add(0x00);

                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        public byte[] toStream(Int64 data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TS64_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                raw.Add((byte)((byte)0xFF & Address));
                Byte[] buffData = new byte[8];

                hoDor.HostToStream(ref buffData, 0, (Int64)data);
                foreach (var bit in buffData)
                    raw.Add(bit);
                raw.Add(0x00);

                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        /// <summary>
        /// A float is sent as its IEEE 754 single-precision bits in big-endian order, so 1.0f goes
        /// out as 3F 80 00 00.
        /// </summary>
        public byte[] toStream(float data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TF32_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                raw.Add((byte)((byte)0xFF & Address));
                Byte[] buffData = new byte[4];

                hoDor.HostToStream(ref buffData, 0, (float)data);
                foreach (var bit in buffData)
                    raw.Add(bit);
                raw.Add(0x00);

                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        /// <summary>
        /// A double is sent as eight IEEE 754 bytes, so 1.0 goes out as 3F F0 00 00 00 00 00 00.
        /// </summary>
        public byte[] toStream(Double data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                // Initialize the raw vector
                raw.Clear();

                // Start of Frame flag
                raw.Add((byte)0x7E);

                // Add the ILK
                raw.Add((byte)ENUM_ILK.CL_TF64_FRAME);

                // Add the node and address
                raw.Add((byte)((byte)(Node << 3) + (0x07 & (byte)(Address >> 8))));
                raw.Add((byte)((byte)0xFF & Address));
                Byte[] buffData = new byte[8];

                hoDor.HostToStream(ref buffData, 0, (Double)data);
                // As in the Int32 overload, the 0x00 sharing this loop's line is appended once,
                // after every value byte.
                foreach (var bit in buffData)
                    raw.Add(bit); raw.Add(0x00);

                return MiraLio.completeToStream(raw.ToArray());
            }
            return new byte[0];
        }
        #endregion
    }
}
