using System;
using System.Runtime.InteropServices;

namespace SyveNia
{
    /// <summary>
    /// One ACM frame as the pipe readers take it apart: byte 2 is the sender, byte 3 the message
    /// ID, bytes 4 and 5 the data, high byte first. Frame keeps the bytes as read.
    /// </summary>
    [ComVisible(false)]
    public class AcmEncapsulatedData
    {
        public AcmMessageEnum MessageID = AcmMessageEnum.NONE;
        public ushort Data = 0;
        public byte From = 0;
        public int Node = 0;
        public byte[] Frame = new byte[0];
        public DateTime TimeStamp = DateTime.MinValue;
    }

    /// <summary>
    /// One ACM setting or command as BurnyApi processes it. data is boxed in the type the message
    /// needs: string for the material and the gases, double for the pressures, ushort otherwise.
    /// </summary>
    [ComVisible(false)]
    public class AcmMessage
    {
        public AcmMessageEnum message = AcmMessageEnum.NONE;
        public object data = null;

        public override string ToString()
        {
            return message.ToString() + " | " + (data ?? "").ToString();
        }
    }
}
