using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace CLClient {
    /// <summary>
    /// Smooths a stream of 16-bit samples with an exponential moving average. The state is kept
    /// with three fractional bits, and each call mixes in the new sample with weight 1/2^FilterLen.
    /// Use one instance per signal, because the state carries over between calls.
    /// </summary>
    class CLFilters {

        /// <summary>
        /// Sets how strongly samples are smoothed: each call computes state = (state*(2^FilterLen -
        /// 1) + sample*8) / 2^FilterLen. The default of 4 gives the new sample a weight of 1/16. A
        /// value of 0 makes the output equal the input. A change takes effect on the next call.
        /// </summary>
        public byte FilterLen { get; set; } = 4;

        /// <summary>
        /// Filter state scaled by 8, so its low three bits are a fraction. With 16-bit inputs it
        /// stays below 65535*8, under 2^19.
        /// </summary>
        private uint iData = 0;

        /// <summary>
        /// Hidden so that every filter must be created with a starting value.
        /// </summary>
        private CLFilters () { }

        public CLFilters (byte initialVal) {
            // Seeds the state at initialVal*8, so early outputs start near initialVal instead of
            // climbing up from zero. Being a byte, the seed is limited to 0..255.
            iData = (uint) initialVal << 3;
        }

        /// <summary>
        /// Worked trace with FilterLen 4 and a seed of 0, fed the sample 100: iTmp32 = 800, the
        /// state becomes (0*15 + 800) &gt;&gt; 4 = 50, and the method returns 50 &gt;&gt; 3 = 6. A
        /// second 100 gives (50*15 + 800) &gt;&gt; 4 = 96, which returns 12. The output creeps
        /// toward 100 by roughly 1/16 of the remaining gap per call.
        /// </summary>
        public UInt16 Q13P3_RollingLPF (UInt16 GetRawData) {
            // Filter Data
            uint iTmp32 = GetRawData;
            // Scaling the sample by 8 keeps three fractional bits, so the truncating divide below
            // loses less precision.
            iTmp32 <<= 3;
            // Multiplies the old state by 2^FilterLen - 1 using a shift and a subtract. With state
            // under 2^19, FilterLen up to 13 keeps this shift inside 32 bits.
            iData = ( iData << FilterLen ) - iData;
            iData += iTmp32;
            // Divides by 2^FilterLen. The fraction is truncated, and the three bits kept from the
            // scaling soften this.
            iData >>= FilterLen;
            // convert to unsigned 13.3 fix point format
            UInt16 iTmp8 = (UInt16) ( iData >> 3 );
            // Bit 2 is the 0.5 place of the three-bit fraction, so the result rounds to the
            // nearest whole unit with halves going up. For example, a state of 52 (6.5) returns 7.
            if ( ( iData & 0x00000004 ) == 0x00000004 ) {
                iTmp8++;
            }
            return iTmp8;
        }
    }

    /// <summary>
    /// Process-wide table that maps every code of four error enums to a combination of
    /// ClModelErrorFlags. The flags say how each error is to be handled. The tables stay empty
    /// until Initilize fills them, which the Instance getter does on first access, so callers
    /// should go through Instance.
    /// </summary>
    public sealed class ClModelErrors {
        /// <summary>
        /// After Initilize, each of these dictionaries holds a key for every value of its enum. A
        /// lookup by any defined code therefore finds an entry, and codes not singled out map to
        /// NONE.
        /// </summary>
        private Dictionary<MI_ERR_TYPES, ClModelErrorFlags> miErrors = new();
        private Dictionary<MODEL_ERR_TYPES, ClModelErrorFlags> modelErrors = new();
        private Dictionary<FLGC_ERROR_CODES, ClModelErrorFlags> flgcErrors = new();
        private Dictionary<FL300HD_ERROR_CODES, ClModelErrorFlags> fl3hdErrors = new();
        /// <summary>
        /// Receives a copy of flgcErrors' final flags at the end of Initilize. No property exposes
        /// it.
        /// </summary>
        private Dictionary<FLGC_ERROR_CODES, ClModelErrorFlags> apcErrors = new();
        /// <summary>
        /// Returns the live dictionary rather than a copy, so anything a caller writes changes the
        /// table for every user of Instance.
        /// </summary>
        public Dictionary<MI_ERR_TYPES,ClModelErrorFlags> MIErrors { get=> miErrors; }
        public Dictionary<MODEL_ERR_TYPES, ClModelErrorFlags> ModelErrors { get => modelErrors; }
        public Dictionary<FLGC_ERROR_CODES, ClModelErrorFlags> FlgcErrors { get => flgcErrors; }
        public Dictionary<FL300HD_ERROR_CODES, ClModelErrorFlags> Fl3hdErrors { get => fl3hdErrors; }
        /// <summary>
        /// Leaves all tables empty. An object made here, rather than through Instance, has no
        /// entries until Initilize runs on it.
        /// </summary>
        public ClModelErrors() {

        }

        /// <summary>
        /// Returns one element per named constant of enum T. An enum with two names for the same
        /// value would yield it twice, and the Add calls in Initilize would then throw.
        /// </summary>
        private static IEnumerable<T> GetValues<T> () {
            
            return Enum.GetValues( typeof( T ) ).Cast<T>();
        }
        /// <summary>
        /// Guards against a second fill. Initilize uses Dictionary.Add, which throws
        /// ArgumentException for a key already present, so a second run would fail on its first
        /// Add.
        /// </summary>
        bool initilized = false;
        /// <summary>
        /// Fills each table in the same way: every enum value is added as NONE, then chosen codes
        /// are overwritten through the indexer, group by group, with the flag combination held in
        /// flag. The NONE pass must run before the overrides, since running Add after them would
        /// throw on keys the overrides already hold. The last assignment to a code decides its
        /// flags.
        /// </summary>
        internal void Initilize () {
            var mI_ERR_TYPESenumValues = GetValues<MI_ERR_TYPES>();
            var mODEL_ERR_TYPESs = GetValues<MODEL_ERR_TYPES>();
            var fLGC_ERROR_CODES = GetValues<FLGC_ERROR_CODES>();
            var fL300HD_ERROR_CODES = GetValues<FL300HD_ERROR_CODES>();
            foreach ( var item in mI_ERR_TYPESenumValues ) {
                miErrors.Add( item, ClModelErrorFlags.NONE );
            }
            // Only the two connection errors of the first enum get a flag, SYSTEM_OFF alone.
            var flag = ClModelErrorFlags.SYSTEM_OFF;
            miErrors[MI_ERR_TYPES.ERR_CL_CONNECT_FAILED] = flag;
            miErrors[MI_ERR_TYPES.ERR_CL_CONNECTION_LOST] = flag;

            foreach ( var item in mODEL_ERR_TYPESs ) {
                modelErrors.Add( item, ClModelErrorFlags.NONE );
            }
            // Low and high gas pressure and low coolant flow share this four-flag set.
            flag = ClModelErrorFlags.SYSTEM_OFF | ClModelErrorFlags.PROHIBIT_CUT | ClModelErrorFlags.STOP_CUT |
                ClModelErrorFlags.COND_STOP;
            modelErrors[MODEL_ERR_TYPES.ERR_N2_PRES_LOW] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_O2_PRES_LOW] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_AIR_PRES_LOW] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_ARGON_PRES_LOW] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_H17_PRES_LOW] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_N2_PRES_HIGH] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_O2_PRES_HIGH] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_AIR_PRES_HIGH] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_ARGON_PRES_HIGH] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_H17_PRES_HIGH] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_COOLANT_UNDER_MIN_FLOW ] = flag;

            // Same set as above, except VISUAL_ALERT replaces COND_STOP.
            flag = ClModelErrorFlags.SYSTEM_OFF | ClModelErrorFlags.PROHIBIT_CUT | ClModelErrorFlags.STOP_CUT |
                ClModelErrorFlags.VISUAL_ALERT;
            modelErrors[MODEL_ERR_TYPES.ERR_FL_ALREADY_ON] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_REBOOT_REQUIRED] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_INVALID_CHART_FORMAT] = flag;
            modelErrors[MODEL_ERR_TYPES.ERR_INVALID_SHIELD_SELECTION ] = flag;
            foreach ( var item in fLGC_ERROR_CODES ) {
                // Defaults every FLGC code to NONE before the groups below override them.
                flgcErrors.Add( item, ClModelErrorFlags.NONE );
            }
            //ERR_TCA_INIT_UART_FAILED is not used
            flag = ClModelErrorFlags.SYSTEM_OFF | ClModelErrorFlags.PROHIBIT_CUT |
                   ClModelErrorFlags.STOP_CUT | ClModelErrorFlags.COND_STOP | ClModelErrorFlags.VISUAL_ALERT;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_SET_DIRECTION_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_SET_POLARITY_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_READ_ERROR] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_DATA_ERROR] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_SETUP_REGISTER_READ_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_REGISTER_READ_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_SET_OUTPUTS_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_INPUT_READ_ERROR] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_INAVLID_DEVICE_ID] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TCA_CANNOT_ALLOCATE_MEMORY] = flag;

            flgcErrors[FLGC_ERROR_CODES.ERR_DIO_GPIO_IN_FABRIC] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_DIO_GPIO_OUT_FABRIC] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_DIO_INVALID_PHY_DI_REQ] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_DIO_GPIO_FAILED] = flag;

            flgcErrors[FLGC_ERROR_CODES.ERR_TMR_INIT_ERROR] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TMR_CONNECTING_INT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TMR_TICK_TABLE_FULL] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TMR_SYSTEM_TICK_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_TMR_FRT_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MCP_SET_DAC_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MCP_REGISTER_READ_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MCP_SETUP_REGISTER_READ_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MCP_INVALID_DAC_PROFILE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MCP_SELECT_VREF_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MCP_SELECT_GAIN_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MCP_MEMORY_ALLOCATION] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_ADC_WRITE_CONFIG] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_ADC_REGISTER_READ_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_ADC_SETUP_REGISTER_READ_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_ADC_READ_ERROR] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_GC_CANNOT_CREATE_GAS_OBJECT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_INVALID_PLASMA_GAS_PRESSURE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_INVALID_SHIELD_GAS_PRESSURE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_INVALID_PREFLOW_GAS_PRESSURE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_INVALID_POSTFLOW_GAS_PRESSURE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_UNDEF_PREFLOW_PRESSURE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_UNDEF_SHIELD_PRESSURE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_INVALID_WATTER_PRESSSURE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_SV_INITIALISATION_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_SV_CONFIGURATION_FAILED] = flag;
            // Purging-pressure codes only block and stop cutting, without SYSTEM_OFF.
            flag = ClModelErrorFlags.PROHIBIT_CUT | ClModelErrorFlags.STOP_CUT;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_PURGING_PLASMA_PRESSURE_TOO_LOW] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_PURGING_SHIELD_PRESSURE_TOO_LOW] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_PURGING_MARKING_PRESSURE_TOO_LOW] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_APC_PURGING_WATER_PRESSURE_TOO_LOW] = flag;
            // Storage and register errors pair PROHIBIT_CUT with COND_STOP.
            flag = ClModelErrorFlags.PROHIBIT_CUT| ClModelErrorFlags.COND_STOP;
            flgcErrors[FLGC_ERROR_CODES.ERR_FRAM_WRITE_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_FRAM_WRITE_BLOCK_TOO_BIG] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_FRAM_INVALID_DATA_BLOCK] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_FRAM_INVALID_WRITE_ADDRESS] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_FRAM_INVALID_READ_ADDRESS] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_FRAM_READ_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_FRAM_HEAP_ERROR] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_FRAM_RD_WRITE_FAILED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_FRAM_READ_BLOCK_TOO_BIG] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_READ_DI_REQ] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_READ_DO_REQ] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_READ_AI_REQ] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_READ_AO_REQ] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_DI_WRITE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_DO_WRITE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_AI_WRITE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_AO_WRITE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_READ_CMD] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_INVALID_WRITE_CMD] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_HEAP_ERROR] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_REG_CRC] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_PURGING] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_IIR_TOO_MANY_COEFFICIENTS] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_IIR_INVALID_FILTER_OBJECT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_IIR_INVALID_IIR_ORDER] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_IIR_TOO_FEW_COEFFICIENTS] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_IIR_INVALID_IIR_DCGAIN] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_IIR_INVALID_IIR_COEEFICIENT] = flag;
            // Curve-fit and waypoint errors get PROHIBIT_CUT alone.
            flag = ClModelErrorFlags.PROHIBIT_CUT;
            flgcErrors[FLGC_ERROR_CODES.ERR_MA_INSUFFICIENT_POINTS] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MA_POLYNOMIAL_ORDER_TOO_LARGE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MA_SINGULAR_MATRICES_INVALID] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_MA_FPC_COEFFICIENT_ERROR] = flag;

            flgcErrors[FLGC_ERROR_CODES.ERR_EX_INVALID_WAYPOINTS] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_LOST_Y_VALUE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_PURGE_GASES_BEFORE_FIRST_CUT] = flag;
            // Errors raised during a cut get STOP_CUT alone.
            flag = ClModelErrorFlags.STOP_CUT;
            flgcErrors[FLGC_ERROR_CODES.ERR_CAN_TX_BUSY_ERROR] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_OCV_TIMEOUT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_PLASMA_TRACKING] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_POSTFLOW_TRACKING] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_PREFLOW_TRACKING] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_SHIELD_TRACKING] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_CNC_START_DEASSERTED] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_BOOST_ABORT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_ARC_HOLD_TIMEOUT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_APC_PLASMA_START_TIMEOUT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_APC_WATER_COMMAND_TIMEOUT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_START_PROHIBITED] = flag;
            // Assigned directly, so flag keeps its STOP_CUT value. The next line replaces flag
            // anyway.
            flgcErrors[FLGC_ERROR_CODES.ERR_EX_REMOTE_POWER_OFF] = ClModelErrorFlags.SYSTEM_OFF;
            flag = ClModelErrorFlags.PROHIBIT_CUT;
            //ERR_DPP_HEARTBEAT_TIMEOUT = no used
            flgcErrors[FLGC_ERROR_CODES.ERR_RT_CONNECTION_DOWN] = flag;
            //ERR_GCA_INSTALLATION_TEST_FAILED no used
            flag = ClModelErrorFlags.SYSTEM_OFF;
            // These three codes are the only RTC errors marked SYSTEM_OFF.
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_FAILED_TO_INIT_UART] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_FAILED_TO_CONNECT_UART_INTERRUPT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_TX_RX_LOOP_BACK_FAILED] = flag;
            flag =  ClModelErrorFlags.STOP_CUT;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_QUEUE_BUFFER_FULL] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_QUEUE_BUFFER_EMPTY] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_TRANSMIT_QUEUE_FAILED_TO_INIT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_RECEIVE_QUEUE_FAILED_TO_INIT] = flag;
            flag = ClModelErrorFlags.STOP_CUT;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_QUEUE_BUFFER_FULL] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_QUEUE_BUFFER_EMPTY] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_TRANSMIT_QUEUE_FAILED_TO_INIT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_RECEIVE_QUEUE_FAILED_TO_INIT] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_INVALID_RX_FRAME] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_INVALID_TX_FRAME] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_INVALID_SOF] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_INVALID_FURNCTION_CODE] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_DATA_RX_OVERRUN] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_RX_BUFFER_EMPTY] = flag;
            flgcErrors[FLGC_ERROR_CODES.ERR_RTC_NO_RX_DATA] = flag;
            // Runs after every FLGC assignment, so apcErrors receives the final flags. The values
            // are enum values, so later edits to flgcErrors do not reach apcErrors.
            foreach ( var item in flgcErrors ) {
                apcErrors.Add( item.Key, item.Value );
            }
            foreach ( var item in fL300HD_ERROR_CODES ) {
                // Defaults every FL300HD code to NONE before the overrides.
                fl3hdErrors.Add( item, ClModelErrorFlags.NONE);
            }
            flag = ClModelErrorFlags.PROHIBIT_CUT | ClModelErrorFlags.COND_STOP;
            fl3hdErrors[FL300HD_ERROR_CODES.SAFETY_CIRCUIT_NOT_READY ] = flag;
            flag = ClModelErrorFlags.SYSTEM_OFF | ClModelErrorFlags.STOP_CUT;
            fl3hdErrors[FL300HD_ERROR_CODES.COOLER_LEVEL_FAULT] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.COOLER_FLOW_FAULT] = flag;
            flag = ClModelErrorFlags.SYSTEM_OFF | ClModelErrorFlags.PROHIBIT_CUT | ClModelErrorFlags.STOP_CUT |
                ClModelErrorFlags.COND_STOP;
            fl3hdErrors[FL300HD_ERROR_CODES.COOLANT_TEMPERATURE_TOO_HIGH ] = flag;
            // flag already contains SYSTEM_OFF, so it stays the four-flag set. The overpressure
            // codes therefore get the same flags as COOLANT_TEMPERATURE_TOO_HIGH.
            flag |= ClModelErrorFlags.SYSTEM_OFF;
            fl3hdErrors[FL300HD_ERROR_CODES.AIR_OVERPRESSURE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.N2_OVERPRESSURE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.O2_OVERPRESSURE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.H17_OVERPRESSURE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.AR_OVERPRESSURE ] = flag;

            // Switchboard, secondary-side and board faults get PROHIBIT_CUT alone.
            flag = ClModelErrorFlags.PROHIBIT_CUT;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_MISSING ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_A_FAULT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_A_THERMAL_ERROR ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_A_THERMISTOR_NOT_CONNECTED ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_A_PRIMARY_OVER_CURRENT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_A_CAP_OVER_VOLTAGE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_A_CAP_UNDER_VOLTAGE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_A_SOFTSTART_ERROR ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_B_FAULT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_B_THERMAL_ERROR ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_B_PRIMARY_OVER_CURRENT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_B_CAP_OVER_VOLTAGE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_B_CAP_UNDER_VOLTAGE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_B_SOFTSTART_ERROR ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_C_FAULT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_C_THERMAL_ERROR ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_C_PRIMARY_OVER_CURRENT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_C_CAP_OVER_VOLTAGE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_C_CAP_UNDER_VOLTAGE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SWITCHBOARD_C_SOFTSTART_ERROR ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SECONDARY_OVER_CURRENT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SECONDARY_OVER_POWER ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.SECONDARY_OVER_VOLTAGE ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.GAS_MUX_MISSING ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.POWER_SOURCE_FAULT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.THERMAL_FAULT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.HIGH_CAP_VOLTAGE_DIFFERENTIAL ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.PILOT_BOARD_FAULT ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.CAN_FAULT ] = flag;

            // The two coolant-flow anomalies block cutting and raise a visual alert, without
            // stopping a cut in progress.
            flag = ClModelErrorFlags.PROHIBIT_CUT |
                ClModelErrorFlags.VISUAL_ALERT;
            fl3hdErrors[FL300HD_ERROR_CODES.HIGH_COOLANT_FLOW ] = flag;
            fl3hdErrors[FL300HD_ERROR_CODES.FLOW_WITHOUT_ACTIVE_PUMP ] = flag;
        }
        /// <summary>
        /// Created empty when the class is first used. The getter below fills it.
        /// </summary>
        private static readonly ClModelErrors instance = new ClModelErrors();
        public static  ClModelErrors Instance {
            get {
                // Sets the flag before filling, so every later access returns the same object
                // without running Initilize again.
                if ( !instance.initilized ) {
                    instance.initilized = true;
                    instance.Initilize();
                }
                return instance;
            }
        }
    }

    /// <summary>
    /// Holds a UDP socket for the client.
    /// </summary>
    class CLUClient {

        UdpClient uDPClient;
        public CLUClient(System.Net.IPEndPoint endpoint ) {
            // UdpClient(IPEndPoint) binds to that local address and port. It throws
            // SocketException when the bind fails, for example when the port is already in use.
            uDPClient = new UdpClient( endpoint );
        }
    }
}
