/*
 * Lookup tables that map unit suffixes to a UnitClass and gas names to InputGases; the three gas
 * names are also exposed as fields so that callers use the same keys.
 */
using System.Collections.Generic;

namespace GarraRen
{
    public static class ProcessUnits
    {
        /// <summary>
        /// Keys are lower case, and the dictionary uses the default case-sensitive comparer, so
        /// "MM" finds nothing.
        /// </summary>
        public static readonly Dictionary<string, UnitClass> DefinedUnit = new Dictionary<string, UnitClass>() 
        { { "in", UnitClass.IMPERIAL }, { "mm", UnitClass.METRIC }, { "psi", UnitClass.IMPERIAL }, { "bar", UnitClass.METRIC }, { "ipm", UnitClass.IMPERIAL }, { "mpm", UnitClass.METRIC } , { "ga",UnitClass.IMPERIAL}, { "msec", UnitClass.TIME },{ "sec", UnitClass.TIME } };
        public static readonly string KeyO2 = "Oxygen";
        public static readonly string KeyAir = "Air";
        public static readonly string KeyN2 = "Nitrogen";
        public static readonly Dictionary<string, InputGases> DefinedGases = new Dictionary<string, InputGases>() { { KeyO2, InputGases.O2 }, { KeyAir, InputGases.Air }, { KeyN2, InputGases.N2 } };
    }
}
