/*
 * Encodes and decodes an 8-byte start datagram made of the kind byte, six MAC bytes and a start
 * flag, with StreamDatagram and Compile using the same offsets.
 */
using System;
using System.Collections.Generic;
using ZalteNex;

namespace CutLincDiscovery
{
    public class CLDStartDatagram : CLDDatagramInterface
    {
        public byte[] MACAddress { get; set; } = new byte[6];

        public bool Start { get; set; } = false;

        public CLDStartDatagram()
        {

        }

        public byte[] StreamDatagram()
        {
            List<byte> tmp = new List<byte>();

            tmp.Add(Convert.ToByte(ENUM_ILK.CLD_START_DATAGRAM));
            tmp.Add(MACAddress[0]);
            tmp.Add(MACAddress[1]);
            tmp.Add(MACAddress[2]);
            tmp.Add(MACAddress[3]);
            tmp.Add(MACAddress[4]);
            tmp.Add(MACAddress[5]);
            // Convert.ToByte writes 1 for true and 0 for false, and Compile maps any nonzero byte
            // back to true.
            tmp.Add(Convert.ToByte(Start));

            return tmp.ToArray();
        }

        /// <summary>
        /// Returns false with no change for null, short or other-kind input. A longer buffer is
        /// accepted, and only its first eight bytes are read.
        /// </summary>
        public bool Compile(byte[] datagram)
        {
            if (datagram != null && datagram.Length >= 8 && datagram[0] == Convert.ToByte(ENUM_ILK.CLD_START_DATAGRAM))
            {
                MACAddress[0] = datagram[1];
                MACAddress[1] = datagram[2];
                MACAddress[2] = datagram[3];
                MACAddress[3] = datagram[4];
                MACAddress[4] = datagram[5];
                MACAddress[5] = datagram[6];

                Start = Convert.ToBoolean(datagram[7]);

                return true;
            }
            return false;
        }

    }
}
