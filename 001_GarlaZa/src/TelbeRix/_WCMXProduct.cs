/*
 * Builds one product's parameter table of 67 numbered fields, each with a data kind, a slot within
 * that kind's storage list and an entry in StaticAccess. The constructor assigns StaticAccess and
 * the object id to inherited members, then registers the fields in number order. Each step records
 * a CLPALField holding the kind and the current count of that kind's list, then adds the default
 * value. The public static readonly fields repeat the names and defaults, but the constructor
 * passes its own literals instead of reading them.
 */
using CLLecpInclude;
using NordaRel;
using ZalteNex;
using System;
using System.Runtime.CompilerServices;
namespace TelbeRix
{
    /// <summary>
    /// A field's number is its position in FieldLut and in StaticAccess, and the two must stay
    /// aligned. Inserting a field in the middle of the constructor shifts every later number and
    /// needs a matching StaticAccess entry at the same position.
    /// </summary>
    public class _WCMXProduct : AbstractPALProduct
    {
        // R/W Parameters
        public static byte ObjectId = 0xD2;

        // singular parameters
        public static readonly byte DevicePalID_U8 = 0xD2;
        /// <summary>
        /// The constructor below does not read these static values; it adds literal defaults, so
        /// changing one here does not change the table built for each instance.
        /// </summary>
        public static readonly byte R2_U8 = 0;
        public static readonly byte R6_U8 = 0;
        public static readonly byte R7_U8 = 0;
        public static readonly byte R8_U8 = 0;
        public static readonly byte R9_U8 = 0;
        public static readonly byte CurrentJobChanged_U8 = 0;
        public static readonly byte R13_U8 = 0;
        public static readonly byte R14_U8 = 0;
        public static readonly byte R15_U8 = 0;
        public static readonly byte R16_U8 = 0;
        public static readonly byte R17_U8 = 0;
        public static readonly byte R18_U8 = 0;
        public static readonly byte R23_U8 = 0;
        public static readonly byte R24_U8 = 0;
        public static readonly byte R25_U8 = 0;
        /// <summary>
        /// The four signed 8-bit fields are numbers 26 to 29 and take sbytes slots 0 to 3 in this
        /// order: IsMaster, BusMode, Node, CutGroup.
        /// </summary>
        public static readonly sbyte IsMaster_S8 = 0;
        public static readonly sbyte BusMode_S8 = 0;
        public static readonly sbyte Node_S8 = 0;
        public static readonly sbyte CutGroup_S8 = 0;
        public static readonly byte R30_U8 = 0;
        public static readonly byte R32_U8 = 0;
        /// <summary>
        /// DisconnectCount is field 34 and bytes slot 19, because 19 byte fields are registered
        /// before it, starting with DevicePalID at slot 0.
        /// </summary>
        public static readonly byte DisconnectCount_U8 = 0;
        public static readonly byte R35_U8 = 0;
        public static readonly byte R36_U8 = 0;
        public static readonly byte R37_U8 = 0;
        public static readonly byte R38_U8 = 0;
        public static readonly byte R39_U8 = 0;
        public static readonly byte R40_U8 = 0;
        public static readonly byte R41_U8 = 0;
        public static readonly byte R42_U8 = 0;
        public static readonly byte R43_U8 = 0;
        public static readonly byte R44_U8 = 0;
        public static readonly byte R45_U8 = 0;
        public static readonly byte R46_U8 = 0;
        public static readonly byte R47_U8 = 0;
        public static readonly byte R48_U8 = 0;
        public static readonly byte R50_U8 = 0;

        /// <summary>
        /// Field 1 gets its value from a separate 18091019 literal in the constructor, not from
        /// this field.
        /// </summary>
        public static readonly uint PalVersion_U32 = 18091019;
        /// <summary>
        /// The four unsigned 32-bit fields take uints slots 0 to 3 in constructor order:
        /// PalVersion, JobServerIP, CurrentBusError, RtBaudRateMB.
        /// </summary>
        public static readonly uint JobServerIP_U32 = 0;
        public static readonly uint CurrentBusError_U32 = 0;
        public static readonly uint RtBaudRateMB_U32 = 0;

        /// <summary>
        /// The seven unsigned 64-bit fields fill ulongs slots 0 to 6 in this order: AppVersion,
        /// UpdateVersion, R19 to R22, then AppError as field 49.
        /// </summary>
        public static readonly ulong AppVersion_U64 = 0;
        public static readonly ulong UpdateVersion_U64 = 0;
        public static readonly ulong R19_U64 = 0;
        public static readonly ulong R20_U64 = 0;
        public static readonly ulong R21_U64 = 0;
        public static readonly ulong R22_U64 = 0;
        public static readonly ulong AppError_U64 = 0;

