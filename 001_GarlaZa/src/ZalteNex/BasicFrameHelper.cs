/**
 * @file BasicFrameHelper.cs
 * Helper class for generating and parsing
 * CutPrivitix protocol frames in C#.
 **/

using NordaRel;

namespace ZalteNex
{
    #region Enums
    /// <summary>
    /// Sync commands reach IPALProduct.OnSyncReceivedActionMethod and the SyncReceived callback of
    /// CutPrivitixPatternBufferInterface.Register.
    /// </summary>
    public enum ENUM_SYNC_OPCODES
    {
        SYNC_SYSTEM_RESET_TIMERS	= 0,
        SYNC_SYSTEM_CLEAR_ERRORS	= 1
    }

    /// <summary>
    /// The operating modes run 0 to 3, while CL_BM_DISCOVERY sits at 127, the largest value a
    /// signed 8-bit field such as PALHF_BusMode_S8 can hold.
    /// </summary>
    public enum EnumBusModes
    {
        CL_BM_NONOP       = 0,	//!< (0) NonOperational mode. Reset state.
        CL_BM_PREOP_NRT   = 1,	//!< (1) NRT, PreOperational mode value.
        CL_BM_PREOP_RT    = 2,	//!< (2) RT, PreOperational mode value.
        CL_BM_OP          = 3,	//!< (3) Operational Mode value.
        CL_BM_DISCOVERY   = 127 //!< (127) Reserved Mode for Discovery
    }

    /// <summary>
    /// ILK codes identify frame kinds, and every named value fits in one byte, the highest being
    /// 0xFB.
    /// </summary>
    public enum ENUM_ILK
    {
        CL_HB_FRAME                = 0x00, ///< Heartbeat frames go from 0x00 - 0x0A                              (11 coded values)
        CL_MAC_FRAME               = 0x01,
        CL_OFF_FRAME               = 0x0B, ///< Master control frames go from 0x0B - 0x0F                          ( 5 coded values)
        CL_ACK_FRAME               = 0x0C,
        CL_NACK_FRAME              = 0x0D,
        CL_SYNC_FRAME              = 0x0E,
        CL_ERROR_FRAME             = 0x11,
        CL_REGISTER_FRAME          = 0x13, ///< Data frames go from 0x14 - 0x32                                    (31 coded values)
        CL_TU8_FRAME               = 0x14,
        CL_TS8_FRAME               = 0x15,
        CL_TU16_FRAME              = 0x16,
        CL_TS16_FRAME              = 0x17,
        CL_TU32_FRAME              = 0x18,
        CL_TS32_FRAME              = 0x19,
        CL_TU64_FRAME              = 0x1A,
        CL_TS64_FRAME              = 0x1B,
        CL_TF32_FRAME              = 0x1C,
        CL_TF64_FRAME              = 0x1D,
        /// <summary>
        /// Each query code is its transaction code plus 10, e.g. CL_TU8_FRAME 0x14 + 10 = 0x1E
        /// here, and CL_TF64_FRAME 0x1D + 10 = 0x27 for CL_QF64_FRAME.
        /// </summary>
        CL_QU8_FRAME               = 0x1E,
        CL_QS8_FRAME               = 0x1F,
        CL_QU16_FRAME              = 0x20,
        CL_QS16_FRAME              = 0x21,
        CL_QU32_FRAME              = 0x22,
        CL_QS32_FRAME              = 0x23,
        CL_QU64_FRAME              = 0x24,
        CL_QS64_FRAME              = 0x25,
        CL_QF32_FRAME              = 0x26,
        CL_QF64_FRAME              = 0x27,
        CL_TEXT_JOB_FRAME          = 0xDE, ///< Job uploads (0xDE - 0xE3)                                          ( 6 coded values)
        CL_SND_FRAME               = 0xDF,
        CL_APP_FIRMWARE_REQUEST    = 0xE0,
        CL_APP_LEGACY_G2P3OS_REQUEST = 0xE1,
        CL_APP_LEGACY_BRTM_REQUEST = 0xE2,
        CL_MASTER_TEST             = 0xF0, ///< use only in the case of master testing (0xF0, 0xF1)               ( 2 coded values)
        CL_MASTER_TEST_RESPONSE    = 0xF1,
        CLD_PAIR_MAC_DATAGRAM      = 0xF4,
        CLD_ACTIVATE_DATAGRAM      = 0xF6,
        CLD_NODE_LED_DATAGRAM      = 0xF7,
        CLD_NODE_RECONFIGURE       = 0xF8,
        CLD_NODE_DATAGRAM          = 0xF9, 
        CLD_START_DATAGRAM         = 0xFA,
        /// <summary>
        /// CL_EOE is one past CLD_START_DATAGRAM (0xFA), so a value below it lies inside the coded
        /// range, though not every lower number has a name.
        /// </summary>
        CL_EOE                     = 0xFB		//!< The next invalid ILK, used to for expression validation.
    }

