/*
 * Groups the gas enumerations as nested types of an otherwise empty class.
 */
namespace SyveNia
{
    public class Enumerations
    {
        public Enumerations()
        {
        }
        public enum GasComboTypes
        {
            NA = 0x00,
            /// <summary>
            /// Values count up from NA, so Air_Air is 1 and N2_H2O is 10.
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
        public enum GasType { GT_N2 = 1, GT_O2, GT_H17, GT_Air, GT_Argon };

    }
}
