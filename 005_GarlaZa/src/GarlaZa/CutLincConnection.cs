/*
 * Bridges one CutLinc client socket and a PAL product object, moving typed frames both ways. Bytes
 * from the client are queued into the pattern buffer, and each typed frame the pattern buffer
 * reports goes first to the route-table callback and then to the PAL. Unicast data from the PAL is
 * wrapped in a typed frame, encoded, and queued on the client's output queue. Both directions
 * throttle the calling thread: input waits when the pattern buffer's queue grows past the socket
 * receive buffer size, and output waits when the client's queue grows past the send buffer size.
 * BindDelegates wires all of this and needs Client, PatternBuffer and PAL set first.
 */
using System;


namespace GarlaZa
{
    /// <summary>
    /// A GarlaZa connection that serves as an interface 
    /// between a CutLinc client and a CutLinc appliaction.
    /// Note - a CutLinc Client describes the  point at which data is sent FROM the 
    /// external to the application/plugin, where the app recieves the data.
    /// 
    /// It also serves as the entry/exit points to the CutLinc Application. 
    /// </summary>
        public class CutLincConnection :
            CutPrivitixConnectionInterface<byte>, 
            CutPrivitixConnectionInterface<sbyte>,
            CutPrivitixConnectionInterface<UInt16>, 
            CutPrivitixConnectionInterface<Int16>,
            CutPrivitixConnectionInterface<UInt32>, 
            CutPrivitixConnectionInterface<Int32>,
            CutPrivitixConnectionInterface<UInt64>, 
            CutPrivitixConnectionInterface<Int64>,
            CutPrivitixConnectionInterface<float>, 
            CutPrivitixConnectionInterface<double>
    {
        #region Delegates
            /// <summary>
            /// Invoked with this connection from CLinetClosedActionMethod once the client's
            /// ClosedAction fires.
            /// </summary>
            public Action<CutLincConnection> ConnectionLostAction;
            /// <summary>
            /// Receives request frames whose Node differs from this connection's Node, with this
            /// connection's Node passed as the byte argument.
            /// </summary>
            public Action<ZalteNex.FrameDataObject<object>, byte> ReceivedQFrameAction;
            /// <summary>
            /// Gets an object-typed copy of every changed frame before the PAL sees it; if it is
            /// null, only the PAL is told.
            /// </summary>
            public Action<ZalteNex.FrameDataObject<object>> ProcessForwardRouteTable; //prepare senddata for routing lookup;
        #endregion
        private uint deleteme;

        #region C0re Connection Objects
        /// <summary>
        /// Local node id compared against incoming request frames; neither constructor sets it, so
        /// it stays 0 until assigned.
        /// </summary>
        public byte Node { get; set; }
        public CutLincClient Client { get; set; } 
        public CutLincPatternBuffer PatternBuffer { get; set; }
        public NordaRel.AbstractPALProduct PAL { get; set; }
        /// <summary>
        /// Encoder used by every unicast overload to turn a typed frame into the value queued on
        /// the client's output queue.
        /// </summary>
        private CLFastEncoder  fe = new CLFastEncoder();

        #endregion
        #region Locks
        /// <summary>
        /// Serializes checkInQueue so only one receiving thread waits on the input high-water mark
        /// at a time.
        /// </summary>
        private readonly object inlocker= new object();
        /// <summary>
        /// Same role for checkOutQueue: concurrent unicast senders wait on this lock while one of
        /// them waits for the output queue to drain.
        /// </summary>
        private readonly object outlocker = new object();
        #endregion

       /// <summary>
       /// Leaves all parts null and binds nothing, so the caller must set Client, PatternBuffer and
       /// PAL and then call BindDelegates before any data flows.
       /// </summary>
       public CutLincConnection()
        {

        }
        /// <summary>
        /// Binds at once, so all three arguments must be non-null because BindDelegates
        /// dereferences each of them.
        /// </summary>
        public CutLincConnection(CutLincClient client, CutLincPatternBuffer buffer, NordaRel.AbstractPALProduct pal)
        {
            Client = client;
            PatternBuffer = buffer;
            PAL = pal;
            BindDelegates();
        }
        /// <summary>
        /// Hooked to Client.ClosedAction by BindDelegates; it only forwards the close to the owner
        /// and takes no action itself.
        /// </summary>
        public void CLinetClosedActionMethod()
        {
            ConnectionLostAction?.Invoke(this);
        }

        /// <summary>
        /// Copies the header fields and boxes the value into an object-typed frame for the
        /// route-table callback, then hands the original typed frame to the PAL; the nine overloads
        /// below repeat this for each value type.
        /// </summary>
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<byte> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                // Routing runs before the PAL update, so the route callback has already seen the
                // frame even if the PAL call throws.
                ProcessForwardRouteTable?.Invoke(temp);
                PAL.OnChangedActionMethod(data);
            }
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<sbyte> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                ProcessForwardRouteTable?.Invoke(temp);
                PAL.OnChangedActionMethod(data);
            }
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<UInt16> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                ProcessForwardRouteTable?.Invoke(temp);
                PAL.OnChangedActionMethod(data);
            }
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<Int16> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                ProcessForwardRouteTable?.Invoke(temp);
                PAL.OnChangedActionMethod(data);
            }
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<UInt32> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                ProcessForwardRouteTable?.Invoke(temp);
                PAL.OnChangedActionMethod(data);
            }
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<Int32> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                ProcessForwardRouteTable?.Invoke(temp);
                PAL.OnChangedActionMethod(data);
            }
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<UInt64> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                ProcessForwardRouteTable?.Invoke(temp);
                PAL.OnChangedActionMethod(data);
            }
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<Int64> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                ProcessForwardRouteTable?.Invoke(temp);

                PAL.OnChangedActionMethod(data);
            }
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<Single> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                ProcessForwardRouteTable?.Invoke(temp);
                PAL.OnChangedActionMethod(data);
            }
        public void PreOnChangedActionMethod(ZalteNex.FrameDataObject<double> data)
            {
                var temp = new ZalteNex.FrameDataObject<object>()
                {
                    ILK = data.ILK,
                    Node = data.Node,
                    Address = data.Address,
                    Data = data.Data
                };
                ProcessForwardRouteTable?.Invoke(temp);

                PAL.OnChangedActionMethod(data);
            }

        /// <summary>
        /// Each argument is the same method group, and C# picks the overload whose parameter type
        /// matches each delegate parameter; the last Register argument sends sync frames straight
        /// to the PAL.
        /// </summary>
        public void BindDelegates()
        {
            PatternBuffer.Register(PreOnChangedActionMethod, PreOnChangedActionMethod, PreOnChangedActionMethod, PreOnChangedActionMethod, PreOnChangedActionMethod, PreOnChangedActionMethod, PreOnChangedActionMethod, PreOnChangedActionMethod, PreOnChangedActionMethod, PreOnChangedActionMethod, PAL.OnSyncReceivedActionMethod);
            PAL.RegisterUnitcastActions(OnUnicastDataActionMethod, OnUnicastDataActionMethod, OnUnicastDataActionMethod, OnUnicastDataActionMethod, OnUnicastDataActionMethod, OnUnicastDataActionMethod, OnUnicastDataActionMethod, OnUnicastDataActionMethod, OnUnicastDataActionMethod, OnUnicastDataActionMethod);

            // Every heartbeat the pattern buffer reports resets the client's heartbeat timer.
            PatternBuffer.RegisterHeartbeat(Client.ResetHeartbeatTimer);
            PatternBuffer.RegisterRequestAction(ReceivedQFrameActionMethod);
            // MTR frames bypass this class and go straight to the PAL.
            PatternBuffer.ReceivedMTRAction = PAL.ReceivedMTRAction;
            Client.ClosedAction = CLinetClosedActionMethod;
            // Bytes read by the client arrive here one at a time through OnNewInputData.
            Client.InputReceivedAction = OnNewInputData;
        }

        /// <summary>
        /// A request frame addressed to another node is passed up with this node's id for
        /// forwarding; one addressed to this node that reaches this path is only logged.
        /// </summary>
        private void ReceivedQFrameActionMethod(ZalteNex.FrameDataObject<object> obj)
        {
            if (obj.Node != Node)
            {
                ReceivedQFrameAction?.Invoke(obj, Node);
            }
            else
            {
                // The logged fields are, in order, the local node, the frame node and the frame
                // address.
                Client.OnServerLogAction("Q> internal Routing Error[LN:N:A], " + Node + ":" + obj.Node + ":" + obj.Address , ZalteNex.VerL.VerboseConnection);
            }
        }

        public void Close()
        {
            PatternBuffer.Stop();
            Client.Close();
            GC.Collect();
        }

        //at 75% fill, wizard mode: try to offload data as quickly as possible. By yielding incoming traffic slightly.
        //with goal of keeping buffer below 75%;
        private void checkInQueue()
        { 
            // Throttling starts only above the full receive buffer size and then waits down to 75%
            // of it; for example, with an 8192-byte buffer, waiting begins at 8193 queued bytes
            // and ends once the count is 6144 or less.
            lock (inlocker)
            {
                if (PatternBuffer.InputDataQueue.Count > Client.Client.ReceiveBufferSize)
                {
                    uint maxBufferControlHighWaterMark = Convert.ToUInt32(Client.Client.ReceiveBufferSize * .75);
                    // This thread never dequeues, so the loop ends only when another consumer
                    // drains InputDataQueue, and while it runs inlocker also stalls any other
                    // caller of OnNewInputData.
                    while (PatternBuffer.InputDataQueue.Count > maxBufferControlHighWaterMark)
                    {
                        // When more bytes than the mark are already waiting on the socket,
                        // Sleep(0) just yields the time slice; otherwise Sleep(1) backs off for at
                        // least a millisecond.
                        if(Client.Client.Available > maxBufferControlHighWaterMark) //BytesAvaibleOnSocket
                        {
                            System.Threading.Thread.Sleep(0); //flush input data - socket fill - open here.
                        }
                        else
                            System.Threading.Thread.Sleep(1);
                    }
                }
            }
        }
        private void OnNewInputData(byte b)
        {
             
            // Throttle first, so the byte is queued only after the queue has fallen back under the
            // mark.
            checkInQueue();
            PatternBuffer.InputDataQueue.Enqueue(b);
        }

        //waiting for buffer to empty significantly.
        private void checkOutQueue()
        {
            lock (outlocker)
            {
                 
                // A null or disconnected socket skips throttling entirely, and the caller still
                // enqueues its frame.
                if (!(Client.Client?.Connected ?? false))//assumes caller will call a method to 
                                                    //kill the conneciton in the scenario.
                {
                    return;
                }
                // The same full-size-to-75% hysteresis as on the input side, measured against
                // SendBufferSize; for example, 65536 gives a mark of 49152.
                if (Client.OutputStreamQueue.Count > Client.Client.SendBufferSize) 
                {
                    uint maxBufferControlHighWaterMark = Convert.ToUInt32(Client.Client.SendBufferSize * .75);
                    // Ends when the client's sender dequeues or the socket disconnects, and
                    // Sleep(1) keeps the wait from spinning the CPU.
                    while (Client.OutputStreamQueue.Count > maxBufferControlHighWaterMark && (Client.Client?.Connected ?? false)) 
                    {      
                       //light sleep 
                           System.Threading.Thread.Sleep(1);  //a large queue should smoothify small amounts of data but we'll wait for a better queue to form.
                                                        //we can always decrease this from 1 to 0 but 1 applies mild congestion control.                 
                        
                    }
                }
            }
        }
        /// <summary>
        /// This callback recieves any unicast data from the PAL Cutting Laser.
        /// It only allows one thread at a time to check the outgoing queue to ensure
        /// yielding only occurs one thread at a time.
        /// </summary>
        /// <param name="palData"></param>
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<byte> palData)
        {                                                    
            // Blocks the PAL's calling thread until the output queue has room, so a slow peer
            // slows the PAL's unicast calls.
            checkOutQueue();
           
            // The ILK tag names the frame's value type; each overload below sets the tag for its
            // own type and copies address, node and data unchanged.
            Client.OutputStreamQueue.Enqueue( fe.StreamTFrame( new ZalteNex.FrameDataObject<byte>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TU8_FRAME,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<sbyte> palData)
        {
            checkOutQueue();
           
            Client.OutputStreamQueue.Enqueue(fe.StreamTFrame(new ZalteNex.FrameDataObject<sbyte>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TS8_FRAME ,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<UInt16> palData)
        {
            checkOutQueue();
           
            Client.OutputStreamQueue.Enqueue(fe.StreamTFrame(new ZalteNex.FrameDataObject<UInt16>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TU16_FRAME,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<Int16> palData)
        {
            checkOutQueue();
           
            Client.OutputStreamQueue.Enqueue(fe.StreamTFrame(new ZalteNex.FrameDataObject<Int16>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TS16_FRAME,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<UInt32> palData)
        {
            checkOutQueue();
            
            Client.OutputStreamQueue.Enqueue(fe.StreamTFrame(new ZalteNex.FrameDataObject<UInt32>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TU32_FRAME,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<Int32> palData)
        {
            checkOutQueue();
            
            Client.OutputStreamQueue.Enqueue(fe.StreamTFrame( new ZalteNex.FrameDataObject<Int32>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TS32_FRAME,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<UInt64> palData)
        {
            checkOutQueue();
            
            Client.OutputStreamQueue.Enqueue( fe.StreamTFrame(new ZalteNex.FrameDataObject<UInt64>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TU64_FRAME,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<Int64> palData)
        {
            checkOutQueue();
           
            Client.OutputStreamQueue.Enqueue( fe.StreamTFrame(new ZalteNex.FrameDataObject<Int64>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TS64_FRAME,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<float> palData)
        {
            checkOutQueue();
            
            Client.OutputStreamQueue.Enqueue( fe.StreamTFrame(new ZalteNex.FrameDataObject<float>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TF32_FRAME,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
        public void OnUnicastDataActionMethod(NordaRel.AbstractPalData<double> palData)
        {
            checkOutQueue();
            // Same throttle-then-enqueue pattern, with the 64-bit floating-point tag.
            Client.OutputStreamQueue.Enqueue( fe.StreamTFrame( new ZalteNex.FrameDataObject<double>()
                {
                    ILK = ZalteNex.ENUM_ILK.CL_TF64_FRAME,
                    Address = palData.address,
                    Node = palData.node,
                    Data = palData.data
                }
            ));
        }
    }
}
