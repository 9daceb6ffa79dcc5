/**
 * @file ClFrameLengths.cs
 * C# Helper class for implementing CutPrivitix
 * protocol framing.
 **/

using System;

/**
 * Constants and methods for generating and
 * parsing the lengths of different
 * CutPrivitix protocol frame constructs.
 */
public static class ClFrameLengths
{
	public const UInt32 CLHBLength = 3;	//!< Length of a heartbeat frame.
	public const UInt32 CLOffLength = 4;	//!< Length of an master off frame.
	public const UInt32 CLAckLength = 4;	//!< Length of an acknowledgement frame.
	public const UInt32 CLNackLength = 4;	//!< Length of a negative acknowledgement frame.
	public const UInt32 CLSyncLength = 6;	//!< Length of a sync frame.
	public const UInt32 CLErrorLength = 6;	//!< Length of an error frame.
	/// <summary>
	/// Every data frame begins with this 5-byte header. Each transaction length below is this
	/// header plus the payload size: 5+1=6 for 8-bit, 5+2=7 for 16-bit, 5+4=9 for 32-bit and 5+8=13
	/// for 64-bit values.
	/// </summary>
	public const UInt32 CLDataHeaderLength = 5;	//!< Length of a data frame header. This is the first five bytes of all data frames.
	/// <summary>
	/// Signed and unsigned payloads of the same width have the same frame length, because only the
	/// frame type differs.
	/// </summary>
	public const UInt32 CLDataTU8Length = 6;	//!< Length of an 8-bit unsigned transaction frame.
	public const UInt32 CLDataTS8Length = 6;	//!< Length of an 8-bit signed transaction frame.
	public const UInt32 CLDataTU16Length = 7;	//!< Length of a 16-bit unsigned transaction frame.
	public const UInt32 CLDataTS16Length = 7;	//!< Length of a 16-bit signed transaction frame.
	public const UInt32 CLDataTU32Length = 9;	//!< Length of a 32-bit unsigned transaction frame.
	public const UInt32 CLDataTS32Length = 9;	//!< Length of a 32-bit signed transaction frame.
	public const UInt32 CLDataTU64Length = 13; //!< Length of a 64-bit unsigned transaction frame.
	public const UInt32 CLDataTS64Length = 13; //!< Length of a 64-bit signed transaction frame.
	public const UInt32 CLDataTF32Length = 9;	//!< Length of a 32-bit float transaction frame.
	public const UInt32 CLDataTF64Length = 13; //!< Length of a 64-bit float transaction frame.
	/// <summary>
	/// A query is the bare header with no payload, so its length equals CLDataHeaderLength.
	/// </summary>
	public const UInt32 CLDataQLength = 5;	//!< Length of a query frame.
}
