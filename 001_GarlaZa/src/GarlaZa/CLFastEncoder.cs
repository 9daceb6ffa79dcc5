/*
 * Turns typed data values into T-frame byte streams. The element type of FrameDataObject picks the
 * StreamTFrame overload, which writes the matching ILK tag back into the caller's object. The
 * overload then copies kind, node and address into the one shared DataTFrame through assignHeader
 * and returns what toStream produces. Every overload holds ActiveLock for that whole sequence, so
 * concurrent callers of one encoder do not mix one frame's header with another's data.
 */
using CLLecpInclude;
using ZalteNex;

namespace GarlaZa
{
    public class CLFastEncoder
    {
        public CLHeartbeatFrame HeartbeatFrame { get; set; } = new CLHeartbeatFrame();
        /// <summary>
        /// This is a field, not a property, because assignHeader takes it by ref and C# cannot pass
        /// a property by ref. Every StreamTFrame overload reuses this one instance.
        /// </summary>
        public CLDataTFrame DataTFrame = new CLDataTFrame();
        public CLDataQFrame DataQFrame { get; set; } = new CLDataQFrame();
        public CLAllOffFrame AllOffFrame { get; set; } = new CLAllOffFrame();
        public CLAckFrame AckFrame { get; set; } = new CLAckFrame();
        public CLMacFrame MacFrame { get; set; } = new CLMacFrame();
        public CLBusErrorFrame BusErrorFrame { get; set; } = new CLBusErrorFrame();
        /// <summary>
        /// The lock belongs to each instance, so calls on two different encoders are not serialized
        /// against each other.
        /// </summary>
        private object ActiveLock = new object();

        /// <summary>
        /// Overwrites all three header values on every call, so none of the previous frame's header
        /// survives into the next stream.
        /// </summary>
        private void assignHeader(ref CLDataTFrame frame, ENUM_ILK inIlk, byte inNode, ushort inAddr)
        {
            frame.Ilk = inIlk;
            frame.Node = inNode;
            frame.Address = inAddr;
        }

        /// <summary>
        /// The overload is chosen at compile time: a FrameDataObject&lt;byte&gt; maps to
        /// CL_TU8_FRAME. As a side effect, the caller's data.ILK is changed to that tag.
        /// </summary>
        public byte[] StreamTFrame(FrameDataObject<byte> data)
        {
            lock (ActiveLock)
            {
                // The tag must be set first because assignHeader takes its frame kind from
                // data.ILK on the next line.
                data.ILK = ENUM_ILK.CL_TU8_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
        /// <summary>
        /// Signed 8-bit values get CL_TS8_FRAME; the steps are otherwise those of the byte
        /// overload.
        /// </summary>
        public byte[] StreamTFrame(FrameDataObject<sbyte> data)
        {
            lock (ActiveLock)
            {
                data.ILK = ENUM_ILK.CL_TS8_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
        /// <summary>
        /// Unsigned 16-bit values get CL_TU16_FRAME; the steps are otherwise those of the byte
        /// overload.
        /// </summary>
        public byte[] StreamTFrame(FrameDataObject<ushort> data)
        {
            lock (ActiveLock)
            {
                data.ILK = ENUM_ILK.CL_TU16_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
        public byte[] StreamTFrame(FrameDataObject<short> data)
        {
            lock (ActiveLock)
            {
                data.ILK = ENUM_ILK.CL_TS16_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
        /// <summary>
        /// Unsigned 32-bit values get CL_TU32_FRAME, and signed 32-bit values below get
        /// CL_TS32_FRAME.
        /// </summary>
        public byte[] StreamTFrame(FrameDataObject<uint> data)
        {
            lock (ActiveLock)
            {
                data.ILK = ENUM_ILK.CL_TU32_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
        public byte[] StreamTFrame(FrameDataObject<int> data)
        {
            lock (ActiveLock)
            {
                data.ILK = ENUM_ILK.CL_TS32_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
        /// <summary>
        /// Unsigned 64-bit values get CL_TU64_FRAME, and signed 64-bit values below get
        /// CL_TS64_FRAME.
        /// </summary>
        public byte[] StreamTFrame(FrameDataObject<ulong> data)
        {
            lock (ActiveLock)
            {
                data.ILK = ENUM_ILK.CL_TU64_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
        public byte[] StreamTFrame(FrameDataObject<long> data)
        {
            lock (ActiveLock)
            {
                data.ILK = ENUM_ILK.CL_TS64_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
        /// <summary>
        /// float maps to CL_TF32_FRAME, so a float must go through this overload, not the double
        /// one.
        /// </summary>
        public byte[] StreamTFrame(FrameDataObject<float> data)
        {
            lock (ActiveLock)
            {
                data.ILK = ENUM_ILK.CL_TF32_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
        /// <summary>
        /// double maps to CL_TF64_FRAME. The shared DataTFrame is used under the same lock as in
        /// every other overload.
        /// </summary>
        public byte[] StreamTFrame(FrameDataObject<double> data)
        {
            lock (ActiveLock)
            {
                data.ILK = ENUM_ILK.CL_TF64_FRAME;
                assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);
                return DataTFrame.toStream(data.Data);
            }
        }
    }
}
