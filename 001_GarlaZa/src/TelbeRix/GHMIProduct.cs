/*
 * Describes a device object made of 70 typed values. Each value gets an entry in a lookup table
 * holding its type code and its position in a list kept for that type, plus an access level. The
 * static readonly fields supply the value passed to each Add call; all are zero except the first
 * two and four that start at 255. The constructor visits the fields in one fixed order, adding a
 * CLPALField with the type code and that list's current Count, then calling the matching Add
 * method. StaticAccess holds one FieldAccess per field in the same order, and the constructor
 * assigns it to access and ObjectId to Object.
 */
using System;
using NordaRel;
using ZalteNex;

namespace TelbeRix
{
    /// <summary>
    /// FieldLut, the typed lists (bytes, uints, ushorts, ulongs, sbytes, ints, doubles), the Add
    /// methods, access and Object are not declared here, so they come from AbstractPALProduct. This
    /// class only fills them in its constructor.
    /// </summary>
    public class GHMIProduct : AbstractPALProduct
    {
        /// <summary>
        /// DevicePalID_U8 and ObjectId both hold 3, but they are separate fields. DevicePalID_U8
        /// becomes the first byte value, while ObjectId goes to Object.
        /// </summary>
        public static readonly byte DevicePalID_U8 = 3;
        /// <summary>
        /// This value is passed as is to AddUIntField as the first uint value. Nothing in this
        /// class derives or checks it.
        /// </summary>
        public static readonly uint PalVersion_U32 = 51715331;
        public static readonly byte R2_U8 = 0;
        /// <summary>
        /// The names end in _U8, _S8, _U16, _U32, _U64, _S32 or _F64. Each suffix matches the Add
        /// method and type code that the constructor uses for that field, so a field's type, suffix
        /// and Add call must change together.
        /// </summary>
        public static readonly ulong AppVersion_U64 = 0;
        public static readonly ulong UpdateVersion_U64 = 0;
        public static readonly byte UpdateStatus_U8 = 0;
        public static readonly byte R6_U8 = 0;
        public static readonly byte R7_U8 = 0;
        public static readonly byte R8_U8 = 0;
        public static readonly byte R9_U8 = 0;
        /// <summary>
        /// JobServerIP_U32, JobServerPort_U16 and CurrentJobChanged_U8 are three neighbouring
        /// entries whose StaticAccess entries are all RW.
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
        public static readonly ulong R19_U64 = 0;
        public static readonly ulong R20_U64 = 0;
        public static readonly ulong R21_U64 = 0;
        public static readonly ulong R22_U64 = 0;
        public static readonly byte R23_U8 = 0;
        public static readonly byte R24_U8 = 0;
        public static readonly byte R25_U8 = 0;
        /// <summary>
        /// The four _S8 fields are the only sbyte values. They sit together and go into sbytes in
        /// this order, so IsMaster_S8 is the first sbyte entry added and CutGroup_S8 the fourth.
        /// </summary>
        public static readonly sbyte IsMaster_S8 = 0;
        public static readonly sbyte BusMode_S8 = 0;
        public static readonly sbyte Node_S8 = 0;
        public static readonly sbyte CutGroup_S8 = 0;
        public static readonly byte R30_U8 = 0;
        public static readonly uint CurrentBusError_U32 = 0;
        public static readonly byte R32_U8 = 0;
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
        /// <summary>
        /// AppError_U64 has access R, while its neighbour NodeUpdateAlert_U64, two lines down, has
        /// RW.
        /// </summary>
        public static readonly ulong AppError_U64 = 0;
        public static readonly byte R50_U8 = 0;
        public static readonly ulong NodeUpdateAlert_U64 = 0;
        public static readonly ushort LoadedChartsVersion_U16 = 0;
        public static readonly byte LoadedChartsCode_U8 = 0;
        public static readonly byte SelectedUnits_U8 = 0;
        public static readonly byte SelectedTorch_U8 = 0;
        public static readonly byte SelectedFilter_U8 = 0;
        public static readonly byte SelectedConsumable_U8 = 0;
        public static readonly byte SelectedProcess_U8 = 0;
        public static readonly byte SelectedMaterial_U8 = 0;
        /// <summary>
        /// SelectedThickness_F64 is the only double value, so it is the only entry that uses
        /// CL_TF64_FRAME and doubles.
        /// </summary>
        public static readonly double SelectedThickness_F64 = 0;
        public static readonly uint SelectedCurrent_U32 = 0;
        public static readonly byte SelectedLock_U8 = 0;
        /// <summary>
        /// The four PowerTypeCG fields start at 255, where the other placeholder fields start at 0.
        /// Their StaticAccess entries are RW.
        /// </summary>
        public static readonly byte PowerTypeCG0_U8 = 255;
        public static readonly byte PowerTypeCG1_U8 = 255;
        public static readonly byte PowerTypeCG2_U8 = 255;
        public  static readonly byte PowerTypeCG3_U8 = 255;
        public static readonly byte UsingAPC_U8 = 0;
        /// <summary>
        /// Flavm_S32 is the only int value, added with CL_TS32_FRAME and ints.
        /// </summary>
        public static readonly int Flavm_S32 = 0;
        public static readonly byte SelectedMarkingGas_U8 = 0;


