/*
 * Builds one product as a fixed table of 75 typed default values and a matching table of per-field
 * access flags. Each default lives in a static readonly field whose suffix (U8, S8, U16, U32, U64,
 * Enum) picks the typed list it is stored in. The constructor registers the fields in a fixed
 * order. For each one it first appends a CLPALField to FieldLut, recording a type tag and the
 * field's slot within its typed list, and then passes the default to the matching Add method.
 * FieldLut position, StaticAccess position and constructor order all line up, so adding, removing
 * or reordering a field means changing all three together.
 */
using NordaRel;
using ZalteNex;

namespace TelbeRix
{
    /// <summary>
    /// FieldLut, the typed lists, the Add methods, access and Object are not declared here, so they
    /// come from AbstractPALProduct.
    /// </summary>
    public class FL300Product : AbstractPALProduct
    {
        /// <summary>
        /// Read into Object once per constructor call, so changing it affects only instances
        /// created afterwards.
        /// </summary>
        public static byte ObjectId = 0x02;

        /// <summary>
        /// Registered first, at FieldLut position 0. It and PalVersion_U32 are the only nonzero
        /// values among the 75 registered defaults.
        /// </summary>
        public static readonly byte DevicePalID_U8 = 0x02;

        /// <summary>
        /// FieldLut position 1, and the first entry placed in uints.
        /// </summary>
        public static readonly uint PalVersion_U32 = 34802185;

        /// <summary>
        /// Fields named R plus a number sit at the FieldLut position that number gives and default
        /// to 0. Every one of them has StaticAccess N except R50_U8, whose entry 50 is R.
        /// </summary>
        public static readonly byte R2_U8 = 0;

        /// <summary>
        /// Positions 3 and 4, the first two ulongs entries. Only position 4 is RW; position 3 is R.
        /// </summary>
        public static readonly ulong AppVersion_U64 = 0;
        public static readonly ulong UpdateVersion_U64 = 0;

        public static readonly byte UpdateStatus_U8 = 0;

        /// <summary>
        /// Positions 6 to 9, all N in StaticAccess.
        /// </summary>
        public static readonly byte R6_U8 = 0;
        public static readonly byte R7_U8 = 0;
        public static readonly byte R8_U8 = 0;
        public static readonly byte R9_U8 = 0;

        /// <summary>
        /// Positions 10 and 11, both RW, as is CurrentJobChanged_U8 at 12. The address is the
        /// second uints entry after PalVersion_U32, and the port is the first ushorts entry.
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

        /// <summary>
        /// Positions 19 to 22. They follow AppVersion_U64 and UpdateVersion_U64 in ulongs, so they
        /// take slots 2 to 5 from an empty start.
        /// </summary>
        public static readonly ulong R19_U64 = 0;
        public static readonly ulong R20_U64 = 0;
        public static readonly ulong R21_U64 = 0;
        public static readonly ulong R22_U64 = 0;

        public static readonly byte R23_U8 = 0;
        public static readonly byte R24_U8 = 0;
        public static readonly byte R25_U8 = 0;

        /// <summary>
        /// Signed bytes at positions 26 to 29, the first four sbytes entries. BusMode_S8 at 27 is
        /// RW and the other three are R.
        /// </summary>
        public static readonly sbyte IsMaster_S8 = 0;
        public static readonly sbyte BusMode_S8 = 0;
        public static readonly sbyte Node_S8 = 0;
        public static readonly sbyte CutGroup_S8 = 0;

        public static readonly byte R30_U8 = 0;

        /// <summary>
        /// Position 31, the third uints entry, marked R.
        /// </summary>
        public static readonly uint CurrentBusError_U32 = 0;

        public static readonly byte R32_U8 = 0;

        /// <summary>
        /// Position 33, the fourth uints entry, marked R.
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

        /// <summary>
        /// Position 49 and the seventh and last ulongs entry, marked R.
        /// </summary>
        public static readonly ulong AppError_U64 = 0;

        public static readonly byte R50_U8 = 0;

        /// <summary>
        /// Position 51, one of the RW entries.
        /// </summary>
        public static readonly byte RemotePowerRequest_U8 = 0;

        /// <summary>
        /// Positions 52 and 53, the fifth and sixth uints entries, both R.
        /// </summary>
        public static readonly uint CurrentActualValue_U32 = 0;
        public static readonly uint ArcVoltageActualValue_U32 = 0;

