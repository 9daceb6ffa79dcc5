/*
 * A PAL product keeps an update version, exposes field access rights, and receives typed value
 * changes and sync commands.
 */
using System;
using ZalteNex;

namespace NordaRel
{
    public interface IPALProduct
    {
        UInt64 OnFileUpdateVersion { get; set; }
        FieldAccess[] Access { get; }

        /// <summary>
        /// There is one overload per numeric type, matching the ten typed callbacks of
        /// CutPrivitixPatternBufferInterface.Register, so the method group converts to each of
        /// those Actions; no bool overload exists for RequestReceived.
        /// </summary>
        void OnChangedActionMethod(FrameDataObject<byte> data);
        void OnChangedActionMethod(FrameDataObject<sbyte> data);
        void OnChangedActionMethod(FrameDataObject<UInt16> data);
        void OnChangedActionMethod(FrameDataObject<Int16> data);
        void OnChangedActionMethod(FrameDataObject<UInt32> data);
        void OnChangedActionMethod(FrameDataObject<Int32> data);
        void OnChangedActionMethod(FrameDataObject<UInt64> data);
        void OnChangedActionMethod(FrameDataObject<Int64> data);
        void OnChangedActionMethod(FrameDataObject<float> data);
        void OnChangedActionMethod(FrameDataObject<double> data);

        void OnSyncReceivedActionMethod(ENUM_SYNC_OPCODES command);
    }
}
