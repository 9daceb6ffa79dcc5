/*
 * Runs one TCP connection on two background threads that share the NetworkStream, the stopping
 * flag and the Client reference. The input thread hands each received byte to InputReceivedAction.
 * The output thread drains OutputStreamQueue in batches of up to 100 frames and sends a heartbeat
 * frame after about a second with an empty queue. Five seconds after construction, a one-second
 * timer starts counting AutoHeartbeatCounter down; unless ResetHeartbeatTimer is called often
 * enough, it reports a timeout. Close sets stopping, disposes the socket and waits for both
 * threads, and ClosedAction can be raised by either worker on exit or by the timer.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;
using System.Collections.Concurrent;
using System.Timers;


namespace GarlaZa
{
    public class IxriVoClient
    {
        public TcpClient Client { get; set; }
        /// <summary>
        /// Node byte written into every heartbeat frame the output thread sends.
        /// </summary>
        public byte Node { get; set; } = 0xff;
        private Thread InputThread;
        private Thread OutputThread;
        /// <summary>
        /// Number of one-second timer ticks allowed between ResetHeartbeatTimer calls before a
        /// timeout is reported.
        /// </summary>
        static readonly private sbyte HBCounter = 3; // default is 3 times
        readonly private object stoplock = new object();
        readonly private object HeartbeatLock = new object();
        private bool stopping = false;
        private NetworkStream stream;
        /// <summary>
        /// Holds already-encoded frames; the output thread joins and writes them in queue order.
        /// </summary>
        public ConcurrentQueue<byte[]> OutputStreamQueue = new ConcurrentQueue<byte[]>();
        private System.Timers.Timer AutoHeartbeatTimer;
        public Action<byte> InputReceivedAction;
        sbyte AutoHeartbeatCounter = HBCounter;
        public Action<string, ZalteNex.VerL> OnServerLogAction;
        public Action ClosedAction;

        public IxriVoClient()
        {
            // The timer is built on a short-lived thread after a 5 s sleep, so no timeout is
            // counted during the first five seconds and AutoHeartbeatTimer is null until then;
            // Close and both workers check for null before disabling it.
            new Thread(new ThreadStart(() =>
            {
                Thread.Sleep(5000);
                AutoHeartbeatTimer = new System.Timers.Timer(1000);
                AutoHeartbeatTimer.Elapsed += (sender, e) => HeartbeatTimerElapsed(sender, e, this);
                AutoHeartbeatTimer.AutoReset = true;
                AutoHeartbeatTimer.Enabled = true;

            })).Start();
            
        }

        /// <summary>
        /// Adopts a socket that is already connected and starts both workers at highest priority;
        /// stream is assigned first because both threads write or read through it.
        /// </summary>
        public IxriVoClient(TcpClient connectedClient) : this()
        {
            Client = connectedClient;
            // With lingering off, closing returns without waiting for unsent data; NoDelay turns
            // off Nagle batching so small frames go out immediately.
            Client.LingerState = new LingerOption(false, 0);
            Client.NoDelay = true;
            stream = Client.GetStream();

            OutputThread = new Thread(ClientOutputWorker);
            OutputThread.IsBackground = true;
            OutputThread.Priority = ThreadPriority.Highest;
            OutputThread.Start(Client);

            InputThread = new Thread(ClientInputWorker);
            InputThread.IsBackground = true;
            InputThread.Priority = ThreadPriority.Highest;
            InputThread.Start(Client);

            stopping = false;
        }

        private int outputcounter = 0;
        /// <summary>
        /// Connects only when no Client exists yet; it returns false if one already exists or if
        /// connecting throws, because the exception is swallowed. Here the workers keep default
        /// priority and the input thread starts first.
        /// </summary>
        public bool Connect(string server, int port)
        {
            try
            {
                if (Client == null)
                {
                    Client = new TcpClient(server, port);
                    stream = Client.GetStream();
                    Client.LingerState = new LingerOption(false, 0);
                    Client.NoDelay = true;
                    InputThread = new Thread(ClientInputWorker);
                    InputThread.IsBackground = true;
                    InputThread.Start(Client);
                    OutputThread = new Thread(ClientOutputWorker);
                    OutputThread.IsBackground = true;
                    OutputThread.Start(Client);
                    stopping = false;
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// stoplock makes concurrent Close calls run one at a time. Setting stopping before closing
        /// the socket lets both worker loops exit at their next check, and each thread gets up to
        /// one second to join before Abort is tried; any exception in the block is swallowed.
        /// </summary>
        public void Close()
        {
            try
            {
                lock (stoplock)
                {
                    if (AutoHeartbeatTimer != null)
                        AutoHeartbeatTimer.Enabled = false;
                    stopping = true;
                    Client.Close();
                    Client.Dispose();
                    Client = null;
                    OnServerLogAction.Invoke($"CLC> Client Closed.", ZalteNex.VerL.VerboseClinet);

                    if (InputThread?.Join(1000) == false)
                    {
                        OnServerLogAction?.Invoke($"CLC> InputThread !Joined.", ZalteNex.VerL.VerboseListener);
                        try
                        {
                            InputThread.Abort();
                        }
                        catch { }
                    }

                    if (OutputThread?.Join(1000) == false)
                    {
                        OnServerLogAction?.Invoke($"CLL> OutputThread !Joined.", ZalteNex.VerL.VerboseListener);
                        try
                        {
                            OutputThread.Abort();
                        }
                        catch { }
                    }
                    
                    InputThread.Abort();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A boxed bool used only as a lock object, so the two workers' exit blocks never run at
        /// the same time.
        /// </summary>
        private object LockMeClose = false;
        /// <summary>
        /// Writes only while connected and not stopping; a write exception is logged and reported
        /// as false instead of propagating.
        /// </summary>
        private bool send(byte[] data)
        {
            bool sent = false;
            try
            {
                if (Client != null && Client.Connected && !stopping)
                {
                    stream.Write(data, 0, data.Length);
                    sent = true;
                }
            }
            catch (Exception ex)
            {
                OnServerLogAction?.Invoke(ex.ToString(), ZalteNex.VerL.VerboseClinet);
            }
            return sent;
        }

        private void ClientInputWorker(object e)
        {
            var iClient = (TcpClient)e;
            int bytesRead = 0;
            try
            {
                Byte[] readBuffer = new byte[iClient.ReceiveBufferSize];
                // Polls Available and sleeps 1 ms when nothing is waiting, instead of blocking in
                // Read, so the loop keeps re-checking Connected and stopping.
                while (iClient.Connected && !stopping)
                {
                    try
                    {
                        if (iClient.Available < 1)
                        {
                            Thread.Sleep(1);
                            continue;
                        }
                        // Without a handler nothing is read: data stays in the socket buffer and
                        // the loop looks again once a second.
                        if (InputReceivedAction != null)
                        {
                            // Reads up to one receive buffer at a time and passes each byte to the
                            // handler in arrival order, so any framing happens in the handler.
                            bytesRead = stream.Read(readBuffer, 0, readBuffer.Length);
                            if (bytesRead > 0)
                            {
                                List<byte> rawin = new List<byte>();
                                for (var i = 0;i<bytesRead;i++)
                                    InputReceivedAction?.Invoke(readBuffer[i]);
                            }
                            else
                            {
                                Thread.Sleep(1); //nothing to read, let's hop off the cpu..
                            }
                        }
                        else
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception ex)
                    {
                        OnServerLogAction?.Invoke(ex.ToString(), ZalteNex.VerL.VerboseClinet);
                        // A read or handler failure is logged, then rethrown so it leaves the loop
                        // and ends the thread through the outer catch.
                        throw new Exception("CLC>Dumped!");
                    }
                    if (bytesRead < 1)
                    {
                        // Avoiding stressing the CPU by waiting for data to be added.
                        System.Threading.Thread.Sleep(1);
                    }
                };
            }
            catch (SocketException ex)
            {
                OnServerLogAction?.Invoke($"InClientEx>{ex.ErrorCode.ToString()}", ZalteNex.VerL.VerboseClinet);
            }
            catch (Exception ex)
            {
                OnServerLogAction?.Invoke(ex.ToString(), ZalteNex.VerL.VerboseClinet);
            }
            // On exit, stops the heartbeat timer and raises ClosedAction; the output worker does
            // the same, so ClosedAction can run once from each thread.
            lock (LockMeClose)
            {
                if (AutoHeartbeatTimer != null)
                    AutoHeartbeatTimer.Enabled = false;
                ClosedAction?.Invoke();
                OnServerLogAction?.Invoke($"CLC>Client Input Thread Closed.", ZalteNex.VerL.VerboseClinet);
                OnServerLogAction?.Invoke($"CLC>client.Connected = {iClient.Connected.ToString()}", ZalteNex.VerL.VerboseClinet);
                OnServerLogAction?.Invoke($"CLC>ClientInputWorker, stopping = {stopping}", ZalteNex.VerL.VerboseClinet);
            }
        }

        private void ClientOutputWorker(object e)
        {
            var iClient = (TcpClient)e;
            try
            {
                byte[] frame = null;
                DateTime hblasthit = DateTime.Now;
                DateTime hbnow = DateTime.Now;
                // Heartbeats are sent only when the queue is found empty, so a steady flow of
                // queued frames suppresses them.
                while (iClient.Connected && !stopping)
                {
                    int bps = 0;
                    if (OutputStreamQueue.Count == 0)
                    {
                        hbnow = DateTime.Now;
                        TimeSpan hbts = hbnow.Subtract(hblasthit);
                        // Checks the Seconds component of the elapsed time; with 1 ms polling, a
                        // heartbeat goes out once a full second has passed since the last one, for
                        // example 1.001 s gives Seconds = 1.
                        if (hbts.Seconds > 0)
                        {
                            hbnow = hblasthit = DateTime.Now;
                            send(new ZalteNex.CLHeartbeatFrame().toStream(Node));
                        }
                        Thread.Sleep(1);
                    }
                    else
                    {
                        List<byte> bytes = new List<byte>();
                        // Caps a write at 100 frames: with 250 queued, the first pass sends 100
                        // joined together and leaves 150 for later passes.
                        if (OutputStreamQueue.Count > 100) { bps = 100; }
                        else { bps = OutputStreamQueue.Count; }
                        for (var j = 0; j < bps; j++)
                        {
                            // Frames are appended in dequeue order; a failed TryDequeue ends the
                            // batch early when the queue runs out before bps frames.
                            if (OutputStreamQueue.TryDequeue(out frame)) { bytes.AddRange(frame); }
                            else { break; }
                        }
                        if (bytes.Count > 0)
                        {
                            // send's result isn't checked; the loop ends only through its own
                            // Connected and stopping checks or an exception.
                            send(bytes.ToArray());
                        }
                    }
                }
            }
            catch (SocketException ex)
            {
                OnServerLogAction?.Invoke($"OutClientEx>{ex.ErrorCode.ToString()}", ZalteNex.VerL.VerboseClinet);
            }
            catch (Exception ex)
            {
                OnServerLogAction?.Invoke(ex.ToString(), ZalteNex.VerL.VerboseClinet);
            }
            lock (LockMeClose)
            {
                if (AutoHeartbeatTimer != null)
                    AutoHeartbeatTimer.Enabled = false;
                ClosedAction?.Invoke();
                OnServerLogAction?.Invoke($"CLC>Client Output Thread Closed.", ZalteNex.VerL.VerboseClinet);
                OnServerLogAction?.Invoke($"CLC>client.Connected = {iClient.Connected.ToString()}", ZalteNex.VerL.VerboseClinet);
                OnServerLogAction?.Invoke($"CLC>ClientOutputWorker, stopping = {stopping}", ZalteNex.VerL.VerboseClinet);
            }
        }

        /// <summary>
        /// Static handler that reaches the instance through the captured c. Each tick while
        /// connected decrements the counter; starting from 3, the third tick without a reset brings
        /// it to 0. The counter is then restored, and either a log line alone is written when
        /// Option617 is set, or a timeout is logged and ClosedAction raised; the socket itself
        /// isn't closed here.
        /// </summary>
        private static void HeartbeatTimerElapsed(object sender, ElapsedEventArgs e, IxriVoClient c)
        {
            if(c.Client != null && c.Client.Connected)
            {
                c.AutoHeartbeatCounter--;
                if (c.AutoHeartbeatCounter <= 0)
                {
                    c.ResetHeartbeatTimer();
                    if (MiraLio.StaticOptions.Option617)
                    {
                        c.OnServerLogAction?.Invoke($"CLC>Heartbeat Option617: {c.Client.Client.RemoteEndPoint.ToString()}", ZalteNex.VerL.VerboseClinet);
                    }
                    else
                    {
                        c.OnServerLogAction?.Invoke($"CLC>Heartbeat Elapsed: {c.Client.Client.RemoteEndPoint.ToString()}", ZalteNex.VerL.VerboseClinet);
                        c.ClosedAction?.Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// Restores the full three-tick countdown; without further calls, a timeout is reported
        /// about three seconds later.
        /// </summary>
        public void ResetHeartbeatTimer()
        {
            AutoHeartbeatCounter = HBCounter;
        }
    }
}