        /// <summary>
        /// Enum-suffixed fields are stored as ints through AddIntField under CL_TS32_FRAME. These
        /// five fill positions 54 to 58 and are all RW.
        /// </summary>
        public static readonly int PlasmaGasType_Enum = 0;
        public static readonly int ShieldGasType_Enum = 0;
        public static readonly int MarkPlasmaType_Enum = 0;
        public static readonly int MarkShieldType_Enum = 0;
        public static readonly int PrePostType_Enum = 0;

        /// <summary>
        /// Ten pressure bytes at positions 59 to 68, including the five Reserved ones, all marked
        /// R.
        /// </summary>
        public static readonly byte N2InputPressure_U8 = 0;
        public static readonly byte O2InputPressure_U8 = 0;
        public static readonly byte H17InputPressure_U8 = 0;
        public static readonly byte AirInputPressure_U8 = 0;
        public static readonly byte ArInputPressure_U8 = 0;
        public static readonly byte Reserved6InputPressure_U8 = 0;
        public static readonly byte Reserved7InputPressure_U8 = 0;
        public static readonly byte Reserved8InputPressure_U8 = 0;
        public static readonly byte Reserved9InputPressure_U8 = 0;
        public static readonly byte Reserved10InputPressure_U8 = 0;

        /// <summary>
        /// Positions 69 to 72. CoolantTemperature_S8 is signed, so it goes to sbytes as the fifth
        /// entry while its neighbours go to bytes. Only ForceCoolerOn_U8 at 72 is RW.
        /// </summary>
        public static readonly byte OutputOn_U8 = 0;
        public static readonly byte CoolantFlowRate_U8 = 0;
        public static readonly sbyte CoolantTemperature_S8 = 0;
        public static readonly byte ForceCoolerOn_U8 = 0;

        /// <summary>
        /// Position 73 and the sixth ints entry, marked RW.
        /// </summary>
        public static readonly int CuttingMode_Enum = 0;

        /// <summary>
        /// Position 74, the last registered field and the second ushorts entry, marked RW.
        /// </summary>
        public static readonly ushort CanHeartbeatDisable_U16 = 0;

        /// <summary>
        /// The trailing numbers give each entry's position. Entry k matches the k-th field the
        /// constructor registers: entry 4 is UpdateVersion_U64, entry 27 is BusMode_S8 and entry 74
        /// is CanHeartbeatDisable_U16. There are 75 entries for 75 fields, 14 of them RW. A new
        /// field needs an entry inserted here at its own position.
        /// </summary>
        public static readonly FieldAccess[] StaticAccess = new FieldAccess[]
        {
            FieldAccess.R, //0
            FieldAccess.R, //1
            FieldAccess.N, //2
            FieldAccess.R, //3
            FieldAccess.RW, //4
            FieldAccess.R, //5
            FieldAccess.N, //6
            FieldAccess.N, //7
            FieldAccess.N, //8
            FieldAccess.N, //9
            FieldAccess.RW, //10
            FieldAccess.RW, //11
            FieldAccess.RW, //12
            FieldAccess.N, //13
            FieldAccess.N, //14
            FieldAccess.N, //15
            FieldAccess.N, //16
            FieldAccess.N, //17
            FieldAccess.N, //18
            FieldAccess.N, //19
            FieldAccess.N, //20
            FieldAccess.N, //21
            FieldAccess.N, //22
            FieldAccess.N, //23
            FieldAccess.N, //24
            FieldAccess.N, //25
            FieldAccess.R, //26
            FieldAccess.RW, //27
            FieldAccess.R, //28
            FieldAccess.R, //29
            FieldAccess.N, //30
            FieldAccess.R, //31
            FieldAccess.N, //32
            FieldAccess.R, //33
            FieldAccess.R, //34
            FieldAccess.N, //35
            FieldAccess.N, //36
            FieldAccess.N, //37
            FieldAccess.N, //38
            FieldAccess.N, //39
            FieldAccess.N, //40
            FieldAccess.N, //41
            FieldAccess.N, //42
            FieldAccess.N, //43
            FieldAccess.N, //44
            FieldAccess.N, //45
            FieldAccess.N, //46
            FieldAccess.N, //47
            FieldAccess.N, //48
            FieldAccess.R, //49
            FieldAccess.R, //50
            FieldAccess.RW, //51
            FieldAccess.R, //52
            FieldAccess.R, //53
            FieldAccess.RW, //54
            FieldAccess.RW, //55
            FieldAccess.RW, //56
            FieldAccess.RW, //57
            FieldAccess.RW, //58
            FieldAccess.R, //59
            FieldAccess.R, //60
            FieldAccess.R, //61
            FieldAccess.R, //62
            FieldAccess.R, //63
            FieldAccess.R, //64
            FieldAccess.R, //65
            FieldAccess.R, //66
            FieldAccess.R, //67
            FieldAccess.R, //68
            FieldAccess.R, //69
            FieldAccess.R, //70
            FieldAccess.R, //71
            FieldAccess.RW, //72
            FieldAccess.RW, //73
            FieldAccess.RW, //74
        };

