/*
 * Accepts TCP clients, reads a short identification handshake from each, and then either streams a
 * file or serialized data and closes the socket, or keeps the client as a long-lived connection
 * backed by a PAL product. Control enters through OnNewConnectionHandler, which the listener calls
 * for each accepted TcpClient. IdentifableClient classifies the first bytes, and a switch on the
 * result picks the outcome. Kept clients live in Connections, which the ForwardTo and
 * ForwardToHmiBm overloads search by node. A forward routing table guarded by RequestLock pairs a
 * request frame from one node with the later frames delivered to a target node. StartListner must
 * run before any client can arrive, and StopListener closes every connection and empties the list.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Text;

using NordaRel;

using CutPrivitixController;

using ZalteNex;
using TelbeRix;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GarlaZa
{
    /// <summary>
    /// Implements CutPrivitixServerInterface. All per-client state sits in CutPrivitixConnection
    /// objects held in Connections, plus the two routing tables declared near the end of the class.
    /// </summary>
    public class GarlaZaServer : CutPrivitixServerInterface
    {
        /// <summary>
        /// Only MAC-identified clients whose definition matched and whose PAL could be created are
        /// added here. ConnectionLost removes them one by one, and StopListener clears the whole
        /// list. The Node of each entry is the key every forwarding method matches on.
        /// </summary>
        public List<CutPrivitixConnection> Connections { get; set; } = new List<CutPrivitixConnection>();
        /// <summary>
        /// Matched against the MAC text built in the MAC_ACCEPTED case. That text is six decimal
        /// byte values joined by colons, so the bytes 0x00, 0x11, 0x22, 0x33, 0x44, 0x55 must be
        /// stored as "0:17:34:51:68:85" for a definition to match.
        /// </summary>
        public List<CLSystemNetworkDefinition.CLDClientDefinition> ListOfClientDefinitions { get; set; } = new List<CLSystemNetworkDefinition.CLDClientDefinition>();
        /// <summary>
        /// Set by the first successful StartListner and reset by StopListener. While it is true, a
        /// further StartListner call returns false without starting the listener again.
        /// </summary>
        bool started = false;
        int port;
        string ip = "";
        CLFastEncoder FastEncoder = new CLFastEncoder();
        CutPrivitixIdentification cli = new CutPrivitixIdentification();
        CutPrivitixListener listener;
        /// <summary>
        /// Multicast delegate. It is invoked once per accepted MAC client, after the connection is
        /// in Connections and after NewPALAssigned has run.
        /// </summary>
        Action<CutPrivitixConnection> newConnection; // Distribute this to the implomentation to hook into this even notifier

        /// <summary>
        /// Public multicast delegate. Helper objects created at connect time receive its value at
        /// that moment. Because delegates are immutable, handlers registered later reach only
        /// connections made after that registration.
        /// </summary>
        public Action<string, VerL> OnServerLog;
        /// <summary>
        /// Holds one handler only. RegisterPALAction sets it the first time and refuses every later
        /// call.
        /// </summary>
        private Action<AbstractPALProduct> NewPALAssigned;
        /// <summary>
        /// Called by ConnectionLost with the PAL of the lost connection. Each registration replaces
        /// the previous handler instead of adding to it.
        /// </summary>
        private Action<AbstractPALProduct> ClosePalAction;

        public Action<FrameDataObject<byte>> DemateralizeU8Action;
        public Action<FrameDataObject<sbyte>> DemateralizeS8Action;
        public Action<FrameDataObject<ushort>> DemateralizeU16Action;
        public Action<FrameDataObject<short>> DemateralizeS16Action;
        public Action<FrameDataObject<uint>> DemateralizeU32Action;
        public Action<FrameDataObject<int>> DemateralizeS32Action;
        public Action<FrameDataObject<ulong>> DemateralizeU64Action;
        public Action<FrameDataObject<long>> DemateralizeS64Action;
        public Action<FrameDataObject<float>> DemateralizeF32Action;
        public Action<FrameDataObject<double>> DemateralizeF64Action;

        /// <summary>
        /// Path of the text job sent to clients that identify with the text-job byte. It is checked
        /// with File.Exists on every such request, so an empty or missing path only logs an
        /// invalid-job message and sends nothing.
        /// </summary>
        public string CurrentJobToStream { get; set; } = "";

        ~GarlaZaServer()
        {
        }

        /// <summary>
        /// Registers a diagnostic logging callback to receive server-level log messages.
        /// </summary>
        /// <param name="onServerLog">A delegate that accepts a log message string and its verbosity level.</param>
        /// <example>
        /// <code>
        /// server.RegisterOnServiceLog((message, level) => Console.WriteLine(message));
        /// </code>
        /// </example>
        public void RegisterOnServiceLog(Action<string, VerL> onServerLog)
        {
          // Uses += so several loggers can be active together. Registering the same delegate twice
          // makes it run twice per message.
          OnServerLog += onServerLog;
        }

        /// <summary>
        /// Registers an action to be invoked when a client connection is closed.
        /// </summary>
        /// <param name="ActionClientCLoseHandler">A delegate that accepts an <see cref="AbstractPALProduct"/> instance representing the closed client connection.</param>
        /// <example>
        /// <code>
        /// // Custom handling when a client disconnects:
        /// server.RegisterClientCloseAction(pal => Console.WriteLine($"Client closed for node: {pal.Node}"));
        /// </code>
        /// </example>
        public void RegisterClientCloseAction(Action<AbstractPALProduct> ActionClientCLoseHandler)
        {
            // Plain assignment, so only the most recently registered close handler is ever called.
            ClosePalAction = ActionClientCLoseHandler;
        }
        /// <summary>
        /// Starts an asynchronous TCP listener on the specified IP address and port to accept client connections.
        /// </summary>
        /// <param name="ip">IPv4 address to bind the listener to.</param>
        /// <param name="port">TCP port to listen on.</param>
        /// <param name="ListenerLog">An optional logging callback to receive listener-specific messages.</param>
        /// <returns>
        /// <c>true</c> if the listener was started successfully; <c>false</c> if the listener is already running.
        /// </returns>
        /// <example>
        /// Start a listener on all interfaces and port 5000:
        /// <code>
        /// bool started = server.StartListner("0.0.0.0", 5000, log => Console.WriteLine(log));
        /// </code>
        /// </example>
        public bool StartListner(string ip, int port, Action<string> ListenerLog)
        {
            this.ip = ip;
            this.port = port;
            listener = new CutPrivitixListener(ListenerLog);
            // The listener calls OnNewConnectionHandler with every accepted TcpClient. That
            // handler drives identification and everything that follows for the client.
            listener.RegisterConnectionAction(OnNewConnectionHandler);

            if (!started)
            {
                listener.Start(ip, port);

                started = true;
                // The start message goes to ListenerLog only when no server log is registered, so
                // it is reported once, through whichever sink exists.
                if ((OnServerLog == null) && (ListenerLog != null))
                {
                    ListenerLog("CLS>Listener Started");
                }
                OnServerLog?.Invoke("CLS>Listener Started",VerL.VerboseServer);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Stops the TCP listener, closes all active client connections, and clears the connection list.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the listener was stopped successfully; <c>false</c> if an error occurred.
        /// </returns>
        /// <example>
        /// <code>
        /// server.StopListener();
        /// </code>
        /// </example>
        public bool StopListener()
        {
            try
            {
                // Connections are closed before the listener stops, and the list is cleared only
                // after both steps succeed.
                foreach (var connection in Connections)
                {
                   connection?.Close();
                }
                listener?.Stop();
                started = false;
                Connections?.Clear();
            OnServerLog?.Invoke("CLS>Listener Closed",VerL.VerboseServer);
            }
            catch (Exception ex) 
            {
                // An exception from any close or from Stop skips the remaining steps. Later
                // connections stay open, started stays true and the list is kept, and the method
                // returns false.
                OnServerLog?.Invoke($"CLS>Closing all Fault, {ex.ToString()}",VerL.VerboseServer);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Registers a callback to receive notifications when a new PAL product is assigned to a client connection.
        /// </summary>
        /// <param name="ActionHandeler">An action that accepts an <see cref="AbstractPALProduct"/> instance.</param>
        /// <returns>
        /// <c>true</c> if the callback was registered successfully; <c>false</c> if a callback was already set.
        /// </returns>
        /// <example>
        /// <code>
        /// server.RegisterPALAction(pal => Console.WriteLine($"New PAL assigned: {pal.Node}"));
        /// </code>
        /// </example>
        public bool RegisterPALAction(Action<AbstractPALProduct> ActionHandeler)
        {
            // The first handler wins. Later calls return false and leave the stored handler
            // unchanged.
            if(NewPALAssigned == null)
            {
                NewPALAssigned = ActionHandeler;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Registers a callback to be invoked whenever a new client connection is accepted.
        /// </summary>
        /// <param name="NewConnection">An action that accepts the newly established <see cref="CutPrivitixConnection"/> instance.</param>
        /// <example>
        /// <code>
        /// server.RegisterNewCutPrivitixConnection(conn => Console.WriteLine($"Accepted client from node: {conn.Node}"));
        /// </code>
        /// </example>
        public void RegisterNewCutPrivitixConnection(Action<CutPrivitixConnection> NewConnection)
        {
            // Added with +=, so every registered handler is told about each new connection.
            newConnection += NewConnection;
        }
        /// <summary>
        /// Sends one or more bytes to a specific client identified by its node number.
        /// </summary>
        /// <param name="data">An <see cref="AbstractPalData{T}"/> containing target node, address, and byte array.</param>
        /// <example>
        /// <code>
        /// var frame = new AbstractPalData<byte> { node = 1, address = 0x10, data = new byte[] {1,2,3} };
        /// server.ForwardTo(frame);
        /// </code>
        /// </example>
        public void ForwardTo(AbstractPalData<byte> data) 
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        /// <summary>
        /// Like every ForwardTo overload, this scans all connections and hands the frame to each
        /// one whose Node equals data.node. When no connection matches, nothing is sent. When two
        /// connections share a node, both receive the frame.
        /// </summary>
        public void ForwardTo(AbstractPalData<sbyte> data)
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        public void ForwardTo(AbstractPalData<ushort> data)
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        public void ForwardTo(AbstractPalData<short> data)
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        public void ForwardTo(AbstractPalData<uint> data)
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        public void ForwardTo(AbstractPalData<int> data)
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        public void ForwardTo(AbstractPalData<ulong> data)
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        public void ForwardTo(AbstractPalData<long> data)
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        public void ForwardTo(AbstractPalData<float> data)
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        public void ForwardTo(AbstractPalData<double> data)
        { for (int i = 0; i < Connections.Count; i++) { if (Connections[i].Node == data.node) { Connections[i].OnUnicastDataActionMethod(data); } } }

        /// <summary>
        /// Forwards a byte-array payload to the HMI/BM client under specific node rules.
        /// </summary>
        /// <param name="data">An <see cref="AbstractPalData{T}"/> containing node, address, and byte array.</param>
        public void ForwardToHmiBm(AbstractPalData<byte> data)
        {
            // Routing rules: a frame from node 0 goes to the connection with node 31, a frame from
            // node 31 goes to node 0, and a frame from nodes 1 to 30 goes to node 31. Any other
            // node value matches no branch and is dropped. For example, a frame with node 5
            // reaches only the node-31 connection.
            for (int i = 0; i < Connections.Count; i++)
            {
                    if (data.node == 0 && Connections[i].Node == 31)
                    {
                        Connections[i].OnUnicastDataActionMethod(data);
                    }
                    else if (data.node == 31 && Connections[i].Node == 0)
                    {
                        Connections[i].OnUnicastDataActionMethod(data);
                    }
                    else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                    {
                        Connections[i].OnUnicastDataActionMethod(data);
                    }
             }
        }

        /// <summary>
        /// The remaining typed overloads repeat the same three routing rules word for word. A
        /// change to the rules has to be made in all ten of them.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<sbyte> data)
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                if (data.node == 0 && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if (data.node == 31 && Connections[i].Node == 0)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
            }
        }

        public void ForwardToHmiBm(AbstractPalData<ushort> data)
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                if (data.node == 0 && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if (data.node == 31 && Connections[i].Node == 0)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
            }
        }

        public void ForwardToHmiBm(AbstractPalData<short> data)
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                if (data.node == 0 && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if (data.node == 31 && Connections[i].Node == 0)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
            }
        }

        public void ForwardToHmiBm(AbstractPalData<uint> data)
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                if (data.node == 0 && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if (data.node == 31 && Connections[i].Node == 0)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
            }
        }

        public void ForwardToHmiBm(AbstractPalData<int> data)
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                if (data.node == 0 && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if (data.node == 31 && Connections[i].Node == 0)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
            }
        }

        public void ForwardToHmiBm(AbstractPalData<ulong> data)
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                if (data.node == 0 && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if (data.node == 31 && Connections[i].Node == 0)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
            }
        }

        public void ForwardToHmiBm(AbstractPalData<long> data)
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                if (data.node == 0 && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if (data.node == 31 && Connections[i].Node == 0)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
            }
        }

        public void ForwardToHmiBm(AbstractPalData<float> data)
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                if (data.node == 0 && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if (data.node == 31 && Connections[i].Node == 0)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
            }
        }

        public void ForwardToHmiBm(AbstractPalData<double> data)
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                if (data.node == 0 && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if (data.node == 31 && Connections[i].Node == 0)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node && data.node < 31) && Connections[i].Node == 31)
                {
                    Connections[i].OnUnicastDataActionMethod(data);
                }
            }
        }
       
        

        /// <summary>
        /// Installed as ConnectionLostAction on every kept connection. It tells the close handler
        /// first, then closes the connection and removes it from the list. Each step swallows its
        /// own exception, so a failed close still lets the removal run.
        /// </summary>
        private void ConnectionLost(CutPrivitixConnection connection)
        {
            OnServerLog?.Invoke("Server.ConnectionLost", VerL.VerboseAll);
            // Runs before Close and Remove, so the handler still sees the PAL while its connection
            // is in Connections.
            ClosePalAction?.Invoke(connection.PAL);

            try
            {
                connection.Close();
            }
            catch { }

            try
            {
                Connections.Remove(connection);
            }
            catch { }
        }
       
        /// <summary>
        /// Results of IdentifableClient. NOT_ACCEPTED is the default and also covers a timeout or
        /// any malformed handshake.
        /// </summary>
        private enum IdetifyEnums : int
        {
            NOT_ACCEPTED = 0,
            MAC_ACCEPTED = 1,
            AFR_ACCEPTED = 2,
            G2P3_ACCEPTED = 3,
            SND_ACCEPTED = 4,
            TEXT_JOB_ACCEPTED = 5,
            BRTM_ACCEPTED = 6,
        };
        /// <summary>
        /// Distribute the clients Reply. Used to create the client identification.
        /// </summary>
        /// <param name="connectedClient"></param>
        /// <param name="macFrame"></param>
        /// <returns>New Connection</returns>
        private IdetifyEnums IdentifableClient(TcpClient connectedClient, out byte[] macFrame)
        {
            IdetifyEnums idtype = IdetifyEnums.NOT_ACCEPTED;
            OnServerLog?.Invoke("CLS>Connection Request Received.", VerL.VerboseServer);

            // Twelve bytes are reserved. The AFR path uses only index 0, and the MAC path fills up
            // to all twelve, including the closing byte.
            macFrame = new byte[12];

            // Counts 10 ms sleeps, so a client that sends nothing for about 5 seconds (500 × 10
            // ms) is rejected. The calling thread blocks during this wait.
            int timeout = 500;

            while (connectedClient.Client.Available < 1)
            {
                System.Threading.Thread.Sleep(10);
                timeout--;
                if (timeout < 1)
                {
                    return idtype;
                }
            }
            byte[] bBuff = new byte[1];
            byte macArrayIndex = 0;
            // Each Receive call asks for exactly one byte. Any result other than one byte leaves
            // the current idtype, which is NOT_ACCEPTED at this point.
            if (connectedClient.Client.Receive(bBuff, 1, SocketFlags.None) == 1)
            {
                // The handshake must open with 126. Any other first byte falls through to
                // NOT_ACCEPTED.
                if (bBuff[0] == 126)
                {
                    if (connectedClient.Client.Receive(bBuff, 1, SocketFlags.None) == 1)
                    {
                        // The second byte picks the request. 223 and 222 are accepted immediately.
                        // 224 reads one more byte and then needs a closing 126. 225 and 226 need a
                        // closing 126. 1 starts a MAC frame. Any other value is rejected.
                        if (bBuff[0] == 223)
                        {
                            idtype = IdetifyEnums.SND_ACCEPTED;
                        }
                        else if(bBuff[0] == 222)
                        {
                            idtype = IdetifyEnums.TEXT_JOB_ACCEPTED;
                        }
                        else if (bBuff[0] == 224) // AFR Software Remote
                        {
                            // For the 224 request the extra byte is kept in macFrame[0]. The AFR
                            // case later casts it to PALOBJECTS to choose a firmware tag.
                            if (connectedClient.Client.Receive(bBuff, 1, SocketFlags.None) == 1)
                            {
                                macFrame[0] = bBuff[0];
                            }
                            if (connectedClient.Client.Receive(bBuff, 1, SocketFlags.None) == 1)
                            {
                                if (bBuff[0] == 126)
                                {
                                    idtype = IdetifyEnums.AFR_ACCEPTED;
                                }
                            }
                        }
                        else if (bBuff[0] == 225) // G2.3 Firmware load
                        {
                            if (connectedClient.Client.Receive(bBuff, 1, SocketFlags.None) == 1)
                            {
                                if (bBuff[0] == 126)
                                {
                                    idtype = IdetifyEnums.G2P3_ACCEPTED;
                                }
                            }
                        }
                        else if (bBuff[0] == 226) // BRTM Firmware load
                        {
                            if (connectedClient.Client.Receive(bBuff, 1, SocketFlags.None) == 1)
                            {
                                if (bBuff[0] == 126)
                                {
                                    idtype = IdetifyEnums.BRTM_ACCEPTED;
                                }
                            }
                        }
                        else if (bBuff[0] == 1)
                        {
                            idtype = IdetifyEnums.MAC_ACCEPTED;
                            // Reads until a bare 126. A 125 followed by 94 stores 0x7e, and a 125
                            // followed by 93 stores 0x7d, while a 125 followed by anything else
                            // stores nothing. For example, the bytes 0, 17, 125, 94, 126 store 0,
                            // 17, 0x7e, 0x7e.
                            while (true)
                            {
                                // The check runs before every read. At most twelve bytes, the
                                // terminator included, can be stored, and a longer frame is
                                // rejected.
                                if (macArrayIndex >= macFrame.Length)
                                {
                                    return IdetifyEnums.NOT_ACCEPTED;
                                }
                                if (connectedClient.Client.Receive(bBuff, 1, SocketFlags.None) == 1)
                                {
                                    if (bBuff[0] == 125)
                                    {
                                        if (connectedClient.Client.Receive(bBuff, 1, SocketFlags.None) == 1)
                                        {
                                            if (bBuff[0] == 94)
                                            {
                                                macFrame[macArrayIndex++] = 0x7e;
                                            }
                                            else if (bBuff[0] == 93)
                                            {
                                                macFrame[macArrayIndex++] = 0x7d;
                                            }
                                        }
                                    }
                                    else if (bBuff[0] == 126)
                                    {
                                        // The terminator is stored in the frame as well. Only the
                                        // first six bytes are used later to build the MAC text.
                                        macFrame[macArrayIndex++] = bBuff[0];
                                            
                                        break;
                                    }
                                    else
                                    {
                                        macFrame[macArrayIndex++] = bBuff[0];
                                    }
                                }
                                else
                                {
                                    // A receive that does not return one byte, such as 0 when the
                                    // peer closes, rejects the client even though idtype was
                                    // already set to MAC_ACCEPTED.
                                    return IdetifyEnums.NOT_ACCEPTED;
                                }
                            }
                        }
                    }
                }
            }
            return idtype;
        }
        /// <summary>
        /// Keeps the low 31 bits of the size and uses the top bit to carry
        /// MiraLio.StaticOptions.Option1213. For example, 0x00012345 becomes 0x80012345 when the
        /// option is set and stays 0x00012345 when it is not.
        /// </summary>
        private uint SetImageLocation(uint fileSize)
        {
            if (MiraLio.StaticOptions.Option1213)
            {
                fileSize |= (uint)0x80000000;
            }
            else
            {
                fileSize &= 0x7fffffff;
            }
            
            return fileSize;
        }
  
        /// <summary>
        /// Serves the BRTM and G2.3 side-load requests. It needs an eight-entry info array in which
        /// entry 0 is the file path, entry 7 the size and entries 2 to 4 the build numbers. It
        /// sends a size word and a build word, then streams the file on a new thread.
        /// </summary>
        private async void DirectLoader(TcpClient connectedClient, byte[] firmware, string[] firmwareinfo, string ft)
        {
            int asyncBytesRead = 0;
            byte[] buff = new byte[4];
            
            if ((firmwareinfo.Length == 8) && (firmware == null))
            {
                
                // The buffer is sized from entry 7, not from the file itself. A non-numeric entry
                // makes Convert.ToInt32 throw inside this async void method.
                firmware = new byte[Convert.ToInt32(firmwareinfo[7])];


                var attr = File.GetAttributes(firmwareinfo[0]);
                String fileName = firmwareinfo[0];


                using (var readStream = File.OpenRead(fileName))
                {
                    asyncBytesRead = await readStream.ReadAsync(firmware, 0, firmware.Length);
                }
                // Proceeds only when a single ReadAsync filled the whole buffer. Otherwise the
                // method returns without sending anything or closing the client.
                if (asyncBytesRead == firmware.Length)
                {

                    OnServerLog?.Invoke($"{ft} File size: {firmware.Length}", VerL.VerboseServer);


                    buff = new byte[4];
                    uint tmpFileSize = Convert.ToUInt32(firmwareinfo[7]);
                    tmpFileSize = SetImageLocation(tmpFileSize);


                    // The first 4-byte word is the adjusted size written by
                    // NetworkOrder.HostToStream. The receiver reads the location flag from its top
                    // bit.
                    new NetworkOrder().HostToStream(ref buff, 0, tmpFileSize);
                    connectedClient.GetStream().Write(buff, 0, 4);

                    // The second word holds three build numbers from entries 2 to 4 and a zero
                    // byte. Convert.ToByte throws for any value above 255.
                    buff[0] = Convert.ToByte(firmwareinfo[2]);
                    buff[1] = Convert.ToByte(firmwareinfo[3]);
                    buff[2] = Convert.ToByte(firmwareinfo[4]);
                    buff[3] = 0;
                    connectedClient.GetStream().Write(buff, 0, 4);//Sends Build Number

                    // With linger on and a 300 second timeout, the later Close can block for up to
                    // that long while unsent firmware bytes are still draining.
                    connectedClient.LingerState = new LingerOption(true, 300);

                    OnServerLog?.Invoke("DirectLoader>Streaming Firmware...", VerL.VerboseServer);
                    // The blocking write runs on its own thread so this method can return. The
                    // thread closes the client whether the write succeeds or fails.
                    new System.Threading.Thread(() =>
                    {
                        OnServerLog?.Invoke("CLS>Starting Transfer.", VerL.VerboseServer);
                        OnServerLog?.Invoke("DirectLoader>Downloading", VerL.VerboseServer);
                        try
                        {
                            connectedClient.GetStream().Write(firmware, 0, asyncBytesRead);
                        }
                        catch (Exception ex)
                        {
                            OnServerLog?.Invoke($"DirectLoader>Transfer Fault, {ex.Message}", VerL.VerboseServer);
                            connectedClient.Close();
                            firmware = null;
                            return;
                        }

                        connectedClient.Close();
                        OnServerLog?.Invoke("DirectLoader>Flashing.", VerL.VerboseServer);

                        OnServerLog?.Invoke("DirectLoader>Transfer closed on completion.", VerL.VerboseServer);
                        firmware = null;

                    }).Start();
                    OnServerLog?.Invoke("DirectLoader>Download Started in parallel.", VerL.VerboseServer);
                }
            }
        }
        /// <summary>
        /// Async connection spin-off
        /// </summary>
        /// <param name="connectedClient"></param>
        private async void OnNewConnectionHandler(TcpClient connectedClient)
        {
            byte[] macFrame;
            FirmwareHelper fwh = new FirmwareHelper();
            fwh.OnServerLog = OnServerLog;
            // The firmware list is fetched for every client, even for the SND and text-job paths
            // that never use it. The AFR and MAC paths narrow it with GetFirmwareInfo, and BRTM
            // and G2.3 replace it with a side-load listing.
            string[] FirmwareInfo = fwh.GetFirmwareFiles();

            String tag = "!";
            byte[] firmware = null;



            // No await comes before this call, so the async void handler runs synchronously up to
            // here on the listener's calling thread. The polling wait inside IdentifableClient
            // blocks that thread.
            IdetifyEnums ident = IdentifableClient(connectedClient, out macFrame);
            

            OnServerLog?.Invoke(String.Format($"CLS>Remote Request, {ident.ToString()}"), VerL.VerboseServer);

            switch (ident)
            {
               
                // The length prefix is the character count, written by BitConverter in machine
                // byte order. Each character then becomes one byte, so for "G1\n" the header is 3
                // followed by 3 bytes. Convert.ToByte throws for characters above 255.
                case IdetifyEnums.TEXT_JOB_ACCEPTED:
                    OnServerLog?.Invoke("CLS>Local G2Job File Requested...", VerL.VerboseServer);
                    if (File.Exists(CurrentJobToStream))
                    {
                        OnServerLog?.Invoke("CLS>Text job streaming in parallel, " + CurrentJobToStream + "...", VerL.VerboseServer);
                        string tjData = File.ReadAllText(CurrentJobToStream);

                        UInt32 filesize = (UInt32)tjData.Length;
                        byte[] bfilesize = BitConverter.GetBytes(filesize);

                        // filesize
                        connectedClient.Client.Send(bfilesize);

                        char[] g2JobChar = tjData.ToCharArray();
                        List<byte> mem = new List<byte>();
                        foreach (char c in g2JobChar)
                        {
                            mem.Add(Convert.ToByte(c));
                        }

                        // Linger is set before the send so that, once the socket is closed, any
                        // unsent job bytes still get up to 300 seconds to drain.
                        connectedClient.LingerState = new LingerOption(true, 300);
                        connectedClient.Client.Send(mem.ToArray());
                        OnServerLog?.Invoke($"CLS>Text job {CurrentJobToStream} ... stream complete, size was {filesize}B", VerL.VerboseServer);
                    }
                    else
                    {
                        OnServerLog?.Invoke($"CLS>Invalid text job selected, {CurrentJobToStream}.", VerL.VerboseServer);
                    }
                    break;
                // Serializes NetworkDevices with BinaryFormatter. It sends a 4-byte length, the
                // payload, and a single 0x7e byte, then closes the client. ms.ToArray is called
                // twice, and both calls copy the same bytes.
                case IdetifyEnums.SND_ACCEPTED:
                    var bin = new BinaryFormatter();
                    NetworkOrder noSend = new NetworkOrder();

                    OnServerLog?.Invoke("CLS>Local SND Requested...", VerL.VerboseServer);
                    OnServerLog?.Invoke("CLS>Download Started in parallel.", VerL.VerboseServer);
                    using(MemoryStream ms = new MemoryStream())
                    {
                        bin.Serialize(ms, CLSystemNetworkDefinition.CLSystemNetworkDefinitionManager.NetworkDevices);
                        byte[] buff = new byte[4];
                        noSend.HostToStream(ref buff, 0, ms.ToArray().Length);
                        connectedClient.Client.Send(buff);
                        connectedClient.Client.Send(ms.ToArray());
                        connectedClient.Client.Send(new byte[]{0x7e});
                        connectedClient.Close();
                    }

                    OnServerLog?.Invoke("CLS>SND transfer complete.", VerL.VerboseServer);

                    break;
                // The BRTM and G2.3 cases differ only in tag and log text. Both read from the
                // side-load directory and hand the client to DirectLoader, with firmware still
                // null so that DirectLoader loads the file.
                case IdetifyEnums.BRTM_ACCEPTED:
                    FirmwareInfo = fwh.GetSideLoadFiles("C:\\ControllerData\\bin");

                    OnServerLog?.Invoke("CLS>Processing BRTM Firmware Request.", VerL.VerboseServer);

                    OnServerLog?.Invoke("BRTM>Connected", VerL.VerboseServer);

                    tag = "BRTM";

                    string[] BRTMfirmwareinfo = fwh.GetFirmwareInfo(tag, FirmwareInfo);
                    DirectLoader(connectedClient, firmware, BRTMfirmwareinfo, tag);
                    break;
                case IdetifyEnums.G2P3_ACCEPTED:
                    FirmwareInfo = fwh.GetSideLoadFiles("C:\\ControllerData\\bin");
                    
                    OnServerLog?.Invoke("CLS>Processing G2.3 Firmware Request.", VerL.VerboseServer);

                    OnServerLog?.Invoke("G2.3>Connected", VerL.VerboseServer);

                    tag = "G23";

                    string[] g23Firmwareinfo = fwh.GetFirmwareInfo(tag, FirmwareInfo);

                    DirectLoader(connectedClient, firmware, g23Firmwareinfo, tag);
                    break;
                // Finds an already kept connection from the same remote IP address. If one exists,
                // a 64-bit event about it goes to node 31, and then the firmware chosen by the
                // byte captured during identification is streamed.
                case IdetifyEnums.AFR_ACCEPTED:
                    // Client Device Control
                    string[] afrIp = connectedClient.Client.RemoteEndPoint.ToString().Split(':');
                    afrIp = afrIp[0].Split('.');
                    CutPrivitixConnection conn = null;
                    string[] remoteClientEndPoint = connectedClient.Client.RemoteEndPoint.ToString().Split(':');

                    foreach (var c in Connections)
                    {
                        // Endpoints are compared by the text before the first colon, which is the
                        // IPv4 address, so the port is ignored. The first connection with the same
                        // address wins.
                        string[] eP = c.Client.Client.Client.RemoteEndPoint.ToString().Split(':');
                        Console.WriteLine($"{remoteClientEndPoint[0]} == {eP[0]}");
                        if(remoteClientEndPoint[0].Equals(eP[0]))
                        {
                            conn = c;
                            break;
                        }
                    }

                    if (conn != null)
                    {
                        var node = conn.Node;
                        var obj = conn.PAL.Object;

                        // 0x1E is placed in the event only when the PAL object value equals 1, and
                        // 0 is used otherwise.
                        byte uiCtrl = obj == 1 ? (byte)0x1E : (byte)0;

                        byte[] payload = new byte[8];
                        payload[7] = Convert.ToByte(afrIp[0]);
                        payload[6] = Convert.ToByte(afrIp[1]);
                        payload[5] = Convert.ToByte(afrIp[2]);
                        payload[4] = Convert.ToByte(afrIp[3]);
                        payload[3] = node;
                        payload[2] = obj;
                        payload[1] = uiCtrl;
                        payload[0] = 0;

                        UInt64 tuEvent = BitConverter.ToUInt64(payload, 0);

                        // Addressed to node 31 at address 0x33 as a TU64 frame. The
                        // ForwardTo(ulong) overload delivers it to every connection whose Node is
                        // 31.
                        NordaRel.AbstractPalData<ulong> data = new AbstractPalData<ulong>()
                        {
                            node = 31,
                            address = 0x33,
                            ilk = ENUM_ILK.CL_TU64_FRAME,
                            data = tuEvent
                        };

                        ForwardTo(data);
                    }
                    OnServerLog?.Invoke("CLS>Processing App Firmware Request.", VerL.VerboseServer);
                    tag = fwh.GetFileTag((PALOBJECTS)Convert.ToInt32(macFrame[0]));

                    FirmwareInfo = fwh.GetFirmwareInfo(tag, FirmwareInfo);
                    // Continues only when GetFirmwareInfo returned the eight-entry form, in which
                    // entry 0 is the path and entry 7 the size.
                    if ((FirmwareInfo.Length == 8) && (firmware == null))
                    {
                        
                        firmware = new byte[Convert.ToInt32(FirmwareInfo[7])];


                        var attr = File.GetAttributes(FirmwareInfo[0]);
                        String fileName = FirmwareInfo[0];

                        int asyncBytesRead = 0;
                        using (var readStream = File.OpenRead(fileName))
                        {
                            asyncBytesRead = await readStream.ReadAsync(firmware, 0, firmware.Length);
                        }
                        if (asyncBytesRead == firmware.Length)
                        {
                            OnServerLog?.Invoke(String.Format(String.Format("File size: {0}", firmware.Length)), VerL.VerboseServer);


                            byte[] buff = new byte[4];
                            uint tmpFileSize = Convert.ToUInt32(FirmwareInfo[7]);
                            // The top bit of the size word carries the Option1213 flag, so only
                            // sizes that fit in 31 bits can be sent. Larger files are refused with
                            // a log message.
                            if (tmpFileSize < 0x80000000)
                            {
                                tmpFileSize = SetImageLocation(tmpFileSize);
                                new NetworkOrder().HostToStream(ref buff, 0, tmpFileSize);
                                // Unlike DirectLoader, this path sends only the size word and no
                                // build word before the firmware bytes.
                                connectedClient.GetStream().Write(buff, 0, 4);
                                connectedClient.LingerState = new LingerOption(true, 300);

                                OnServerLog?.Invoke("CLS>Streaming Firmware...", VerL.VerboseServer);
                                new System.Threading.Thread(() =>
                                {
                                    OnServerLog?.Invoke("CLS>Starting Transfer.", VerL.VerboseServer);

                                    try
                                    {
                                        connectedClient.GetStream().Write(firmware, 0, asyncBytesRead);
                                    }
                                    catch (Exception ex)
                                    {
                                        OnServerLog?.Invoke($"CLS>Transfer Fault, {ex.Message}", VerL.VerboseServer);
                                        connectedClient.Close();
                                        firmware = null;
                                        return;
                                    }

                                    connectedClient.Close();
                                    OnServerLog?.Invoke("CLS>Transfer closed on completion.", VerL.VerboseServer);
                                    firmware = null;

                                }).Start();
                                OnServerLog?.Invoke("CLS>Download Started in parallel.", VerL.VerboseServer);

                            }
                            else
                            {
                                OnServerLog?.Invoke(String.Format("CLS>Firmware Transfer does not support files larger than {0}.", 0x80000000), VerL.VerboseServer);
                            }
                        }
                    }
                    break;
                
                case IdetifyEnums.MAC_ACCEPTED:
                    // Formats the first six received bytes as decimal numbers, not hex. A
                    // definition's MAC string must use the same form to match.
                    string remoteMac = macFrame[0] + ":" + macFrame[1] + ":" + macFrame[2] + ":" + macFrame[3] + ":" + macFrame[4] + ":" + macFrame[5];
                    foreach (var cliDef in ListOfClientDefinitions)
                    {
                        // The first matching definition decides the outcome, and the method
                        // returns afterwards even when PAL creation fails.
                        if (cliDef.MAC == remoteMac)
                        {
                            OnServerLog?.Invoke($"CLS>Accepted Connection:     MAC={remoteMac,-20} IP={connectedClient.Client.RemoteEndPoint.ToString(),-25}", VerL.VerboseServer);

                            CutPrivitixConnection cutConnection = new CutPrivitixConnection();

                            // ObjectID selects the product type. A null product means the ID is
                            // not known to the factory, and the client is closed.
                            cutConnection.PAL = CLPALFactory.GenerateNewProduct((PALOBJECTS)Convert.ToInt32(cliDef.ObjectID));

                            if(cutConnection.PAL != null)
                            {
                                cutConnection.Node = Convert.ToByte(cliDef.RtNode);
                                cutConnection.PatternBuffer = new CutPrivitixPatternBuffer();
                                // These log subscriptions copy the current OnServerLog value.
                                // Loggers added later through RegisterOnServiceLog do not reach
                                // this connection's objects.
                                cutConnection.PatternBuffer.OnServerLogAction += OnServerLog;
                                cutConnection.PAL.OnServerLogAction = OnServerLog;
                                cutConnection.Client = new CutPrivitixClient(connectedClient);

                                // BindDelegates runs after PAL, Node, PatternBuffer and Client are
                                // assigned. ConnectionLostAction, ReceivedQFrameAction and
                                // ProcessForwardRouteTable are only set after this call.
                                cutConnection.BindDelegates();

                                cutConnection.Client.OnServerLogAction += OnServerLog;
                                cutConnection.PAL.OnServerLogAction = OnServerLog;
                                cutConnection.PAL.Node = Convert.ToByte(cliDef.RtNode);
                                cutConnection.PAL.Object = Convert.ToByte(cliDef.ObjectID);
                                cutConnection.PAL.CutGroup = Convert.ToByte(cliDef.CutGroup);

                                cutConnection.ConnectionLostAction = ConnectionLost;

                                // The connection joins the list before NewPALAssigned and
                                // newConnection run, so those handlers can already reach it
                                // through ForwardTo.
                                Connections.Add(cutConnection);
                                NewPALAssigned?.Invoke(cutConnection.PAL);

                                newConnection?.Invoke(cutConnection);

                                // Request frames go to OnRequestReceivedActionHandeler, which
                                // records a route. Reply frames go to ForwardActionMethod, which
                                // consumes routes.
                                cutConnection.ReceivedQFrameAction = OnRequestReceivedActionHandeler;
                                cutConnection.ProcessForwardRouteTable = ForwardActionMethod;
                            
                                tag = fwh.GetFileTag((PALOBJECTS)Convert.ToInt32(cliDef.ObjectID));

                                FirmwareInfo = fwh.GetFirmwareInfo(tag, FirmwareInfo);
                                if (FirmwareInfo.Length == 8)
                                {
                                    // Packs entries 2 to 5 into one 64-bit version, most
                                    // significant field first. The values 1, 2, 3, 4 give
                                    // 0x0001000200030004. The fields do not overlap, so += acts as
                                    // a bitwise OR.
                                    UInt16 data1 = Convert.ToUInt16(FirmwareInfo[2]);
                                    UInt16 data2 = Convert.ToUInt16(FirmwareInfo[3]);
                                    UInt16 data3 = Convert.ToUInt16(FirmwareInfo[4]);
                                    UInt16 data4 = Convert.ToUInt16(FirmwareInfo[5]);  // just to keep it simple 

                                    cutConnection.PAL.OnFileUpdateVersion
                                        = 0xFFFF000000000000 & ((UInt64)(data1) << 48);

                                    cutConnection.PAL.OnFileUpdateVersion += 0x0000FFFF00000000 & ((UInt64)(data2) << 32);
                                    cutConnection.PAL.OnFileUpdateVersion += 0x00000000FFFF0000 & ((UInt64)(data3) << 16);
                                    cutConnection.PAL.OnFileUpdateVersion += 0x000000000000FFFF & ((UInt64)(data4));
                                }

                            }
                            else
                            {
                                OnServerLog.Invoke("CLS>Failed to create a proper PAL, Invalid PAL ID " + cliDef.ObjectID + ", closing connection.", VerL.VerboseServer);
                                connectedClient.Close();
                            }
                            return;
                        }
                    }
                    // Reached when no definition matched the MAC. The client is rejected and
                    // closed.
                    OnServerLog?.Invoke($"CLS>     Remote Phy: {remoteMac}", VerL.VerboseServer);
                    OnServerLog?.Invoke("CLS>Rejected Connection from Phy: " + remoteMac, VerL.VerboseServer);
                    connectedClient.Close();
                    break;
                default:

                    // Covers NOT_ACCEPTED, which includes a handshake timeout and any malformed
                    // frame. Only the remote address is logged before closing.
                    OnServerLog?.Invoke("CLS>Unknown Request from IP : " + ((IPEndPoint)connectedClient.Client.RemoteEndPoint).Address, VerL.VerboseServer);
                    OnServerLog?.Invoke("CLS>Rejected Connection.", VerL.VerboseServer);
                    connectedClient.Close();
                    break;
            }
        }
        
        /// <summary>
        /// Returns the first record whose owner node and address equal the frame's, ignoring the
        /// target. Any exception is swallowed and reported as -1.
        /// </summary>
        private int getForwardIndex(FrameDataObject<object> obj)
        {
            try
            {
                return FowardRequestTable.FindIndex(x => x.RoutOwnerNode == obj.Node && x.Address == obj.Address);
            }
            catch { }
            return -1;
        }

        /// <summary>
        /// Time of day with milliseconds, used only to line up the routing log columns.
        /// </summary>
        string TimeStamp()
        {
            return DateTime.Now.ToString("HH:mm:ss.fff");
        }

        /// <summary>
        /// Adds a route only when none is pending for the same node and address. Requests from node
        /// 2 at address 0x10 aimed at target 5 and then at target 7 keep only the route to 5 until
        /// it is used.
        /// </summary>
        void addForwardIndex(FrameDataObject<object> obj, byte targetNode)
        {
            lock (RequestLock)
            {
            if (getForwardIndex(obj) == -1)
            {
                OnServerLog?.Invoke(String.Format("RT+ {0,-13} {4,-10} {1,-3} {2,-25} {3,-30}",TimeStamp(), obj.Node, obj.Address,"-","-"), VerL.VerboseServer);
                FowardRequestTable.Add(new ForwardRoutingRequestRecord()
                { TargetNode = targetNode, RoutOwnerNode = obj.Node, Address = obj.Address });
            }
            }
        }

        public List<ForwardRoutingRequestRecord> RegisteredForwardTable = new List<ForwardRoutingRequestRecord>();

        /// <summary>
        /// Pending routes. addForwardIndex adds to it and ForwardActionMethod consumes from it,
        /// both under RequestLock.
        /// </summary>
        public List<ForwardRoutingRequestRecord> FowardRequestTable = new List<ForwardRoutingRequestRecord>();

        /// <summary>
        /// Serializes every change to FowardRequestTable, since request and reply frames arrive
        /// from different connections.
        /// </summary>
        private object RequestLock = new object();
        
        /// <summary>
        /// Installed as ProcessForwardRouteTable on every connection. For each pending route
        /// matching the frame's node and address, it sends a CLDataTFrame copy to every connection
        /// whose Node is the route's target, then removes the route.
        /// </summary>
        public void ForwardActionMethod(FrameDataObject<object> obj)
        {
            lock (RequestLock)
            {
                // idxFailsafe caps the loop at the number of routes present on entry.
                // addForwardIndex allows at most one route per node and address, so the loop
                // usually runs once.
                int idx = 0, idxFailsafe = FowardRequestTable.Count;
                {
                    while (((idx = getForwardIndex(obj)) != -1) && (idxFailsafe-- != 0))
                    {
                        for (int i = 0; i < Connections.Count; i++)
                        {

                            if (Connections[i]?.Node == FowardRequestTable[idx]?.TargetNode)
                            {
                                CLDataTFrame frame = new CLDataTFrame()
                                { Ilk = obj.ILK, Node = obj.Node, Address = obj.Address };


                                // obj.Data is boxed, so each cast must match the ILK exactly.
                                // Unboxing to a different numeric type throws
                                // InvalidCastException.
                                switch (obj.ILK)
                                {
                                    case ENUM_ILK.CL_TU8_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((byte)obj.Data));
                                        break;

                                    case ENUM_ILK.CL_TS8_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((sbyte)obj.Data));
                                        break;

                                    case ENUM_ILK.CL_TU16_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((ushort)obj.Data));
                                        break;

                                    case ENUM_ILK.CL_TS16_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((short)obj.Data));
                                        break;

                                    case ENUM_ILK.CL_TU32_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((uint)obj.Data));
                                        break;

                                    case ENUM_ILK.CL_TS32_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((int)obj.Data));
                                        break;

                                    case ENUM_ILK.CL_TU64_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((ulong)obj.Data));
                                        break;

                                    case ENUM_ILK.CL_TS64_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((long)obj.Data));
                                        break;

                                    case ENUM_ILK.CL_TF32_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((float)obj.Data));
                                        break;

                                    case ENUM_ILK.CL_TF64_FRAME:
                                        Connections[i]?.Client.OutputStreamQueue.Enqueue(frame.toStream((double)obj.Data));
                                        break;

                                    // An unknown ILK returns out of the whole method and releases
                                    // the lock. The matching route stays in the table.
                                    default:
                                        return;
                                }
                            }
                        }

                        OnServerLog?.Invoke(String.Format("RT- {0,-13} {4,-10} {1,-3} {2,-25} {3,-30}", TimeStamp(), obj.Node, obj.Address, obj.Data,"-"), VerL.VerboseServer);
                        // The route is removed after the delivery attempt even when no connection
                        // had its target node, so the route is used up either way.
                        FowardRequestTable.RemoveAt(idx);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a request from the connection of obj.Node. The route to targetNode is stored
        /// first. The request is then either sent straight back out as a CLDataQFrame when the PAL
        /// sets SkipDataCheck, or passed to the PAL's ReceivedQFrameActionMethod.
        /// </summary>
        private void OnRequestReceivedActionHandeler(FrameDataObject<object> obj, byte targetNode)
        {
            // The route is recorded before the request is passed on or sent out.
            addForwardIndex(obj,targetNode);
            for (int i = 0; i < Connections.Count; i++)
            {
                if (Connections[i].Node == obj.Node)
                {
                    if (Connections[i].PAL.SkipDataCheck)
                    {
                        CLDataQFrame frame = new CLDataQFrame()
                        { Ilk = obj.ILK, Address = obj.Address, Node = obj.Node };

                        // In this branch only the ILK value is encoded into the queued frame, not
                        // obj.Data.
                        Connections[i].Client.OutputStreamQueue.Enqueue(frame.toStream(obj.ILK));
                    }
                    else
                    {
                      Connections[i].PAL.ReceivedQFrameActionMethod(obj);
                    }
                }
            }
        }
        private static object mutex = new object();


    }

}
