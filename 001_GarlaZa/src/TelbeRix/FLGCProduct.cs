/*
 * Builds a product object whose fields form a fixed, ordered table of typed values, each with a
 * read/write access flag. The static readonly members give each field's initial value, and
 * StaticAccess gives one access flag per field. The constructor walks the fields in declaration
 * order. For each one it adds a lookup entry to FieldLut holding the value's type and its position
 * in the matching per-type list (bytes, uints, ushorts, ulongs, sbytes or ints), then hands the
 * initial value to the matching Add method. Field order, entry types and access flags must stay in
 * step across all three places.
 */
using System;
using ZalteNex;
using NordaRel;

namespace TelbeRix
{
	/// <summary>
	/// The base class supplies FieldLut, the per-type lists, the Add methods and the access and
	/// Object members that the constructor fills in. This subclass only declares the field layout
	/// and its initial values.
	/// </summary>
	public class FLGCProduct : AbstractPALProduct
	{
		
		/// <summary>
		/// Unlike every other static here, this one is not readonly. The constructor copies its
		/// current value into Object, so changing it affects only instances created afterwards.
		/// </summary>
		public static byte ObjectId = 1;
		/// <summary>
		/// Registered first, so it is FieldLut entry 0. It lands in slot 0 of the byte list, and
		/// its access flag is R.
		/// </summary>
		public static readonly byte DevicePalID_U8 = 1;
		/// <summary>
		/// Together with ObjectId and DevicePalID_U8, one of only three statics with a nonzero
		/// initial value; all the rest start at 0. It is FieldLut entry 1 and is read-only (R) in
		/// StaticAccess.
		/// </summary>
		public static readonly uint PalVersion_U32 = 51839512;
		/// <summary>
		/// From here on, each static is only the starting value passed to its Add call. The _U8,
		/// _U16, _U32, _U64, _S8 and _S32 suffixes match the Add method and ENUM_ILK frame type the
		/// constructor uses for that field.
		/// </summary>
		public static readonly ushort Modal_U16 = 0;
		public static readonly ulong AppVersion_U64 = 0;
		public static readonly ulong UpdateVersion_U64 = 0;
		public static readonly byte UpdateStatus_U8 = 0;
		/// <summary>
		/// For the R-numbered fields, the number in the name equals the field's position in
		/// FieldLut. R6 is entry 6, R13 is entry 13 and R50 is entry 50. Every R-numbered field has
		/// access N.
		/// </summary>
		public static readonly byte R6_U8 = 0;
		public static readonly byte R7_U8 = 0;
		public static readonly byte R8_U8 = 0;
		public static readonly byte R9_U8 = 0;
		/// <summary>
		/// JobServerIP_U32, JobServerPort_U16 and CurrentJobChanged_U8 are entries 10 to 12, and
		/// all three are RW.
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
		/// R19 to R22 are the only 64-bit reserved-style slots. They occupy ulong list slots 2 to
		/// 5, after AppVersion_U64 and UpdateVersion_U64.
		/// </summary>
		public static readonly ulong R19_U64 = 0;
		public static readonly ulong R20_U64 = 0;
		public static readonly ulong R21_U64 = 0;
		public static readonly ulong R22_U64 = 0;
		public static readonly byte R23_U8 = 0;
		public static readonly byte R24_U8 = 0;
		public static readonly byte R25_U8 = 0;
		/// <summary>
		/// The signed bytes IsMaster, BusMode, Node and CutGroup are entries 26 to 29. Their flags
		/// are R, RW, R and R respectively.
		/// </summary>
		public static readonly sbyte IsMaster_S8 = 0;
		public static readonly sbyte BusMode_S8 = 0;
		public static readonly sbyte Node_S8 = 0;
		public static readonly sbyte CutGroup_S8 = 0;
		public static readonly byte R30_U8 = 0;
		/// <summary>
		/// CurrentBusError_U32, RtBaudRateMB_U32 and DisconnectCount_U8 (entries 31, 33 and 34) are
		/// R. The reserved bytes between them are N.
		/// </summary>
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
		/// Entry 49, the last 64-bit value registered. It takes ulong slot 6 and is R.
		/// </summary>
		public static readonly ulong AppError_U64 = 0;
		public static readonly byte R50_U8 = 0;
		/// <summary>
		/// Entries 51 to 58 run from PlasmaSetpoint_U16 through ShieldActual_U16, and all are RW.
		/// </summary>
		public static readonly ushort PlasmaSetpoint_U16 = 0;
		public static readonly ushort ShieldSetpoint_U16 = 0;
		public static readonly ushort PreflowSetPoint_U16 = 0;
		public static readonly ushort PostflowSetpoint_U16 = 0;
		public static readonly ushort MarkPlasmaSetPoint_U16 = 0;
		public static readonly ushort MarkShieldSetPoint_U16 = 0;
		public static readonly ushort PlasmaActual_U16 = 0;
		public static readonly ushort ShieldActual_U16 = 0;
		/// <summary>
		/// The two obsolete actual-flow fields are entries 59 and 60, with access N.
		/// MarkPlasmaActual and MarkShieldActual, which follow them, are RW again.
		/// </summary>
		public static readonly ushort obsoletePreflowActual_U16 = 0;
		public static readonly ushort obsoletePostflowActual_U16 = 0;
		public static readonly ushort MarkPlasmaActual_U16 = 0;
		public static readonly ushort MarkShieldActual_U16 = 0;
		/// <summary>
		/// The obsolete mux valve byte is entry 63 and RW. The obsolete execution state byte at
		/// entry 70 is N.
		/// </summary>
		public static readonly byte obsoleteMuxValve_U8 = 0;
		public static readonly uint CurrentSetpoint_U32 = 0;
		public static readonly uint PilotCurrentSetpoint_U32 = 0;
		public static readonly uint EngageStart_U32 = 0;
		public static readonly uint TAC_U32 = 0;
		public static readonly uint PurgeTime_U32 = 0;
		public static readonly ushort Process_U16 = 0;
		public static readonly byte obsoleteExecutionState_U8 = 0;
		public static readonly uint IHS_Enable_U32 = 0;
		/// <summary>
		/// DI_Bank0_U32 (entry 72) is R. Its neighbours IHS_Enable_U32 and Stop_U8 are RW.
		/// </summary>
		public static readonly uint DI_Bank0_U32 = 0;
		public static readonly byte Stop_U8 = 0;
		public static readonly ushort VA0_U16 = 0;
		public static readonly ushort VA1_U16 = 0;
		public static readonly ushort VA2_U16 = 0;
		public static readonly ushort VA3_U16 = 0;
		public static readonly ushort VA4_U16 = 0;
		public static readonly ushort S2DT_U16 = 0;
		public static readonly ushort S3DT_U16 = 0;
		/// <summary>
		/// Entries 81 to 95 all have access R. They cover the three voltage rails with their min
		/// and max values, the core temperature triple, IsPlasmaOn and the arc current and voltage.
		/// </summary>
		public static readonly uint Vcc_Int_U32 = 0;
		public static readonly uint Vcc_IntMin_U32 = 0;
		public static readonly uint Vcc_IntMax_U32 = 0;
		public static readonly uint Vcc_Ddr_U32 = 0;
		public static readonly uint Vcc_DdrMin_U32 = 0;
		public static readonly uint Vcc_DdrMax_U32 = 0;
		public static readonly uint Vcc_Aux_U32 = 0;
		public static readonly uint Vcc_AuxMin_U32 = 0;
		public static readonly uint Vcc_AuxMax_U32 = 0;
		public static readonly uint CoreTemp_U32 = 0;
		public static readonly uint CoreTemp_Min_U32 = 0;
		public static readonly uint CoreTemp_Max_U32 = 0;
		public static readonly byte IsPlasmaOn_U8 = 0;
		public static readonly uint ActualArcCurrent_U32 = 0;
		public static readonly uint AcutalArcVoltage_U32 = 0;
		/// <summary>
		/// CuttingMode_S32, StartProhibited_S8 and TestChannelSelect_S32 (entries 96 to 98) begin a
		/// run of 23 RW entries. The run ends at StopCut_U32, entry 118.
		/// </summary>
		public static readonly int CuttingMode_S32 = 0;
		public static readonly sbyte StartProhibited_S8 = 0;
		public static readonly int TestChannelSelect_S32 = 0;
		public static readonly uint TestChannelRegEngage_U32 = 0;
		public static readonly uint BoostCurrentSetpoint_U32 = 0;
		public static readonly uint BoostCurrentHold_U32 = 0;
		public static readonly uint BoostM_U32 = 0;
		public static readonly ushort BoostShieldSetpoint_U16 = 0;
		public static readonly uint BoostShieldHoldTime_U32 = 0;
		public static readonly ushort BoostPlasmaSetpoint_U16 = 0;
		public static readonly uint BoostPlasmaHoldTime_U32 = 0;
		public static readonly uint ApcAddChargeTime_U32 = 0;
		public static readonly ushort ApcAddDispPress_U16 = 0;
		public static readonly uint ApcAddDispTime_U32 = 0;
		public static readonly ushort ApcCurtPiercePress_U16 = 0;
		public static readonly uint ApcCurtPierceTime_U32 = 0;
		public static readonly int ShieldType_S32 = 0;
		public static readonly uint ArcHEnable_U32 = 0;
		public static readonly uint ArcHoldTimeToStart_U32 = 0;
		public static readonly uint AutoCTPEnable_U32 = 0;
		public static readonly uint InvertCTP_U32 = 0;
		public static readonly uint InvertTAC_U32 = 0;
		public static readonly uint StopCut_U32 = 0;
		/// <summary>
		/// Entries 119 to 126, the torch motion, temperature and collision values, are R.
		/// </summary>
		public static readonly int TorchAccloX_S32 = 0;
		public static readonly int TorchAccloY_S32 = 0;
		public static readonly int TorchAccloZ_S32 = 0;
		public static readonly int TorchGyroX_S32 = 0;
		public static readonly int TorchGyroY_S32 = 0;
		public static readonly int TorchGyroZ_S32 = 0;
		public static readonly int TorchTemp_S32 = 0;
		public static readonly uint TorchCollision_U32 = 0;
		public static readonly int TorchSmartBevel_S32 = 0;
		public static readonly int TorchShartVelocity_S32 = 0;
		/// <summary>
		/// The last two fields, entries 129 and 130, are RW like the two before them.
		/// </summary>
		public static readonly uint CDI_Bank0_U32 = 0;
		public static readonly uint APCDisableDispense_U32 = 0;
		