        /// <summary>
        /// Each pair reads a typed list's Count into Index before the Add call for that type. Index
        /// is therefore the number of values of that type already present. Swapping the two lines
        /// in a pair would record a different index whenever the Add call grows its list.
        /// </summary>
        public FL300Product()
        {
            // Set before any field is registered. The array is indexed by the same positions the
            // following pairs create in FieldLut.
            access = StaticAccess;

            // Object takes ObjectId's value at construction time, which is 0x02 unless ObjectId
            // was reassigned.
            Object = ObjectId;

            // If bytes starts empty, Index is 0 here. R2_U8 two pairs later then gets 1, and
            // UpdateStatus_U8 gets 2.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(DevicePalID_U8);
            // Index is counted in uints, not in FieldLut. This field is at FieldLut position 1 but
            // in uints slot 0 from an empty start.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(PalVersion_U32);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R2_U8);

            // Both 64-bit versions go to ulongs, with Index 0 and then 1 from an empty start. The
            // byte count is not affected, so UpdateStatus_U8 below still gets bytes slot 2.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(AppVersion_U64);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(UpdateVersion_U64);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(UpdateStatus_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R6_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R7_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R8_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R9_U8);

            // Index here is one past PalVersion_U32's uints slot, because it is the only earlier
            // U32 field.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(JobServerIP_U32);
            // First use of ushorts, so the port gets that list's starting slot.
            // CanHeartbeatDisable_U16 at the end gets the next one.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count });
            AddUShortField(JobServerPort_U16);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(CurrentJobChanged_U8);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R13_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R14_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R15_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R16_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R17_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R18_U8);

            // Four reserved 64-bit values take the ulongs slots after UpdateVersion_U64.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(R19_U64);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(R20_U64);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(R21_U64);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(R22_U64);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R23_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R24_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R25_U8);

            // The S8 pairs use sbytes.Count and AddSByteField. Mixing in a bytes call would put
            // the value and its recorded Index in different lists.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(IsMaster_S8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(BusMode_S8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(Node_S8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(CutGroup_S8);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R30_U8);

            // Third U32 registered, after PalVersion_U32 and JobServerIP_U32.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(CurrentBusError_U32);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R32_U8);

            // Fourth U32 registered, marked R at position 33.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(RtBaudRateMB_U32);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(DisconnectCount_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R35_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R36_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R37_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R38_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R39_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R40_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R41_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R42_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R43_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R44_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R45_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R46_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R47_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R48_U8);

            // Last ulongs entry, the seventh 64-bit value registered.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count });
            AddULongField(AppError_U64);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(R50_U8);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(RemotePowerRequest_U8);

            // Fifth and sixth uints entries. No later field uses uints.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(CurrentActualValue_U32);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count });
            AddUIntField(ArcVoltageActualValue_U32);

            // CL_TS32_FRAME pairs with ints.Count and AddIntField. The five Enum fields take ints
            // slots 0 to 4 from an empty start.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(PlasmaGasType_Enum);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(ShieldGasType_Enum);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(MarkPlasmaType_Enum);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(MarkShieldType_Enum);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(PrePostType_Enum);

            // Ten consecutive byte pairs, positions 59 to 68.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(N2InputPressure_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(O2InputPressure_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(H17InputPressure_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(AirInputPressure_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(ArInputPressure_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(Reserved6InputPressure_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(Reserved7InputPressure_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(Reserved8InputPressure_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(Reserved9InputPressure_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(Reserved10InputPressure_U8);

            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(OutputOn_U8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(CoolantFlowRate_U8);
            // The only signed field after the four at positions 26 to 29, so it takes the fifth
            // sbytes slot while its neighbours stay in bytes.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(CoolantTemperature_S8);
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(ForceCoolerOn_U8);

            // Sixth ints entry, after the five gas and pre/post Enum fields.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count });
            AddIntField(CuttingMode_Enum);

            // Last pair. FieldLut ends at 75 entries, equal to the length of StaticAccess.
            FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count });
            AddUShortField(CanHeartbeatDisable_U16);
        }
    }
}
