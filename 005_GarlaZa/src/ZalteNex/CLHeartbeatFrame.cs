/*
 * Produces a fixed three-byte frame of delimiter, type byte 0 and delimiter, passed through
 * MiraLio.completeToStream.
 */
namespace ZalteNex
{
    /// <summary>
    /// CLSD Frame
    /// </summary>
    public class CLHeartbeatFrame : BasicFrameInterfaceStream<byte>
    {
        private byte[] raw = new byte[] { 0x7E, 0b0, 0x7E };
        public CLHeartbeatFrame()
        {

        }

        public byte[] toStream(byte node)
        {
            return MiraLio.completeToStream(this.raw);
        }

    }
}
