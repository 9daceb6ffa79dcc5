/*
 * Carries a six-byte MAC in bytes 2 to 7 of a ten-byte frame. toStream stores the given MAC and
 * then stuffs the frame. Byte 8 stays 0x00 and is dropped for the closing flag, and any MAC byte
 * equal to 0x7E or 0x7D becomes two bytes.
 */
using System;
using MiraLio;

namespace ZalteNex
{
    public class CLMacFrame : BasicFrameInterfaceStream<Byte[]>
    {
        #region Fields
        byte[] raw = new byte[] { 0x7E, (byte)ENUM_ILK.CL_MAC_FRAME, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x7E };
        #endregion
        #region Properties
        public Byte[] LocalMAC
        {
            get
            {
                // Returns a new array on each read, so changing it does not alter the frame.
                return new byte[6] { raw[2], raw[3], raw[4], raw[5], raw[6], raw[7] };
            }
            // Reads only value[0] to value[5]. An array shorter than six throws, and extra
            // elements are ignored.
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
        #endregion
        #region Constructor

        public CLMacFrame()
        {
        }

        /// <summary>
        /// Takes the bare six MAC bytes starting at index 0, not a whole frame, and needs at least
        /// six elements.
        /// </summary>
        public CLMacFrame(byte[] stream)
        {
            raw[2] = stream[0];
            raw[3] = stream[1];
            raw[4] = stream[2];
            raw[5] = stream[3];
            raw[6] = stream[4];
            raw[7] = stream[5];
        }
        #endregion
        #region Methods
        public byte[] toStream(Byte[] localmac)
        {
            LocalMAC = localmac;
            return MiraLio.completeToStream(raw);
        }

        #endregion
    }
}
