/*! Access to PAL header fields for networking. */
namespace NordaRel
{
	/// <summary>
	/// Each value is the field's index, contiguous from 0 to 50. The suffix gives the field's wire
	/// type (U8, S8, U32, U64 or Enum). The Rxx entries keep their indexes so that later fields
	/// keep their numbers. EOE (51) is the field count.
	/// </summary>
	public enum PalHeaderFieldEnums
	{
		PALHF_DevicePalID_U8	= 0,	//!< Product code
		PALHF_PalVersion_U32	= 1,	//!< PAL version
		PALHF_R2_U8	= 2,
		PALHF_AppVersion_U64	= 3,	//!< Application software version
		PALHF_UpdateVersion_U64	= 4,	//!< Firmware on-file version
		PALHF_UpdateStatus_U8	= 5,	//!< Firmware update ready for restart
		PALHF_R6_U8	= 6,
		PALHF_R7_U8	= 7,
		PALHF_R8_U8	= 8,
		PALHF_R9_U8	= 9,
		PALHF_JobServerIP_U32	= 10,	//!< Configured job server IP address
		PALHF_JobServerPort_U16	= 11,	//!< Configured job server IP port
		PALHF_CurrentJobChanged_U8	= 12,	//!< Indicates a job change while ignoring network
		PALHF_R13_U8	= 13,
		PALHF_R14_U8	= 14,
		PALHF_R15_U8	= 15,
		PALHF_R16_U8	= 16,
		PALHF_R17_U8	= 17,
		PALHF_R18_U8	= 18,
		PALHF_R19_U64	= 19,
		PALHF_R20_U64	= 20,
		PALHF_R21_U64	= 21,
		PALHF_R22_U64	= 22,
		PALHF_R23_U8	= 23,
		PALHF_R24_U8	= 24,
		PALHF_R25_U8	= 25,
		PALHF_IsMaster_S8	= 26,	//!< Is the system the master of the multi-drop bus
		/// <summary>
		/// This is signed 8-bit. EnumBusModes values, up to 127, fit in it.
		/// </summary>
		PALHF_BusMode_S8	= 27,	//!< Bus mode of operation
		PALHF_Node_S8	= 28,	//!< Node value on bus
		PALHF_CutGroup_S8	= 29,	//!< Cut group ID (for multi-drop networks)
		PALHF_R30_U8	= 30,
		PALHF_CurrentBusError_U32	= 31,	//!< Bus error code (0 means no error)
		PALHF_R32_U8	= 32,
		PALHF_RtBaudRateMB_U32	= 33,
		PALHF_DisconnectCount_U8	= 34,	//!< Disconnect count on bus
		PALHF_R35_U8	= 35,
		PALHF_R36_U8	= 36,
		PALHF_R37_U8	= 37,
		PALHF_R38_U8	= 38,
		PALHF_R39_U8	= 39,
		PALHF_R40_U8	= 40,
		PALHF_R41_U8	= 41,
		PALHF_R42_U8	= 42,
		PALHF_R43_U8	= 43,
		PALHF_SoftOffRelease_U8	= 44,	//!< Remote off; this will stop all processes abd set masterOff with 0x01
		PALHF_ProcessState_Enum	= 45,	//!< This process is being handled by the system
		PALHF_StartProcess_U8	= 46,	//!< Start button states
		PALHF_ProcessType_Enum	= 47,	//!< Process type/mode
		PALHF_R48_U8	= 48,
		PALHF_AppError_U64	= 49,	//!< Detail application code
		PALHF_RemoteOffStatus_U8	= 50,	//!< Remote off was instructed by a Node ID (was single on network)
		EOE	= 51,	//!< End of table
	}
}
