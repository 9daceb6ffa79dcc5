/*
 * Protocol constants: bus error codes, framing bytes, frame-type (ILK) codes, verbosity flags,
 * firmware-info indices, bus modes and expected frame lengths. The framing bytes match what
 * completeToStream writes. Several frame classes test ILK values by numeric range, so the order of
 * those codes matters.
 */
namespace ZalteNex
{
    /// <summary>
    /// Numbered from 0 in declaration order, so inserting a member shifts every later value.
    /// </summary>
    public enum CL_BUS_ERRORs
    {
        CL_NO_ERROR,
        CL_MASTER_LOST_ERROR,
        CL_FRAME_ERROR,
        CL_CHECK_ERROR,
        CL_PORT_BYTE_OVERRUN_ERROR,
        CL_PORT_OVERRUN_ERROR,
        CL_PORT_TXFULL_ERROR,
        CL_PARSER_OVERRUN_ERROR
    };

    /// <summary>
    /// 0x7E both opens and closes a frame, so SOF and EOF share a value. Inside a frame, 0x7E is
    /// sent as ESC then ESC7E (7D 5E), and 0x7D as ESC then ESC7D (7D 5D).
    /// </summary>
    public enum FrameBytes
    {
        MIN_FRAME = 4,
        SOF = 0x7E,
        EOF = 0x7E,
        ESC = 0x7D,
        ESC7D = 0x5D,
        ESC7E = 0x5E
    };

    public enum ENUM_ILK
    {
        CL_HB_FRAME = 0,
        CL_MAC_FRAME = 0x01,
        
        CL_OFF_FRAME = 0x0B,
        CL_ACK_FRAME = 0x0C,
        CL_NACK_FRAME = 0x0D,
        CL_SYNC_FRAME = 0x0E,
        CL_ERROR_FRAME = 0x11,
        
        CL_REGISTER_FRAME = 0x13,

        /// <summary>
        /// Typed data frames, 0x14 to 0x1D, one per numeric type, as written by the CLDataTFrame
        /// overloads.
        /// </summary>
        CL_TU8_FRAME = 0x14,
        CL_TS8_FRAME = 0x15,
        CL_TU16_FRAME = 0x16,
        CL_TS16_FRAME = 0x17,
        CL_TU32_FRAME = 0x18,
        CL_TS32_FRAME = 0x19,
        CL_TU64_FRAME = 0x1A,
        CL_TS64_FRAME = 0x1B,
        CL_TF32_FRAME = 0x1C,
        CL_TF64_FRAME = 0x1D,

        /// <summary>
        /// Query range 0x1E to 0x27. CLDataQFrame and CLRegisterFrame accept a type only between
        /// CL_QU8_FRAME and CL_QF64_FRAME, so any code placed inside that span is accepted too.
        /// </summary>
        CL_QU8_FRAME = 0x1E,
        CL_QS8_FRAME = 0x1F,
        CL_QU16_FRAME = 0x20,
        CL_QS16_FRAME = 0x21,
        CL_QU32_FRAME = 0x22,
        CL_QS32_FRAME = 0x23,
        CL_QU64_FRAME = 0x24,
        CL_QS64_FRAME = 0x25,
        CL_QF32_FRAME = 0x26,
        CL_QF64_FRAME = 0x27,

        CL_SND_FRAME = 0xDF,
        CL_APP_FIRMWARE_REQUEST = 0xE0,
        CL_APP_LEGACY_G2P3OS_REQUEST = 0xE1,
        
        CL_MASTER_TEST = 0xF0,
        CL_MASTER_TEST_RESPONSE = 0xF1,
        
        CLD_PAIR_MAC_DATAGRAM = 0xF4,
        CLD_ACTIVATE_DATAGRAM = 0xF6,
        CLD_NODE_LED_DATAGRAM = 0xF7,
        CLD_NODE_RECONFIGURE = 0xF8,
        CLD_NODE_DATAGRAM = 0xF9,
        CLD_START_DATAGRAM = 0xFA,

        CL_EOE = 0xFB,
    };

    public enum FieldAccess
    {
        N,
        R,
        W,
        RW
    };

    public enum ENUM_SYNC_OPCODES
    {
        SYNC_SYSTEM_RESET_TIMERS,
        SYNC_SYSTEM_CLEAR_ERRORS
    };

    /// <summary>
    /// Bit flags combined with OR. VerboseConsole and VerboseFile sit above the low component bits.
    /// </summary>
    public enum VerL {   
        VerboseNone      = 0x0000,
        VerboseApp       = 0x0001,
        VerboseDiscovery = 0x0002,
        VerboseListener  = 0x0004,
        VerboseServer    = 0x0008,
        VerboseClinet    = 0x0010,
        VerbosePatternBuf = 0x0020,
        VerboseConnection = 0x0040,
        VerbosePal       = 0x0080,
        VerboseID      = 0x0100,

        VerboseConsole    = 0x1000,
        VerboseFile    = 0x2000,
        /// <summary>
        /// The complement of the console bit, to be AND-ed in to clear it. As an int it is -4097
        /// (0xFFFFEFFF).
        /// </summary>
        VerboseNoConsole = ~0x1000,
        /// <summary>
        /// Sets all sixteen low bits, including the console and file bits.
        /// </summary>
        VerboseAll       = 0xFFFF
    };

    public enum FIRMWARE_INFO_INDEX
    {
        FULLNAME = 0,
        NAME,
        VER_MAJOR,
        VER_MINOR,
        VER_BUILD,
        VER_REVISION,
        FILE_EXTENSION,
        FILE_LENGTH_asSTR,
        /// <summary>
        /// Equals the number of entries before it (8), so it can serve as an array size.
        /// </summary>
        EOE,
    };

    public enum EnumBusModes
    {
        CL_BM_NONOP      = 0x00,
        CL_BM_PREOP_NRT  = 0x01,
        CL_BM_PREOP_RT   = 0x02,
        CL_BM_OP         = 0x03,
        CL_BM_DISCOVERY   = 0x7F
    };
}

/// <summary>
/// Expected frame sizes before byte stuffing, delimiters included. The class is declared in the
/// global namespace. Example: CLDataTU16Length of 7 is start flag, ILK, two node/address bytes, two
/// value bytes and end flag.
/// </summary>
public static class ClFrameLengths
{
    public const uint CLHBLength = 3;
    public const uint CLOffLength = 4;
    public const uint CLAckLength = 4;
    public const uint CLNackLength = 4;
    public const uint CLSyncLength = 6;
    public const uint CLErrorLength = 6;
    public const uint CLDataHeaderLength = 5;
    public const uint CLDataTU8Length = 6;
    public const uint CLDataTS8Length = 6;
    public const uint CLDataTU16Length = 7;
    public const uint CLDataTS16Length = 7;
    public const uint CLDataTU32Length = 9;
    public const uint CLDataTS32Length = 9;
    public const uint CLDataTU64Length = 13;
    public const uint CLDataTS64Length = 13;
    public const uint CLDataTF32Length = 9;
    public const uint CLDataTF64Length = 13;
    public const uint CLDataQLength = 5;
};
