/*
 * Joins a UDP multicast group on one local adapter and moves datagrams between the network and two
 * queues. The constructor binds the socket and joins the group. It then starts two background
 * threads: one receives into InputPacketQueue, and the other sends whatever is put on
 * OutputPacketQueue to the group address. Callers exchange data only through the queues. Close
 * stops both threads by setting the shared stopping flag and closing the socket, which also ends a
 * receive that is blocked.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Collections.Concurrent;
using ZalteNex;

namespace CutLincDiscovery
{
    public class CLDiscoveryListener
    {
        /// <summary>
        /// This group address and port are used for both receiving and sending. They are static, so
        /// a change affects only listeners created afterwards.
        /// </summary>
        public static string MultiCastStringIP = "224.0.180.90";
        public static int MultiCastPort = 17228;

        UdpClient client;
        IPEndPoint LocalEndPoint;
        IPEndPoint RemoteEndPoint;

        /// <summary>
        /// Optional log sink, invoked from both worker threads and from Close, so a handler may be
        /// called from several threads.
        /// </summary>
        public Action<string, VerL> OnServerLogAction;

        public UdpClient Client { get { return client; } private set { client = value; } }

        private Thread InputThread = null;

        private Thread OutputThread = null;


        private object stoplock = new object();
        private bool stopping = false;

        /// <summary>
        /// Callers add to this queue and the output thread drains it, sending each entry as one
        /// datagram to the group.
        /// </summary>
        public ConcurrentQueue<byte[]> OutputPacketQueue = new ConcurrentQueue<byte[]>();
        /// <summary>
        /// The input thread appends every non-empty datagram it receives, in arrival order. The
        /// queue has no size limit, so entries stay until a caller dequeues them.
        /// </summary>
        public ConcurrentQueue<byte[]> InputPacketQueue = new ConcurrentQueue<byte[]>();


        private CLDiscoveryListener() { }
        public CLDiscoveryListener(IPAddress LocalAdapter)
        {
            client = new UdpClient();
            // Shared address use lets several sockets on this machine bind the same port.
            client.ExclusiveAddressUse = false;
            LocalEndPoint = new IPEndPoint(IPAddress.Any, MultiCastPort);

            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);


            client.ExclusiveAddressUse = false;
            // Binds to any address on the group port (a socket bound to a unicast address gets no
            // multicast on Linux). The group is joined on the adapter only after binding.
            client.Client.Bind(LocalEndPoint);

            var remoteAddress = IPAddress.Parse(MultiCastStringIP);

            RemoteEndPoint = new IPEndPoint(remoteAddress, MultiCastPort);

            // The adapter address picks the interface for the membership. Loopback makes this
            // host's own sends arrive on the input thread as well.
            client.JoinMulticastGroup(remoteAddress, LocalAdapter);
            client.MulticastLoopback = true;

            InputThread = new Thread(new ParameterizedThreadStart(ClientInputWorker));
            InputThread.IsBackground = true;
            InputThread.Start(client);

            OutputThread = new Thread(new ParameterizedThreadStart(ClientOutputWorker));
            OutputThread.IsBackground = true;
            OutputThread.Start(client);

            stopping = false;
        }

        public void Close()
        {
            // The flag makes a second call do nothing.
            if (!stopping)
            {
                stopping = true;
                OnServerLogAction?.Invoke("CLL>Stopping threads.", VerL.VerboseListener);
                try
                {
                    // Shutdown and Close unblock the input thread's Receive, which then throws and
                    // leaves its loop. The finally closes the socket even if Shutdown throws.
                    try { client.Client.Shutdown(SocketShutdown.Both); }
                    finally { client.Close(); }
                }catch(Exception ex) { OnServerLogAction?.Invoke($"CLL> exception:{ex.ToString()}", VerL.VerboseListener); }


                client = null;

                // Each thread gets up to one second to finish. A null thread makes the comparison
                // false and is skipped.
                if (InputThread?.Join(1000) == false)
                {
                    OnServerLogAction?.Invoke("CLL> InputThread !Joined.", VerL.VerboseListener);
                    try
                    {
                        InputThread?.Abort();
                    }
                    catch { }
                }

                if (OutputThread?.Join(1000) == false)
                {
                    OnServerLogAction?.Invoke("CLL> OutputThread !Joined.", VerL.VerboseListener);
                    try
                    {
                        OutputThread?.Abort();
                    }
                    catch { }
                }
            }
        }

        private void ClientInputWorker(Object e)
        {
            OnServerLogAction?.Invoke("CLL>Discovery Input Thread Started.", VerL.VerboseListener);
            try
            {
                byte[] datagram = null;
                var selectep = new IPEndPoint(IPAddress.Any, 0);
                var c = (UdpClient)e;

                while (!stopping)
                {
                    selectep = new IPEndPoint(IPAddress.Any, 0);
                    // Receive blocks until a datagram arrives. Any exception, including the one
                    // raised when Close closes the socket, ends the loop and is logged.
                    datagram = c.Receive(ref selectep);
                    if (datagram.Length != 0)
                    {
                        InputPacketQueue.Enqueue(datagram);
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
            }catch(Exception ex)
            {
                OnServerLogAction?.Invoke(ex.ToString(), VerL.VerboseListener);
            }

            OnServerLogAction?.Invoke("CLL>Discovery Input Thread Closed.", VerL.VerboseListener);
        }


        private void ClientOutputWorker(Object e)
        {
            OnServerLogAction?.Invoke("CLL>Client Output Thread Started.", VerL.VerboseListener);

            try
            {
                byte[] datagram = null;
                var c = (UdpClient)e;

                while (!stopping)
                {

                    // When the queue is empty the thread sleeps 1 ms instead of spinning. A send
                    // failure ends the thread, and later entries stay queued.
                    if (OutputPacketQueue.TryDequeue(out datagram))
                    {
                        var sent = c.Send(datagram, datagram.Length, RemoteEndPoint);
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
            }
            catch (Exception ex)
            {
                OnServerLogAction?.Invoke(ex.ToString(), VerL.VerboseListener);
            }
            OnServerLogAction?.Invoke("CLL>Client Output Thread Closed.", VerL.VerboseListener);
        }
    }
}
