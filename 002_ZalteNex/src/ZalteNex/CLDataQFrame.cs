using System;
using System.Collections.Generic;
using MiraLio;

namespace ZalteNex
{
    public class CLDataQFrame : BasicFrameInterfaceStream<ENUM_ILK>
    {
        byte[] raw = new byte[] { 0x7E, 0x00,0x00,0x00, 0x7E };

        #region Properties
        public ENUM_ILK Ilk { get; set; }
        public byte Node { get; set; } = 0xFF;
        public UInt16 Address { get; set; } = 0xFFFF;
        #endregion

        #region Constructor
       public CLDataQFrame(byte[] raw)
       {
           // When the length differs, the local copy is skipped, but the fields below still read
           // the argument directly.
           if (raw.Length == this.raw.Length)
               raw.CopyTo(this.raw, 0);

           // Decompose the bytes back into their corresponding variable
               Ilk = (ENUM_ILK)raw[1];
               // Node is the top 5 bits of byte 2.
               Node = (byte)((0x1F) & (raw[2] >> 3));
               Address = (UInt16)(raw[2] << 8);
               Address += (raw[3]);
               // Keeps 11 bits, matching the 3 high bits toStream packs into byte 2. A round trip
               // therefore keeps only 11 bits of address, and this mask keeps node bits out of
               // the result.
               Address &= 0x07FF;
       }

       public CLDataQFrame()
       {

       }
        #endregion

        #region Methods
        public byte [] toStream(ENUM_ILK type)
        {
            // Only the query range from QU8 to QF64 is accepted. Any other ilk returns an empty
            // array.
            if ((type >= ENUM_ILK.CL_QU8_FRAME) && (type <= ENUM_ILK.CL_QF64_FRAME))
            {
                // 0xFF and 0xFFFF mean "not set"; with either one unset, toStream returns an empty
                // array instead of a frame.
                if (this.Node != 0xFF && this.Address != 0xFFFF)
                {
                    // Load the frame
                    raw[1] = (byte)type;
                    // Address bits above 10 are lost. For example, Node 3 with Address 0x1A5 gives
                    // byte 0x19 followed by 0xA5.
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