        public static readonly byte UpdateStatus_U8 = 0;

        /// <summary>
        /// This is the only unsigned 16-bit field, so it is ushorts slot 0 and field 11.
        /// </summary>
        public static readonly ushort JobServerPort_U16 = 0;

        /// <summary>
        /// The ten doubles are fields 51 to 60 and doubles slots 0 to 9, declared here in the same
        /// order as the constructor adds them.
        /// </summary>
        public static readonly double TimeStamp_F64 = 0.0;
        public static readonly double CurrentSetpoint_F64 = 0.0;
        public static readonly double ActualCurrent_F64 = 0.0;
        public static readonly double ShieldSetpoint_F64 = 0.0;
        public static readonly double ActualShieldPressure_F64 = 0.0;
        public static readonly double PreflowSetpoint_F64 = 0.0;
        public static readonly double PostflowSetpoint_F64 = 0.0;
        public static readonly double PlasmaSetpoint_F64 = 0.0;
        public static readonly double PlasmaPressure_F64 = 0.0;
        public static readonly double CanVoltage_F64 = 0.0;

        /// <summary>
        /// The six signed 64-bit values close the table as fields 61 to 66, in longs slots 0 to 5.
        /// </summary>
        public static readonly long CncVoltage_S64 = 0;
        public static readonly long CurrentScale_S64 = 0;
        public static readonly long ShieldControlSignal_S64 = 0;
        public static readonly long PrePostControlSignal_S64 = 0;
        public static readonly long PlasmaControlSignal_S64 = 0;
        public static readonly long alt_S64 = 0;

        /// <summary>
        /// Holds one entry per field number, read by position: 67 entries, 0 to 66, matching the 67
        /// fields the constructor registers. In order, 0 to 3 and 5 are R, 4 is RW, 6 to 9 are N,
        /// and 10 to 12 are RW. Positions 26 to 34 mix R, RW and N as labelled, 49 is R, and 51 to
        /// 66, the double and signed 64-bit fields, are all RW.
        /// </summary>
        public static readonly FieldAccess[] StaticAccess = {
            FieldAccess.R,FieldAccess.R,FieldAccess.R,FieldAccess.R,FieldAccess.RW,FieldAccess.R, FieldAccess.N,FieldAccess.N,FieldAccess.N,FieldAccess.N, // 0-9
            FieldAccess.RW,FieldAccess.RW,FieldAccess.RW, FieldAccess.N,FieldAccess.N,FieldAccess.N, // 10-15
            FieldAccess.N, // 16
            FieldAccess.N, // 17
            FieldAccess.N, // 18
            FieldAccess.N, // 19
            FieldAccess.N, // 20
            FieldAccess.N, // 21
            FieldAccess.N, // 22
            FieldAccess.N, // 23
            FieldAccess.N, // 24
            FieldAccess.N, // 25
            FieldAccess.R, // 26 - IsMaster
            FieldAccess.RW, // 27 - BusMode
            FieldAccess.R, // 28 - Node
            FieldAccess.R, // 29 - CutGroup
            FieldAccess.N, // 30
            FieldAccess.R, // 31 - CurrentBusError
            FieldAccess.N, // 32
            FieldAccess.R, // 33 - RtBaudRateMB
            FieldAccess.R, // 34 - DisconnectCount
            FieldAccess.N, // 35
            FieldAccess.N, // 36
            FieldAccess.N, // 37
            FieldAccess.N, // 38
            FieldAccess.N, // 39
            FieldAccess.N, // 40
            FieldAccess.N, // 41
            FieldAccess.N, // 42
            FieldAccess.N, // 43
            FieldAccess.N, // 44
            FieldAccess.N, // 45
            FieldAccess.N, // 46
            FieldAccess.N, // 47
            FieldAccess.N, // 48
            FieldAccess.R, // 49 - AppError
            FieldAccess.N, // 50
            FieldAccess.RW, // 51
            FieldAccess.RW, // 52
            FieldAccess.RW, // 53
            FieldAccess.RW, // 54
            FieldAccess.RW, // 55
            FieldAccess.RW, // 56
            FieldAccess.RW, // 57
            FieldAccess.RW, // 58
            FieldAccess.RW, // 59
            FieldAccess.RW, // 60
            FieldAccess.RW, // 61
            FieldAccess.RW, // 62
            FieldAccess.RW, // 63
            FieldAccess.RW, // 64
            FieldAccess.RW, // 65
            FieldAccess.RW, // 66
        };

