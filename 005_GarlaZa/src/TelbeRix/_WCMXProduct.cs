/*
 * Describes one product as an ordered table of 67 typed fields on top of AbstractPALProduct.
 * Static readonly fields hold the initial value of each field, and StaticAccess has one access
 * mode for each of the 67 FieldLut entries. The constructor walks the fields in a fixed order. For
 * each one it adds a CLPALField entry to FieldLut and adds the value to the list for its type, so
 * every entry pairs a type tag with a slot in that type's list.
 */
using System;
using NordaRel;
using ZalteNex;

namespace TelbeRix
{
	/// <summary>
	/// The field order in the constructor is the layout: the numeric suffix of each Rn name equals
	/// its position in FieldLut, from R2 at 2 up to R50 at 50, so adding or removing a field shifts
	/// every later FieldLut position and every later Index in that field's type list.
	/// </summary>
	public class _WCMXProduct : AbstractPALProduct
	{
		/// <summary>
		/// Not readonly, unlike the others: each constructor copies its current value into Object,
		/// so changing it affects only instances made afterwards.
		/// </summary>
		public static byte ObjectId = 210;
		/// <summary>
		/// First field's initial value; it equals ObjectId, both 210, and is the only byte field
		/// that does not start at zero.
		/// </summary>
		public static readonly byte DevicePalID_U8 = 210;
		/// <summary>
		/// Initial value of the second field, the first uint field; it and DevicePalID_U8 are the
		/// only nonzero initial values in the table.
		/// </summary>
		public static readonly uint PalVersion_U32 = 18091019;
		/// <summary>
		/// Every field from here on starts at zero; the suffix on each name gives the list it lands
		/// in, for example _U8 goes to bytes and _U64 to ulongs.
		/// </summary>
		public static readonly byte R2_U8 = 0;
		public static readonly ulong AppVersion_U64 = 0;
		public static readonly ulong UpdateVersion_U64 = 0;
		public static readonly byte UpdateStatus_U8 = 0;
		public static readonly byte R6_U8 = 0;
		public static readonly byte R7_U8 = 0;
		public static readonly byte R8_U8 = 0;
		public static readonly byte R9_U8 = 0;
		/// <summary>
		/// Position 10, the first field after R9 that StaticAccess marks RW, together with the next
		/// two, JobServerPort_U16 and CurrentJobChanged_U8.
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
		/// The four sbyte fields sit at positions 26 to 29; in StaticAccess only BusMode_S8 at 27
		/// is RW, the other three are R.
		/// </summary>
		public static readonly sbyte IsMaster_S8 = 0;
		public static readonly sbyte BusMode_S8 = 0;
		public static readonly sbyte Node_S8 = 0;
		public static readonly sbyte CutGroup_S8 = 0;
		public static readonly byte R30_U8 = 0;
		/// <summary>
		/// Position 31, marked R; with RtBaudRateMB_U32 at 33 it makes the third and fourth uint
		/// fields.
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
		/// Position 49 and the seventh ulong field; it is the last field marked R, since R50 is N
		/// and every field from TimeStamp_F64 on is RW.
		/// </summary>
		public static readonly ulong AppError_U64 = 0;
		public static readonly byte R50_U8 = 0;
		/// <summary>
		/// Ten double fields follow, positions 51 to 60, then six long fields, 61 to 66, all RW in
		/// StaticAccess.
		/// </summary>
		public static readonly double TimeStamp_F64 = 0;
		public static readonly double CurrentSetpoint_F64 = 0;
		public static readonly double ActualCurrent_F64 = 0;
		public static readonly double ShieldSetpoint_F64 = 0;
		public static readonly double ActualShieldPressure_F64 = 0;
		public static readonly double PreflowSetpoint_F64 = 0;
		public static readonly double PostflowSetpoint_F64 = 0;
		public static readonly double PlasmaSetpoint_F64 = 0;
		public static readonly double PlasmaPressure_F64 = 0;
		public static readonly double CanVoltage_F64 = 0;
		public static readonly long CncVoltage_S64 = 0;
		public static readonly long CurrentScale_S64 = 0;
		public static readonly long ShieldControlSignal_S64 = 0;
		public static readonly long PrePostControlSignal_S64 = 0;
		public static readonly long PlasmaControlSignal_S64 = 0;
		public static readonly long alt_S64 = 0;
		/// <summary>
		/// One access mode per field, eight per row: row 0 covers positions 0 to 7, so entry 4, RW,
		/// belongs to UpdateVersion_U64. The array has 67 entries, the same count as the FieldLut
		/// entries the constructor adds.
		/// </summary>
		public static readonly FieldAccess[] StaticAccess = {
			FieldAccess.R, FieldAccess.R, FieldAccess.R, FieldAccess.R, FieldAccess.RW, FieldAccess.R, FieldAccess.N, FieldAccess.N,
			FieldAccess.N, FieldAccess.N, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.N, FieldAccess.N, FieldAccess.N,
			FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N,
			FieldAccess.N, FieldAccess.N, FieldAccess.R, FieldAccess.RW, FieldAccess.R, FieldAccess.R, FieldAccess.N, FieldAccess.R,
			FieldAccess.N, FieldAccess.R, FieldAccess.R, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N,
			FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N, FieldAccess.N,
			FieldAccess.N, FieldAccess.R, FieldAccess.N, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW,
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW, FieldAccess.RW,
			FieldAccess.RW, FieldAccess.RW, FieldAccess.RW,
		};

