using ZalteNex;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections.Concurrent;

namespace GarlaZa
{
#pragma warning disable CA1816 // Dispose methods should call SuppressFinalize

    /// <summary>
    /// Decodes the byte stream on a background thread of its own. Bytes pushed into InputDataQueue
    /// are unframed and unstuffed there, and every callback below runs on that thread, not the
    /// caller's.
    /// </summary>
    public class IxriVoPatternBuffer : PatternBufferInterface
    {



        /// <summary>
        /// 0x7E opens and closes every frame and is kept at both ends of the assembled frame, so
        /// the lengths checked in CompensateStream count both delimiters.
        /// </summary>
        static readonly byte SofEof = 0x7E;
        /// <summary>
        /// Inside a frame, 0x7D escapes the next byte: 0x7D 0x5E stands for a data byte 0x7E, and
        /// 0x7D 0x5D stands for a data byte 0x7D.
        /// </summary>
        static readonly byte SwtOpCode = 0x7D;
        static readonly byte SwtOpRand7E = 0x5E;
        static readonly byte SwtOpRand7D = 0x5D;
        #region Private Variables
        private object stoplock = new Object();
        /// <summary>
        /// Reused for every frame and touched only by the worker thread. It is cleared when an
        /// opening 0x7E arrives, not when a frame is handed on.
        /// </summary>
        List<byte> Frame = new List<byte>();

        private Action<FrameDataObject<byte>> OnU8ChangedAction;      //Action for U8 Data received callback
        private Action<FrameDataObject<sbyte>> OnS8ChangedAction;     //Action for S8 Data received callback
        private Action<FrameDataObject<ushort>> OnU16ChangedAction;   //Action for U16 Data received callback
        private Action<FrameDataObject<short>> OnS16ChangedAction;    //Action for S16 Data received callback
        private Action<FrameDataObject<uint>> OnU32ChangedAction;     //Action for U32 Data received callback
        private Action<FrameDataObject<int>> OnS32ChangedAction;      //Action for S32 Data received callback
        private Action<FrameDataObject<ulong>> OnU64ChangedAction;    //Action for U64 Data received callback
        private Action<FrameDataObject<Int64>> OnS64ChangedAction;    //Action for S64 Data received callback
        private Action<FrameDataObject<float>> OnF32ChangedAction;    //Action for F32 Data received callback
        private Action<FrameDataObject<double>> OnF64ChangedAction;   //Action for F64 Data received callback
        private Action OnHeartbeatReceivedAction;
        private Action<ENUM_SYNC_OPCODES> OnSyncReceivedAction;
        private Action<FrameDataObject<object>> ReceivedQFrameAction;
        public Action<List<byte>, List<byte>> ReceivedMTRAction;
        public Action<string, VerL> OnServerLogAction;

        private NetworkOrder hoDor = new NetworkOrder();    //Host <==> Network on demand packing and unpacking
        /// <summary>
        /// Producer side of the decoder: callers enqueue raw received bytes here. Stop swaps in a
        /// new queue, so bytes still pending at that point are dropped.
        /// </summary>
        public ConcurrentQueue<byte> InputDataQueue = new ConcurrentQueue<byte>();
        //Connection variables
        private bool stopping;                              //Flag to tell the thread to start winding down
        private Thread thread;                              //Thread to thread stuff

        /// <summary>
        /// Reset at the start of each CompensateStream pass and set by a case once its length check
        /// passes. The shared tail reads it to choose between heartbeat and log dump.
        /// </summary>
        private bool ReceivedProperFrame = false;
        /// <summary>
        /// Guards Register only. Once true, later calls are refused, even if the first call passed
        /// nulls.
        /// </summary>
        private bool RegisterMutex = false;                  //Mutex for Register
        #endregion
        #region Private Methods



        /// <summary>
        /// Called by the worker once a closing 0x7E has been appended. Frames with 0x16 in the ILK
        /// position and a length other than 7 are logged, but they are still decoded like any other
        /// frame.
        /// </summary>
        private void QueueFrame()
        {
            if (Frame.Count != 7 && Frame[1] == 0x16)
            {
                OnServerLogAction?.Invoke("PB> Fault Len= " + Frame.Count, VerL.VerbosePatternBuf);
            }
            CompensateStream(Frame.ToArray());
        }

