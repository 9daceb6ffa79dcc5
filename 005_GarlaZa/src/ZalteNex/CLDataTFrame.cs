/*
 * Builds outgoing typed data frames for one node and register address, with one toStream overload
 * per numeric type. Each overload rebuilds the shared raw list in this order: opening delimiter, a
 * type code (0x14 for byte up to 0x1D for double), a header byte packing the node with the top
 * three address bits, the low address byte, the value in big-endian order via NetworkOrder, and a
 * closing placeholder. It then passes the list to MiraLio.completeToStream for delimiting and byte
 * stuffing. The byte-array constructor does the reverse for the header, recovering Ilk, Node and
 * Address from an unstuffed frame.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalteNex
{
    public class CLDataTFrame : BasicFrameInterfaceStream<byte>,
        BasicFrameInterfaceStream<sbyte>,
        BasicFrameInterfaceStream<ushort>,
        BasicFrameInterfaceStream<short>,
        BasicFrameInterfaceStream<uint>,
        BasicFrameInterfaceStream<int>,
        BasicFrameInterfaceStream<ulong>,
        BasicFrameInterfaceStream<long>,
        BasicFrameInterfaceStream<float>,
        BasicFrameInterfaceStream<double>
    {
        /// <summary>
        /// Scratch buffer reused by every toStream call. The constructor's copy of its input is
        /// cleared on the first call.
        /// </summary>
        private List<byte> raw = new List<byte>();
        private NetworkOrder hoDor = new NetworkOrder();
        public CLDataTFrame()
        {

        }
        /// <summary>
        /// Expects an unstuffed frame of at least four bytes. Byte 1 is the kind; byte 2 holds the
        /// node in bits 7-3 and address bits 10-8 in bits 2-0; byte 3 is the address low byte. For
        /// byte 2 = 0x19 and byte 3 = 0x23, Node = 3 and Address = 0x100 + 0x23 = 0x123.
        /// </summary>
        public CLDataTFrame(byte[] raw)
        {
            this.raw.AddRange(raw);
            this.Ilk = (ZalteNex.ENUM_ILK)raw[1];
            this.Node =(byte)((raw[2] & (31 << 3))>> 3);
            this.Address = (ushort)((raw[2] << 8) & (7 << 8));
            this.Address +=(ushort) raw[3];
            // Masks to 11 bits, so parsed addresses always fall in 0-2047 and never equal the
            // 65535 sentinel.
            this.Address &= 2047;
            

        }

        public ENUM_ILK Ilk { get; set; }

        /// <summary>
        /// 255 and 65535 are sentinels meaning unset. Every toStream returns an empty array until
        /// both are changed.
        /// </summary>
        public byte Node { get; set; } = 255;
        public ushort Address { get; set; } = 65535;

        public byte[] toStream(byte data)
        {

            // Either sentinel makes this return an empty array instead of a frame.
            if (this.Node != 255 && this.Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x14);
                // Node is shifted into the top five bits, so only values 0-31 survive the byte
                // cast. With Node 3 and Address 0x123 this gives 24 + 1 = 0x19, followed by 0x23
                // below.
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                this.raw.Add(data);
               
                // This byte fills the closing-delimiter slot. completeToStream never copies the
                // first or last input byte and writes 0x7E in their place.
                this.raw.Add(0);
                // Any 0x7E or 0x7D among the header or value bytes is escaped as 0x7D followed by
                // 0x5E or 0x5D, so the result can be longer than the six raw bytes.
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

        public byte[] toStream(sbyte data)
        {

            if (Node != 255 && Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x15);
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                // The sbyte is reinterpreted as its two's-complement byte, so -1 goes out as 0xFF.
                this.raw.Add((byte)data);
                this.raw.Add(0);
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

        public byte[] toStream(ushort data)
        {

            if (Node != 255 && Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x16);
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                byte[] tempData = new byte[2];
                // Writes the value high byte first: 0x1234 becomes 0x12, 0x34 whatever the host's
                // byte order.
                this.hoDor.HostToStream(ref tempData, 0, (ushort)data);
                foreach (byte b in tempData)
                {
                    this.raw.Add(b);
                }
                this.raw.Add(0);
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

        public byte[] toStream(short data)
        {

            if (Node != 255 && Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x17);
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                byte[] tempData = new byte[2];
                // The short is reinterpreted as a ushort, so -2 is sent as 0xFF, 0xFE.
                this.hoDor.HostToStream(ref tempData, 0, (ushort)data);
                foreach (byte b in tempData)
                {
                    this.raw.Add(b);
                }
                this.raw.Add(0);
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

        public byte[] toStream(uint data)
        {

            if (Node != 255 && Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x18);
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                byte[] tempData = new byte[4];
                this.hoDor.HostToStream(ref tempData, 0, (uint)data);
                foreach (byte b in tempData)
                {
                    this.raw.Add(b);
                }
                this.raw.Add(0);
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

        public byte[] toStream(int data)
        {

           
            if (Node != 255 && Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x19);
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                byte[] tempData = new byte[4];
                // Signed ints travel as their unsigned 32-bit pattern, high byte first.
                this.hoDor.HostToStream(ref tempData, 0, (uint)data);
                foreach (byte b in tempData)
                {
                    this.raw.Add(b);
                }
                this.raw.Add(0);
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

        public byte[] toStream(ulong data)
        {

            if (Node != 255 && Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x1a);
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                byte[] tempData = new byte[8];
                // Eight value bytes make the unstuffed frame 13 bytes long.
                this.hoDor.HostToStream(ref tempData, 0, (ulong)data);
                foreach (byte b in tempData)
                {
                    this.raw.Add(b);
                }
                this.raw.Add(0);
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

        public byte[] toStream(long data)
        {

            if (Node != 255 && Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x1b);
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                byte[] tempData = new byte[8];
                // A negative long is sent as its 64-bit two's-complement pattern.
                this.hoDor.HostToStream(ref tempData, 0, (ulong)data);
                foreach (byte b in tempData)
                {
                    this.raw.Add(b);
                }
                this.raw.Add(0);
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

        public byte[] toStream(float data)
        {

           
            if (Node != 255 && Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x1c);
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                byte[] tempData = new byte[4];
                // The float is sent as its IEEE 754 single-precision bytes, most significant
                // first, so 1.0f gives 0x3F, 0x80, 0x00, 0x00.
                this.hoDor.HostToStream(ref tempData, 0, (float)data);
                foreach (byte b in tempData)
                {
                    this.raw.Add(b);
                }
                this.raw.Add(0);
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

        public byte[] toStream(double data)
        {

            if (Node != 255 && Address != 65535)
            {
                this.raw.Clear();
                this.raw.Add(0x7e);
                this.raw.Add(0x1d);
                this.raw.Add((byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8)));
                this.raw.Add((byte)(this.Address & 0xFF));
                byte[] tempData = new byte[8];
                // Doubles are sent as their eight IEEE 754 bytes, most significant first.
                this.hoDor.HostToStream(ref tempData, 0, (double)data);
                foreach (byte b in tempData)
                {
                    this.raw.Add(b);
                }
                this.raw.Add(0);
                return MiraLio.completeToStream(this.raw.ToArray());
            }

            return new byte[0];
        }

    }
}
