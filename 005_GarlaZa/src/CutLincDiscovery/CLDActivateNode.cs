/*
 * Serializes and parses a fixed 19-byte activation datagram for discovery. StreamDatagram writes
 * the properties in a set order, and Compile reads the same offsets back, so the two must change
 * together. Multi-byte numbers go high byte first.
 */
using ZalteNex;
using TelbeRix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CutLincDiscovery
{ 
    public class CLDActivateNode : CLDDatagramInterface
    {
        public PALOBJECTS ObjectType { get; set; } = PALOBJECTS.SERVER;
        public ushort CutLincVersion { get; set; } = 1;
        /// <summary>
        /// Must hold at least six bytes, because StreamDatagram indexes 0 to 5. Compile writes into
        /// this same array rather than replacing it.
        /// </summary>
        public byte[] MACAddress { get; set; } = new byte[6];
        public bool RTEnabled { get; set; } = true;

        public byte[] ServerAddress { get; set; } = new byte[] { 192, 168, 1, 29 };

        public ushort ServerPort { get; set; } = 48548;

        public byte RTNode { get; set; }
        public byte CuttingGroup { get; set; }

        public virtual byte[] StreamDatagram()
        {
            // Offsets: 0 tag, 1 object type, 2-3 version, 4-9 MAC, 10 RT flag as 1 or 0, 11 RT
            // node, 12 cutting group, 13-16 server address, 17-18 port. The default port 48548
            // (0xBDA4) becomes 0xBD, 0xA4.
            return new List<byte>()
            {
                Convert.ToByte(ENUM_ILK.CLD_ACTIVATE_DATAGRAM),
                (byte)this.ObjectType,
                (byte)(this.CutLincVersion>>8),
                (byte)(this.CutLincVersion & 0xFF),
                this.MACAddress[0],
                this.MACAddress[1],
                this.MACAddress[2],
                this.MACAddress[3],
                this.MACAddress[4],
                this.MACAddress[5],
                BitConverter.GetBytes(RTEnabled)[0],
                RTNode,
                CuttingGroup,
                ServerAddress[0],
                ServerAddress[1],
                ServerAddress[2],
                ServerAddress[3],
                (byte)(this.ServerPort>>8),
                (byte)(this.ServerPort & 0xFF),
            }.ToArray();
        }

        public virtual bool Compile(byte[] datagram)
        {
            // Null, short or wrongly tagged input returns false and leaves every property
            // untouched. Bytes past index 18 are ignored.
            if (datagram != null && datagram.Length >= 19 &&
                datagram[0] == ((byte)ENUM_ILK.CLD_ACTIVATE_DATAGRAM))
            {
                this.ObjectType = (PALOBJECTS)datagram[1];
                this.CutLincVersion = (ushort)(datagram[2]<<8);
                this.CutLincVersion += (ushort)(datagram[3] & 0xFF);
                this.MACAddress[0] = datagram[4];
                this.MACAddress[1] = datagram[5];
                this.MACAddress[2] = datagram[6];
                this.MACAddress[3] = datagram[7];
                this.MACAddress[4] = datagram[8];
                this.MACAddress[5] = datagram[9];
                // Any nonzero byte reads as true.
                this.RTEnabled = BitConverter.ToBoolean(datagram, 10);
                this.RTNode = datagram[11];
                this.CuttingGroup = datagram[12];
                // Unlike MACAddress, the server address gets a fresh array, so earlier references
                // to the old array keep their old values.
                this.ServerAddress = new byte[] { datagram[13], datagram[14], datagram[15], datagram[16], };
                this.ServerPort = (ushort)(datagram[17]<<8 & 0xFF00);
                this.ServerPort += datagram[18];
                return true;
            }
            return false;
        }
    }
}
