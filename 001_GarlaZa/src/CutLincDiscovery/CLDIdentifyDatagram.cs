/*
 * Models the 11-byte datagram that tells one node, chosen by MAC address, to turn its LED on or
 * off. StreamDatagram and Compile share the layout described in the comment below. Unlike the
 * other datagrams, this one writes and reads the version with BitConverter, so its byte order
 * follows the host.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TelbeRix;
using ZalteNex;

namespace CutLincDiscovery
{
    public class CLDIdentifyDatagram : CLDDatagramInterface
    {
        /*      Command   | Application | appl VERSION | MAC Address of the node to identify | bool true=LED on, false=LED off(default)
                char        char          2 bytes        6 bytes                               char

        */
        public PALOBJECTS Object { get; set; } = PALOBJECTS.PAL_NULL;
        public ushort ObjectVersion { get; set; } = 0;
        public byte[] MACAddress { get; set; } = new byte[6];

        public bool EnableLED { get; set; } = false;

        protected CLDIdentifyDatagram()
        {

        }

        /// <summary>
        /// The argument is not parsed here and all properties keep their defaults; call Compile to
        /// fill them.
        /// </summary>
        public CLDIdentifyDatagram(byte[] datagram)
        {

        }

        public byte[] StreamDatagram()
        {
            var tmp = new List<byte>();


            tmp.Add((byte)ENUM_ILK.CLD_NODE_LED_DATAGRAM);
            tmp.Add((byte)Object);
            // Both version bytes come from BitConverter in host order, and Compile reads them back
            // with ToUInt16 in that same order.
            tmp.Add(BitConverter.GetBytes(ObjectVersion)[0]);
            tmp.Add(BitConverter.GetBytes(ObjectVersion)[1]);
            tmp.Add(MACAddress[0]);
            tmp.Add(MACAddress[1]);
            tmp.Add(MACAddress[2]);
            tmp.Add(MACAddress[3]);
            tmp.Add(MACAddress[4]);
            tmp.Add(MACAddress[5]);
            tmp.Add(BitConverter.GetBytes(EnableLED)[0]);
            return tmp.ToArray();
        }

        /// <summary>
        /// Needs a non-null buffer of at least 11 bytes whose first byte is the LED kind. Otherwise
        /// it returns false and leaves the properties unchanged.
        /// </summary>
        public bool Compile(byte[] datagram)
        {
            if (datagram != null && datagram.Length >= 11 && datagram[0] == (int)ENUM_ILK.CLD_NODE_LED_DATAGRAM)
            {
                Object = (PALOBJECTS)datagram[1];
                ObjectVersion = BitConverter.ToUInt16(datagram, 2);
                MACAddress[0] = datagram[4];
                MACAddress[1] = datagram[5];
                MACAddress[2] = datagram[6];
                MACAddress[3] = datagram[7];
                MACAddress[4] = datagram[8];
                MACAddress[5] = datagram[9];
                EnableLED = BitConverter.ToBoolean(datagram, 10);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
