/*
 * Builds framed messages that each carry one typed value for a node and address, and parses the
 * header of a received frame. Each toStream overload writes a start byte, a type byte, two header
 * bytes packing the node and address, the value in network byte order and a final placeholder
 * byte. It then hands the buffer to MiraLio.completeToStream, which rewrites the outer bytes as
 * delimiters and escapes the bytes between. Node and Address start unset, and every overload
 * returns an empty array until both are assigned. The raw list is shared by all calls without
 * locking.
 */
using System.Collections.Generic;

namespace ZalteNex
{
    public class CLDataTFrame : BasicFrameInterfaceStream<byte> ,
                                BasicFrameInterfaceStream<sbyte>,
                                BasicFrameInterfaceStream<ushort>, BasicFrameInterfaceStream<short>,
                                BasicFrameInterfaceStream<uint>, BasicFrameInterfaceStream<int>,
                                BasicFrameInterfaceStream<ulong>, BasicFrameInterfaceStream<long>,
                                BasicFrameInterfaceStream<float>, BasicFrameInterfaceStream<double>
    {
        /// <summary>
        /// Scratch buffer that each toStream call clears and refills; the byte[] constructor also
        /// appends the received frame to it.
        /// </summary>
        private List<byte> raw = new List<byte>();

        /// <summary>
        /// Converts multi-byte values to big-endian bytes for the frame body.
        /// </summary>
        private NetworkOrder hoDor = new NetworkOrder();

        public CLDataTFrame() { }

        /// <summary>
        /// Reads the header fields of a received frame, which needs at least four bytes. Byte 1 is
        /// the kind, the top five bits of byte 2 are the node, and its low three bits plus byte 3
        /// form an 11-bit address. Example: bytes 0x11 and 0xA4 give node 2 and address 0x1A4.
        /// </summary>
        public CLDataTFrame(byte[] raw)
        {
            this.raw.AddRange(raw);
            Ilk =(ENUM_ILK)raw[1];
            Node = (byte)(0x1F & (raw[2] >> 3));
            Address = (ushort)(0x700 & (raw[2] << 8));
            Address += raw[3];
            Address &= 0x7FF;
        }

        public ENUM_ILK Ilk{ get;set;}

        /// <summary>
        /// 0xFF and 0xFFFF mark unset values, and toStream builds no frame while either remains.
        /// </summary>
        public byte Node { get; set; } = 0xFF;
        public ushort Address { get; set; } = 0xFFFF;

        /// <summary>
        /// The body is 0x7E, type 0x14, the header, the value and a trailing 0x0 that
        /// completeToStream replaces with 0x7E. The other overloads follow the same pattern with
        /// type bytes 0x15 through 0x1D.
        /// </summary>
        public byte[] toStream(byte data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x14);
                // The node goes into the top five bits and address bits 8-10 into the low three.
                // Example: node 2 and address 0x1A4 give 0x11 and then 0xA4. Node bits above the
                // fifth are lost in the byte cast.
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));
                raw.Add(data);
                raw.Add(0x0);
                // Escaping can lengthen the result: a value byte of 0x7E is sent as 0x7D followed
                // by 0x5E.
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }
        public byte[] toStream(sbyte data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x15);
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));
                // The signed value is reinterpreted as its two's-complement byte, so -1 is sent as
                // 0xFF.
                raw.Add((byte)data);
                raw.Add(0x0);
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }
        public byte[] toStream(ushort data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x16);
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));
                
                var stream = new byte[2];
                // HostToStream writes the value big-endian into the two-byte buffer, so 0x1234
                // becomes 0x12 followed by 0x34.
                hoDor.HostToStream(ref stream, 0, data);
                foreach (var b in stream)
                {
                    raw.Add(b);
                }
                
                raw.Add(0x0);
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }
        public byte[] toStream(short data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x17);
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));

                var stream = new byte[2];
                // The short is reinterpreted as a ushort before conversion, so -2 is sent as 0xFF
                // followed by 0xFE.
                hoDor.HostToStream(ref stream, 0, data);
                foreach (var b in stream)
                {
                    raw.Add(b);
                }
                raw.Add(0x0);
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }

        public byte[] toStream(uint data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x18);
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));
                var stream = new byte[4];
                // Four bytes, most significant first.
                hoDor.HostToStream(ref stream, 0, data);
                foreach (var b in stream)
                {
                    raw.Add(b);
                }
                raw.Add(0x0);
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }
        public byte[] toStream(int data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x19);
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));
                var stream = new byte[4];
                // Goes through the uint conversion, so a negative value is sent in two's
                // complement; -1 becomes four 0xFF bytes.
                hoDor.HostToStream(ref stream, 0, data);
                foreach (var b in stream)
                {
                    raw.Add(b);
                }
                raw.Add(0x0);
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }

        public byte[] toStream(ulong data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x1A);
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));
                var stream = new byte[8];
                // Eight bytes, most significant first.
                hoDor.HostToStream(ref stream, 0, data);
                foreach (var b in stream)
                {
                    raw.Add(b);
                }
                raw.Add(0x0);
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }
        public byte[] toStream(long data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {
                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x1B);
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));
                var stream = new byte[8];
                // Goes through the ulong conversion, producing eight two's-complement bytes.
                hoDor.HostToStream(ref stream, 0, data);
                foreach (var b in stream)
                {
                    raw.Add(b);
                }
                raw.Add(0x0);
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }

        public byte[] toStream(float data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {

                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x1C);
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));
                var stream = new byte[4];
                // The IEEE 754 single-precision bits are sent most significant byte first, so 1.0f
                // gives 0x3F, 0x80, 0x00, 0x00.
                hoDor.HostToStream(ref stream, 0, data);
                foreach (var b in stream)
                {
                    raw.Add(b);
                }
                raw.Add(0x0);
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }

        public byte[] toStream(double data)
        {
            if (Node != 0xFF && Address != 0xFFFF)
            {

                raw.Clear();
                raw.Add(0x7E);
                raw.Add(0x1D);
                raw.Add((byte)((Node << 3) + ((Address & 0x700) >> 8)));
                raw.Add((byte)(0x00FF & Address));
                var stream = new byte[8];
                // The IEEE 754 double-precision bits are sent big-endian, so 1.0 gives 0x3F and
                // 0xF0 followed by six zero bytes.
                hoDor.HostToStream(ref stream, 0, data);
                foreach (var b in stream)
                {
                    raw.Add(b);
                }
                raw.Add(0x0);
                return MiraLio.completeToStream(raw.ToArray());
            }
            else return new byte[] { };
        }
    }

 
}
