using System;
using System.Collections.Generic;

namespace ZalteNex
{
    /// <summary>
    /// Stream of bytes to assert Ack before sending Ack over a CAN Bus or the stream
    /// technologies supported by IxriVo.
    /// Is a BasicFrame<bool> object.
    /// </summary>
    public class CLAckFrame : BasicFrameInterfaceStream<bool>
    {
        /// <summary>
        /// A complete prepackaged Stream represent a complete frame for CL protocol.
        /// </summary>
        private byte[] raw = new byte[] { 0x7E, (byte)ENUM_ILK.CL_ACK_FRAME, 0x00, 0x7E };
        /// <summary>
        /// The argument is ignored. Every call produces the same four-byte frame with a zero header
        /// byte.
        /// </summary>
        public byte[] toStream(bool data)
        {
            return MiraLio.completeToStream(raw);
        }
    }

    /// <summary>
    /// Data Q Frame is 126 x x x 126 where the four bit command head is between 0.
    /// This packet contains no data.
    /// Data Q can be used by a host (i.e. MainCpu ==> Communication Server) to request data
    /// from another node or a node can request data from the current node or an MainCPU can send
    /// a message to be interpreted by a PAL Object Application.
    /// Q Bytes are for requests of information and may inform the PAL Level Object that it
    /// needs to respond to the equivalent Q with a real data swell.
    /// 
    /// Essentially a Q packet is a request for that specific data byte from then object with the
    /// given address, or PAL Object.
    /// It may be used for communications to PAL level objects as the values are not explict in the string
    /// the meaning and result of a Q must be configured per PAL Object at that PAL levels discretion.
    /// 
    /// Node 31 is invalid and represents an unconfigured Q Object, while address will be ignored and is assumed to be always zero
    /// while Node is relavant.
    /// 
    /// Node 00 is reserved for PAL Object comms always.
    /// </summary>
    public class CLDataQFrame : BasicFrameInterfaceStream<ENUM_ILK>
    {
        /// <summary>
        /// The frame we will be composing/decomposing
        /// </summary>
        private byte[] raw = new byte[] { 0x7E, 0x00, 0x00, 0x00, 0x7E };               //Open/Close bytes

        /// <summary>
        /// If the node is not 31 we are talking to a real node
        /// </summary>
        public Byte Node { get; set; } = 0xFF;   
        
        /// <summary>
        /// If the node is zero then we are seeking a value controlled by a PAL Object
        /// </summary>
        public UInt16 Address { get; set; } = 0xFFFF;     

        /// <summary>
        /// Constructor to 
        /// </summary>
        /// <param name="raw"></param>
        public CLDataQFrame(byte[] raw)
        {
            // The argument is copied into raw only when it is exactly five bytes long. Ilk, Node
            // and Address are read from it either way, so it needs at least four bytes.
            if(raw.Length == this.raw.Length)
            {
                raw.CopyTo(this.raw,0);
            }

            Ilk = (ENUM_ILK)raw[1];
            // Node is the top five bits of byte 2. Address is the rest of byte 2 joined with byte
            // 3 and masked to eleven bits. E.g. 0x2B, 0x10 gives Node 5, Address 0x310.
            Node = (Byte)((raw[2] >> 3) & 0x1f);
            Address = (UInt16)(((raw[2]) << 8));
            Address += raw[3];
            Address &= 0x7ff;
        }

        public CLDataQFrame() { }
        public ENUM_ILK Ilk { get; set; }

        public byte[] toStream(ENUM_ILK type)
        {
            // Relies on the Q ILK values being numbered contiguously from QU8 to QF64. An unset
            // Node or Address, or a non-request ILK, gives an empty array.
            if ((int)ENUM_ILK.CL_QU8_FRAME <= (int)type && (int)type <= (int)ENUM_ILK.CL_QF64_FRAME && Node != 0xFF && Address != 0xFFFF)
            {
                raw[1] = (byte)type;
                // Node must be 0 to 31. The shift leaves three bits for Address bits 8 to 10, and
                // higher Node bits are lost in the byte cast. E.g. Node 5 with Address 0x310 packs
                // to 0x2B, 0x10.
                raw[2] = (byte)((Node << 3) + (7 & ((byte)(Address >> 8))));
                raw[3] = (byte)(Address & 0xff);
                return MiraLio.completeToStream(raw);
            }
            return new byte[0];
        }


    }
}
