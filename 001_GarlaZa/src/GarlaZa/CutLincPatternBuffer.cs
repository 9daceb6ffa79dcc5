/*
 * Turns a raw byte stream into typed value notifications. Producers push bytes onto
 * InputDataQueue, and a background worker started by the constructor takes them one at a time. The
 * worker cuts frames between 0x7E delimiters, undoes 0x7D escapes and passes each completed frame
 * to CompensateStream. CompensateStream picks the frame kind from the second byte, checks the
 * exact length that kind needs, decodes any value at offset 4 and invokes the matching handler
 * from Register, RegisterRequestAction or RegisterHeartbeat. Frames decoded before a handler is
 * registered reach no handler, and Stop ends the worker.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace GarlaZa
{
    /// <summary>
    /// Each registration method keeps only its first call; later calls leave the existing handlers
    /// in place and return false.
    /// </summary>
    public class CutLincPatternBuffer : PatternBufferInterface
    {
        #region External Callback Functions Objects

        /// <summary>
        /// Per-type handlers are set once by Register; CompensateStream invokes them with ?. so any
        /// left null are skipped.
        /// </summary>
        private Action<ZalteNex.FrameDataObject<byte>> OnU8ChangedAction;
        private Action<ZalteNex.FrameDataObject<sbyte>> OnS8ChangedAction;

        private Action<ZalteNex.FrameDataObject<ushort>> OnU16ChangedAction;
        private Action<ZalteNex.FrameDataObject<short>> OnS16ChangedAction;

        private Action<ZalteNex.FrameDataObject<uint>> OnU32ChangedAction;
        private Action<ZalteNex.FrameDataObject<int>> OnS32ChangedAction;

        private Action<ZalteNex.FrameDataObject<ulong>> OnU64ChangedAction;
        private Action<ZalteNex.FrameDataObject<long>> OnS64ChangedAction;

        private Action<ZalteNex.FrameDataObject<float>> OnF32ChangedAction;
        private Action<ZalteNex.FrameDataObject<double>> OnF64ChangedAction;

        /// <summary>
        /// Receives query frames of every width; those frames carry no value, so Data is always set
        /// to true.
        /// </summary>
        private Action<ZalteNex.FrameDataObject<object>> ReceivedQFrameAction = null;

        /// <summary>
        /// Invoked after any frame that CompensateStream marks as proper, not only after heartbeat
        /// frames.
        /// </summary>
        private Action OnHeartbeatReceivedAction;
        private Action<ZalteNex.ENUM_SYNC_OPCODES> OnSyncReceivedAction;

        #endregion

        #region Global Variables

        /// <summary>
        /// Serialises Stop so the finalizer and an explicit call cannot interleave the queue swap
        /// and the join.
        /// </summary>
        private readonly object stoplock = new object();
        /// <summary>
        /// Polled by the worker loop; once it is true the loop exits after finishing its current
        /// byte.
        /// </summary>
        private bool stopping = false;

        /// <summary>
        /// Holds the frame being assembled, including its opening and closing 0x7E; only the worker
        /// thread touches it, through PatternWorker and QueueFrame.
        /// </summary>
        private readonly List<byte> Frame = new List<byte>();

        /// <summary>
        /// Reset at the start of each CompensateStream call and set only when a frame's kind and
        /// exact length match.
        /// </summary>
        bool ReceivedProperFrame = false; //This is used to validate any received frame. (Only a ProperFrame with a valid payload triggers a heartbeat)!

        /// <summary>
        /// Becomes true after the first successful Register call and blocks any second set of
        /// handlers.
        /// </summary>
        bool RegisterMutex = false;

        Thread thread;

        /// <summary>
        /// Decodes multi-byte values from frame bytes into the typed locals passed by ref.
        /// </summary>
        ZalteNex.NetworkOrder hoDor = new ZalteNex.NetworkOrder();

        #endregion

        #region External Global Variables

        /// <summary>
        /// Producers enqueue raw received bytes here, and the worker dequeues one byte per loop
        /// pass. Stop replaces the instance, so bytes still in the old queue are never read.
        /// </summary>
        public ConcurrentQueue<byte> InputDataQueue = new ConcurrentQueue<byte>();

        #endregion

        #region External Callback Functions

        public Action<List<byte>, List<byte>> ReceivedMTRAction;

        /// <summary>
        /// Receives diagnostic text with a verbosity level; every log call in this class uses
        /// VerbosePatternBuf.
        /// </summary>
        public Action<string, ZalteNex.VerL> OnServerLogAction;

        #endregion

        #region Escape Codes

        /// <summary>
        /// Marks both the start and the end of a frame on the wire.
        /// </summary>
        static readonly byte SofEof = 0x7E;

        /// <summary>
        /// Escape prefix: the byte after it is replaced, 0x5E by 0x7E and 0x5D by 0x7D, so payload
        /// bytes equal to the delimiter or to the prefix can be carried.
        /// </summary>
        static readonly byte SwtOpCode = 0x7D;
        static readonly byte SwtOpRand7E = 0x5E;
        static readonly byte SwtOpRand7D = 0x5D;

        #endregion

        /// <summary>
        /// Parsing begins as soon as the object exists; because the worker is a background thread,
        /// it does not keep the process alive.
        /// </summary>
        public CutLincPatternBuffer()
        {
            thread = new Thread(PatternWorker);
            thread.Name = "PatternWorker";
            thread.IsBackground = true;
            thread.Start();

            stopping = false;
        }

        /// <summary>
        /// Only the first handler is kept; a second call returns false and leaves the first in
        /// place.
        /// </summary>
        public bool RegisterRequestAction(Action<ZalteNex.FrameDataObject<object>> onRequestReceivedAction)
        {
            if (ReceivedQFrameAction == null)
            {
                ReceivedQFrameAction = onRequestReceivedAction;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Makes sure the worker is told to stop when the object is collected.
        /// </summary>
        ~CutLincPatternBuffer()
        {
            Stop();
        }

        /// <summary>
        /// Asks the worker to exit, waits up to one second for it, and aborts it if it is still
        /// running.
        /// </summary>
        public void Stop()
        {
            lock (stoplock)
            {
                // Swapping in an empty queue leaves the worker nothing to dequeue, so it reaches
                // the stopping check without processing leftover bytes.
                InputDataQueue = new ConcurrentQueue<byte>();
                stopping = true;
                // Through ?., Join yields a nullable bool, so a null thread compares unequal to
                // false and Abort is not reached.
                if (false == thread?.Join(1000))
                    thread?.Abort();
            }
        }

        /// <summary>
        /// Hands a completed frame to CompensateStream, first logging the length of any frame whose
        /// second byte is 0x16 but whose length is not 7.
        /// </summary>
        private void QueueFrame()
        {
            if (Frame.Count != 7 && Frame[1] == 0x16)
            {
                OnServerLogAction?.Invoke("PB> Fault Len= " + Frame.Count, ZalteNex.VerL.VerbosePatternBuf);
            }
            // CompensateStream runs synchronously here, so every handler it reaches executes on
            // the worker thread and delays reading of the next byte.
            CompensateStream(Frame.ToArray());
        }

        /// <summary>
        /// Byte-at-a-time state machine: outside a frame it waits for 0x7E, and inside a frame it
        /// collects unescaped bytes until the next 0x7E. Example: the wire bytes 7E 03 7D 5E 7E
        /// build Frame 7E 03 7E 7E, which QueueFrame passes on as four bytes.
        /// </summary>
        private void PatternWorker()
        {
            bool frameStarted = false;
            // True once an opening 0x7E has been seen and no data byte has followed yet.
            bool lastwasSofEof = false;
            // True when the previous byte was the 0x7D prefix, so the next byte must be an escape
            // operand.
            bool lastwasSwtOp = false;
            byte tempRxbyte = 0;

            while (!stopping)
            {
                // On a ConcurrentQueue, TryDequeue never blocks; an empty queue falls through to
                // the 1 ms sleep.
                if (InputDataQueue.TryDequeue(out tempRxbyte))
                {
                    if (frameStarted)
                    {
                        // A delimiter inside a frame closes it and every flag resets. The next
                        // frame therefore needs its own opening 0x7E, and back-to-back frames
                        // cannot share one delimiter.
                        if (tempRxbyte == SofEof)
                        {
                            Frame.Add(SofEof);
                            QueueFrame();
                            frameStarted = false;
                            lastwasSofEof = false;
                            lastwasSwtOp = false;
                        }
                        else
                        {
                            // The prefix itself is not stored; only its decoded replacement is.
                            if (tempRxbyte == SwtOpCode)
                            {
                                lastwasSwtOp = true;
                            }
                            else if (lastwasSwtOp)
                            {
                                if (tempRxbyte == SwtOpRand7E)
                                {
                                    Frame.Add(0x7E);
                                    lastwasSwtOp = false;
                                }
                                else if (tempRxbyte == SwtOpRand7D)
                                {
                                    Frame.Add(0x7D);
                                    lastwasSwtOp = false;
                                }
                                else
                                {
                                    // An unknown operand is dropped and lastwasSwtOp stays set, so
                                    // the byte after it is also read as an escape operand.
                                    OnServerLogAction?.Invoke("PB>Byte Stuff Error Found.", ZalteNex.VerL.VerbosePatternBuf);
                                }
                            }
                            else
                            {
                                Frame.Add(tempRxbyte);
                            }
                        }
                    }
                    else
                    {
                        // Repeated delimiters between frames keep restarting the frame, so 7E 7E
                        // 7E 05 begins a single frame holding 7E 05.
                        if (tempRxbyte == SofEof)
                        {
                            Frame.Clear();
                            Frame.Add(tempRxbyte);
                            lastwasSofEof = true;
                        }
                        else if (lastwasSofEof)
                        {
                            if (tempRxbyte == SwtOpCode)
                            {
                                lastwasSwtOp = true;
                            }
                            // The first non-delimiter byte after the opening 0x7E becomes data[1],
                            // which CompensateStream reads as the frame kind.
                            Frame.Add(tempRxbyte);
                            frameStarted = true;
                        }
                        else
                        {
                            // Bytes that arrive outside any frame are discarded one by one, each
                            // with a log entry, until the next 0x7E.
                            OnServerLogAction?.Invoke("PB>Data Out of Frame.", ZalteNex.VerL.VerbosePatternBuf);
                            Frame.Clear();
                            frameStarted = false;
                            lastwasSofEof = false;
                        }
                    }
                }
                else
                {
                    // Sleeping 1 ms while the queue is empty keeps the loop from spinning a core
                    // when idle.
                    Thread.Sleep(1);
                }
                continue;
            }
            // Reached only after stopping becomes true and the loop exits.
            OnServerLogAction?.Invoke("PB>CLPB Thread Closed.", ZalteNex.VerL.VerbosePatternBuf);
        }

        /// <summary>
        /// Follows the same first-caller-wins rule as RegisterRequestAction.
        /// </summary>
        public bool RegisterHeartbeat(Action HeartbeatReceived)
        {
            if (this.OnHeartbeatReceivedAction == null)
            {
                this.OnHeartbeatReceivedAction = HeartbeatReceived;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Sets all typed handlers and the sync handler in one call; any of them may be null, and
        /// only the first call takes effect.
        /// </summary>
        public bool Register(Action<ZalteNex.FrameDataObject<byte>> U8Changed,
                                                     Action<ZalteNex.FrameDataObject<sbyte>> S8Changed,
                                                  Action<ZalteNex.FrameDataObject<ushort>> U16Changed,
                                                     Action<ZalteNex.FrameDataObject<short>> S16Changed,
                                                  Action<ZalteNex.FrameDataObject<uint>> U32Changed,
                                                     Action<ZalteNex.FrameDataObject<int>> S32Changed,
                                                  Action<ZalteNex.FrameDataObject<ulong>> U64Changed,
                                                     Action<ZalteNex.FrameDataObject<long>> S64Changed,
                                                  Action<ZalteNex.FrameDataObject<float>> F32Changed,
                                                  Action<ZalteNex.FrameDataObject<double>> F64Changed,
                                                  Action<ZalteNex.ENUM_SYNC_OPCODES> SyncReceived)
        {
            if (!RegisterMutex)
            {
                this.OnU8ChangedAction = U8Changed;
                this.OnS8ChangedAction = S8Changed;

                this.OnU16ChangedAction = U16Changed;
                this.OnS16ChangedAction = S16Changed;

                this.OnU32ChangedAction = U32Changed;
                this.OnS32ChangedAction = S32Changed;

                this.OnU64ChangedAction = U64Changed;
                this.OnS64ChangedAction = S64Changed;

                this.OnF32ChangedAction = F32Changed;
                this.OnF64ChangedAction = F64Changed;

                this.OnSyncReceivedAction = SyncReceived;

                RegisterMutex = true;
                return true;
            }
            OnServerLogAction?.Invoke("PB> TODO: !RegisterMux, RegisterMutex = TRUE.", ZalteNex.VerL.VerbosePatternBuf);
            return false;
        }


        /// <summary>
        /// This function attempts to process the usable data into a true data frame.
        /// </summary>
        /// <param name="data">Data to parse out frame Type.</param>
        /// <returns>TRUE means the function ran all the way through utilizing the data step. WARNING: It does not guarantee that data is valid!</returns>
        public bool CompensateStream(byte[] data)
        {
            // Cleared first so that a frame rejected early never inherits the previous frame's
            // result.
            this.ReceivedProperFrame = false;
            // A frame needs at least the opening delimiter, the kind byte and the closing
            // delimiter; fewer bytes return false without logging.
            if (data == null || data.Length < 3)
            {
                return false;
            }

            // When the worker built the frame, data[0] is the opening 0x7E, so the kind is the
            // second byte. The expected lengths below count both delimiters.
            switch ((ZalteNex.ENUM_ILK)data[1])
            {
                // A heartbeat carries nothing between its kind and the closing delimiter: 7E,
                // kind, 7E is exactly 3 bytes.
                case ZalteNex.ENUM_ILK.CL_HB_FRAME:
                    this.ReceivedProperFrame = data.Length ==   3;
                    break;

                // These kinds return false at once, with no handler call, no heartbeat and no
                // error log.
                case ZalteNex.ENUM_ILK.CL_OFF_FRAME:
                case ZalteNex.ENUM_ILK.CL_ACK_FRAME:
                case ZalteNex.ENUM_ILK.CL_NACK_FRAME:
                case ZalteNex.ENUM_ILK.CL_SYNC_FRAME:
                    return false;

                // Error, register and master test response frames leave ReceivedProperFrame false.
                // They fall through to the error dump below and still return true.
                case ZalteNex.ENUM_ILK.CL_ERROR_FRAME:
                    break;

                case ZalteNex.ENUM_ILK.CL_REGISTER_FRAME:
                    break;

                case ZalteNex.ENUM_ILK.CL_TU8_FRAME:
                {
                    // Length 6 leaves one value byte at offset 4 before the closing delimiter at
                    // offset 5; the CLDataTFrame is built only after this length check passes.
                    if (data.Length == 6)
                    {
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnU8ChangedAction?.Invoke(new ZalteNex.FrameDataObject<byte>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = data[4] });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_TS8_FRAME:
                {
                    if (data.Length == 6)
                    {
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnS8ChangedAction?.Invoke(new ZalteNex.FrameDataObject<sbyte>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = (sbyte)data[4] });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_TU16_FRAME:
                {
                    // 7 bytes: a 2-byte value at offsets 4 and 5, closing delimiter at 6.
                    if (data.Length == 7)
                    {
                        ushort tempNumber = 0;
                        hoDor.StreamToHost(data, 4, ref tempNumber);
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnU16ChangedAction?.Invoke(new ZalteNex.FrameDataObject<ushort>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = tempNumber });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_TS16_FRAME:
                {
                    if (data.Length == 7)
                    {
                        short tempNumber = 0;
                        hoDor.StreamToHost(data, 4, ref tempNumber);
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnS16ChangedAction?.Invoke(new ZalteNex.FrameDataObject<short>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = tempNumber });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_TU32_FRAME:
                {
                    // 9 bytes: a 4-byte value at offsets 4 to 7, closing delimiter at 8.
                    if (data.Length == 9)
                    {
                        uint tempNumber = 0;
                        hoDor.StreamToHost(data, 4, ref tempNumber);
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnU32ChangedAction?.Invoke(new ZalteNex.FrameDataObject<uint>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = tempNumber });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_TS32_FRAME:
                {
                    if (data.Length == 9)
                    {
                        Int32 tempNumber = 0;
                        hoDor.StreamToHost(data, 4, ref tempNumber);
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnS32ChangedAction?.Invoke(new ZalteNex.FrameDataObject<int>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = tempNumber });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_TU64_FRAME:
                {
                    // 13 bytes: an 8-byte value at offsets 4 to 11, closing delimiter at 12.
                    if (data.Length == 13)
                    {
                        ulong tempNumber = 0;
                        hoDor.StreamToHost(data, 4, ref tempNumber);
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnU64ChangedAction?.Invoke(new ZalteNex.FrameDataObject<ulong>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = tempNumber });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_TS64_FRAME:
                {
                    if (data.Length == 13)
                    {
                        Int64 tempNumber = 0;
                        hoDor.StreamToHost(data, 4, ref tempNumber);
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnS64ChangedAction?.Invoke(new ZalteNex.FrameDataObject<long>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = tempNumber });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_TF32_FRAME:
                {
                    // Also 9 bytes, the same layout as the 32-bit integer frames.
                    if (data.Length == 9)
                    {
                        float tempNumber = 0;
                        hoDor.StreamToHost(data, 4, ref tempNumber);
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnF32ChangedAction?.Invoke(new ZalteNex.FrameDataObject<float>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = tempNumber });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_TF64_FRAME:
                {
                    if (data.Length == 13)
                    {
                        double tempNumber = 0;
                        hoDor.StreamToHost(data, 4, ref tempNumber);
                        ZalteNex.CLDataTFrame t = new ZalteNex.CLDataTFrame(data);
                        OnF64ChangedAction?.Invoke(new ZalteNex.FrameDataObject<double>() { Node = t.Node, Address = t.Address, ILK = t.Ilk, Data = tempNumber });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                // All query kinds share one handler, and the ILK field in the passed object tells
                // them apart.
                case ZalteNex.ENUM_ILK.CL_QU8_FRAME:
                case ZalteNex.ENUM_ILK.CL_QS8_FRAME:

                case ZalteNex.ENUM_ILK.CL_QU16_FRAME:
                case ZalteNex.ENUM_ILK.CL_QS16_FRAME:

                case ZalteNex.ENUM_ILK.CL_QU32_FRAME:
                case ZalteNex.ENUM_ILK.CL_QS32_FRAME:

                case ZalteNex.ENUM_ILK.CL_QU64_FRAME:
                case ZalteNex.ENUM_ILK.CL_QS64_FRAME:

                case ZalteNex.ENUM_ILK.CL_QF32_FRAME:
                case ZalteNex.ENUM_ILK.CL_QF64_FRAME:
                {
                    // Length 5 means no value bytes: the opening 0x7E, the kind, two more bytes,
                    // then the closing 0x7E.
                    if (data.Length == 5)
                    {
                        ZalteNex.CLDataQFrame q = new ZalteNex.CLDataQFrame(data);
                        ReceivedQFrameAction?.Invoke(new ZalteNex.FrameDataObject<object>() { Node = q.Node, Address = q.Address, ILK = q.Ilk, Data = true });
                        ReceivedProperFrame = true;
                    }
                    break;
                }

                case ZalteNex.ENUM_ILK.CL_MASTER_TEST_RESPONSE:
                {
                    break;
                }

                // An unknown kind is logged and returns false without the error dump below.
                default:
                    OnServerLogAction?.Invoke("PB>Error !ILK=" + data[1] + " Len= " + data.Length, ZalteNex.VerL.VerbosePatternBuf);
                    return false;
            }

            // A proper frame of any kind, typed or heartbeat, triggers the heartbeat handler.
            if (ReceivedProperFrame)
            {
                OnHeartbeatReceivedAction?.Invoke();
            }
            else
            {
                // Logs the kind, the length and every byte in decimal for frames that got here
                // without being marked proper, such as a typed frame of the wrong length.
                OnServerLogAction?.Invoke("PB> !----- Error In Block -----!", ZalteNex.VerL.VerbosePatternBuf);
                OnServerLogAction?.Invoke("PB>     ILK = " + data[1], ZalteNex.VerL.VerbosePatternBuf);
                OnServerLogAction?.Invoke("PB>     Len = " + data.Length, ZalteNex.VerL.VerbosePatternBuf);
                foreach(byte b in data)
                {
                    OnServerLogAction?.Invoke("PB>     [] = " + b, ZalteNex.VerL.VerbosePatternBuf);
                }
            }
            // True only means the switch completed; the frame may still have been rejected and
            // dumped above.
            return true;
        }
    }
}
