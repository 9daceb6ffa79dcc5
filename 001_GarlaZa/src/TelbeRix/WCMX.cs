/*
 * Defines two enums. _WCMXEnum is a list of named slots numbered implicitly from 0, and its name
 * suffixes use the same type tags as the PatternBufferInterface callbacks. RT_FRAMING holds three
 * explicitly numbered codes.
 */
using ZalteNex;

namespace TelbeRix
{   
    public enum _WCMXEnum {
        /// <summary>
        /// Values come only from position: DevicePalID_U8 is 0 and each later member adds 1.
        /// Because of this, each R name's number equals its value (R6_U8 is 6, R50_U8 is 50), and
        /// inserting or removing a member shifts every later value.
        /// </summary>
        DevicePalID_U8,
        PalVersion_U32,
        R2_U8,
        AppVersion_U64,
        UpdateVersion_U64,
        UpdateStatus_U8,
        R6_U8,
        R7_U8,
        R8_U8,
        R9_U8,
        JobServerIP_U32,
        JobServerPort_U16,
        CurrentJobChanged_U8,
        R13_U8,
        R14_U8,
        R15_U8,
        R16_U8,
        R17_U8,
        R18_U8,
        R19_U64,
        R20_U64,
        R21_U64,
        R22_U64,
        R23_U8,
        R24_U8,
        R25_U8,
        IsMaster_S8,
        BusMode_S8,
        Node_S8,
        CutGroup_S8,
        R30_U8,
        CurrentBusError_U32,
        R32_U8,
        RtBaudRateMB_U32,
        DisconnectCount_U8,
        R35_U8,
        R36_U8,
        R37_U8,
        R38_U8,
        R39_U8,
        R40_U8,
        R41_U8,
        R42_U8,
        R43_U8,
        R44_U8,
        R45_U8,
        R46_U8,
        R47_U8,
        R48_U8,
        AppError_U64,
        R50_U8,
        TimeStamp_F64,
        CurrentSetpoint_F64,
        ActualCurrent_F64,
        ShieldSetpoint_F64,
        ActualShieldPressure_F64,
        PreflowSetpoint_F64,
        PostflowSetpoint_F64,
        PlasmaSetpoint_F64,
        PlasmaPressure_F64,
        CanVoltage_F64,
        CncVoltage_S64,
        CurrentScale_S64,
        ShieldControlSignal_S64,
        PrePostControlSignal_S64,
        PlasmaControlSignal_S64,
        alt_S64,
        /// <summary>
        /// EOE is 67, which equals the number of members before it, because no member here has an
        /// explicit value.
        /// </summary>
        EOE,
    }
}

namespace GarlaZa
{
    /// <summary>
    /// Unlike _WCMXEnum, these values are set explicitly, so reordering the members leaves them
    /// unchanged.
    /// </summary>
    public enum RT_FRAMING
    {
        RT_NO_ERROR = 0,
        RT_ENVELOP_INFRAME = 1,
        RT_BYTE_STUFF = 2,
    }
}
