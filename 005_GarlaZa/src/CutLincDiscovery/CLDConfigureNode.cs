/*
 * Encodes and decodes a 30-byte node reconfiguration datagram tagged CLD_NODE_RECONFIGURE. It
 * carries object type, version, MAC, four IPv4 fields, two flags, an RT node and a cutting group.
 * StreamDatagram and Compile share one fixed offset table. CLDNodeDatagram derives from this class
 * and builds on both virtual methods, so any change to this layout also shifts that type's fields.
 */
using ZalteNex;
using TelbeRix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CutLincDiscovery
{
    public class CLDConfigureNode : CLDDatagramInterface
    {
        public PALOBJECTS ObjectType { get; set; } = PALOBJECTS.PAL_NULL;
        public ushort ObjectVersion { get; set; }
        /// <summary>
        /// Each address array is read by fixed index: the MAC needs six bytes and each IP array
        /// needs four, or StreamDatagram throws IndexOutOfRangeException.
        /// </summary>
        public byte[] MACAddress { get; set; } = new byte[6];
        public byte[] IPAddress { get; set; } = new byte[4];
        public byte[] IPSubnetMask { get; set; } = new byte[4];
        public byte[] IPGateWay { get; set; } = new byte[4];
        public byte[] IPAltAddress { get; set; } = new byte[4];
        public bool DHCPEnabled { get; set; } = true;

        public bool RTEnabled { get; set; } = true;

        public byte[] ServerAddress { get; set; } = new byte[] { 192, 168, 1, 29 };
        

        public byte RTNode { get; set; }
        public byte CuttingGroup { get; set; }
        public ushort ServerPort { get; set; }

        public virtual byte[] StreamDatagram()
        {
            // Offsets: 0 tag, 1 type, 2-3 version high byte first, 4-9 MAC, 10-13 IP, 14-17 mask,
            // 18-21 gateway, 22-25 alternate address, 26 DHCP flag, 27 RT flag, 28 RT node, 29
            // cutting group. Version 0x0203 becomes 0x02, 0x03.
            return new List<byte>()
            {
                Convert.ToByte(ZalteNex.ENUM_ILK.CLD_NODE_RECONFIGURE),
                (byte)this.ObjectType,
                (byte)(this.ObjectVersion >> 8),
                (byte)(this.ObjectVersion & 0xFF),
                this.MACAddress[0],
                this.MACAddress[1],
                this.MACAddress[2],
                this.MACAddress[3],
                this.MACAddress[4],
                this.MACAddress[5],
                this.IPAddress[0],
                this.IPAddress[1],
                this.IPAddress[2],
                this.IPAddress[3],
                this.IPSubnetMask[0],
                this.IPSubnetMask[1],
                this.IPSubnetMask[2],
                this.IPSubnetMask[3],
                this.IPGateWay[0],
                this.IPGateWay[1],
                this.IPGateWay[2],
                this.IPGateWay[3],
                this.IPAltAddress[0],
                this.IPAltAddress[1],
                this.IPAltAddress[2],
                this.IPAltAddress[3],
                BitConverter.GetBytes(this.DHCPEnabled)[0],
                BitConverter.GetBytes(this.RTEnabled)[0],
                this.RTNode,
                this.CuttingGroup
            }.ToArray();
        }

        public virtual bool Compile(byte[] datagram)
        {
            // Fails without changes on null input, fewer than 30 bytes, or a different tag. Longer
            // input is accepted, and bytes past index 29 are not read here.
            if (datagram != null && datagram.Length >= 30 &&
                datagram[0] == ((byte)ZalteNex.ENUM_ILK.CLD_NODE_RECONFIGURE))
            {
                this.ObjectType = (PALOBJECTS)datagram[1];
                // Reassembles the big-endian version: bytes 0x02, 0x03 give 0x0200 + 0x03 =
                // 0x0203.
                this.ObjectVersion = (ushort)(datagram[2] << 8);
                this.ObjectVersion +=(ushort)(datagram[3] & 0xFF);
                
                // Bytes are copied into the existing arrays, so the instance keeps its own arrays,
                // and an assigned array shorter than six bytes would throw here.
                this.MACAddress[0] = datagram[4];
                this.MACAddress[1] = datagram[5];
                this.MACAddress[2] = datagram[6];
                this.MACAddress[3] = datagram[7];
                this.MACAddress[4] = datagram[8];
                this.MACAddress[5] = datagram[9];

                this.IPAddress[0] = datagram[10];
                this.IPAddress[1] = datagram[11];
                this.IPAddress[2] = datagram[12];
                this.IPAddress[3] = datagram[13];

                this.IPSubnetMask[0] = datagram[14];
                this.IPSubnetMask[1] = datagram[15];
                this.IPSubnetMask[2] = datagram[16];
                this.IPSubnetMask[3] = datagram[17];

                this.IPGateWay[0] = datagram[18];
                this.IPGateWay[1] = datagram[19];
                this.IPGateWay[2] = datagram[20];
                this.IPGateWay[3] = datagram[21];

                this.IPAltAddress[0] = datagram[22];
                this.IPAltAddress[1] = datagram[23];
                this.IPAltAddress[2] = datagram[24];
                this.IPAltAddress[3] = datagram[25];

                // BitConverter.ToBoolean treats any nonzero byte as true. A round trip through
                // StreamDatagram therefore turns each flag into 1 or 0.
                this.DHCPEnabled = BitConverter.ToBoolean(datagram, 26);
                this.RTEnabled = BitConverter.ToBoolean(datagram, 27);
               
                this.RTNode = datagram[28];
                this.CuttingGroup = datagram[29];

                return true;
            }
            return false;
        }
    
    }
}
