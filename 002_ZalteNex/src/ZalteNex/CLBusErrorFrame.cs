/*
 * NodeError carries a node, an address and an ILK for a bus error report. toStream clears its raw
 * list and then packs a start flag, a fixed 0x17 ILK, two node/address bytes and a 0x00 byte. The
 * method returns an empty array, and the packed bytes stay in raw until the next call clears them.
 */
using System;
using System.Collections.Generic;
using MiraLio;

namespace ZalteNex
{
    [Serializable]
    public class NodeError
    {
        public byte Node;
        public UInt16 Address;
        public ENUM_ILK Ilk = ENUM_ILK.CL_EOE;
    }

    [Obsolete("Deprecated CLBusErrorFrame, Use ...PAL Application Error Field.")]
    public class CLBusErrorFrame : BasicFrameInterfaceStream<NodeError>
    {
        #region Fields
        List<byte> raw = new List<byte>();
        NetworkOrder hoDor = new NetworkOrder();
        #endregion
        #region Properties
        #endregion
        #region Constructor
        #endregion
        #region Methods

        public byte[] toStream(NodeError f)
        {
            // Initialize the raw vector
            raw.Clear();

            // Start of Frame flag
            raw.Add((byte)0x7E);

            // Add the ILK
            raw.Add((byte)0x17);

            // Add the node and address
            raw.Add((byte)((byte)(f.Node << 3) + (0x07 & (byte)(f.Address >> 8))));
            // These are the low 8 address bits. The high 3 bits went into the previous byte, next
            // to the node shifted left by 3.
            raw.Add((byte)(0xFF & (f.Address)));

            // Indicate it is corrupt!
            raw.Add(0x00);
 
            return new byte[0];
        }
        #endregion
    }
}