    /// <summary>
    /// CL_NO_ERROR is 0 and the other bus error codes run from 0x01 to 0x07 without gaps.
    /// </summary>
    public enum CL_BUS_ERRORs
    {
        CL_NO_ERROR              = 0x00,
        CL_MASTER_LOST_ERROR     = 0x01,
        CL_FRAME_ERROR           = 0x02,
        CL_CHECK_ERROR           = 0x03,
        CL_PORT_BYTE_OVERRUN_ERROR = 0x04,
        CL_PORT_OVERRUN_ERROR    = 0x05,
        CL_PORT_TXFULL_ERROR     = 0x06,
        CL_PARSER_OVERRUN_ERROR  = 0x07
    }

    /// <summary>
    /// SOF and EOF share 0x7E, so in C# FrameBytes.SOF == FrameBytes.EOF, and converting 0x7E back
    /// to a name can yield either one.
    /// </summary>
    public enum FrameBytes
    {
        MIN_FRAME                = 0x04,
        SOF                      = 0x7E,
        EOF                      = 0x7E,
        /// <summary>
        /// The escape codes follow HDLC-style byte stuffing, each being the escaped byte XOR 0x20:
        /// 0x7D ^ 0x20 = 0x5D (ESC7D) and 0x7E ^ 0x20 = 0x5E (ESC7E).
        /// </summary>
        ESC                      = 0x7D,
        ESC7D                    = 0x5D,
        ESC7E                    = 0x5E
    }

    /// <summary>
    /// EOE equals the count of real entries (8), so it can serve as an array size or loop bound for
    /// these positions.
    /// </summary>
    public enum FIRMWARE_INFO_INDEX
    {
        FULLNAME                 = 0,
        NAME                     = 1,
        VER_MAJOR                = 2,
        VER_MINOR                = 3,
        VER_BUILD                = 4,
        VER_REVISION             = 5,
        FILE_EXTENSION           = 6,
        FILE_LENGTH_asSTR        = 7,
        EOE                      = 8
    }

    /// <summary>
    /// R (1) and W (2) are separate bits, so R | W gives RW (3), and N (0) grants neither.
    /// </summary>
    public enum FieldAccess
    {
        N                        = 0,
        R                        = 1,
        W                        = 2,
        RW                       = 3
    }

    /// <summary>
    /// These verbosity values are bit flags that can be ORed together, e.g. VerboseApp | VerbosePal
    /// = 0x0081.
    /// </summary>
    public enum VerL
    {
        VerboseNone              = 0x0000,
        VerboseApp               = 0x0001,
        VerboseDiscovery         = 0x0002,
        VerboseListener          = 0x0004,
        VerboseServer            = 0x0008,
        VerboseClinet            = 0x0010,
        VerbosePatternBuf        = 0x0020,
        VerboseConnection        = 0x0040,
        VerbosePal               = 0x0080,
        VerboseID                = 0x0100,
        VerboseConsole           = 0x1000,
        VerboseFile              = 0x2000,
        /// <summary>
        /// ~0x1000 is every int bit except the console bit (-4097), so ANDing a level with it
        /// clears console output: VerboseAll &amp; VerboseNoConsole = 0xEFFF.
        /// </summary>
        VerboseNoConsole         = ~0x1000,
        VerboseAll               = 0xFFFF
    }
    
    #endregion
    #region Interfaces
    /// <summary>
    /// The method turns a value of T into a byte array, the same role that
    /// CLDDatagramInterface.StreamDatagram has for datagrams.
    /// </summary>
    public interface BasicFrameInterfaceStream<T>
    {
        byte[] toStream(T data);
    }
    #endregion
}
