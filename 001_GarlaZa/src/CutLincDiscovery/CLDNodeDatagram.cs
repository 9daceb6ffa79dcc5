/*
 * Extends the reconfigure datagram with its own kind byte and two trailing bytes. It reuses the
 * base layout by swapping byte 0 around the base calls, so both base methods must keep working
 * with a datagram longer than 30 bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZalteNex;
using TelbeRix;
using System.Net.NetworkInformation;
using System.Linq;

namespace CutLincDiscovery
{
    public class CLDNodeDatagram : CLDConfigureNode, CLDDatagramInterface
    {
        [Obsolete("Class is marked as Deprecated, is not used may not be needed. to use needs to NMV.", false)]
        byte DiscoverCount { get; set; } = 0;

        [Obsolete("Class is marked as Deprecated, is not used may not be needed. to use needs NVM", false)]
        bool DHCPSuccess { get; set; } = false;

        public override byte[] StreamDatagram()
        {
            List<byte> tmp = new List<byte>(base.StreamDatagram());
            // The base writes the reconfigure kind. Only the first byte is replaced, so bytes 1-29
            // keep the base layout and the two new bytes follow at 30 and 31.
            tmp[0] = Convert.ToByte(ENUM_ILK.CLD_NODE_DATAGRAM);
 
            tmp.Add(DiscoverCount);
            tmp.Add(BitConverter.GetBytes(DHCPSuccess)[0]);
            return tmp.ToArray();
        }

        public override bool Compile(byte[] datagram)
        {
            if (datagram != null && datagram.Length >= 30 && datagram[0] == (int)ENUM_ILK.CLD_NODE_DATAGRAM)
            {
                // Base Compile accepts only the reconfigure kind, so the first byte is swapped for
                // the call and then restored, which briefly changes the caller's array.
                datagram[0] = (int)ENUM_ILK.CLD_NODE_RECONFIGURE;
                base.Compile(datagram);
                datagram[0] = (int)ENUM_ILK.CLD_NODE_DATAGRAM;
                
                DiscoverCount = datagram[datagram.Length-3];
                DHCPSuccess = BitConverter.ToBoolean(datagram, datagram.Length-2);

                return true;
            }
            return false;
        }
    }
}
