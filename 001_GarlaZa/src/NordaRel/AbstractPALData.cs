/*
 * Copies a frame object's ILK, node, address and data into a typed holder, and defines a small
 * type-and-index pair.
 */
using System;
using ZalteNex;

namespace NordaRel
{

    public class AbstractPalData<T>
    {
        /// <summary>
        /// Overwrites all four fields from the frame object and returns the same instance, so the
        /// call can be chained after construction.
        /// </summary>
        public AbstractPalData<T> Convert(FrameDataObject<T> obj)
        {
            ilk = obj.ILK;
            node = obj.Node;
            address = obj.Address;
            data = obj.Data;
            return this;
        }

        public ENUM_ILK ilk = ENUM_ILK.CL_EOE;
        public byte node = 0x00;
        public UInt16 address = 0x0000;
        public T data;

    }
    public class CLPALField
    {
        public ENUM_ILK Type { get; set; }

        public int Index { get; set; }
    }
}
