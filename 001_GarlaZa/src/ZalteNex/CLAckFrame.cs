/*
 * Produces a fixed frame by handing a constant four-byte array to MiraLio.completeToStream.
 */
using System;

namespace ZalteNex
{
    public class CLAckFrame : BasicFrameInterfaceStream<Boolean>
    {
        byte[] raw = new byte[] { 0x7E, 0x0C, 0x00, 0x7E };

        public byte[] toStream(bool data)
        {
            return MiraLio.completeToStream(raw);
        }
        
    }
}
