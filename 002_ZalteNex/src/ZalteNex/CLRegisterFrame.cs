/*
 * Builds and parses the five-byte register frame: start flag, ILK, node/address byte, address
 * byte, end flag. The constructor decodes node and address from a received frame. toStream packs
 * them back, and completeToStream keeps bytes 1 to 3 and writes the delimiters again.
 */
using System;
using System.Collections.Generic;
using MiraLio;

namespace ZalteNex
{
    public class CLRegisterFrame : BasicFrameInterfaceStream<ENUM_ILK>
    {
        byte[] raw = new byte[] { 0x7E, 0x00, 0x00, 0x00, 0x7E };

        #region Properties
        public ENUM_ILK Ilk { get; set; } = ENUM_ILK.CL_REGISTER_FRAME;
        public byte Node { get; set; } = 0xFF;
        public UInt16 Address { get; set; } = 0xFFFF;
        #endregion

        #region Constructor
        /// <summary>
        /// Copies into the field only when the length is exactly five, but decodes from the
        /// argument either way. An argument shorter than four bytes throws.
        /// </summary>
        public CLRegisterFrame(byte[] raw)
        {
            if (raw.Length == this.raw.Length)
                raw.CopyTo(this.raw, 0);

            // Decompose the bytes back into their corresponding variable
            Ilk = (ENUM_ILK)raw[1];
            Node = (byte)(0x1F & (raw[2] >> 3));
            Address = (UInt16)(raw[2] << 8);
            Address += (raw[3]);
            // 11-bit mask, matching the three high address bits packed by toStream.
            Address &= 0x07FF;
        }
        #endregion

        #region Methods
        public byte[] toStream(ENUM_ILK type)
        {
            // Only arguments in the query ILK range 0x1E to 0x27 pass. The argument acts as a gate
            // and never reaches the frame, whose ILK byte is set to 0x13 below.
            if ((type >= ENUM_ILK.CL_QU8_FRAME) && (type <= ENUM_ILK.CL_QF64_FRAME))
            {
                if (this.Node != 0xFF && this.Address != 0xFFFF)
                {
                    // Load the frame
                    raw[1] = (byte)(0x13); // type
                    // Example: Node 5 and Address 0x123 pack to 0x29 here and 0x23 in byte 3.
                    raw[2] = (byte)((Node << 3) + (byte)((0x07) & (Address >> 8)));
                    raw[3] = (byte)((0xFF) & Address);
                    return MiraLio.completeToStream(raw);
                }
            }
            return new byte[0];
        }
        #endregion
    }
}
