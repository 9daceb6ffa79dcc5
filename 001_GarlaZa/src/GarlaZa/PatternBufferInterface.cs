/*
 * Declares a single registration call through which a buffer hands frame data to its consumer: one
 * callback per numeric element type plus one for sync opcodes.
 */
using ZalteNex;
using System;

namespace GarlaZa
{
    public interface PatternBufferInterface
    {
        /// <summary>
        /// The eleven callbacks are positional and their order is fixed: unsigned then signed for
        /// 8, 16, 32 and 64 bits, then float and double, then the sync handler.
        /// </summary>
        bool Register(
            Action<FrameDataObject<byte>> U8Changed,
            Action<FrameDataObject<sbyte>> S8Changed,
            Action<FrameDataObject<ushort>> U16Changed,
            Action<FrameDataObject<short>> S16Changed,
            Action<FrameDataObject<uint>> U32Changed,
            Action<FrameDataObject<int>> S32Changed,
            Action<FrameDataObject<ulong>> U64Changed,
            Action<FrameDataObject<long>> S64Changed, 
            Action<FrameDataObject<float>> F32Changed,
            Action<FrameDataObject<double>> F64Changed,
            Action<ENUM_SYNC_OPCODES> SyncReceived);
    }
}
