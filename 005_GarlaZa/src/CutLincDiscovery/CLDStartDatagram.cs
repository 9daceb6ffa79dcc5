/*
 * Encodes and decodes an eight-byte start datagram: a tag byte, six MAC bytes, then the Start
 * flag.
 */
using ZalteNex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CutLincDiscovery
{
    public class CLDStartDatagram : CLDDatagramInterface
    {
        /// <summary>
        /// Must hold six bytes. Compile writes into this array in place.
        /// </summary>
        public byte[] MACAddress { get; set; } = new byte[6];

        public bool Start { get; set; }

        public CLDStartDatagram() { }

        public byte[] StreamDatagram()
        {
            // Convert.ToByte maps Start to 1 or 0.
            return new List<byte>() {
                Convert.ToByte(ENUM_ILK.CLD_START_DATAGRAM),
                MACAddress[0],
                MACAddress[1],
                MACAddress[2],
                MACAddress[3],
                MACAddress[4],
                MACAddress[5],
                Convert.ToByte(Start)
            }.ToArray();
        }

        public bool Compile(byte[] datagram)
        {
            // Needs at least eight bytes and the start tag. Extra bytes are ignored, and failure
            // leaves the properties unchanged.
            if (datagram != null && datagram.Length >= 8 &&
                datagram[0] == Convert.ToByte(ENUM_ILK.CLD_START_DATAGRAM))
            {
                this.MACAddress[0] = datagram[1];
                this.MACAddress[1] = datagram[2];
                this.MACAddress[2] = datagram[3];
                this.MACAddress[3] = datagram[4];
                this.MACAddress[4] = datagram[5];
                this.MACAddress[5] = datagram[6];
                // Any nonzero byte counts as true, so 0x02 also sets Start.
                this.Start = Convert.ToBoolean(datagram[7]);
                return true;
            }
            return false;
        }
    }
}
