/*
 * Runs the discovery listener on the CutLinc adapter and checks both its datagrams and its
 * shutdown. The first test queues a node datagram and an activate datagram for sending, then polls
 * the input queue. It parses each arriving datagram as either kind and keeps the one carrying the
 * test MAC. The second test checks that Close disposes the socket and logs no failed thread join.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CutLincDiscovery;
using GarlaZa;
using TelbeRix;
using Xunit;
using ZalteNex;

namespace GarlaZa.Tests
{
    public class DiscoveryTests
    {
        /// <summary>
        /// A device's node datagram and the server's activate datagram go out through the
        /// discovery listener on the CutLinc adapter and come back from the group (loopback on).
        /// Runs in the plant network namespace.
        /// </summary>
        [Fact]
        public void NodeAndActivateDatagramsTravelTheGroupAndParseBack()
        {
            byte[] mac = { 0x00, 0x04, 0xEE, 0x10, 0x7E, 0xA5 };
            var node = new CLDNodeDatagram { ObjectType = PALOBJECTS.FL300, ObjectVersion = 0x0102, MACAddress = mac, IPAddress = new byte[] { 10, 77, 0, 9 }, RTNode = 3, CuttingGroup = 1 };
            var activate = new CLDActivateNode { ObjectType = PALOBJECTS.FL300, MACAddress = mac, RTEnabled = false, RTNode = 3, CuttingGroup = 1, ServerAddress = new byte[] { 10, 77, 0, 1 }, ServerPort = 48548 };

            // The listener binds to the IP address the helper finds for the adapter named CutLinc.
            var listener = new CLDiscoveryListener(IPAddress.Parse(new CLNetworkHelper().GetAdapterIP("CutLinc")));
            CLDNodeDatagram gotNode = null;
            CLDActivateNode gotActivate = null;
            try
            {
                // Sending is done by queuing each datagram's bytes on OutputPacketQueue.
                listener.OutputPacketQueue.Enqueue(node.StreamDatagram());
                listener.OutputPacketQueue.Enqueue(activate.StreamDatagram());
                // Polls at most 500 times and sleeps 10 ms when nothing is waiting, which bounds
                // the sleeping at about five seconds.
                for (int i = 0; i < 500 && (gotNode == null || gotActivate == null); i++)
                {
                    if (!listener.InputPacketQueue.TryDequeue(out byte[] datagram)) { Thread.Sleep(10); continue; }
                    var n = new CLDNodeDatagram();
                    var a = new CLDActivateNode();
                    // Each datagram is tried as a node datagram first, and as an activate datagram
                    // only if that fails; the MAC check skips datagrams from other devices on the
                    // group.
                    if (n.Compile(datagram) && n.MACAddress.SequenceEqual(mac)) gotNode = n;
                    else if (a.Compile(datagram) && a.MACAddress.SequenceEqual(mac)) gotActivate = a;
                }
            }
            finally
            {
                // Closing in finally frees the socket even when parsing throws.
                listener.Close();
            }

            Assert.NotNull(gotNode);
            // Every field set before sending must come back unchanged; comparing them as one tuple
            // shows all of them on a failure.
            Assert.Equal((PALOBJECTS.FL300, (ushort)0x0102, (byte)3, (byte)1), (gotNode.ObjectType, gotNode.ObjectVersion, gotNode.RTNode, gotNode.CuttingGroup));
            Assert.Equal(new byte[] { 10, 77, 0, 9 }, gotNode.IPAddress);
            Assert.NotNull(gotActivate);
            Assert.Equal((PALOBJECTS.FL300, false, (byte)3, (byte)1, (ushort)48548), (gotActivate.ObjectType, gotActivate.RTEnabled, gotActivate.RTNode, gotActivate.CuttingGroup, gotActivate.ServerPort));
            Assert.Equal(new byte[] { 10, 77, 0, 1 }, gotActivate.ServerAddress);
        }

        /// <summary>
        /// Close ends the input thread blocked in Receive by closing the socket.
        /// </summary>
        [Fact]
        public void CloseDisposesTheSocketAndJoinsTheInputThread()
        {
            var listener = new CLDiscoveryListener(IPAddress.Parse(new CLNetworkHelper().GetAdapterIP("CutLinc")));
            var log = new StringBuilder();
            // Log lines arrive through OnServerLogAction, hence the lock around the shared
            // builder.
            listener.OnServerLogAction += (s, v) => { lock (log) log.AppendLine(s); };
            // The socket is taken before Close so its state can be checked afterwards.
            Socket socket = listener.Client.Client;

            listener.Close();

            // Available throws ObjectDisposedException once the socket has been disposed.
            Assert.Throws<ObjectDisposedException>(() => socket.Available);
            Assert.DoesNotContain("InputThread !Joined", log.ToString());
        }
    }
}
