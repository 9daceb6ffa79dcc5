/*
 * Marked obsolete; toStream refills one reused byte list from a NodeError, clearing it first, with
 * node and address packed as in CLDataQFrame.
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
            raw.Add(0x7E);
            raw.Add(0x17);
            // Node 5 with address 0x2A3 gives (5 << 3) + 2 = 0x2A, then 0xA3.
            raw.Add((byte)((f.Node << 3) + ((f.Address>>8)&0x07)));
            raw.Add((byte)(f.Address & 0xff));
            raw.Add(0x0);
            return new byte[0];
        }
    }
}
