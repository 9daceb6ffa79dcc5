/*
 * Builds frames with the ZalteNex frame classes, feeds their bytes one at a time into a
 * CutLincPatternBuffer and reads what its handlers hand back. Decode registers the same collecting
 * action in three handler slots and as the request action, so every decoded frame lands in one
 * queue in arrival order. Next takes the next frame, waiting up to five seconds, and checks its
 * data type. The tests cover each frame kind, the full width of a query address and byte stuffing.
 */
using System.Collections.Concurrent;
using GarlaZa;
using Xunit;
using ZalteNex;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Frames built by ZalteNex go byte by byte into the pattern buffer, as CutLincConnection feeds
    /// it from the socket, and come out of the handlers the server registers.
    /// </summary>
    public class FrameTests
    {
        static BlockingCollection<object> Decode(params byte[][] frames)
        {
            var got = new BlockingCollection<object>();
            var pb = new CutLincPatternBuffer();
            pb.Register(null, null, d => got.Add(d), null, null, d => got.Add(d), null, null, d => got.Add(d), null, null);
            pb.RegisterRequestAction(d => got.Add(d));
            foreach (var frame in frames)
                foreach (var b in frame)
                    pb.InputDataQueue.Enqueue(b);
            return got;
        }

        static FrameDataObject<T> Next<T>(BlockingCollection<object> got)
        {
            // The message explains the failure when nothing is decoded within 5000 ms.
            Assert.True(got.TryTake(out object o, 5000), "no frame decoded");
            // The frame must be a FrameDataObject of exactly type T, and the cast result is
            // returned for field checks.
            return Assert.IsType<FrameDataObject<T>>(o);
        }

        [Fact]
        public void DecodesNodeFieldAndValueOfEachFrameType()
        {
            // Four frames go into one stream: unsigned 16-bit, signed 32-bit, 32-bit float and a
            // query; the value type passed to toStream picks the frame kind.
            var got = Decode(
                new CLDataTFrame { Node = 3, Address = 0x1A5 }.toStream((ushort)4321),
                new CLDataTFrame { Node = 31, Address = 74 }.toStream(-123456),
                new CLDataTFrame { Node = 5, Address = 1 }.toStream(-2.5f),
                new CLDataQFrame { Node = 2, Address = 27 }.toStream(ENUM_ILK.CL_QS8_FRAME));

            var u16 = Next<ushort>(got);
            Assert.Equal((3, 0x1A5, ENUM_ILK.CL_TU16_FRAME, 4321), (u16.Node, u16.Address, u16.ILK, u16.Data));
            var s32 = Next<int>(got);
            Assert.Equal((31, 74, ENUM_ILK.CL_TS32_FRAME, -123456), (s32.Node, s32.Address, s32.ILK, s32.Data));
            var f32 = Next<float>(got);
            Assert.Equal((5, 1, ENUM_ILK.CL_TF32_FRAME, -2.5f), (f32.Node, f32.Address, f32.ILK, f32.Data));
            var q = Next<object>(got);
            // A query carries no value and decodes with Data set to true.
            Assert.Equal((2, 27, ENUM_ILK.CL_QS8_FRAME, (object)true), (q.Node, q.Address, q.ILK, q.Data));
        }

        [Fact]
        public void QueryKeepsAllElevenAddressBits()
        {
            // 0x41B is 1051, more than the 1023 that ten bits can hold, so the address comes back
            // whole only if all eleven bits are kept.
            var q = Next<object>(Decode(new CLDataQFrame { Node = 2, Address = 0x41B }.toStream(ENUM_ILK.CL_QU16_FRAME)));
            Assert.Equal((2, 0x41B, ENUM_ILK.CL_QU16_FRAME), (q.Node, q.Address, q.ILK));
        }

        [Fact]
        public void StuffsDelimiterAndEscapeInsideFrameAndUnstuffsThem()
        {
            // Node 15 with address 0x67E puts 0x7E in both header bytes; the value carries 7D 7E.
            byte[] stream = new CLDataTFrame { Node = 15, Address = 0x67E }.toStream((ushort)0x7D7E);

            // Each 0x7E inside the frame becomes 7D 5E and each 0x7D becomes 7D 5D, that is, the
            // byte with bit 5 flipped after a 7D escape. Only the first and last bytes are bare
            // 0x7E delimiters.
            Assert.Equal(new byte[] { 0x7E, 0x16, 0x7D, 0x5E, 0x7D, 0x5E, 0x7D, 0x5D, 0x7D, 0x5E, 0x7E }, stream);
            var u16 = Next<ushort>(Decode(stream));
            // Unstuffing must restore both header bytes and the value.
            Assert.Equal((15, 0x67E, 0x7D7E), (u16.Node, u16.Address, u16.Data));
        }
    }
}
