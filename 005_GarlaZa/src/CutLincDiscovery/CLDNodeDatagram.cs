/*
 * Extends the reconfigure datagram under its own CLD_NODE_DATAGRAM tag. It appends a count byte
 * and a flag byte after the 30 inherited bytes.
 */
using ZalteNex;
using TelbeRix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace CutLincDiscovery
{
    public class CLDNodeDatagram : CLDConfigureNode, CLDDatagramInterface
    {
        [Obsolete("Class is marked as Deprecated, is not used may not be needed. to use needs to NMV.")]
        private byte DiscoverCount { get; set; }
        [Obsolete("Class is marked as Deprecated, is not used may not be needed. to use needs NVM")]
        private bool DHCPSuccess { get; set; }

        public override byte[] StreamDatagram()
        {
            // Reuses the base layout, then swaps the tag byte so that receivers see this type.
            List<byte> tempStream = new List<byte>(base.StreamDatagram());
            tempStream[0] = Convert.ToByte(ENUM_ILK.CLD_NODE_DATAGRAM);
            tempStream.Add(DiscoverCount);
            tempStream.Add(BitConverter.GetBytes(DHCPSuccess)[0]);

            return tempStream.ToArray();
        }

        public override bool Compile(byte[] datagram)
        {
            if (datagram != null && datagram.Length >= 30 &&
                datagram[0] == ((byte)ENUM_ILK.CLD_NODE_DATAGRAM))
            {
                // Temporarily retags the caller's array so the base tag check passes, then
                // restores the tag. The caller's buffer is briefly modified in place.
                datagram[0] = Convert.ToByte(ENUM_ILK.CLD_NODE_RECONFIGURE);
                base.Compile(datagram);

                datagram[0] = Convert.ToByte(ENUM_ILK.CLD_NODE_DATAGRAM);
                // The two extra fields are located from the end of the array, not at fixed
                // offsets.
                this.DiscoverCount = datagram[datagram.Length - 3];
                this.DHCPSuccess = BitConverter.ToBoolean(datagram, datagram.Length-2);
                return true;
            }
            return false;
        }
   
    }
}
