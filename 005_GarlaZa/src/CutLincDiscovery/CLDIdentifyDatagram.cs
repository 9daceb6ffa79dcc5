/*
 * Encodes and decodes an 11-byte identify datagram: a tag, the object, the version, six MAC bytes
 * and an LED flag. Unlike the other datagrams in this namespace, the version is written and read
 * with BitConverter in the host's byte order, which puts the low byte first on little-endian
 * hosts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalteNex;
using TelbeRix;
namespace CutLincDiscovery
{
    public class CLDIdentifyDatagram : CLDDatagramInterface
    {

        

        public PALOBJECTS Object { get; set; } = PALOBJECTS.PAL_NULL;
        public ushort ObjectVersion { get; set; }
        public byte[] MACAddress { get; set; } = new byte[6];
        public bool EnableLED { get; set; }

        /// <summary>
        /// Only subclasses can use the parameterless constructor.
        /// </summary>
        protected CLDIdentifyDatagram() { }

        public CLDIdentifyDatagram(byte[] datagram) { }

        public byte[] StreamDatagram()
        {

            // Layout: 0 tag, 1 object, 2-3 version, 4-9 MAC, 10 LED flag as 1 or 0. On a
            // little-endian host, version 0x0102 yields bytes 0x02, 0x01.
            List<byte> tempStream
                = new List<byte>
                {
                    ((byte)ENUM_ILK.CLD_IDENTIFY_DATAGRAM),
                    ((byte)this.Object),
                    BitConverter.GetBytes(ObjectVersion)[0],
                    BitConverter.GetBytes(ObjectVersion)[1],
                    this.MACAddress[0],
                    this.MACAddress[1],
                    this.MACAddress[2],
                    this.MACAddress[3],
                    this.MACAddress[4],
                    this.MACAddress[5],
                    BitConverter.GetBytes(EnableLED)[0],
                };

            return tempStream.ToArray();

        }

        public bool Compile(byte[] datagram)
        {
           
            // Needs at least 11 bytes carrying the identify tag. On failure the properties stay as
            // they were.
            if (datagram != null && datagram.Length >= 11 &&
                datagram[0] == ((byte)ZalteNex.ENUM_ILK.CLD_IDENTIFY_DATAGRAM))
            {
                this.Object = (PALOBJECTS)datagram[1];
                this.ObjectVersion = BitConverter.ToUInt16(datagram, 2);
                this.MACAddress[0] = datagram[4];
                this.MACAddress[1] = datagram[5];
                this.MACAddress[2] = datagram[6];
                this.MACAddress[3] = datagram[7];
                this.MACAddress[4] = datagram[8];
                this.MACAddress[5] = datagram[9];
                this.EnableLED = BitConverter.ToBoolean(datagram, 10);
                return true;
            }
            return false;
        }
    }
}