        /// <summary>
        /// Three states: idle (both flags false), adjusting (opening 0x7E seen, nothing else yet)
        /// and started. Runs until Stop sets stopping.
        /// </summary>
        private void PatternWorker()
        {
            bool frameStarted = false;
            bool frameAdjusting = false;
            bool stuffByte = false;

            while (!stopping)
            {
                if (InputDataQueue.TryDequeue(out var B))
                {
                    if (frameStarted)
                    {
                        // The frame is decoded synchronously before the next byte is read, so a
                        // slow callback delays all later input.
                        if (B == SofEof)//process End Of frame
                        {
                            Frame.Add(SofEof);
                            //process Queue frame
                            QueueFrame();
                            frameStarted = false;
                            frameAdjusting = false;
                            stuffByte = false;
                        }
                        else if (B == SwtOpCode)
                        {
                            stuffByte = true;
                        }
                        else if (stuffByte)
                        {
                            // Only the two defined escape codes are accepted. Any other byte after
                            // 0x7D is logged and not added to the frame.
                            if (B == SwtOpRand7E)
                            {
                                Frame.Add(0x7E);
                                stuffByte = false;
                            }
                            else if (B == SwtOpRand7D)
                            {
                                Frame.Add(0x7D);
                                stuffByte = false;
                            }
                            else
                            {
                                OnServerLogAction?.Invoke("PB>Byte Stuff Error Found.", VerL.VerbosePatternBuf);
                            }
                        }
                        else
                        {
                            Frame.Add(B);
                        }
                    }
                    else
                    {
                        // A 0x7E outside a frame always begins a new one. A second 0x7E straight
                        // after it restarts the frame, so back-to-back delimiters between frames
                        // are absorbed.
                        if (B == SofEof)
                        {
                            Frame.Clear();
                            Frame.Add(B);
                            frameAdjusting = true;
                        }
                        else if (frameAdjusting)
                        {
                            if (B == SwtOpCode)
                            {
                                stuffByte = true;
                            }
                            // The first byte after the opening delimiter is stored as received and
                            // moves the state to started.
                            Frame.Add(B);
                            frameStarted = true;
                        }
                        else
                        {
                            // Bytes arriving without an opening delimiter are discarded one by
                            // one, each with a log line, until a 0x7E resynchronises the stream.
                            OnServerLogAction?.Invoke("PB>Data Out of Frame.", VerL.VerbosePatternBuf);
                            Frame.Clear();
                            frameStarted = false;
                            frameAdjusting = false;
                        }
                    }
                }
                else
                {
                    // Empty queue: yield for 1 ms instead of spinning.
                    Thread.Sleep(1);
                }
            }
            OnServerLogAction?.Invoke("PB>CLPB Thread Closed.", VerL.VerbosePatternBuf);
        }
        #endregion

    
        #region Public Methods
        /// <summary>
        /// Create a pattern buffer object
        /// Once registered with a PAL object, it will then
        /// receive all data coming into that PAL Object and 
        /// retransmit it into a CAN Bus.
        /// </summary>
        public IxriVoPatternBuffer()
        {
            // Each instance starts its own worker at construction, so bytes can be queued
            // immediately.
            thread = new Thread(PatternWorker);   // Kick off a new thread
            thread.Name = "PatternWorker";                                                                                             //Name it for debugging reasons.
            thread.IsBackground = true;                                                                                         //Keep this thread clear to terminate if the UI is gone.
            thread.Start();
            stopping = false;
        }


        /// <summary>
        /// The first non-null registration wins and later calls return false. Registering null
        /// leaves the slot open.
        /// </summary>
        public bool RegisterRequestAction(Action<FrameDataObject<object>> onRequestReceivedAction)
        {
            if (ReceivedQFrameAction == null)
            {
                ReceivedQFrameAction = onRequestReceivedAction;
                return true;
            }
            return false;
        }
       




        /// <summary>
        /// Tell the thread and the PAL stream to stop receiving data.
        /// </summary>
        /// 
        ~IxriVoPatternBuffer()
        {
            // On the finalizer path, Stop can block the finalizer thread for up to one second
            // while it waits for the worker.
            Stop();                                                                                                             //Call Stop for blocking.
        }
        public void Stop()
        {
            // The lock makes concurrent Stop calls, such as an explicit Stop and the finalizer,
            // run one after another.
            lock(stoplock)
            {
                InputDataQueue = new ConcurrentQueue<byte>();
                stopping = true;                                                                                                    //Set the stopping flag, thread will react
                // A worker stuck inside a callback may not see stopping within the one-second
                // wait.
                if (thread?.Join(1000) != true)                                                                                           //The blocking join on the thread, 1s timeout
                {
                    thread?.Abort();                                                                                                //Aborting, since thread just wont leave.  
                }
            }
        }


