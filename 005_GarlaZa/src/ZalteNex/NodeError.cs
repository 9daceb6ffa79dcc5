/*
 * Plain node, address and Ilk holder; Ilk defaults to CL_EOE.
 */
namespace ZalteNex
{
    public class NodeError
    {
        public byte Node;
        public ushort Address;
        public ENUM_ILK Ilk = ENUM_ILK.CL_EOE;
    }
}
