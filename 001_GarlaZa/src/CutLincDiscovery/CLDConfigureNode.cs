/*
 * Carries a node's network settings and converts them to and from a 30-byte reconfigure datagram.
 * StreamDatagram writes the fields in a fixed order and Compile reads them back from the same
 * offsets, so a layout change must be made in both. CLDNodeDatagram derives from this class and
 * reuses both methods, adding its own bytes after the base layout. ServerAddress and ServerPort
 * are properties here but take no bytes in this datagram.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TelbeRix;
using ZalteNex;

namespace CutLincDiscovery
{
    public class CLDConfigureNode : CLDDatagramInterface
    {
        public PALOBJECTS ObjectType { get; set; } = PALOBJECTS.PAL_NULL;
        public ushort ObjectVersion { get; set; } = 0;
        public byte[] MACAddress { get; set; } = new byte[6];
        public byte[] IPAddress { get; set; } = new byte[4];
        public byte[] IPSubnetMask { get; set; } = new byte[4];
        public byte[] IPGateWay { get; set; } = new byte[4];
        public byte[] IPAltAddress { get; set; } = new byte[4];

        public bool DHCPEnabled { get; set; } = true;

        public bool RTEnabled { get; set; } = true;

        public byte RTNode { get; set; } = 0;
        public byte CuttingGroup { get; set; } = 0;

        public byte[] ServerAddress { get; set; } = new byte[] { 192, 168, 1, 29 };
        public ushort ServerPort { get; set; } = 0;


        /// <summary>
        /// Byte 0 is the kind, 1 the object type, 2-3 the version, 4-9 the MAC, 10-13 the IP, 14-17
        /// the mask, 18-21 the gateway, 22-25 the alternate address, 26 the DHCP flag, 27 the RT
        /// flag, 28 the node and 29 the group. Each array must hold at least its listed count of
        /// bytes, or the indexing throws.
        /// </summary>
        public virtual byte[] StreamDatagram()
        {
            var tmp = new List<byte>();

            tmp.Add(Convert.ToByte(ENUM_ILK.CLD_NODE_RECONFIGURE));
            tmp.Add((byte)ObjectType);
            // The high byte goes first: version 0x0102 is sent as 0x01 and then 0x02.
            tmp.Add((byte)(ObjectVersion >> 8));
            tmp.Add((byte)(ObjectVersion&0x00FF));
            tmp.Add(MACAddress[0]);
            tmp.Add(MACAddress[1]);
            tmp.Add(MACAddress[2]);
            tmp.Add(MACAddress[3]);
            tmp.Add(MACAddress[4]);
            tmp.Add(MACAddress[5]);

            tmp.Add(IPAddress[0]);
            tmp.Add(IPAddress[1]);
            tmp.Add(IPAddress[2]);
            tmp.Add(IPAddress[3]);

            tmp.Add(IPSubnetMask[0]);
            tmp.Add(IPSubnetMask[1]);
            tmp.Add(IPSubnetMask[2]);
            tmp.Add(IPSubnetMask[3]);

            tmp.Add(IPGateWay[0]);
            tmp.Add(IPGateWay[1]);
            tmp.Add(IPGateWay[2]);
            tmp.Add(IPGateWay[3]);

            tmp.Add(IPAltAddress[0]);
            tmp.Add(IPAltAddress[1]);
            tmp.Add(IPAltAddress[2]);
            tmp.Add(IPAltAddress[3]);

            // A bool becomes one byte: 1 for true, 0 for false.
            tmp.Add(BitConverter.GetBytes(DHCPEnabled)[0]);

            tmp.Add(BitConverter.GetBytes(RTEnabled)[0]);

            tmp.Add(RTNode);
            tmp.Add(CuttingGroup);

            return tmp.ToArray();
        }

        /// <summary>
        /// Returns false and changes nothing unless the buffer is non-null, at least 30 bytes long
        /// and starts with the reconfigure kind. Extra trailing bytes are ignored, which lets
        /// CLDNodeDatagram pass in its longer datagram. The MAC and address arrays are filled in
        /// place rather than replaced, so references a caller already holds see the new values.
        /// </summary>
        public virtual bool Compile(byte[] datagram)
        {
            if (datagram != null && datagram.Length >= 30 && datagram[0] == (int)ENUM_ILK.CLD_NODE_RECONFIGURE)
            {
                ObjectType = (PALOBJECTS)datagram[1];
                ObjectVersion = (ushort)((int)datagram[2] << 8);
                ObjectVersion += (ushort)(0xFF & datagram[3]);

                MACAddress[0] = datagram[4];
                MACAddress[1] = datagram[5];
                MACAddress[2] = datagram[6];
                MACAddress[3] = datagram[7];
                MACAddress[4] = datagram[8];
                MACAddress[5] = datagram[9];

                IPAddress[0] = datagram[10];
                IPAddress[1] = datagram[11];
                IPAddress[2] = datagram[12];
                IPAddress[3] = datagram[13];

                IPSubnetMask[0] = datagram[14];
                IPSubnetMask[1] = datagram[15];
                IPSubnetMask[2] = datagram[16];
                IPSubnetMask[3] = datagram[17];

                IPGateWay[0] = datagram[18];
                IPGateWay[1] = datagram[19];
                IPGateWay[2] = datagram[20];
                IPGateWay[3] = datagram[21];

                IPAltAddress[0] = datagram[22];
                IPAltAddress[1] = datagram[23];
                IPAltAddress[2] = datagram[24];
                IPAltAddress[3] = datagram[25];

                // BitConverter.ToBoolean treats any nonzero byte as true.
                DHCPEnabled = BitConverter.ToBoolean(datagram, 26);

                RTEnabled = BitConverter.ToBoolean(datagram, 27);
                RTNode = datagram[28];
                CuttingGroup = datagram[29];

                return true;
            }
            return false;
        }
        
     }
}
