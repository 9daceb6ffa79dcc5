/*
 * Builds a fixed frame for the all-off ILK. The bool argument is unused, and completeToStream
 * keeps bytes 1 and 2 and adds the 0x7E delimiters again, for four bytes in total.
 */
using ZalteNex;

namespace ZalteNex
{
    public class CLAllOffFrame : BasicFrameInterfaceStream<bool>
    {
        #region Fields
        byte[] raw = new byte[] { 0x7E, (byte)ENUM_ILK.CL_OFF_FRAME, 0x00, 0x7E };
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
