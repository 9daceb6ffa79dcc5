/*
 * Writes two six-byte MAC addresses into a 13-byte datagram that starts with a type byte, and
 * reads such a datagram back into the same two properties. StreamDatagram writes the origin
 * address first and the paired address second, and Compile reads them from those same positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CutLincDiscovery
{
    public class CLPairMacDatagram : CLDDatagramInterface
    {
        public byte[] StreamDatagram()
        {
            List<byte> send_bytes = new List<byte>();
            // The type byte sits at index 0, so the origin address takes indices 1 to 6 and the
            // paired address takes 7 to 12.
            send_bytes.Add(Convert.ToByte(ZalteNex.ENUM_ILK.CLD_PAIR_MAC_DATAGRAM));

            send_bytes.Add(OriginMACAddress[0]);
            send_bytes.Add(OriginMACAddress[1]);
            send_bytes.Add(OriginMACAddress[2]);
            send_bytes.Add(OriginMACAddress[3]);
            send_bytes.Add(OriginMACAddress[4]);
            send_bytes.Add(OriginMACAddress[5]);

            send_bytes.Add(PairedMACAddress[0]);
            send_bytes.Add(PairedMACAddress[1]);
            send_bytes.Add(PairedMACAddress[2]);
            send_bytes.Add(PairedMACAddress[3]);
            send_bytes.Add(PairedMACAddress[4]);
            send_bytes.Add(PairedMACAddress[5]);

            return send_bytes.ToArray();
        }
        public bool Compile(byte[] datagram)
        {
            // Input shorter than 13 bytes is rejected, and any bytes after index 12 are ignored.
            if(datagram == null || datagram.Length < 13)
            {
                return false;
            }
            if(datagram[0] == 244)
            {
                // Bytes are copied into the existing arrays, so a false return leaves both
                // addresses unchanged.
                OriginMACAddress[0] = datagram[1];
                OriginMACAddress[1] = datagram[2];
                OriginMACAddress[2] = datagram[3];
                OriginMACAddress[3] = datagram[4];
                OriginMACAddress[4] = datagram[5];
                OriginMACAddress[5] = datagram[6];



                PairedMACAddress[0] = datagram[7];
                PairedMACAddress[1] = datagram[8];
                PairedMACAddress[2] = datagram[9];
                PairedMACAddress[3] = datagram[10];
                PairedMACAddress[4] = datagram[11];
                PairedMACAddress[5] = datagram[12];

                return true;
            }
            return false;
        }

        public byte[] OriginMACAddress { get; set; } = new byte[6];
        public byte[] PairedMACAddress { get; set; } = new byte[6];
    }
}
