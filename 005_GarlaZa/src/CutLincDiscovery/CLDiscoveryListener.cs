/*
 * Owns a UDP socket joined to a multicast group and moves raw datagrams between it and two
 * concurrent queues. The constructor binds to the given adapter on MultiCastPort, joins the group
 * and starts two background threads. One thread receives and enqueues datagrams on
 * InputPacketQueue; the other drains OutputPacketQueue to the group endpoint. Close sets the
 * shared stopping flag, closes the socket so the receive call stops blocking, and then waits for
 * both threads.
 */
using ZalteNex;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
namespace CutLincDiscovery
{
    public class CLDiscoveryListener
    {
        /// <summary>
        /// Invoked from the worker threads as well as from Close, so handlers must cope with
        /// running off the caller's thread.
        /// </summary>
        public Action<string, VerL> OnServerLogAction;
        public UdpClient Client
        {
            get => this.client;
            private set => this.client = value;
        }
        private UdpClient client;
        public ConcurrentQueue<byte[]> OutputPacketQueue = new ConcurrentQueue<byte[]>();
        public ConcurrentQueue<byte[]> InputPacketQueue = new ConcurrentQueue<byte[]>();
        private IPEndPoint LocalEndPoint;
        private IPEndPoint RemoteEndPoint;
        private Thread InputThread;
        private Thread OutputThread;
        /// <summary>
        /// Static and read during construction, so a change affects only listeners created
        /// afterwards.
        /// </summary>
        public static int MultiCastPort = 17228;
        public static string MultiCastStringIP = "224.0.180.90";
        private bool stopping;
        private object stoplock = new object();

        private CLDiscoveryListener() { }
        
        public CLDiscoveryListener(IPAddress LocalAdapter)
        {
            
            // ExclusiveAddressUse has to be set before Bind, since it cannot change once the
            // socket is bound.
            this.client = new UdpClient
            {
                ExclusiveAddressUse = false,
            };

            this.LocalEndPoint= new IPEndPoint(LocalAdapter, CLDiscoveryListener.MultiCastPort);

            this.client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);
            this.client.ExclusiveAddressUse = false;
            this.client.Client.Bind(this.LocalEndPoint);

            IPAddress RemoteGroupAddress = IPAddress.Parse(MultiCastStringIP);
            // RemoteEndPoint is assigned before the send thread starts, because that thread reads
            // it for every Send.
            this.RemoteEndPoint = new IPEndPoint(RemoteGroupAddress, MultiCastPort);
            this.client.JoinMulticastGroup(RemoteGroupAddress);

            // With loopback on, datagrams this host sends to the group are also delivered to local
            // members. This host's own packets can therefore show up in InputPacketQueue.
            this.client.MulticastLoopback = true;

            // Each worker receives the client as its start argument and keeps that local
            // reference, so Close can null the field without breaking the loops.
            this.InputThread = new Thread(new ParameterizedThreadStart(this.ClientInputWorker));
            this.InputThread.IsBackground = true;
            this.InputThread.Start(client);

            this.OutputThread = new Thread(new ParameterizedThreadStart(this.ClientOutputWorker));
            this.OutputThread.IsBackground = true;
            this.OutputThread.Start(this.client);

            this.stopping = false;
        }

        public void Close()
        {
            // Repeated Close calls do nothing after the first.
            if (!this.stopping)
            {
                this.stopping = true;
                this.OnServerLogAction?.Invoke("CLL>Stopping threads.", VerL.VerboseListener);

                try
                {
                    // If Shutdown throws, the finally block still closes the socket. Closing makes
                    // the blocked Receive in the input thread fail, which ends its loop.
                    try { this.client.Client.Shutdown(SocketShutdown.Both); }
                    finally { this.client.Close(); }
                }
                catch (Exception e)
                {
                    this.OnServerLogAction?.Invoke(String.Format(
                        "CLL> exception:{0}", e.ToString()), VerL.VerboseListener);
                }
                
                this.client = null;

                // Join returns false only when the thread is still running after 1000 ms. A null
                // thread yields null, which does not equal false, so nothing happens.
                if (this.InputThread?.Join(1000) == false)
                {
                    this.OnServerLogAction?.Invoke("CLL> InputThread !Joined.", VerL.VerboseListener);
                    // Abort can throw on runtimes that lack it, and any exception is swallowed.
                    try { this.InputThread?.Abort(); } catch { }
                }
                if (this.OutputThread?.Join(1000) == false)
                {
                    this.OnServerLogAction?.Invoke("CLL> OutputThread !Joined.", VerL.VerboseListener);
                    try { this.OutputThread?.Abort(); } catch { }
                }
            }
        }


        private void ClientInputWorker(Object e)
        {
            this.OnServerLogAction?.Invoke("CLL>Discovery Input Thread Started.", VerL.VerboseListener);
            try
            {
                byte[] data = null;
                IPEndPoint RemoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                UdpClient client = (UdpClient)e;
                while (!this.stopping)
                {
                    RemoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                    data = client.Receive(ref RemoteEndPoint);
                    // Zero-length datagrams are dropped with a 1 ms pause.
                    if (data.Length != 0)
                    {
                        this.InputPacketQueue.Enqueue(data);
                    }
                    else Thread.Sleep(1);
                }
            }
            catch (Exception f)
            {
                // Reaching this handler is the usual exit after Close, because the closed socket
                // makes Receive throw.
                this.OnServerLogAction?.Invoke(f.ToString(), VerL.VerboseListener);
            }
            this.OnServerLogAction?.Invoke("CLL>Discovery Input Thread Closed.", VerL.VerboseListener);
        }

        private void ClientOutputWorker(Object e)
        {
            this.OnServerLogAction?.Invoke("CLL>Client Output Thread Started.", VerL.VerboseListener);
            try
            {
                byte[] data = null;
                UdpClient client = (UdpClient)e;
                while (!this.stopping)
                {
                    // Polls instead of blocking, sleeping 1 ms whenever the queue is empty.
                    if (this.OutputPacketQueue.TryDequeue(out data))
                    {
                        client.Send(data, data.Length, this.RemoteEndPoint);
                    }
                    else Thread.Sleep(1);
                }
            }
            catch (Exception f)
            {
                this.OnServerLogAction?.Invoke(f.ToString(), VerL.VerboseListener);
            }
            this.OnServerLogAction?.Invoke("CLL>Client Output Thread Closed.", VerL.VerboseListener);
        }
    }
}
