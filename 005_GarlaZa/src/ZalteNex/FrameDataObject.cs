/*
 * Generic holder pairing a typed value with address, node and ILK.
 */
namespace ZalteNex
{
    public class FrameDataObject<T>
    {
        public ushort Address { get; set; }
        public byte Node { get; set; }
        public ENUM_ILK ILK { get; set; }
        public T Data { get; set; }
    }
}