        /// <summary>
        /// Builds a fresh table for each instance. Each pair of calls reads the count of the target
        /// kind's list before adding to it, so when the add appends one element, the recorded Index
        /// is the slot that add fills. Swapping the two lines of a pair would shift that Index by
        /// one.
        /// </summary>
        public _WCMXProduct()
        {
            // Must agree with the FieldLut entries added below: position n of StaticAccess
            // describes the nth field added.
            access = StaticAccess;

            // Taken from ObjectId, which, unlike the other statics, is not readonly; the value it
            // holds at construction time is the one recorded.
            Object = ObjectId;

            // DevicePalID_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            // Field 0, bytes slot 0. The literal 0xD2 here and DevicePalID_U8 are separate values.
            AddByteField(0xD2);

            // PalVersion_U32
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            // Field 1, uints slot 0, because no uint field has been added yet.
            AddUIntField(18091019);

            // R2_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            // Field 2 but bytes slot 1: the slot counts only earlier fields of the same kind, here
            // DevicePalID.
            AddByteField(0);

            // AppVersion_U64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            // Field 3, ulongs slot 0; UpdateVersion below becomes slot 1.
            AddULongField(0);

            // UpdateVersion_U64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);

            // UpdateStatus_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            // Field 5 and bytes slot 2, after DevicePalID and R2.
            AddByteField(0);

            // R6_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R7_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R8_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R9_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // JobServerIP_U32
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            // Field 10, uints slot 1. Fields 10 to 12 form the first RW run in StaticAccess.
            AddUIntField(0);

            // JobServerPort_U16
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count });
            // Field 11, ushorts slot 0.
            AddUShortField(0);

            // CurrentJobChanged_U8 
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R13_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R14_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R15_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R16_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R17_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R18_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R19_U64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            // Field 19 starts the R19 to R22 run, which takes ulongs slots 2 to 5.
            AddULongField(0);

            // R20_U64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);

            // R21_U64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);

            // R22_U64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);

            // R23_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R24_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R25_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // IsMaster_S8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            // Field 26 is the first signed 8-bit field, so it takes sbytes slot 0.
            AddSByteField(0);

            // BusMode_S8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);

            // Node_S8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);

            // CutGroup_S8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = this.sbytes.Count });
            // Field 29, sbytes slot 3. The this qualifier reads the same inherited list as the
            // unqualified form above.
            AddSByteField(0);

            // r30_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // CurrentbusError_U32
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            // Field 31, uints slot 2; StaticAccess labels position 31 as CurrentBusError.
            AddUIntField(0);

            // R32_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // RtBaudRateMB_U32
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(0);

            // DisconnectCount_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            // Field 34, bytes slot 19.
            AddByteField(0);

            // R35_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            // Fields 35 to 48 are fourteen byte fields that take bytes slots 20 to 33.
            AddByteField(0);

            // R36_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R37_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R38_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R39_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R40_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R41_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R42_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R43_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R44_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R45_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R46_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R47_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // R48_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

            // AppError_U64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            // Field 49, ulongs slot 6, the last unsigned 64-bit field.
            AddULongField(0);

            // r50_U8
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = this.bytes.Count });
            // Field 50, bytes slot 34. It is the last byte field, bringing the total to 35 byte
            // fields.
            AddByteField(0);

            // TimeStamp_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            // Field 51, doubles slot 0. From here to the end, every StaticAccess entry is RW.
            AddDoubleField(0);

            // CurrentSetpoint_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);

            // ActualCurrent_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);

            // ShieldSetpoint_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);

            // ActualShieldPressure_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);

            // PreflowSetpoint_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);

            // PostflowSetpoint_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);

            // PlasmaSetpoint_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);

            // PlasmaPressure_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);

            // CanVoltage_F64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            // Field 60, doubles slot 9, the last double.
            AddDoubleField(0);

            // CncVoltage_S64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count });
            // Field 61, longs slot 0.
            AddLongField(0);

            // CurrentScale_S64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count });
            AddLongField(0);

            // ShieldControlSignal_S64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count });
            AddLongField(0);

            // PrePostControlSignal_S64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count });
            AddLongField(0);

            // PlasmaControlSignal_S64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count });
            AddLongField(0);

            // alt_S64
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count });
            // Field 66, longs slot 5, the last of the 67 fields. StaticAccess has no entry past
            // position 66, so a field added after this one would have no access entry.
            AddLongField(0);
        }
    }
}
