using System;
using System.Collections.Generic;

namespace ZalteNex
{
    public class CLRegisterFrame : BasicFrameInterfaceStream<ENUM_ILK>
    {
        private byte[] raw = new byte[] { 0x7e, 0b0, 0b0, 0b0, 0x7e };
        /// <summary>
        /// Copies the input only when it is exactly 5 bytes long, but it always parses bytes 1 to
        /// 3, so at least 4 bytes are required. Address keeps only the low 11 bits.
        /// </summary>
        public CLRegisterFrame(byte[] raw)
        {
            if (raw.Length == this.raw.Length)
            {
                raw.CopyTo(this.raw, 0);
            }
            this.Ilk = (ENUM_ILK)raw[1];
            this.Node = (byte)((raw[2] & (31 << 3)) >> 3);
            this.Address = (ushort)(raw[2] << 8);
            this.Address += raw[3];
            this.Address &= 0b_0111_1111_1111;
        }

        

        public byte Node { get; set; } = 255;
        public ushort Address { get; set; } = 0xFFFF;

        public ENUM_ILK Ilk { get; set; } = ENUM_ILK.CL_REGISTER_FRAME;

        public byte[] toStream(ENUM_ILK type)
        {

            // type only gates the call: accepted values are 30 to 39. Byte 1 is always written as
            // 0x13.
            if ((30 <= (byte)type && (byte)type <= 39) && this.Node != 255 && this.Address != 0xFFFF)
            {
                this.raw[1] = 0x13;
                this.raw[2] = (byte)((this.Node << 3) + ((this.Address & 0x0700) >> 8));
                this.raw[3] = (byte)(this.Address & 0xFF);
                return MiraLio.completeToStream(this.raw);
            }

            return new byte[0];
        }
    }
}
