/*
 * Connects one client link to a pattern buffer and a PAL product by wiring their callbacks to each
 * other. Bytes from the client wait out any input backlog and are then enqueued on the pattern
 * buffer's input queue. Typed frames that the buffer reports come back through the
 * PreOnChangedActionMethod overloads. Each one first goes as an object-typed copy to the
 * route-table callback and is then handed to the PAL. Unicast data from the PAL is wrapped in a
 * typed frame, encoded, and enqueued on the client's output queue after an output-backlog wait.
 * BindDelegates needs Client, PatternBuffer and PAL already set; the three-argument constructor
 * calls it, and the empty constructor leaves that to the caller.
 */
using System;
using static ZalteNex;
using static NordaRel;

namespace GarlaZa
{
    /// <summary>
    /// One interface implementation per numeric type, ten in all. Each type has a matching
    /// PreOnChangedActionMethod overload for inbound frames and an OnUnicastDataActionMethod
    /// overload for outbound data.
    /// </summary>
    public class CutLincConnection:
        CutLincConnectionInterface<byte>,
        CutLincConnectionInterface<sbyte>,
        CutLincConnectionInterface<UInt16>,
        CutLincConnectionInterface<Int16>,
        CutLincConnectionInterface<UInt32>,
        CutLincConnectionInterface<Int32>,
        CutLincConnectionInterface<UInt64>,
        CutLincConnectionInterface<Int64>,
        CutLincConnectionInterface<float>,
        CutLincConnectionInterface<double>
    {

        /// <summary>
        /// Raised with this connection when the client reports it has closed; it may stay null.
        /// </summary>
        public Action<CutLincConnection> ConnectionLostAction;
        /// <summary>
        /// Receives an object-typed copy of every changed frame, before the PAL sees the original.
        /// </summary>
        public Action<FrameDataObject<object>> ProcessForwardRouteTable;
        /// <summary>
        /// The local node number, compared against the node of each request frame in
        /// ReceivedQFrameActionMethod.
        /// </summary>
        public byte Node { get; set; }
        public CutLincClient Client { get; set; }
        /// <summary>
        /// Every OnUnicastDataActionMethod overload shares this single encoder instance.
        /// </summary>
        CLFastEncoder fe = new CLFastEncoder();
        public CutLincPatternBuffer PatternBuffer { get; set; }
        public AbstractPALProduct PAL { get; set; }
        /// <summary>
        /// Invoked with a request frame and the local Node, but only when the frame's node differs
        /// from Node.
        /// </summary>
        public Action<FrameDataObject<object>, byte> ReceivedQFrameAction = null;
        uint deleteme = 0;

        /// <summary>
        /// The input wait and the output wait use separate locks, so a stalled receive side does
        /// not hold up senders, and the reverse.
        /// </summary>
        object inlocker = new Object();
        object outlocker = new Object();

        /// <summary>
        /// Binds nothing; set Client, PatternBuffer and PAL, then call BindDelegates before the
        /// connection will handle traffic.
        /// </summary>
        public CutLincConnection()
        {
        }

        public CutLincConnection(
            CutLincClient client,
            CutLincPatternBuffer buffer,
            AbstractPALProduct pal)
        {
            this.Client = client;
            this.PatternBuffer = buffer;
            this.PAL = pal;

            // BindDelegates dereferences PatternBuffer, PAL and Client, so a null argument fails
            // here rather than later.
            BindDelegates();

        }

        public void CLinetClosedActionMethod()
        {
            ConnectionLostAction?.Invoke(this);
        }

        /// <summary>
        /// Assigning the typed Data to the object-typed copy boxes the value. The route callback
        /// runs before the PAL, so an exception thrown in that callback keeps the PAL from seeing
        /// the change.
        /// </summary>
        public void PreOnChangedActionMethod(FrameDataObject<byte> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }
        /// <summary>
        /// Same forward-then-hand-over sequence as the byte overload; the overloads below differ
        /// only in the element type.
        /// </summary>
        public void PreOnChangedActionMethod(FrameDataObject<sbyte> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }

        public void PreOnChangedActionMethod(FrameDataObject<UInt16> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }

        public void PreOnChangedActionMethod(FrameDataObject<Int16> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }
        public void PreOnChangedActionMethod(FrameDataObject<UInt32> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }
        public void PreOnChangedActionMethod(FrameDataObject<Int32> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }
        public void PreOnChangedActionMethod(FrameDataObject<UInt64> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }
        public void PreOnChangedActionMethod(FrameDataObject<Int64> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }
        public void PreOnChangedActionMethod(FrameDataObject<float> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }
        public void PreOnChangedActionMethod(FrameDataObject<double> data)
        {
            FrameDataObject<object> fwdFrame = new FrameDataObject<object>()
            {
                ILK = data.ILK,
                Node = data.Node,
                Address = data.Address,
                Data = data.Data,
            };
            ProcessForwardRouteTable?.Invoke(fwdFrame);
            PAL.OnChangedActionMethod(data);
        }


        public void BindDelegates()
        {
            // Each method-group argument resolves to the overload whose parameter type matches the
            // delegate type Register expects in that position. Reordering the overloads here
            // changes nothing, but the Register signature decides which type goes where.
            PatternBuffer.Register(
                PreOnChangedActionMethod,
                PreOnChangedActionMethod,
                PreOnChangedActionMethod,
                PreOnChangedActionMethod,
                PreOnChangedActionMethod,
                PreOnChangedActionMethod,
                PreOnChangedActionMethod,
                PreOnChangedActionMethod,
                PreOnChangedActionMethod,
                PreOnChangedActionMethod,
                PAL.OnSyncReceivedActionMethod);

            // Same resolution rule as above: each argument binds to the OnUnicastDataActionMethod
            // overload for the type expected at that position.
            PAL.RegisterUnitcastActions(
                OnUnicastDataActionMethod, 
                OnUnicastDataActionMethod,
                OnUnicastDataActionMethod,
                OnUnicastDataActionMethod,
                OnUnicastDataActionMethod,
                OnUnicastDataActionMethod,
                OnUnicastDataActionMethod,
                OnUnicastDataActionMethod,
                OnUnicastDataActionMethod,
                OnUnicastDataActionMethod);

            // Lets the pattern buffer reset the client's heartbeat timer.
            PatternBuffer.RegisterHeartbeat(Client.ResetHeartbeatTimer);
            PatternBuffer.RegisterRequestAction(ReceivedQFrameActionMethod);
            // Copies the delegate value the PAL holds at this moment; assigning a new one to
            // PAL.ReceivedMTRAction afterwards does not reach the buffer.
            PatternBuffer.ReceivedMTRAction = PAL.ReceivedMTRAction;


            // Plain assignment replaces whatever callbacks the client already held.
            Client.ClosedAction = CLinetClosedActionMethod;
            Client.InputReceivedAction = OnNewInputData;
        }
        
        /// <summary>
        /// A request frame for another node goes up together with the local node. One whose node
        /// equals the local node is only logged as local:frame-node:address; for example, Node 3
        /// with a frame for node 3 at address 10 logs "3:3:10".
        /// </summary>
        private void ReceivedQFrameActionMethod(FrameDataObject<object> obj)
        {
            if (this.Node != obj.Node)
            {
                ReceivedQFrameAction?.Invoke(obj, this.Node);
            }
            else
            {
                Client.OnServerLogAction(
                    "Q> internal Routing Error[LN:N:A], " +
                    this.Node + ":" +
                    obj.Node + ":" +
                    obj.Address, VerL.VerboseConnection);
            }
        }

        public void Close()
        {
            // The pattern buffer is stopped before the client is closed.
            PatternBuffer.Stop();
            this.Client.Close();
            GC.Collect();
        }

        private void checkInQueue()
        {

            // Runs once for each received byte, from OnNewInputData.
            lock (inlocker)
            {
                //persistently wait if queue is full.
                if(PatternBuffer.InputDataQueue.Count > Client.Client.ReceiveBufferSize)
                {
                    // Convert.ToUInt32 rounds to the nearest integer: a size of 8192 gives 6144,
                    // and 8191 gives 6143.25, which rounds to 6143.
                    uint n = Convert.ToUInt32(Client.Client.ReceiveBufferSize * 0.75);
                    while (PatternBuffer.InputDataQueue.Count > n)
                    {
                        // While more than n bytes are already waiting on the socket, the thread
                        // only yields its time slice; otherwise it sleeps 1 ms between checks.
                        if (Client.Client.Available > n)
                        {
                            System.Threading.Thread.Sleep(0);
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// The backlog check comes before the enqueue, so the client's input callback blocks here
        /// while the queue drains.
        /// </summary>
        private void OnNewInputData(byte b)
        {
            checkInQueue();
            PatternBuffer.InputDataQueue.Enqueue(b);
        }

        private void checkOutQueue()
        {

            // Each unicast send calls this before enqueuing, so only one sender at a time can be
            // waiting here.
            lock (outlocker)
            {
                //persistently wait if Client is connected and if Queue is full.
                if(Client.Client?.Connected ?? false)
                {
                    if (Client.OutputStreamQueue.Count > Client.Client.SendBufferSize)
                    {
                        // A send buffer size of 65536 gives n = 49152: once the queue holds more
                        // than 65536 entries, senders wait until it drops to 49152 or fewer.
                        uint n = Convert.ToUInt32(Client.Client.SendBufferSize * 0.75);
                        // The connection is checked again on every pass, so the loop exits at once
                        // if the link drops while the queue is still full.
                        while (Client.OutputStreamQueue.Count > Convert.ToUInt32(n) && (Client.Client?.Connected ?? false))
                        {
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                }

            }

        }



        /// <summary>
        /// The output-backlog wait comes first, then the PAL data is wrapped with the frame kind
        /// for its type, encoded, and queued for the client.
        /// </summary>
        public void OnUnicastDataActionMethod(AbstractPalData<byte> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<byte>
                    {
                        ILK = ENUM_ILK.CL_TU8_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }
        
        /// <summary>
        /// Same sequence as the byte overload; only the element type and its ILK value change in
        /// the overloads that follow.
        /// </summary>
        public void OnUnicastDataActionMethod(AbstractPalData<sbyte> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<sbyte>
                    {
                        ILK = ENUM_ILK.CL_TS8_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }
        
        public void OnUnicastDataActionMethod(AbstractPalData<UInt16> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<UInt16>
                    {
                        ILK = ENUM_ILK.CL_TU16_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }
        
        public void OnUnicastDataActionMethod(AbstractPalData<Int16> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<Int16>
                    {
                        ILK = ENUM_ILK.CL_TS16_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }
        
        
        public void OnUnicastDataActionMethod(AbstractPalData<UInt32> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<UInt32>
                    {
                        ILK = ENUM_ILK.CL_TU32_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }
        
        public void OnUnicastDataActionMethod(AbstractPalData<Int32> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<Int32>
                    {
                        ILK = ENUM_ILK.CL_TS32_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }
        
        public void OnUnicastDataActionMethod(AbstractPalData<UInt64> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<UInt64>
                    {
                        ILK = ENUM_ILK.CL_TU64_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }
        
        public void OnUnicastDataActionMethod(AbstractPalData<Int64> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<Int64>
                    {
                        ILK = ENUM_ILK.CL_TS64_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }
        
        public void OnUnicastDataActionMethod(AbstractPalData<float> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<float>
                    {
                        ILK = ENUM_ILK.CL_TF32_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }
        
        public void OnUnicastDataActionMethod(AbstractPalData<double> palData)
        {
            checkOutQueue();
            Client.OutputStreamQueue.Enqueue(
                fe.StreamTFrame(
                    new FrameDataObject<double>
                    {
                        ILK = ENUM_ILK.CL_TF64_FRAME,
                        Address = palData.address,
                        Node = palData.node,
                        Data = palData.data,
                    }));
        }




    }
}
