/*
 * Collects products into four fixed groups, then builds three things from them: a node-ordered
 * flat list, lists filtered by type code, and a lookup of a node's group and position. Groups must
 * be filled before GenerateSortList is called. SkipDataCheckAll only reaches the products once
 * SortedList exists; before that, setting it just stores the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NordaRel
{
    public class FoundCutGroups
    {
        /// <summary>
        /// Used for tranmessions.
        /// </summary>
        public List<AbstractPALProduct> SortedList { get; set; } = null;

        /// <summary>
        /// There are always exactly four lists, each created in the constructor so none is null;
        /// the generators and the lookup walk them in index order.
        /// </summary>
        public List<AbstractPALProduct>[] Groups = new List<AbstractPALProduct>[4];

        public List<AbstractPALProduct> GasConsoles = new List<AbstractPALProduct>();
        public List<AbstractPALProduct> PowerSupplies = new List<AbstractPALProduct>();

        private bool skipDataCheck = true;

        public FoundCutGroups()
        {
            Groups[0] = new List<AbstractPALProduct>();
            Groups[1] = new List<AbstractPALProduct>();
            Groups[2] = new List<AbstractPALProduct>();
            Groups[3] = new List<AbstractPALProduct>();
        }

        public bool SkipDataCheckAll {
            get
            {
                return skipDataCheck;
            }
            set
            {
                skipDataCheck = value;
                // Pushes the new flag to every product in SortedList; if the list has not been
                // generated yet, only the backing field changes.
                ApplySkipDataCheckAll(value);
            }
        }

        private void ApplySkipDataCheckAll(bool skip)
        {
            if (SortedList == null)
            {
                return;
            }

            foreach (var item in SortedList)
            {
                item.SkipDataCheck = skip;
            }
        }

        public void GenerateSortList()
        {
            // Replaces any previous list on every call, then sorts highest node first; for
            // example, nodes 3, 10 and 7 become 10, 7, 3.
            SortedList = new List<AbstractPALProduct>();

            foreach (var item in Groups)
            {
                foreach (var item2 in item)
                {
                    SortedList.Add(item2);
                }
            }

            // order by Node.
            SortedList = SortedList.OrderByDescending(x => x.Node).ToList();
        }

        /// <summary>
        /// Adds products whose Object equals the given type code to GasConsoles without clearing it
        /// first, so calling it again adds the same products again.
        /// </summary>
        public void GenerateGasConsoleLilst(byte type)
        {
            foreach (var item in Groups)
            {
                foreach (var item2 in item)
                {
                    if (item2.Object == type)
                    {
                        GasConsoles.Add(item2);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same scan as the gas console list, collecting matches into PowerSupplies, which
        /// is likewise never cleared here.
        /// </summary>
        public void GeneratePowerSupplyList(byte type)
        {
            foreach (var item in Groups)
            {
                foreach (var item2 in item)
                {
                    if (item2.Object == type)
                    {
                        PowerSupplies.Add(item2);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first match, scanning group 0 upward. For example, node 5 stored second in
        /// group 2 gives group 2, index 1. When nothing matches, both outputs are 255 and the
        /// result is false.
        /// </summary>
        public bool FindPALIndex(byte node, out byte group, out byte index)
        {
            for (byte i = 0; i < Groups.Length; i++)
            {
                for (byte j = 0; j < Groups[i].Count; j++)
                {
                    if (Groups[i][j].Node == node)
                    {
                        group = i;
                        index = j;
                        return true;
                    }
                }
            }

            index = 255;
            group = 255;
            return false;
        }
    }
}
