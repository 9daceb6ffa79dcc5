/*
 * Converts between an ENUM_ILK, node and address and a five-byte frame whose middle bytes pack a
 * five-bit node above an 11-bit address.
 */
using System;
using System.Collections.Generic;

namespace ZalteNex
{
    public class CLDataQFrame : BasicFrameInterfaceStream<ENUM_ILK>
    {
        private byte[] raw = new byte[] { 0x7E, 0x00, 0x00, 0x00, 0x7E };
        public byte Node { get; set; } = 255;
        public ushort Address { get; set;} = 65535;

        public CLDataQFrame(byte[] raw)
        {
            // On a length mismatch the copy is skipped, but the fields are still read from the
            // argument.
            if (raw.Length == this.raw.Length)
            {
                raw.CopyTo(this.raw, 0);
            }
            this.Ilk = (ENUM_ILK)raw[1];
            this.Node = (byte)((raw[2] >> 3) & 0x1F);
            // Bytes 0x2A, 0xA3 give node 5, and 0x2AA3 masked to address 0x2A3.
            this.Address = (ushort)(((raw[2]) << 8));
            this.Address += raw[3];
            this.Address &= 0x7FF;
        }

        public ENUM_ILK Ilk
        {
            get;
            set;
        }
        public CLDataQFrame()
        {
            
        }
        public byte[] toStream(ENUM_ILK type)
        {
            // Only ilk values 30 to 39, with node and address moved off their defaults, produce
            // bytes.
            if( ((int)type <= 39) && ((int)type >= 30))
            {
                if((Node!=255)&&(Address != 65535))
                {
                    raw[1] = (byte)type;
                    raw[2] = (byte)(((byte)(Node<<3))+((byte)((Address>>8)&0x07)));
                    raw[3] = (byte)(Address & 0xFF);
                    return MiraLio.completeToStream(raw);
                }
            }
            return new byte[0];
        }
    }
}