		public _WCMXProduct()
		{
			// Assigns the shared static array, not a copy, so all instances see the same access
			// table and a change to one element shows in every instance.
			access = StaticAccess;

			Object = ObjectId;

			// Each Index is read from the typed list's Count before the Add call on the same line,
			// so it names the slot that call fills when it appends one item. Traced from empty
			// lists: DevicePalID_U8 gets bytes index 0, PalVersion_U32 uints 0, R2_U8 bytes 1,
			// AppVersion_U64 ulongs 0, UpdateVersion_U64 ulongs 1.
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(DevicePalID_U8);
			// Types are interleaved, so a field's FieldLut position and its Index differ;
			// PalVersion_U32 is FieldLut entry 1 but the first uint field.
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count }); AddUIntField(PalVersion_U32);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R2_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count }); AddULongField(AppVersion_U64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count }); AddULongField(UpdateVersion_U64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(UpdateStatus_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R6_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R7_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R8_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R9_U8);
			// JobServerIP_U32 is the second uint field and JobServerPort_U16 the only ushort
			// field, so the ushort list gets exactly one slot here.
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count }); AddUIntField(JobServerIP_U32);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count }); AddUShortField(JobServerPort_U16);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(CurrentJobChanged_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R13_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R14_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R15_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R16_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R17_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R18_U8);
			// R19 to R22 are ulong fields three to six; Index for each is taken before its own
			// Add, so the four get consecutive slots.
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count }); AddULongField(R19_U64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count }); AddULongField(R20_U64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count }); AddULongField(R21_U64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count }); AddULongField(R22_U64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R23_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R24_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R25_U8);
			// First sbyte field; the four sbyte adds run back to back, so their Index values are
			// consecutive, starting at the sbytes Count before this line.
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count }); AddSByteField(IsMaster_S8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count }); AddSByteField(BusMode_S8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count }); AddSByteField(Node_S8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count }); AddSByteField(CutGroup_S8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R30_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count }); AddUIntField(CurrentBusError_U32);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R32_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU32_FRAME, Index = uints.Count }); AddUIntField(RtBaudRateMB_U32);
			// By the end the bytes list has received 35 fields, more than every other type
			// together: uints 4, ushorts 1, ulongs 7, sbytes 4, doubles 10, longs 6.
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(DisconnectCount_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R35_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R36_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R37_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R38_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R39_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R40_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R41_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R42_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R43_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R44_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R45_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R46_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R47_U8);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R48_U8);
			// AppError_U64 is the seventh and last ulong field.
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count }); AddULongField(AppError_U64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count }); AddByteField(R50_U8);
			// From here every add uses doubles and then longs with no other type between, so
			// positions 51 to 60 map to doubles in order and 61 to 66 to longs.
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(TimeStamp_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(CurrentSetpoint_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(ActualCurrent_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(ShieldSetpoint_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(ActualShieldPressure_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(PreflowSetpoint_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(PostflowSetpoint_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(PlasmaSetpoint_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(PlasmaPressure_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TF64_FRAME, Index = doubles.Count }); AddDoubleField(CanVoltage_F64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count }); AddLongField(CncVoltage_S64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count }); AddLongField(CurrentScale_S64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count }); AddLongField(ShieldControlSignal_S64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count }); AddLongField(PrePostControlSignal_S64);
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count }); AddLongField(PlasmaControlSignal_S64);
			// Last of the 67 adds, at position 66, marked RW like every field from 51 on.
			FieldLut.Add(new CLPALField { Type = ENUM_ILK.CL_TS64_FRAME, Index = longs.Count }); AddLongField(alt_S64);

		}
	}
}
