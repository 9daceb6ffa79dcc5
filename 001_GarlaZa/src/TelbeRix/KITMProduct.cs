/*
 * Describes one device's data layout as 76 typed fields, together with the per-instance
 * registration that builds it. The static readonly members give each field's type (by suffix) and
 * default value, in a fixed order. StaticAccess holds one access flag per field in that same
 * order. The constructor walks the same order again. For each field it adds a FieldLut entry
 * recording the field's type and its slot in the matching typed list, then stores the default
 * value. Because the three sequences line up only by position, adding, removing or reordering a
 * field means editing the declarations, StaticAccess and the constructor together.
 */
using System;
using System.Collections.Generic;
using NordaRel;
using ZalteNex;


namespace TelbeRix
{
    /// <summary>
    /// A product object is very simple, it simply defines all of the data fiels for a given device.
    /// </summary>
    public class KITMProduct : AbstractPALProduct
    {
        /// <summary>
        /// Not readonly, so the constructor copies into Object whatever value this holds when each
        /// instance is built. Its starting value equals DevicePalID_U8 and the first value the
        /// constructor registers.
        /// </summary>
        public static byte ObjectId = 202;

        //Field Definitions

        public static readonly byte DevicePalID_U8 = 202;
        public static readonly uint PalVersion_U32 = 18156311;
        /// <summary>
        /// In each R-numbered field the number equals the field's zero-based position in this
        /// order: R2 is the third field and R50 the fifty-first. Every one of them has access N in
        /// StaticAccess, and no other field does.
        /// </summary>
        public static readonly byte R2_U8 = 0;
        public static readonly UInt64 AppVersion_U64 = 0;
        public static readonly UInt64 UpdateVersion_U64 = 0;
        public static readonly byte UpdateStatus_U8 = 0;
        public static readonly byte R6_U8 = 0;
        public static readonly byte R7_U8 = 0;
        public static readonly byte R8_U8 = 0;
        public static readonly byte R9_U8 = 0;
        /// <summary>
        /// JobServerIP_U32, JobServerPort_U16 and CurrentJobChanged_U8 sit at zero-based positions
        /// 10 to 12, and all three are RW in StaticAccess. Besides UpdateVersion_U64 at position 4,
        /// they are the only RW fields before position 27.
        /// </summary>
        public static readonly uint JobServerIP_U32 = 0;
        public static readonly ushort JobServerPort_U16 = 0;
        public static readonly byte CurrentJobChanged_U8 = 0;
        public static readonly byte R13_U8 = 0;
        public static readonly byte R14_U8 = 0;
        public static readonly byte R15_U8 = 0;
        public static readonly byte R16_U8 = 0;
        public static readonly byte R17_U8 = 0;
        public static readonly byte R18_U8 = 0;
        public static readonly UInt64 R19_U64 = 0;
        public static readonly UInt64 R20_U64 = 0;
        public static readonly UInt64 R21_U64 = 0;
        public static readonly UInt64 R22_U64 = 0;
        public static readonly byte R23_U8 = 0;
        public static readonly byte R24_U8 = 0;
        public static readonly byte R25_U8 = 0;
        /// <summary>
        /// These are the only sbyte fields, so they fill the sbytes list in this order. Their
        /// access flags are IsMaster R, BusMode RW, Node R and CutGroup R.
        /// </summary>
        public static readonly sbyte IsMaster_S8 = 0;
        public static readonly sbyte BusMode_S8 = 0;
        public static readonly sbyte Node_S8 = 0;
        public static readonly sbyte CutGroup_S8 = 0;
        public static readonly byte R30_U8 = 0;
        public static readonly uint CurrentBusError_U32 = 0;
        public static readonly byte R32_U8 = 0;
        /// <summary>
        /// RtBaudRateMB_U32 is the fourth and last uint field, after PalVersion_U32,
        /// JobServerIP_U32 and CurrentBusError_U32. It takes the uints slot three past
        /// PalVersion_U32's.
        /// </summary>
        public static readonly uint RtBaudRateMB_U32 = 0;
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
        public static readonly UInt64 AppError_U64 = 0;
        public static readonly byte R50_U8 = 0;
        public static readonly Int64 Units_S64 = 0;
        /// <summary>
        /// These eight F64 fields are the only doubles. The six actual and home positions are R.
        /// FeedrateActual_F64 and FeedrateOverride_F64 start an RW run that covers zero-based
        /// positions 58 to 64 and ends at SelectedTool_S32.
        /// </summary>
        public static readonly double XPositionActual_F64 = 0;
        public static readonly double YPositionActual_F64 = 0;
        public static readonly double ZPositionActual_F64 = 0;
        public static readonly double XPositionHome_F64 = 0;
        public static readonly double YPositionHome_F64 = 0;
        public static readonly double ZPositionHome_F64 = 0;
        public static readonly double FeedrateActual_F64 = 0;
        public static readonly double FeedrateOverride_F64 = 0;
        public static readonly byte EngageProcess_U8 = 0;
        public static readonly byte DryRunProcess_U8 = 0;
        public static readonly Int64 JogCommand_S64 = 0;
        public static readonly Int32 SetDatumAtActual_S32 = 0;
        public static readonly Int32 SelectedTool_S32 = 0;
        /// <summary>
        /// Every field from ChartTransferHeight_S32 (position 65) through IsMotionActive_U8
        /// (position 75) is R. This makes them the last eleven StaticAccess entries.
        /// </summary>
        public static readonly Int32 ChartTransferHeight_S32 = 0;
        public static readonly Int32 ChartPierceHeight_S32 = 0;
        public static readonly Int32 ChartPierceTime_S32 = 0;
        public static readonly Int32 ChartProcessHeight_S32 = 0;
        public static readonly Int32 ChartArcVoltage_S32 = 0;
        public static readonly Int32 ChartKerf_S32 = 0;
        public static readonly Int32 ChartTravelSpeed_S32 = 0;
        public static readonly byte ChartEdgeStart_U8 = 0;
        public static readonly byte IsArcEstablished_U8 = 0;
        public static readonly byte IsArcTransfered_U8 = 0;
        public static readonly byte IsMotionActive_U8 = 0;

