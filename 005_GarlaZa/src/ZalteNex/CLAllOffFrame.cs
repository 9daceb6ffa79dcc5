namespace ZalteNex
{
    /// <summary>
    /// All off frame is a unique frame that instances all connected CAN Nodes to desist actuation instantly.
    /// This method is reserved for stop/standdown and should not be used for other requests.
    /// </summary>
    public class CLAllOffFrame : BasicFrameInterfaceStream<bool>
    {
        private byte[] raw = new byte[] { 0x7E, (byte)ENUM_ILK.CL_OFF_FRAME, 0x00, 0x7E };

        /// <summary>
        /// The argument is ignored. Every call yields the same fixed four-byte frame.
        /// </summary>
        public byte[] toStream(bool data)
        {
            return MiraLio.completeToStream(raw);
        }

    }
}
