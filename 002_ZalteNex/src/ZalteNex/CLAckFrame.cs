/*
 * Serializes a fixed acknowledge frame. The bool argument is ignored, and the four raw bytes go
 * through completeToStream, which yields 7E, ILK, 00, 7E.
 */
using MiraLio;

namespace ZalteNex
{
    public class CLAckFrame : BasicFrameInterfaceStream<bool>
    {
        #region Fields
        byte[] raw = new byte[] { 0x7E, (byte)ENUM_ILK.CL_ACK_FRAME, 0x00, 0x7E };
        #endregion
        #region Properties
        #endregion
        #region Constructor
        #endregion
        #region Methods

        public byte[] toStream(bool data)
        {
            return MiraLio.completeToStream(raw);
        }

        #endregion
    }
}
