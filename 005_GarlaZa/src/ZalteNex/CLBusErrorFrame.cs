/*
 * Builds a bus error frame in a reused list: start byte, frame type, packed node and address,
 * address low byte and a zero error byte.
 */
using System;
using System.Collections.Generic;

namespace ZalteNex
{
    [Obsolete("Deprecated CLBusErrorFrame, Use ...PAL Application Error Field.")]
    public class CLBusErrorFrame : BasicFrameInterfaceStream<NodeError>
    {
        List<byte> raw = new List<byte>();
        NetworkOrder hoDor = new NetworkOrder();
        public byte[] toStream(NodeError f)
        {
            raw.Clear();
            raw.Add((byte)0x7E);
            raw.Add((byte)ENUM_ILK.CL_BUS_ERROR_FRAME);
            // Node fills the top five bits; address bits 8 to 10 fill the bottom three. E.g. node
            // 3, address 0x1A5 gives 0x19, then 0xA5.
            raw.Add((byte)(((byte)(f.Node << 3) | (byte)((f.Address >> 8) & 0x7))));
            raw.Add((byte)(0xFF & f.Address));
            raw.Add((byte)0);                                                               //Error

            return new byte[0];
        }
    }
}
