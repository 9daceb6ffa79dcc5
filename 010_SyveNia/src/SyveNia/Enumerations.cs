/*
 * Two numeric enumerations live here. GasType numbers single gases from 1 to 5. GasComboTypes
 * numbers pairs of gases, with NA as 0 and a sentinel at 0xFF.
 */
using GarraRenLib;

namespace SyveNia
{
    public class Enumerations
    {

        public enum GasType
        {
            /// <summary>
            /// Nitrogen
            /// </summary>
            GT_N2 = 1,
            /// <summary>
            /// Oxygen
            /// </summary>
            GT_O2 = 2,
            /// <summary>
            /// Hydrogen
            /// </summary>
            GT_H17 = 3,
            /// <summary>
            /// Air
            /// </summary>
            GT_Air = 4,
            /// <summary>
            /// Argon
            /// </summary>
            GT_Argon = 5
        }

        public enum GasComboTypes : int
        {
            NA = 0,
            /// <summary>
            /// The members after NA take implicit values from 1 upward, up to N2_H2O as 10.
            /// Inserting a member shifts every later value.
            /// </summary>
            Air_Air,
            O2_Air,
            Air_N2,
            O2_O2,
            H17_N2,
            N2_Air,
            N2_N2,
            Argon_Air,
            Air_H2O,
            N2_H2O,
            MAX_TYPES = 0xFF

        }
    }
}
