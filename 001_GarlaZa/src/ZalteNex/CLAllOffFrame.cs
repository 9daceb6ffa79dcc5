/*
 * Like CLAckFrame, returns MiraLio.completeToStream of a constant four-byte array differing only
 * in its second byte.
 */
namespace ZalteNex
{
    public class CLAllOffFrame : BasicFrameInterfaceStream<bool>
    {

        private byte[] raw = new byte[] { 0x7E, 0x0B, 0x00, 0x7E };

        

        public byte[] toStream(bool data)
        {
            return MiraLio.completeToStream(raw);
        }
    }
}