        //field accesses.
        public static readonly FieldAccess[] StaticAccess = new FieldAccess[] {
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.N,
     FieldAccess.R,
     FieldAccess.RW,
     FieldAccess.R,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.RW,
     FieldAccess.RW,
     FieldAccess.RW,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.R,
     FieldAccess.RW,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.N,
     FieldAccess.R,
     FieldAccess.N,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.N,
     FieldAccess.R,
     FieldAccess.N,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.RW,
     FieldAccess.RW,
     FieldAccess.RW,
     FieldAccess.RW,
     FieldAccess.RW,
     FieldAccess.RW,
     FieldAccess.RW,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R,
     FieldAccess.R};

        /// <summary>
        /// Initialize this product.
        /// </summary>
        public KITMProduct()
        {
            // Assigns the shared static array, not a copy, so every instance's access refers to
            // the same 76 entries. A write through access on one instance is visible to all of
            // them.
            access = StaticAccess;
            // Object takes ObjectId's current value, which is 202 unless other code has reassigned
            // the static.
            Object = ObjectId;

            //Field List operations.

            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            // Each field is registered in two steps. First a FieldLut entry records the field's
            // type and, as Index, the count of that type's list before the value is stored. Then
            // the value itself is stored. If the Add call appends, Index is exactly the slot the
            // value lands in. Doing the two lines in the other order would make every Index one
            // too high. The literal 202 repeats DevicePalID_U8.
            AddByteField(202);
            // The uints list receives four fields in this order, so if PalVersion_U32 gets Index
            // u, then JobServerIP_U32 gets u+1, CurrentBusError_U32 gets u+2 and RtBaudRateMB_U32
            // gets u+3. The literal 18156311 repeats PalVersion_U32.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(18156311);
            // Byte indexes grow by one per byte field regardless of the other types in between. If
            // DevicePalID_U8 has Index b, then R2_U8 gets b+1 even though a uint sits between
            // them, and UpdateStatus_U8 gets b+2.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // AppVersion_U64 and UpdateVersion_U64 take consecutive ulongs slots. R19_U64 through
            // R22_U64 follow, and AppError_U64 is the sixth and last ulong.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(0);
            // JobServerPort_U16 is the only ushort field, so it is the sole entry added to the
            // ushorts list here.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count });
            AddUShortField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // The four sbyte fields, IsMaster, BusMode, Node and CutGroup, take consecutive sbytes
            // slots s to s+3. The CL_TS8_FRAME type routes reads of them to that list rather than
            // to bytes.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // Units_S64 and, further down, JogCommand_S64 are the only longs. They take slots l
            // and l+1 even though ten other fields are registered between them.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count });
            AddLongField(0);
            // The eight doubles are registered back to back, so their Index values run d to d+7 in
            // declaration order. XPositionActual_F64 gets d and FeedrateOverride_F64 gets d+7.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count });
            AddLongField(0);
            // The nine int fields, SetDatumAtActual, SelectedTool and the seven Chart values, run
            // consecutively from slot i to i+8. ChartTravelSpeed_S32 gets i+8.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(0);
            // The last four fields are bytes. They continue the bytes sequence after
            // DryRunProcess_U8.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // This is the 76th and final FieldLut entry, for IsMotionActive_U8 at zero-based
            // position 75, matching the last StaticAccess entry. Any field added after it must
            // also get a matching declaration and access entry at the end.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);

        }
    }
}