        /// <summary>
        /// Call this to register a heartbeat
        /// </summary>
        /// <param name="HeartbeatReceived">Callback action function</param>
        /// <returns>True on registration</returns>

        public bool RegisterHeartbeat(Action HeartbeatReceived)
        {
            // The first non-null registration wins and later calls return false. Registering null
            // leaves the slot open.
            if (OnHeartbeatReceivedAction == null)
            {
                OnHeartbeatReceivedAction = HeartbeatReceived;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Register the action callbacks
        /// Action callbacks are the functions that are called when new data comes in.
        /// It is a one to useally registration scheme, as only the PAL Layer should be
        /// consuming the pattern data stream.
        /// </summary>
        /// <param name="U8Changed">Function for callback</param>
        /// <param name="S8Changed">Function for callback</param>
        /// <param name="U16Changed">Function for callback</param>
        /// <param name="S16Changed">Function for callback</param>
        /// <param name="U32Changed">Function for callback</param>
        /// <param name="S32Changed">Function for callback</param>
        /// <param name="U64Changed">Function for callback</param>
        /// <param name="S64Changed">Function for callback</param>
        /// <param name="F32Changed">Function for callback</param>
        /// <param name="F64Changed">Function for callback</param>
        /// <returns>True on good registration</returns>
        public bool Register(
                    Action<FrameDataObject<byte>> U8Changed,
                    Action<FrameDataObject<sbyte>> S8Changed,
                    Action<FrameDataObject<ushort>> U16Changed,
                    Action<FrameDataObject<short>> S16Changed,
                    Action<FrameDataObject<uint>> U32Changed,
                    Action<FrameDataObject<int>> S32Changed,
                    Action<FrameDataObject<ulong>> U64Changed,
                    Action<FrameDataObject<Int64>> S64Changed,
                    Action<FrameDataObject<float>> F32Changed,
                    Action<FrameDataObject<double>> F64Changed, Action<ENUM_SYNC_OPCODES> SyncReceived)
        {


            // One-shot: the first call installs all eleven callbacks at once. Any of them may be
            // null, which silences that frame type because every invoke is null-conditional.
            if (RegisterMutex == false)
            {
                OnU8ChangedAction = U8Changed;      //Write data registration function for U8 changes
                OnS8ChangedAction = S8Changed;      //Write data registration function for S8 changes
                OnU16ChangedAction = U16Changed;    //Write data registration function for U16 changes
                OnS16ChangedAction = S16Changed;    //Write data registration function for S16 changes
                OnU32ChangedAction = U32Changed;    //Write data registration function for U32 changes
                OnS32ChangedAction = S32Changed;    //Write data registration function for S32 changes
                OnU64ChangedAction = U64Changed;    //Write data registration function for U64 changes
                OnS64ChangedAction = S64Changed;    //Write data registration function for S64 changes
                OnF32ChangedAction = F32Changed;    //Write data registration function for F32 changes
                OnF64ChangedAction = F64Changed;
                OnSyncReceivedAction = SyncReceived;
                RegisterMutex = true;               //On the first write of the options, close the registration door.
                return true;
            }
            OnServerLogAction?.Invoke("PB> TODO: !RegisterMux, RegisterMutex = TRUE.", VerL.VerbosePatternBuf);
            return false;                           //acknowledge this again happening, we have to stop
        }




        /// <summary>
        /// Given a UInt8 stream of data, return true if the entire frame was supported, and false if not
        /// </summary>
        /// <param name="data">the data in Network Format.</param>
        /// <returns>True on good frame, false on unknown</returns>
        public bool CompensateStream(byte[] data)
        {
            // Expects one whole frame with both 0x7E delimiters, laid out as 0x7E, ILK, two header
            // bytes, payload, 0x7E. Returns true for any recognised ILK even when malformed.
            // Returns false for null, for fewer than three bytes, for unknown ILKs and for the
            // off, ack, nack and sync ILKs.
            ReceivedProperFrame = false;                                                                //Clean up some old memory.

            if (data != null)                                                                           //While we receive data to work on
            {
                // Shorter input returns false without any log line.
                if (data.Length >= 3)                                                                   //We need at least an ILK and an Node to know anything about this packet.
                {
                    switch ((ENUM_ILK)data[1])                                                                       //Determine compensation based on ILK 
                    {
                        case ENUM_ILK.CL_HB_FRAME:                                                      //A heartbeat is a bare three byte frame
                            // For example 0x7E, ILK, 0x7E. It then shares the tail below, which
                            // fires the heartbeat hook only when the length matched.
                            ReceivedProperFrame = data.Length == 3;
                            goto case ENUM_ILK.CL_ERROR_FRAME;
                        case ENUM_ILK.CL_OFF_FRAME:                                                     //At this time, there are no dedicated OFF packets, they are just raw packets
                        case ENUM_ILK.CL_ACK_FRAME:                                                     //At this time, there are no dedicated ACK packets, they are just raw packets
                        case ENUM_ILK.CL_NACK_FRAME:                                                    //At this time, there are no dedicated NACK packets, they are just raw packets
                        case ENUM_ILK.CL_SYNC_FRAME:                                                    //At this time, there are no dedicated Sync packets, they are just raw packets.
                            // These ILKs are reported as not handled and raise no callback or log
                            // line.
                            return false;


                        case ENUM_ILK.CL_MASTER_TEST_RESPONSE:                                          //Master test response, should have 7 bytes, IE A1-4-A10 is Buffer.
                        case ENUM_ILK.CL_REGISTER_FRAME:
                        case ENUM_ILK.CL_ERROR_FRAME:
                            // Shared tail for every recognised frame. Any frame that passed its
                            // length check counts as a heartbeat, so data and request frames fire
                            // the heartbeat hook too. When entered directly, as for the three ILKs
                            // above, ReceivedProperFrame is still false from the reset, so those
                            // frames are always dumped to the log.
                            if (ReceivedProperFrame)                                                    //Check the logic of our frame being ok
                            {
                                OnHeartbeatReceivedAction?.Invoke();                                    //On successful receipt of a frame, use hook OnHeartbeat
                            }
                            else
                            {
                                OnServerLogAction?.Invoke("PB> !----- Error In Block -----!" , VerL.VerbosePatternBuf);
                                OnServerLogAction?.Invoke("PB>     ILK = " + data[1], VerL.VerbosePatternBuf);
                                OnServerLogAction?.Invoke("PB>     Len = " + data.Length, VerL.VerbosePatternBuf);
                                // One log line per byte, in decimal, delimiters included.
                                foreach (byte d in data)
                                {
                                    OnServerLogAction?.Invoke("PB>     [] = " + d, VerL.VerbosePatternBuf);
                                }
                            }
                            return true;                                                                //Known frame, log it if malformed and bail.
                        case ENUM_ILK.CL_TU8_FRAME:                                                     //U8 Frame is proper, call Hook OnDataIn
                            // Six bytes: delimiter, ILK, two header bytes, one data byte at index
                            // 4, delimiter.
                            if (data.Length == 6)
                            {
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                OnU8ChangedAction?.Invoke(new FrameDataObject<byte>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = data[4] });  //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Tu8
                        case ENUM_ILK.CL_TS8_FRAME:                                                     //S8 Frame is proper, call Hook OnDataIn
                            if (data.Length == 6)
                            {
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                // The raw byte is reinterpreted as two's complement, e.g. 0xFF
                                // becomes -1.
                                OnS8ChangedAction?.Invoke(new FrameDataObject<sbyte>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = (sbyte)data[4] });  //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Ts8
                        case ENUM_ILK.CL_TU16_FRAME:                                                    //U16 Frame is proper, call Hook OnDataIn
                            // Seven bytes: delimiter, ILK and two header bytes, a two-byte payload
                            // from index 4, then the closing delimiter.
                            if (data.Length == 7)
                            {
                                UInt16 Value = 0;                                                       //This is the data array  
                                // Converts the payload starting at index 4 into Value through the
                                // NetworkOrder helper.
                                hoDor.StreamToHost(data, 4, ref Value);
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                OnU16ChangedAction?.Invoke(new FrameDataObject<UInt16>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = Value });  //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Tu16
                        case ENUM_ILK.CL_TS16_FRAME:                                                    //I16 Frame is proper, call Hook OnDataIn
                            if (data.Length == 7)
                            {
                                Int16 Value = 0;                                                        //This is the data array  
                                hoDor.StreamToHost(data, 4, ref Value);
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                OnS16ChangedAction?.Invoke(new FrameDataObject<Int16>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = Value });  //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Ts16
                        case ENUM_ILK.CL_TU32_FRAME:                                                    //U32 Frame is proper, call Hook OnDataIn
                            // Nine bytes, with the four-byte payload at indices 4 to 7.
                            if (data.Length == 9)
                            {
                                UInt32 Value = 0;                                                       //This is the data array  
                                hoDor.StreamToHost(data, 4, ref Value);
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                OnU32ChangedAction?.Invoke(new FrameDataObject<UInt32>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = Value });  //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Tu32
                        case ENUM_ILK.CL_TS32_FRAME:                                                    //I32 Frame is proper, call Hook OnDataIn
                            if (data.Length == 9)
                            {
                                Int32 Value = 0;                                                        //This is the data array  
                                hoDor.StreamToHost(data, 4, ref Value);
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                OnS32ChangedAction?.Invoke(new FrameDataObject<Int32>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = Value });  //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Ts32
                        case ENUM_ILK.CL_TU64_FRAME:                                                    //U64 Frame is proper, call Hook OnDataIn
                            // Thirteen bytes, with the eight-byte payload at indices 4 to 11.
                            if (data.Length == 13)
                            {
                                UInt64 Value = 0;                                                       //This is the data array  
                                hoDor.StreamToHost(data, 4, ref Value);
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                OnU64ChangedAction?.Invoke(new FrameDataObject<UInt64>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = Value });  //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Tu64
                        case ENUM_ILK.CL_TS64_FRAME:                                                    //I64 Frame is proper, call Hook OnDataIn
                            if (data.Length == 13)
                            {
                                Int64 Value = 0;                                                        //This is the data array  
                                hoDor.StreamToHost(data, 4, ref Value);
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                OnS64ChangedAction?.Invoke(new FrameDataObject<Int64>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = Value });  //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Ts64
                        case ENUM_ILK.CL_TF32_FRAME:                                                    //F32 Frame is proper, call Hook OnDataIn
                            // Same nine-byte layout as the 32-bit integers.
                            if (data.Length == 9)
                            {
                                float Value = 0;                                                        //This is the data array  
                                hoDor.StreamToHost(data, 4, ref Value);
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                OnF32ChangedAction?.Invoke(new FrameDataObject<float>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = Value });   //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Tf32
                        case ENUM_ILK.CL_TF64_FRAME:                                                    //F64 Frame is proper, call Hook OnDataIn
                            // Same thirteen-byte layout as the 64-bit integers.
                            if (data.Length == 13)
                            {
                                double Value = 0;                                                       //This is the data array  
                                hoDor.StreamToHost(data, 4, ref Value);
                                var CLData = new CLDataTFrame(data);                                    //Assemble a header
                                OnF64ChangedAction?.Invoke(new FrameDataObject<double>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = Value });  //Call Hook OnDataIn
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;                                          //Any other length is malformed for a Tf64
                        case ENUM_ILK.CL_QU8_FRAME:                                                     //Q Frame is proper, call Hook OnDataIn
                        case ENUM_ILK.CL_QS8_FRAME:                                                     //Q Frame is proper, call Hook OnDataIn
                        case ENUM_ILK.CL_QU16_FRAME:                                                    //Q Frame is proper, call Hook OnDataIn
                        case ENUM_ILK.CL_QS16_FRAME:                                                    //Q Frame is proper, call Hook OnDataIn
                        case ENUM_ILK.CL_QU32_FRAME:                                                    //Q Frame is proper, call Hook OnDataIn
                        case ENUM_ILK.CL_QS32_FRAME:                                                    //Q Frame is proper, call Hook OnDataIn
                        case ENUM_ILK.CL_QU64_FRAME:                                                    //Q Frame is proper, call Hook OnDataIn
                        case ENUM_ILK.CL_QS64_FRAME:                                                    //Q Frame is proper, call Hook OnDataIn
                        case ENUM_ILK.CL_QF32_FRAME:                                                    //Q Frame is proper, call Hook OnDataIn
                        case ENUM_ILK.CL_QF64_FRAME:                                                    //Q Frame is proper, call Hook OnDataIn
                            // Requests carry no payload: delimiter, ILK, two header bytes,
                            // delimiter. Data is always true as a placeholder, so a handler must
                            // read ILK to learn which type was requested.
                            if (data.Length == 5)
                            {
                                var CLData = new CLDataQFrame(data);
                                ReceivedQFrameAction?.Invoke(new FrameDataObject<object>() { Node = CLData.Node, Address = CLData.Address, ILK = CLData.Ilk, Data = true });
                                ReceivedProperFrame = true;
                            }
                            goto case ENUM_ILK.CL_ERROR_FRAME;
                    }
                    // Reached only by ILK values that have no case above.
                    OnServerLogAction?.Invoke("PB>Error !ILK=" + data[1] + " Len= " + data.Length, VerL.VerbosePatternBuf);                                          //    fall through (unknown frame)
                    return false;                                                                       //Indicate that the pass failed due to unknown frames.
                }
            }
            else
            {
                return false;                                                                           //If the data cannot be located, abort the pass with false
            }
            return false;                                                                               //Nothing in the stream.
        }
        #endregion
    }
}
