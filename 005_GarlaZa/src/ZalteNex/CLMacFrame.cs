/*
 * Builds a ten-byte frame of type 1 that carries a six-byte MAC at indexes 2-7, with a fixed zero
 * byte before the closing delimiter.
 */
namespace ZalteNex
{
    public class CLMacFrame : BasicFrameInterfaceStream<byte[]>
    {
        private byte[] raw = new byte[]
        {
            0x7e,
            0x1,
            0x00,
            0x00,
            0x00,
            0x00,
            0x00,
            0x00,
            0x00,
            0x7e
        };
        public CLMacFrame()
        {

        }
        /// <summary>
        /// Copies the first six bytes of stream, which must hold at least six.
        /// </summary>
        public CLMacFrame(byte[] stream)
        {
            raw[2]= stream[0];
            raw[3] = stream[1];
            raw[4]= stream[2];
            raw[5]= stream[3];
            raw[6]= stream[4];
            raw[7]= stream[5];
        }

        public byte[] LocalMAC
        {
            // Returns a fresh copy, so changing it does not alter the frame.
            get => new byte[6] {
                raw[2], raw[3], raw[4], raw[5], raw[6], raw[7] 
            };
            private set
            {
                raw[2] = value[0];
                raw[3] = value[1];
                raw[4] = value[2];
                raw[5] = value[3];
                raw[6] = value[4];
                raw[7] = value[5];
            }
        }

        public byte[] toStream(byte[] localmac)
        {
            // Overwrites the stored MAC, so the instance keeps the last MAC it sent.
            this.LocalMAC = localmac;
            return MiraLio.completeToStream(this.raw);
        }
    }
}
