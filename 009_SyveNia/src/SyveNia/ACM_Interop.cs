/*
 * Declares the numeric vocabulary shared with the ACM side of the link. It holds a struct of 27
 * unsigned 16-bit settings, the message-ID enum, and a cdecl callback delegate that takes a 16-bit
 * data word and a message ID. PipesTask decodes the message ID from byte 3 of each incoming pipe
 * frame. None of these types hold logic. They fix numbers and layouts that other code must agree
 * on, so renumbering an enum member or reordering a struct field changes what those agreements
 * mean.
 */
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Collections.Concurrent;

namespace SyveNia
{
    /// <summary>
    /// Twenty-seven ushort fields in declaration order. A C# struct is sequentially laid out by
    /// default, so field order sets each value's offset if this struct is ever marshalled as a
    /// block.
    /// </summary>
    [ComVisible(false)]
    public struct ACM_PARAMS
    {
        public ushort MATERIAL;
        public ushort THICKNESS;
        public ushort CURRENT;
        public ushort PROCESS;
        public ushort PREFLOW_PSI;
        public ushort PLASMA_GAS;
        public ushort PLASMA_PSI;
        public ushort SHIELD_GAS;
        public ushort SHIELD_PSI;
        public ushort CUT_ARC_VOLTS;
        public ushort CUT_HGT;
        public ushort CUT_PIERCE_HGT;
        public ushort CUT_TRAVEL_SPEED;
        public ushort CUT_PIERCE_TIME;
        public ushort CUT_TRANSFER_HGT;
        public ushort MARK_ARC_VOLTS;
        public ushort MARK_HGT;
        public ushort MARK_PIERCE_HGT;
        public ushort MARK_TRAVEL_SPEED;
        public ushort MARK_PIERCE_TIME;
        public ushort MARK_TRANSFER_HGT;
        public ushort ARC_OFF_DELAY;
        public ushort VMD_PROCESS;
        public ushort PLASMA_GAS_MARK;
        public ushort PLASMA_PSI_MARK;
        public ushort SHIELD_GAS_MARK;
        public ushort SHIELD_PSI_MARK;
    }

    /// <summary>
    /// Values are explicit and not contiguous. For example, 58 and 63–100 have no member. PipesTask
    /// casts a raw frame byte to this type, so a byte with no named member still becomes an enum
    /// value, just one with no name. Members above 255, such as NONE, can never come from that
    /// single byte.
    /// </summary>
    [ComVisible(false)]
    public enum AcmMessageEnum
    {
        SET_MATERIAL = 1,
        SET_THICKNESS = 2,
        SET_CURRENT = 3,
        SET_CUT_PIERCE_TIME = 4,
        SET_PREFLOW_GAS = 5,
        SET_PREFLOW_PSI = 6,
        SET_PLASMA_GAS = 7,
        SET_PLASMA_PSI = 8,
        SET_SHIELD_GAS = 9,
        SET_SHIELD_PSI = 10,
        GET_THC_ARC_VOLTS = 11,
        GET_THC_PIERCE_HGT = 12,
        GET_THC_CUT_HGT = 13,
        GET_THC_TRANSFER_HGT = 14,
        SET_XY_CUTTING_TRAVEL_SPEED = 15,
        SET_XY_TORCH_BODY_MSW = 16,
        SET_XY_TORCH_BODY_LSW = 17,
        SET_XY_ELECTRODE_MSW = 18,
        SET_XY_ELECTRODE_LSW = 19,
        SET_XY_SWIRL_RING_MSW = 20,
        SET_XY_SWIRL_RING_LSW = 21,
        SET_XY_NOZZLE_MSW = 22,
        SET_XY_NOZZLE_LSW = 23,
        SET_XY_ASSEMBLY_MSW = 24,
        SET_XY_ASSEMBLY_LSW = 25,
        SET_XY_SHIELD_CAP_MSW = 26,
        SET_XY_SHIELD_CAP_LSW = 27,
        SET_XY_OUTER_CAP_MSW = 28,
        SET_XY_OUTER_CAP_LSW = 29,
        GET_PARAMATER = 30,
        GET_AGC_STATUS = 31,
        SET_PROCESS = 32,
        GET_SW_REV = 33,
        GET_CUT_CHART_REV = 34,
        GET_TOTAL_CUTS = 35,
        GET_BAD_CUTS = 36,
        RESET_PIERCE_COUNTER = 37,
        POWER_SUPPLY_ON = 38,
        POWER_SUPPLY_OFF = 39,
        GET_POWER_SUPPLY_STATUS_RS422 = 40,
        PERFORM_GAS_PURGE = 41,
        SET_CUT_ARC_VOLTS = 42,
        SET_CUT_HGT = 43,
        SET_CUT_PIERCE_HGT = 44,
        SET_CUT_TRAVEL_SPEED = 45,
        SAVE_CONFIG = 46,
        RESTORE_DEFAULTS = 47,
        USER_FILE_EXISTS = 48,
        SET_H17_MODE = 49,
        RELOAD_DEFAULTS = 50,
        SET_ARC_OFF_DELAY = 51,
        GET_MACHINE_TYPE = 52,
        SET_MARK_ARC_VOLTS = 53,
        SET_MARK_HGT = 54,
        SET_MARK_PIERCE_HGT = 55,
        SET_MARK_TRAVEL_SPEED = 56,
        SET_MARK_PIERCE_TIME = 57,
        SET_PROCESS_CONTROL = 59,
        GET_THC_MOTION_DELAY = 60,
        SET_CUT_TRANSFER_HGT = 61,
        SET_MARK_TRANSFER_HGT = 62,
        LOADBANK101_CHANGE_VIA_CAN = 101,
        LOADBANK102_CHANGE_VIA_CAN = 102,
        LOADBANK103_CHANGE_VIA_CAN = 103,
        LOADBANK104_CHANGE_VIA_CAN = 104,
        LOADBANK105_TESTIT_VIA_CAN = 105,
        LOAD_PLASMA_SETTINGS = 110,
        SET_THICKNESS_FL = 150,
        SET_THICKNESS_FH = 151,
        DISABLE_DISPENSE_ADDITIVE = 152,
        ACM_TRANSFER_HEIGHT = 224,
        ACM_PIERCE_TIME = 225,
        ACM_ARC_VOLTAGE = 226,
        ACM_PIERCE_HEIGHT = 227,
        ACM_CUT_HEIGHT = 229,
        LOOPBACK = 253,
        NODE_FOCUS = 254,
        NONE = 65534,
    }
    /// <summary>
    /// Cdecl calling convention, so an instance can be handed to unmanaged code as a function
    /// pointer that passes a data word and a message ID.
    /// </summary>
    [ComVisible(false)]
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate object FunctionPtr(ushort data, AcmMessageEnum message);
}
