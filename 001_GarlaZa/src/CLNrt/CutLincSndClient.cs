/*
 * Finds a server through UDP discovery and downloads its client-definition list over TCP into SND.
 * The constructor resolves the named adapter's MAC and IP and listens for datagrams on that IP. It
 * polls the listener queue once a second, and an activation datagram supplies the server address.
 * A TCP request to that address then returns a length-prefixed payload, which is deserialized into
 * the list. SND stays null when the adapter has no 6-byte MAC, no activation datagram arrives, or
 * the payload is incomplete.
 */
using CLLecpInclude;
using CLSystemNetworkDefinition;
using CutLincDiscovery;
using ZalteNex;
using GarlaZa;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace CLNrt
{
    public class CutLincSndClient
    {
        #region "Constructors"
        /// <summary>
        /// Null until a complete payload has been received and deserialized, so callers must check
        /// it after construction.
        /// </summary>
        public List<CLDClientDefinition> SND { get; set; } = null;
        private CutLincSndClient()
        {
        }

        /// <summary>
        /// Blocks the caller while it waits for a datagram, for up to about 30 seconds (30 polls,
        /// 1000 ms apart), and longer while the TCP download runs.
        /// </summary>
        public CutLincSndClient(string adapter)
        {
            CLNetworkHelper clns2 = new CLNetworkHelper();
            string ip = "";
            byte[] bMac = clns2.GetLocalMac(adapter);
            // A MAC of any length other than 6 bytes skips discovery entirely and leaves SND null.
            if (bMac.Length == 6)
            {
                ip = clns2.GetAdapterIP(adapter);
                CutLincDiscovery.CLDiscoveryListener discovery = new CLDiscoveryListener(IPAddress.Parse(ip));

                ip = "";
                byte[] inBytes = new byte[1500];

                // wait for server to send back UDP message with their IP + port for our intended connection
                try
                {
                // The loop ends on the first dequeued packet of any kind. A packet of another kind
                // therefore ends the wait without any connection being made.
                for (int i = 0; i < 30; i++)
                {
                    if (discovery.InputPacketQueue.TryDequeue(out inBytes))
                    {
                        ENUM_ILK ilk = (ENUM_ILK)inBytes[0];
                        if (ilk == ENUM_ILK.CLD_ACTIVATE_DATAGRAM)
                        {
                            CLDActivateNode an = new CLDActivateNode();
                            an.Compile(inBytes);
                            ip = new IPAddress(an.ServerAddress).ToString();
                            TcpClient tc = new TcpClient(ip, 48548);
                            tc.Client.Send(new byte[] { 0x7E }, 1, SocketFlags.None);
                            tc.Client.Send(new byte[] { 0xdf }, 1, SocketFlags.None);
                            byte[] lenBuffer = new byte[4];
                            // Receive may return fewer than 4 bytes even when the rest is still in
                            // transit; a short read of the length prefix skips the download.
                            if (tc.Client.Receive(lenBuffer, 4, SocketFlags.None) == 4)
                            {
                                // The prefix arrives most significant byte first, and reversing it
                                // lets BitConverter read it on a little-endian host: 00 00 01 00
                                // becomes 256.
                                Array.Reverse(lenBuffer);
                                int len = BitConverter.ToInt32(lenBuffer, 0);
                                if (len >= 0)
                                {
                                    using (MemoryStream ms = new MemoryStream())
                                    {
                                        byte[] chunk = new byte[8192];
                                        int remaining = len;
                                        while (remaining > 0)
                                        {
                                            int read = tc.Client.Receive(chunk, Math.Min(chunk.Length, remaining), SocketFlags.None);
                                            // Zero means the peer closed the connection. Stopping
                                            // here leaves remaining above zero, so nothing is
                                            // deserialized.
                                            if (read <= 0)
                                            {
                                                break;
                                            }
                                            ms.Write(chunk, 0, read);
                                            remaining -= read;
                                        }
                                        if (remaining == 0)
                                        {
                                            ms.Seek(0, SeekOrigin.Begin);
                                            // The server sends its NetworkDevices list through a BinaryFormatter.
                                            SND = (List<CLDClientDefinition>)new BinaryFormatter().Deserialize(ms);
                                        }
                                    }
                                }
                            }
                            try
                            {
                                tc.Close();
                            }
                            catch
                            { }
                        }
                        break;
                    }
                    Thread.Sleep(1000);
                }
                }
                finally
                {
                    // Runs even when the connect or a read throws, so the listener is closed
                    // before any exception leaves the constructor.
                    discovery.Close();
                }
            }
        }
        #endregion CLcDotNS2
    }
}
