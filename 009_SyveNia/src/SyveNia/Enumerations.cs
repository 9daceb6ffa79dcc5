/*
 * Declares two enums used as gas and gas-pairing codes; the enclosing class has only an empty
 * constructor.
 */
namespace SyveNia
{
    public class Enumerations
    {
        public enum GasType
        {
            GT_N2 = 1,
            GT_O2 = 2,
            GT_H17 = 3,
            GT_Air = 4,
            GT_Argon = 5,
        }
        /// <summary>
        /// Each name pairs two gases joined by an underscore, with NA as zero.
        /// </summary>
        public enum GasComboTypes
        {
            NA = 0,
            Air_Air = 1,
            O2_Air = 2,
            Air_N2 = 3,
            O2_O2 = 4,
            H17_N2 = 5,
            N2_Air = 6,
            N2_N2 = 7,
            Argon_Air = 8,
            Air_H2O = 9,
            N2_H2O = 10,
            MAX_TYPES = 0x0FF,
        }

        public Enumerations()
        {
        }
    }
    
}
