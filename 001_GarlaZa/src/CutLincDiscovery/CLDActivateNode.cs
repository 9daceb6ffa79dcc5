/*
 * Holds the fields of an activate datagram and converts them to and from a fixed 19-byte layout.
 * StreamDatagram writes the kind byte and then each field in a set order. Compile reads the same
 * offsets back into the properties, so a change to one method must be matched in the other.
 * Multi-byte numbers travel high byte first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TelbeRix;
using ZalteNex;
namespace CutLincDiscovery
{
    public class CLDActivateNode : CLDDatagramInterface
    {
        public PALOBJECTS ObjectType { get; set; } = PALOBJECTS.SERVER;
        public ushort CutLincVersion { get;  set; } = 1;
        public byte[] MACAddress { get; set; } = new byte[6];
        public bool RTEnabled { get; set; } = true;
        public byte RTNode { get; set; } = 0;
        public byte CuttingGroup { get; set; } = 0;

        public byte[] ServerAddress { get; set; } = new byte[] { 192, 168, 1, 29 };
        public ushort ServerPort { get; set; } = 48548;


        /// <summary>
        /// Byte 0 is the kind, 1 the object type, 2-3 the version, 4-9 the MAC, 10 the RT flag, 11
        /// the node, 12 the group, 13-16 the server address and 17-18 the port. MACAddress needs
        /// six bytes and ServerAddress needs four, or the indexing throws.
        /// </summary>
        public virtual byte[] StreamDatagram()
        {
            var tmp = new List<byte>();

            tmp.Add(Convert.ToByte(ENUM_ILK.CLD_ACTIVATE_DATAGRAM));
            tmp.Add((byte)ObjectType);
            tmp.Add((byte)(CutLincVersion >> 8));
            tmp.Add((byte)(CutLincVersion & 0x00FF));
            tmp.Add(MACAddress[0]);
            tmp.Add(MACAddress[1]);
            tmp.Add(MACAddress[2]);
            tmp.Add(MACAddress[3]);
            tmp.Add(MACAddress[4]);
            tmp.Add(MACAddress[5]);
            // BitConverter gives a one-byte array for a bool, so this writes 1 for true and 0 for
            // false.
            tmp.Add(BitConverter.GetBytes(RTEnabled)[0]);
            tmp.Add(RTNode);
            tmp.Add(CuttingGroup);
            tmp.Add(ServerAddress[0]);
            tmp.Add(ServerAddress[1]);
            tmp.Add(ServerAddress[2]);
            tmp.Add(ServerAddress[3]);
            tmp.Add((byte)(ServerPort >> 8));
            tmp.Add((byte)(0xFF & ServerPort));

            return tmp.ToArray();
        }

        /// <summary>
        /// Returns false and leaves every property unchanged when the buffer is null, shorter than
        /// 19 bytes or of another kind. Bytes past offset 18 are ignored. MACAddress is filled in
        /// place, but ServerAddress is given a new array.
        /// </summary>
        public virtual bool Compile(byte[] datagram)
        {
            if (datagram != null && datagram.Length >= 19 && datagram[0] == (int)ENUM_ILK.CLD_ACTIVATE_DATAGRAM)
            {
                ObjectType = (PALOBJECTS)datagram[1];
                CutLincVersion = (ushort)((int)datagram[2] << 8);
                CutLincVersion += (ushort)(0xFF & datagram[3]);
                MACAddress[0] = datagram[4];
                MACAddress[1] = datagram[5];
                MACAddress[2] = datagram[6];
                MACAddress[3] = datagram[7];
                MACAddress[4] = datagram[8];
                MACAddress[5] = datagram[9];

                RTEnabled = BitConverter.ToBoolean(datagram, 10);
                RTNode = datagram[11];
                CuttingGroup = datagram[12];

                ServerAddress = new byte[] {  datagram[13],
                                              datagram[14],
                                              datagram[15],
                                              datagram[16]};

                // Example: bytes 0xBD and 0xA4 give 0xBD00 plus 0xA4, which is 48548, the default
                // port.
                ServerPort = (ushort)((int)0xFF00 & datagram[17] << 8);
                ServerPort += datagram[18];

                return true;
            }
            return false;
        }
    }
}
