/*
 * Wraps typed values taken from frame objects and sorts products into cut groups. AbstractPalData
 * copies ilk, node, address and value out of a FrameDataObject, and each ClField subclass pairs
 * such a value with a change callback. FoundCutGroups holds four product lists. GenerateSortList
 * flattens them into SortedList ordered by node, the two Generate…List methods filter them by
 * object type, and FindPALIndex locates a node by group and position. SkipDataCheckAll reaches
 * products only through SortedList, so it affects nothing until GenerateSortList has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static ZalteNex;

namespace NordaRel
{
    public class AbstractPalData<T>
    {
        public byte node;
        public ENUM_ILK ilk = ENUM_ILK.CL_EOE;
        public ushort address;
        public T data;

        /// <summary>
        /// Overwrites all four fields from obj and returns this instance, so the call can be
        /// chained or used as an initializer.
        /// </summary>
        public AbstractPalData<T> Convert(FrameDataObject<T> obj)
        {
            ilk = obj.ILK;
            node = obj.Node;
            address = obj.Address;
            data = obj.Data;
            return this;
        }
    }

    public class CLPALField
    {
        public ENUM_ILK Type { get; set; }
        public int Index { get; set; }
    }
    public abstract class ClField<T>
    {
        public T PalData;
        public Action<T> Changed = default;
    }

    public class CLByteField : ClField<AbstractPalData<byte>> { }
    public class CLSByteField : ClField<AbstractPalData<sbyte>> { }
    public class CLUShortField : ClField<AbstractPalData<ushort>> { }
    public class CLShortField : ClField<AbstractPalData<short>> { }
    public class CLUIntField : ClField<AbstractPalData<uint>> { }
    public class CLIntField : ClField<AbstractPalData<int>> { }
    public class CLULongField : ClField<AbstractPalData<ulong>> { }
    public class CLLongField : ClField<AbstractPalData<long>> { }
    public class CLFloatField : ClField<AbstractPalData<float>> { }
    public class CLDoubleField : ClField<AbstractPalData<double>> { }



    public class FoundCutGroups
    {
        private bool skipDataCheck = true;

        /// <summary>
        /// Setting stores the flag and pushes it at once to every product now in SortedList;
        /// products added later keep their own setting.
        /// </summary>
        public bool SkipDataCheckAll
        {
            get { return skipDataCheck; }
            set
            {
                skipDataCheck = value;
                ApplySkipDataCheckAll(value);
            }
        }

        private void ApplySkipDataCheckAll(bool skip)
        {
            // A null SortedList is treated as empty, so before GenerateSortList the setter only
            // stores the flag.
            foreach (AbstractPALProduct palObject in SortedList ?? Enumerable.Empty<AbstractPALProduct>())
            {
                palObject.SkipDataCheck = skip;
            }
        }
        public List<AbstractPALProduct>? SortedList { get; set; }

        public List<AbstractPALProduct>?[] Groups = new List<AbstractPALProduct>?[4];

        public List<AbstractPALProduct> GasConsoles = new List<AbstractPALProduct>();
        public List<AbstractPALProduct> PowerSupplies = new List<AbstractPALProduct>();
        public FoundCutGroups()
        {
            Groups[0] = new List<AbstractPALProduct>();
            Groups[1] = new List<AbstractPALProduct>();
            Groups[2] = new List<AbstractPALProduct>();
            Groups[3] = new List<AbstractPALProduct>();
        }

        /// <summary>
        /// Replaces SortedList with a fresh list rather than updating it, and a product placed in
        /// two groups appears twice.
        /// </summary>
        public void GenerateSortList()
        {
 
            SortedList = new List<AbstractPALProduct>();
            foreach (var group in Groups)
            {
                foreach (var item in group!)
                {
                    SortedList!.Add(item);
                }
            }

            // OrderByDescending is stable, so products with equal nodes keep their group order.
            // For example, group 0 holding node 3 and group 1 holding node 7 yields [7, 3].
            SortedList = SortedList.OrderByDescending(x => x.Node).ToList();
        }

        /// <summary>
        /// Appends to GasConsoles without clearing it, so calling again adds the same matches a
        /// second time.
        /// </summary>
        public void GenerateGasConsoleLilst(byte type)
        {
            foreach (var group in Groups)
            {
                foreach (var item in group!)
                {
                    if (item.Object == type)
                    {
                        GasConsoles.Add(item);
                    }
                }
            }
        }

        public void GeneratePowerSupplyList(byte type)
        {
            foreach (var group in Groups)
            {
                foreach (var item in group!)
                {
                    if (item.Object == type)
                    {
                        PowerSupplies.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Scans groups 0 to 3 in order and reports the first match, so a node present in several
        /// groups resolves to the lowest group.
        /// </summary>
        public bool FindPALIndex(byte node, out byte group, out byte index)
        {
            for (byte x = 0; x < Groups.Length; x++)
            {
                for (byte y = 0; y < Groups[x]!.Count; y++)
                {
                    if (Groups[x]![y].Node == node)
                    {
                        group = x;
                        index = y;
                        return true;
                    }
                }
            }
            // 255 in both outputs marks a node that was not found.
            index = 255;
            group = 255;
            return false;
        }
    }
}