		/// <summary>
		/// Holds 131 flags, the same number as the FieldLut entries the constructor adds. Read in
		/// that same order, entry 0 covers DevicePalID_U8 and entry 130 covers
		/// APCDisableDispense_U32. The rows are not all four flags wide: the seventh row has three,
		/// so count flags rather than rows to find a field's entry. Adding, removing or moving a
		/// field needs a matching flag at the same position.
		/// </summary>
		public static readonly FieldAccess[] StaticAccess = new FieldAccess[] {
			FieldAccess.R, FieldAccess.R, FieldAccess.RW, FieldAccess.R, 
			FieldAccess.RW, FieldAccess.R, FieldAccess.N, FieldAccess.N, 
			FieldAccess.N, FieldAccess.N, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.N, FieldAccess.N, FieldAccess.N, 
			FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, 
			FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, 
			FieldAccess.N, FieldAccess.N, FieldAccess.R, 
			FieldAccess.RW, FieldAccess.R, FieldAccess.R, FieldAccess.N, 
			FieldAccess.R, FieldAccess.N, FieldAccess.R, FieldAccess.R, 
			FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, 
			FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, 
			FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, 
			FieldAccess.N, FieldAccess.N, FieldAccess.R, FieldAccess.N, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.N, FieldAccess.N, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.N, 
			FieldAccess.RW, FieldAccess.R, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.R, FieldAccess.R, 
			FieldAccess.R, FieldAccess.R, FieldAccess.R, FieldAccess.R, 
			FieldAccess.R, FieldAccess.R, FieldAccess.R, FieldAccess.R, 
			FieldAccess.R, FieldAccess.R, FieldAccess.R, FieldAccess.R, 
			FieldAccess.R, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, 
			FieldAccess.R, FieldAccess.R, FieldAccess.R, FieldAccess.R, 
			FieldAccess.R, FieldAccess.R, FieldAccess.R, FieldAccess.R, 
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW
			};
			
		
		/// <summary>
		/// Each field needs two statements: a FieldLut entry whose Index is the matching list's
		/// Count, then the matching Add call. The Count is read before the Add, so with one value
		/// added per call it is the zero-based slot the value lands in. Reversing the pair, or
		/// pairing a frame type with the wrong list, would point the entry at the wrong slot or the
		/// wrong list.
		/// </summary>
		public FLGCProduct()
		{
			// All instances share this array rather than a copy made here, since it is assigned
			// directly from the static.
			access = StaticAccess;
			Object = ObjectId;
			
			// Each list is counted separately, so a field's Index counts only earlier fields of
			// the same type. DevicePalID_U8 gets byte slot 0 and PalVersion_U32 gets uint slot 0,
			// even though they are FieldLut entries 0 and 1.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(DevicePalID_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(PalVersion_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(Modal_U16);
			// AppVersion_U64 takes ulong slot 0 and UpdateVersion_U64 takes slot 1.
			// UpdateStatus_U8, next, takes byte slot 1 because DevicePalID_U8 already holds slot
			// 0.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
			AddULongField(AppVersion_U64);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
			AddULongField(UpdateVersion_U64);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(UpdateStatus_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R6_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R7_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R8_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R9_U8);
			// JobServerIP_U32 is the second uint, at slot 1. JobServerPort_U16 is the second
			// ushort, at slot 1 after Modal_U16.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(JobServerIP_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(JobServerPort_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(CurrentJobChanged_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R13_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R14_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R15_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R16_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R17_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R18_U8);
			// Four consecutive 64-bit fields take ulong slots 2 to 5.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
			AddULongField(R19_U64);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
			AddULongField(R20_U64);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
			AddULongField(R21_U64);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
			AddULongField(R22_U64);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R23_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R24_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R25_U8);
			// These are the first sbyte fields, at slots 0 to 3. StartProhibited_S8, much later,
			// becomes slot 4.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count});
			AddSByteField(IsMaster_S8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count});
			AddSByteField(BusMode_S8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count});
			AddSByteField(Node_S8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count});
			AddSByteField(CutGroup_S8);
			// The byte count has reached 16 here: DevicePalID, UpdateStatus, R6 to R9,
			// CurrentJobChanged, R13 to R18 and R23 to R25. So R30_U8 takes byte slot 16.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R30_U8);
			// CurrentBusError_U32 is uint slot 2 and RtBaudRateMB_U32 is uint slot 3. R32_U8 and
			// DisconnectCount_U8 take byte slots 17 and 18.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(CurrentBusError_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R32_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(RtBaudRateMB_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(DisconnectCount_U8);
			// The fourteen reserved bytes R35 to R48 fill byte slots 19 to 32.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R35_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R36_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R37_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R38_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R39_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R40_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R41_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R42_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R43_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R44_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R45_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R46_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R47_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R48_U8);
			// AppError_U64 lands in ulong slot 6, the last ulong. R50_U8 then takes byte slot 33.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
			AddULongField(AppError_U64);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(R50_U8);
			// PlasmaSetpoint_U16 is the third ushort, after Modal_U16 and JobServerPort_U16, so it
			// gets slot 2. The twelve ushort fields in this run fill slots 2 to 13.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(PlasmaSetpoint_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(ShieldSetpoint_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(PreflowSetPoint_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(PostflowSetpoint_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(MarkPlasmaSetPoint_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(MarkShieldSetPoint_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(PlasmaActual_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(ShieldActual_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(obsoletePreflowActual_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(obsoletePostflowActual_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(MarkPlasmaActual_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(MarkShieldActual_U16);
			// obsoleteMuxValve_U8 takes byte slot 34. It still occupies a slot like any other
			// field, so removing it would shift every later byte index.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(obsoleteMuxValve_U8);
			// CurrentSetpoint_U32 is uint slot 4, and the four uints that follow it fill slots 5
			// to 8.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(CurrentSetpoint_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(PilotCurrentSetpoint_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(EngageStart_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(TAC_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(PurgeTime_U32);
			// Process_U16 takes ushort slot 14. obsoleteExecutionState_U8 takes byte slot 35.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(Process_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(obsoleteExecutionState_U8);
			// IHS_Enable_U32 and DI_Bank0_U32 are uint slots 9 and 10. Stop_U8 takes byte slot 36.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(IHS_Enable_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(DI_Bank0_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(Stop_U8);
			// The seven ushorts VA0 to VA4, S2DT and S3DT take slots 15 to 21.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(VA0_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(VA1_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(VA2_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(VA3_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(VA4_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(S2DT_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(S3DT_U16);
			// The twelve voltage and temperature uints run from Vcc_Int_U32 at slot 11 to
			// CoreTemp_Max_U32 at slot 22.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(Vcc_Int_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(Vcc_IntMin_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(Vcc_IntMax_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(Vcc_Ddr_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(Vcc_DdrMin_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(Vcc_DdrMax_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(Vcc_Aux_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(Vcc_AuxMin_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(Vcc_AuxMax_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(CoreTemp_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(CoreTemp_Min_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(CoreTemp_Max_U32);
			// IsPlasmaOn_U8 is the last byte registered, at slot 37, which puts 38 values in the
			// byte list. The arc current and voltage take uint slots 23 and 24.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count});
			AddByteField(IsPlasmaOn_U8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(ActualArcCurrent_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(AcutalArcVoltage_U32);
			// CuttingMode_S32 opens the int list at slot 0 and TestChannelSelect_S32 takes slot 1.
			// StartProhibited_S8, between them, goes to the sbyte list at slot 4.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(CuttingMode_S32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count});
			AddSByteField(StartProhibited_S8);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TestChannelSelect_S32);
			// From here the uint and ushort entries alternate. The uints run from slot 25
			// (TestChannelRegEngage) to slot 33 (ApcCurtPierceTime), while the ushorts take slots
			// 22 to 25.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(TestChannelRegEngage_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(BoostCurrentSetpoint_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(BoostCurrentHold_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(BoostM_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(BoostShieldSetpoint_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(BoostShieldHoldTime_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(BoostPlasmaSetpoint_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(BoostPlasmaHoldTime_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(ApcAddChargeTime_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(ApcAddDispPress_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(ApcAddDispTime_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
			AddUShortField(ApcCurtPiercePress_U16);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(ApcCurtPierceTime_U32);
			// ShieldType_S32 becomes int slot 2. The six uint flags after it fill uint slots 34 to
			// 39, ending with StopCut_U32.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(ShieldType_S32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(ArcHEnable_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(ArcHoldTimeToStart_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(AutoCTPEnable_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(InvertCTP_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(InvertTAC_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(StopCut_U32);
			// The seven torch motion and temperature values take int slots 3 to 9.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TorchAccloX_S32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TorchAccloY_S32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TorchAccloZ_S32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TorchGyroX_S32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TorchGyroY_S32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TorchGyroZ_S32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TorchTemp_S32);
			// TorchCollision_U32 sits among the int fields but goes to the uint list, at slot 40.
			// The two ints after it continue at int slots 10 and 11.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(TorchCollision_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TorchSmartBevel_S32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TS32_FRAME, Index = ints.Count});
			AddIntField(TorchShartVelocity_S32);
			// The last two fields take uint slots 41 and 42, leaving 43 uints in total. They close
			// FieldLut at 131 entries, which matches the length of StaticAccess.
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(CDI_Bank0_U32);
			FieldLut.Add(new CLPALField() { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
			AddUIntField(APCDisableDispense_U32);
		}
	}
}
