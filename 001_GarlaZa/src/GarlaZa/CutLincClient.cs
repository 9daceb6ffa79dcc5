/*
 * Runs one framed TCP connection on two background threads. One thread drains OutputStreamQueue
 * into the socket and the other hands every received byte to InputReceivedAction. A connection
 * comes either from the constructor that takes an already accepted TcpClient or from the
 * parameterless constructor followed by Connect. Every constructor also starts a one-second
 * watchdog after a five-second delay. The watchdog counts down unless ResetHeartbeatTimer is
 * called, and when the count runs out it raises ClosedAction. Close sets the shared stopping flag
 * and closes the socket so both worker loops end; each worker's exit path, and the watchdog, can
 * raise ClosedAction.
 */
using ZalteNex;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Timers;

// upstream is the mainapp(orchestrator)
namespace GarlaZa
{
    public class CutLincClient
    {

        public TcpClient Client { get; set; } = null; //this only available on listener!!
        /// <summary>
        /// Cast to byte and passed to CLHeartbeatFrame.toStream for each heartbeat that the output
        /// worker sends.
        /// </summary>
        public byte Node { get; set; } = 255; //this only available on listener!!

        private Thread InputThread = null;
        private Thread OutputThread = null;

        private object stoplock = new object();
        private Boolean stopping = false;

        /// <summary>
        /// With the 1000 ms timer this gives three ticks: the counter goes 3 → 2 → 1 → 0, and the
        /// watchdog acts on the third tick after the last reset.
        /// </summary>
        private static readonly sbyte HBCounter = 3;
        private System.Timers.Timer AutoHeartbeatTimer;
        private object HeartbeatLock = new object();
        private sbyte AutoHeartbeatCounter = HBCounter;

        /// <summary>
        /// Shared by both workers: the input thread reads from it and send writes to it.
        /// </summary>
        NetworkStream stream = null;

        public Action<string, VerL> OnServerLogAction;

        /// <summary>
        /// Producers enqueue whole byte arrays; the output worker concatenates up to 100 of them
        /// into one socket write.
        /// </summary>
        public ConcurrentQueue<byte[]> OutputStreamQueue = new ConcurrentQueue<byte[]>();
        /// <summary>
        /// Invoked once per received byte, in arrival order, on the input thread; while it is null
        /// the input worker does not read, so incoming data waits in the socket buffer.
        /// </summary>
        public Action<Byte> InputReceivedAction = null;

        public Action ClosedAction;
        private int outputcounter = 0;
        private object LockMeClose = false;

        public CutLincClient()
        {
            // The watchdog is created on a separate thread after a 5 s sleep, so no heartbeat
            // timeout can happen during the first seconds after construction.
            new Thread(
                () =>
                {
                    System.Threading.Thread.Sleep(5000);

                    //heartbeat watchdog timer
                    AutoHeartbeatTimer = new System.Timers.Timer(1000.0); //heartbeat
                    // The static handler gets this instance through the lambda, which is how it
                    // reaches the instance's counter and actions.
                    AutoHeartbeatTimer.Elapsed += (sender, e) => HeartbeatTimerElapsed(sender, e, this);
                    AutoHeartbeatTimer.AutoReset = true;
                    AutoHeartbeatTimer.Enabled = true;
                }
            ).Start();
        }

        /// <summary>
        /// Used for sockets that are already connected; the chained this() call means accepted
        /// connections get the same delayed watchdog.
        /// </summary>
        public CutLincClient(TcpClient connectedClient) : this()
        {
            Client = connectedClient;
            // With lingering disabled, Close does not block waiting for unsent data.
            Client.LingerState = new LingerOption(false, 0);

            // Disables Nagle batching so small frames and heartbeats are sent without a coalescing
            // delay.
            Client.NoDelay = true;
            stream = Client?.GetStream();

            //Output thread no input for strem...
            OutputThread = new Thread(ClientOutputWorker);
            OutputThread.IsBackground = true;
            OutputThread.Priority = ThreadPriority.Highest;
            // Each worker receives the TcpClient as its thread argument and loops while that
            // client stays connected.
            OutputThread.Start(Client);

            //InputThread
            InputThread = new Thread(ClientInputWorker);
            InputThread.IsBackground = true;
            InputThread.Priority = ThreadPriority.Highest;
            InputThread.Start(Client);

            stopping = false;

        }

