/*
 * Builds the three-byte heartbeat frame 7E, 00, 7E. The node argument is not used, so every call
 * yields the same bytes, matching CLHBLength of 3.
 */
using System;
using System.Collections.Concurrent;
using MiraLio;

namespace ZalteNex
{
    public class CLHeartbeatFrame : BasicFrameInterfaceStream<Byte>
    {
        #region Fields
        private Byte[] raw = new byte[] { 0x7E, (byte)ENUM_ILK.CL_HB_FRAME, 0x7E };
        #endregion
        #region Properties
        #endregion
        #region Constructor
        public CLHeartbeatFrame()
        {

        }
        #endregion
        #region Methods


        public byte[] toStream(Byte node)
        {
            return MiraLio.completeToStream(raw);
        }
        #endregion
    }
}
