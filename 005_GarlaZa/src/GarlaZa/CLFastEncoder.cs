/*
 * Turns typed FrameDataObject values into byte streams through one shared CLDataTFrame. Each
 * StreamTFrame overload picks the ILK for its element type and writes it back into the caller's
 * object. It then copies that ILK, Node and Address into the frame header through assignHeader and
 * returns the frame's toStream output for data.Data. ActiveLock serializes these steps, since
 * every call reuses the same frame.
 */
using ZalteNex;

namespace GarlaZa
{
	public class CLFastEncoder
	{
		public CLAckFrame AckFrame { get; set; } = new CLAckFrame();
		public CLAllOffFrame AllOffFrame { get; set; } = new CLAllOffFrame();
		public CLBusErrorFrame BusErrorFrame { get; set; } = new CLBusErrorFrame();
		public CLDataQFrame DataQFrame { get; set; } = new CLDataQFrame();		
		public CLDataTFrame DataTFrame = new CLDataTFrame();
		public CLHeartbeatFrame HeartbeatFrame { get; set; } = new CLHeartbeatFrame();
		public CLMacFrame MacFrame { get; set; } = new CLMacFrame();

		/// <summary>
		/// Guards DataTFrame; without it two threads could interleave header writes and toStream,
		/// and one caller could get a stream carrying the other's Node or Address.
		/// </summary>
		private object ActiveLock = new object();

		public CLFastEncoder()
		{ }

		/// <summary>
		/// Takes the frame by ref, so its writes go to the DataTFrame field the caller passed even
		/// if CLDataTFrame is a value type.
		/// </summary>
		private void assignHeader(ref CLDataTFrame frame, ENUM_ILK inIlk, byte inNode, ushort inAddr)
		{
			frame.Ilk = inIlk;
			frame.Node = inNode;
			frame.Address = inAddr;
		}

		public byte[] StreamTFrame(FrameDataObject<byte> data)
		{
			lock (ActiveLock)
			{
				// Overwrites whatever ILK the caller set: the overload, chosen by the element
				// type, decides it, here CL_TU8_FRAME for byte data.
				data.ILK = ENUM_ILK.CL_TU8_FRAME;

				assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);

				return DataTFrame.toStream(data.Data);
			}
		}

		/// <summary>
		/// Same steps as the byte overload; only the ILK differs, one per element type, for example
		/// sbyte maps to CL_TS8_FRAME and double to CL_TF64_FRAME.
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

		public byte[] StreamTFrame(FrameDataObject<float> data)
		{
			lock (ActiveLock)
			{
				data.ILK = ENUM_ILK.CL_TF32_FRAME;

				assignHeader(ref DataTFrame, data.ILK, data.Node, data.Address);

				return DataTFrame.toStream(data.Data);
			}
		}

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