        /// <summary>
        /// ObjectId is static but not readonly. Changing it affects only instances constructed
        /// afterwards, because the constructor copies it into Object when it runs.
        /// </summary>
        public static byte ObjectId = 3;

        /// <summary>
        /// The order of these pairs sets each field's place in FieldLut and in its typed list.
        /// Moving, inserting or removing a pair shifts the Index of every later field of the same
        /// type and breaks the line-up with StaticAccess.
        /// </summary>
        public GHMIProduct()
        {
            // StaticAccess is declared below the constructor, but it is a static initializer. It
            // runs before any instance constructor, so it is already set here.
            access = StaticAccess;
            Object = ObjectId;

            // Index is read from the list's Count before the Add call that follows. For example,
            // if bytes is empty at the start, DevicePalID_U8 gets Index 0 and R2_U8 gets 1, since
            // PalVersion_U32 goes to uints and does not advance bytes.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(DevicePalID_U8);
            // Each type keeps its own counter. PalVersion_U32 takes uints.Count as it is at this
            // point, regardless of how many bytes have already been added.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(PalVersion_U32);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R2_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(AppVersion_U64);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(UpdateVersion_U64);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(UpdateStatus_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R6_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R7_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R8_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R9_U8);
            // JobServerIP_U32 is the second uint added, so its Index is one higher than
            // PalVersion_U32's Index.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(JobServerIP_U32);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count });
            AddUShortField(JobServerPort_U16);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(CurrentJobChanged_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R13_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R14_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R15_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R16_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R17_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R18_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(R19_U64);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(R20_U64);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(R21_U64);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(R22_U64);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R23_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R24_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R25_U8);
            // The first sbyte entry takes sbytes.Count here. The following three sbyte entries
            // each get one more, because every AddSByteField call sits between them.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(IsMaster_S8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(BusMode_S8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(Node_S8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(CutGroup_S8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R30_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(CurrentBusError_U32);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R32_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(RtBaudRateMB_U32);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(DisconnectCount_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R35_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R36_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R37_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R38_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R39_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R40_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R41_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R42_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R43_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R44_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R45_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R46_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R47_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R48_U8);
            // AppError_U64 is the seventh ulong added, after AppVersion, UpdateVersion and R19 to
            // R22. Starting from an empty ulongs list it would get Index 6, and
            // NodeUpdateAlert_U64 would get 7.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(AppError_U64);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R50_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(NodeUpdateAlert_U64);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count });
            AddUShortField(LoadedChartsVersion_U16);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(LoadedChartsCode_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(SelectedUnits_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(SelectedTorch_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(SelectedFilter_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(SelectedConsumable_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(SelectedProcess_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(SelectedMaterial_U8);
            // This pair uses CL_TF64_FRAME with doubles.Count and AddDoubleField. Mixing the type
            // code of one type with another type's list would give an Index that points into the
            // wrong list.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count });
            AddDoubleField(SelectedThickness_F64);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(SelectedCurrent_U32);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(SelectedLock_U8);
            // The four PowerTypeCG byte fields are added one after another. Their indexes in bytes
            // are therefore four consecutive values.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(PowerTypeCG0_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(PowerTypeCG1_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(PowerTypeCG2_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(PowerTypeCG3_U8);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(UsingAPC_U8);
            // Flavm_S32 reads ints.Count before AddIntField, the same pattern as the other typed
            // lists.
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(Flavm_S32);
            FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            // SelectedMarkingGas_U8 is the last and seventieth field. Its access is the final R in
            // StaticAccess.
            AddByteField(SelectedMarkingGas_U8);
        }

        /// <summary>
        /// StaticAccess has 70 entries, one per field in the constructor's order. For example,
        /// entry 4 (UpdateVersion_U64) is RW, entries 6 to 9 (R6 to R9) are N, and entries 63 to 68
        /// (PowerTypeCG0 to Flavm) are RW. A field added to the constructor needs its entry here at
        /// the same position.
        /// </summary>
        public static readonly FieldAccess[] StaticAccess = new FieldAccess[] {
        FieldAccess.R,
        FieldAccess.R,
        FieldAccess.R,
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
        FieldAccess.R,
        FieldAccess.RW,
        FieldAccess.RW,
        FieldAccess.RW,
        FieldAccess.RW,
        FieldAccess.RW,
        FieldAccess.RW,
        FieldAccess.R};
    }
}
