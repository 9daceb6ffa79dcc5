/*
 * Encodes and decodes a 13-byte pairing datagram that carries two MAC addresses. It holds a tag
 * byte, six bytes of OriginMACAddress, then six of PairedMACAddress. StreamDatagram and Compile
 * use the same offsets, 1-6 and 7-12.
 */
using ZalteNex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CutLincDiscovery
{
    public class CLPairMacDatagram : CLDDatagramInterface
    {
        /// <summary>
        /// Both arrays need six bytes. Compile copies into them in place rather than assigning new
        /// arrays.
        /// </summary>
        public byte[] OriginMACAddress { get; set; } = new byte[6];
        public byte[] PairedMACAddress { get; set; } = new byte[6];

        public byte[] StreamDatagram()
        {
            // Origin is written before paired, matching the read order in Compile.
            return new List<byte>() {
                Convert.ToByte(ENUM_ILK.CLD_PAIR_MAC_DATAGRAM),
                this.OriginMACAddress[0],
                this.OriginMACAddress[1],
                this.OriginMACAddress[2],
                this.OriginMACAddress[3],
                this.OriginMACAddress[4],
                this.OriginMACAddress[5],
                this.PairedMACAddress[0],
                this.PairedMACAddress[1],
                this.PairedMACAddress[2],
                this.PairedMACAddress[3],
                this.PairedMACAddress[4],
                this.PairedMACAddress[5],
            }.ToArray();
        }

        public bool Compile(byte[] datagram)
        {
            // Null input, fewer than 13 bytes or another tag returns false with both addresses
            // unchanged. Bytes past index 12 are ignored.
            if (datagram != null && datagram.Length >= 13 &&
                datagram[0] == Convert.ToByte(ENUM_ILK.CLD_PAIR_MAC_DATAGRAM))
            {
                this.OriginMACAddress[0] = datagram[1];
                this.OriginMACAddress[1] = datagram[2];
                this.OriginMACAddress[2] = datagram[3];
                this.OriginMACAddress[3] = datagram[4];
                this.OriginMACAddress[4] = datagram[5];
                this.OriginMACAddress[5] = datagram[6];
                this.PairedMACAddress[0] = datagram[7];
                this.PairedMACAddress[1] = datagram[8];
                this.PairedMACAddress[2] = datagram[9];
                this.PairedMACAddress[3] = datagram[10];
                this.PairedMACAddress[4] = datagram[11];
                this.PairedMACAddress[5] = datagram[12];
                return true;
            }
            return false;
        }
    }
}