        /// <summary>
        /// Only connects when no Client exists yet. It returns false both when a client is already
        /// present and when resolving, connecting or starting the workers throws, because the
        /// exception is swallowed.
        /// </summary>
        public Boolean Connect(String server, Int32 port)
        {
            try
            {
                if (Client == null)
                {
                    // This constructor resolves the host and connects synchronously, so Connect
                    // blocks until the connection succeeds or fails.
                    Client = new TcpClient(server, port);
                    stream = Client?.GetStream();

                    Client.LingerState = new LingerOption(false, 0);
                    Client.NoDelay = true;

                    //InputThread
                    InputThread = new Thread(ClientInputWorker);
                    InputThread.IsBackground = true;
                    InputThread.Start(Client);

                    //Output thread
                    OutputThread = new Thread(ClientOutputWorker);
                    OutputThread.IsBackground = true;
                    OutputThread.Start(Client);
                    stopping = false;

                    return true;
                }
            }
            catch
            {
            }
            return false;

        }

        /// <summary>
        /// Stops the connection under stoplock. It disables the watchdog, sets stopping, closes and
        /// drops the socket, then waits up to one second for each worker before aborting it. Any
        /// exception in this sequence is swallowed.
        /// </summary>
        public void Close()
        {
            try
            {
                lock (stoplock)
                {
                    if (AutoHeartbeatTimer != null)
                        AutoHeartbeatTimer.Enabled = false;

                    // Setting stopping before closing the socket makes both worker loops and send
                    // see the stop even if Connected has not changed yet.
                    stopping = true;
                    Client.Close();
                    Client.Dispose();
                    Client = null;
                    OnServerLogAction.Invoke("CLC> Client Closed.", ZalteNex.VerL.VerboseClinet);

                    if (InputThread?.Join(1000) == false)
                    {
                        OnServerLogAction?.Invoke("CLC> InputThread !Joined.", VerL.VerboseListener); 

                        try
                        {
                            InputThread.Abort();
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                    if (OutputThread?.Join(1000) == false)
                    {
                        OnServerLogAction?.Invoke("CLL> OutputThread !Joined.", VerL.VerboseListener);

                        try
                        {
                            OutputThread.Abort();
                        }
                        catch
                        {
                            // ignored
                        }
                    }

                    InputThread.Abort();
                }
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Returns false without writing when the client is stopping, absent or disconnected, or
        /// when the write throws; the exception is logged, not rethrown. The output worker ignores
        /// the result.
        /// </summary>
        private Boolean send(byte[] data)
        {
            Boolean retVal = false;
            try
            {
                if (stopping == false)
                {
                    if (Client != null)
                    {
                        if ((Client.Connected))
                        {
                            stream.Write(data, 0, data.Length);
                            retVal = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OnServerLogAction?.Invoke(ex.ToString(), VerL.VerboseClinet);  // redundant info 
            }
            return retVal;
        }

        /// <summary>
        /// Polls Available every millisecond instead of blocking in Read. It reads up to
        /// ReceiveBufferSize bytes at a time and dispatches them byte by byte.
        /// </summary>
        private void ClientInputWorker(Object e)
        {
            TcpClient client = (TcpClient)e;
            try
            {
                Byte[] buffer = new byte[client.ReceiveBufferSize];
                int lenRead = 0;
                while (client.Connected && (stopping == false))
                {
                    try
                    {
                        if (client.Available < 1)
                        {
                            Thread.Sleep(1);

                            continue;
                        }
                        if (InputReceivedAction != null)
                        {
                            lenRead = stream.Read(buffer, 0, buffer.Length);
                            if (lenRead > 0)
                            {
                                List<Byte> lb = new List<byte>();
                                for (int i = 0; i < lenRead; ++i)
                                {
                                    InputReceivedAction?.Invoke(buffer[i]);
                                }
                            }
                            else
                            {
                                Thread.Sleep(1);
                            }

                        }
                        else
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure inside the loop is logged and rethrown as a plain exception,
                        // so the outer catch ends the thread instead of retrying.
                        OnServerLogAction?.Invoke(ex.ToString(), VerL.VerboseClinet);  // very rare
                        throw new Exception("CLC>Dumped!");
                    }

                    if (lenRead < 1)
                    {
                        Thread.Sleep(1);
                    }
                }
            }
            catch (SocketException se)
            {
                OnServerLogAction?.Invoke("InClientEx>" + se.ErrorCode.ToString(), VerL.VerboseClinet);  //redundant inoformatio nout
            }
            catch (Exception ex)
            {
                OnServerLogAction?.Invoke(ex.ToString(), VerL.VerboseClinet);  //rare, very rare
            }
            // Runs however the loop ended. The lock on LockMeClose keeps this exit block from
            // running at the same time as the output worker's exit block, but both still raise
            // ClosedAction.
            lock (LockMeClose)
            {
                if (AutoHeartbeatTimer != null)
                    AutoHeartbeatTimer.Enabled = false;
                ClosedAction?.Invoke();

                OnServerLogAction?.Invoke("CLC>Client Input Thread Closed.", VerL.VerboseClinet);
                OnServerLogAction?.Invoke("CLC>client.Connected = " + client.Connected.ToString(), VerL.VerboseClinet);
                OnServerLogAction?.Invoke("CLC>ClientInputWorker, stopping = " + stopping.ToString(), VerL.VerboseClinet);
            }
        }

        /// <summary>
        /// Sends queued data in batches and sends a heartbeat frame when the queue is idle. For
        /// example, 250 queued arrays go out as writes of 100, 100 and 50 arrays on three passes.
        /// </summary>
        private void ClientOutputWorker(Object e)
        {
            TcpClient client = (TcpClient)e;
            try
            {
                Byte[] obuffer = null;
                // heartbeat time counter...
                DateTime cntDnow = DateTime.Now;
                DateTime cntnow = DateTime.Now;
                while (client.Connected && (stopping == false))
                {
                    int cnt = 0;
                    if (OutputStreamQueue.Count != 0)
                    {
                        if (OutputStreamQueue.Count > 100)
                        {
                            cnt = 100;
                        }
                        else
                        {
                            cnt = OutputStreamQueue.Count;
                        }

                        List<Byte> lb = new List<byte>();
                        for (int i = 0; i < cnt; ++i)
                        {
                            // A failed TryDequeue means another consumer emptied the queue after
                            // Count was read, so the batch is sent with what was gathered.
                            if (OutputStreamQueue.TryDequeue(out obuffer))
                            {
                                lb.AddRange(obuffer);
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (lb.Count > 0)
                            send(lb.ToArray());
                    }
                    else
                    {
                        cntDnow = DateTime.Now;
                        // The timestamp is only refreshed when a heartbeat goes out. While data
                        // keeps flowing no heartbeat is sent, and the first idle pass after a long
                        // burst can send one at once.
                        if (cntDnow.Subtract(cntnow).Seconds > 0)
                        {
                            cntDnow = cntnow = DateTime.Now;
                            send(new CLHeartbeatFrame().toStream((byte)Node));
                        }
                        Thread.Sleep(1);
                    }
                }
            }
            catch (SocketException se)
            {
                OnServerLogAction?.Invoke("OutClientEx>" + se.ErrorCode.ToString(), VerL.VerboseClinet);  //redundant inoformatio nout
            }
            catch (Exception ex)
            {
                OnServerLogAction?.Invoke(ex.ToString(), VerL.VerboseClinet);
            }
            lock (LockMeClose)
            {
                if (AutoHeartbeatTimer != null)
                    AutoHeartbeatTimer.Enabled = false;
                ClosedAction?.Invoke();

                OnServerLogAction?.Invoke("CLC>Client Output Thread Closed.", VerL.VerboseClinet);
                OnServerLogAction?.Invoke("CLC>client.Connected = " + client.Connected.ToString(), VerL.VerboseClinet);
                OnServerLogAction?.Invoke("CLC>ClientOutputWorker, stopping = " + stopping.ToString(), VerL.VerboseClinet);
            }
        }
    

        /// <summary>
        /// Runs on a timer thread once per second and counts down only while the client is
        /// connected.
        /// </summary>
        private static void HeartbeatTimerElapsed(Object sender, ElapsedEventArgs e,
            CutLincClient c)
        {
            if (c.Client != null)
            {
                if (c.Client.Connected)
                {
                    c.AutoHeartbeatCounter--;
                    if (c.AutoHeartbeatCounter <= 0)
                    {
                        // The counter is reset before acting, so a further timeout needs another
                        // three silent ticks.
                        c.ResetHeartbeatTimer();
                        // When Option617 is set the timeout is only logged and ClosedAction is not
                        // raised, so the connection is kept.
                        if (MiraLio.StaticOptions.Option617 == false)
                        {
                            c.OnServerLogAction?.Invoke("CLC>Heartbeat Elapsed: " + c.Client.Client.RemoteEndPoint.ToString(), VerL.VerboseClinet);
                            c.ClosedAction?.Invoke();
                           
                        }
                        else
                        {
                            c.OnServerLogAction?.Invoke("CLC>Heartbeat Option617: " + c.Client.Client.RemoteEndPoint.ToString(), VerL.VerboseClinet);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the counter to three; if this is not called at least every few ticks, the
        /// watchdog fires.
        /// </summary>
        public void ResetHeartbeatTimer()
        {
            AutoHeartbeatCounter = HBCounter;
        }
    }
}
