/*
 * Applications hand the pattern buffer their handlers through one call: one handler per numeric
 * value type for changed frame data, one for sync opcodes and one for bool requests.
 */
using System;

using ZalteNex;

namespace GarlaZa
{
    /// <summary>
    /// Each of the twelve Register parameters has a distinct Action type, so passing handlers in
    /// the wrong order fails to compile instead of sending data to the wrong handler.
    /// </summary>
    public interface CutPrivitixPatternBufferInterface
    {
        /*  Applications Register these before the first tick. */

        bool Register(Action<FrameDataObject< byte>> U8Changed,
                   Action<FrameDataObject< sbyte>> S8Changed,
                   Action<FrameDataObject<UInt16>> U16Changed,
                   Action<FrameDataObject<Int16>> S16Changed,
                   Action<FrameDataObject<UInt32>> U32Changed,
                   Action<FrameDataObject<Int32>> S32Changed,
                   Action<FrameDataObject<UInt64>> U64Changed,
                   Action<FrameDataObject<Int64>> S64Changed,
                   Action<FrameDataObject<float>> F32Changed,
                   Action<FrameDataObject<double>> F64Changed,
                   Action<ENUM_SYNC_OPCODES> SyncReceived,
                   Action<FrameDataObject<bool>> RequestReceived);
    }
}
