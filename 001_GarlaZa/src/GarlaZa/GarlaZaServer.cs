/*
 * Runs a TCP server that sorts each incoming connection by a short byte handshake. Depending on
 * the handshake, it either streams one file and closes the socket, or registers the peer as a
 * long-lived node connection. OnNewConnectionHandler is registered with the listener by
 * StartListner; it calls IdentifableClient and then sends a text job, a serialized device list or
 * a firmware image, or, for a known MAC, builds a CutLincConnection with its PAL and adds it to
 * Connections. Registered connections call back into OnRequestReceivedActionHandeler, which
 * records forwarding requests in FowardRequestTable, and into ForwardActionMethod, which delivers
 * matching data to each record's target node; both methods share RequestLock. The ForwardTo and
 * ForwardToHmiBm overloads route typed data to connections by node number. StopListener closes
 * every connection and clears the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NordaRel;
using ZalteNex;
using TelbeRix;
using CLSystemNetworkDefinition;

namespace GarlaZa
{
    /// <summary>
    /// Holds the live connection list, the client definitions used to admit MAC handshakes, the
    /// registered callbacks, and the forwarding request table that ties one node's data to another
    /// node's request.
    /// </summary>
    public class GarlaZaServer : CutLincServerInterface
    {
        /// <summary>
        /// Filled only when a MAC handshake matches a client definition and a PAL is built;
        /// ConnectionLost removes entries and StopListener clears the list. Several node-routing
        /// methods walk this list by index.
        /// </summary>
        public List<CutLincConnection> Connections { get; set; } = new List<CutLincConnection>();
        /// <summary>
        /// Each definition's MAC must be written exactly in the decimal colon form built in the
        /// MAC_ACCEPTED case, because matching is a plain string comparison.
        /// </summary>
        public List<CLDClientDefinition> ListOfClientDefinitions { get; set; } = new List<CLDClientDefinition>();
        private Action<CutLincConnection> newConnection;
        /// <summary>
        /// Path read in full by the TEXT_JOB_ACCEPTED case when a client asks for it; if the path
        /// does not exist, only a log line is written.
        /// </summary>
        public string CurrentJobToStream { get; set; } = "";
        /// <summary>
        /// Public multicast logger; every step calls it with ?. except the invalid PAL branch in
        /// OnNewConnectionHandler, and it is also copied into the firmware helper, pattern buffers,
        /// clients and PALs.
        /// </summary>
        public Action<string, VerL> OnServerLog;
        // Server Listener behaviour
        private bool started = false;
        private int port = 0;
        private string ip = "";
        private CutLincListener listener = null;
        private Action<AbstractPALProduct> NewPALAssigned = null;
        private Action<AbstractPALProduct> ClosePalAction = null;
        public Action<FrameDataObject<byte>> DemateralizeU8Action = null;
        public Action<FrameDataObject<sbyte>> DemateralizeS8Action = null;
        public Action<FrameDataObject<ushort>> DemateralizeU16Action = null;
        public Action<FrameDataObject<short>> DemateralizeS16Action = null;
        public Action<FrameDataObject<uint>> DemateralizeU32Action = null;
        public Action<FrameDataObject<int>> DemateralizeS32Action = null;
        public Action<FrameDataObject<ulong>> DemateralizeU64Action = null;
        public Action<FrameDataObject<long>> DemateralizeS64Action = null;
        public Action<FrameDataObject<float>> DemateralizeF32Action = null;
        public Action<FrameDataObject<double>> DemateralizeF64Action = null;

        public List<ForwardRoutingRequestRecord> RegisteredForwardTable = new List<ForwardRoutingRequestRecord>();
        /// <summary>
        /// Each record says that data from RoutOwnerNode at Address should be copied to TargetNode.
        /// Records are added by addForwardIndex and removed by ForwardActionMethod, both under
        /// RequestLock.
        /// </summary>
        public List<ForwardRoutingRequestRecord> FowardRequestTable = new List<ForwardRoutingRequestRecord>();

        private CLFastEncoder FastEncoder = new CLFastEncoder();
        private CutLincIdentification cli = new CutLincIdentification();
        /// <summary>
        /// Guards FowardRequestTable, so that a lookup and the following Add or RemoveAt see the
        /// same table.
        /// </summary>
        private object RequestLock = new object();

        /// <summary>
        /// Result of IdentifableClient. Each accepted value matches one command byte read after the
        /// leading '~'; NOT_ACCEPTED covers a timeout, a wrong byte or an over-long MAC frame.
        /// </summary>
        private enum IdetifyEnums
        {
            NOT_ACCEPTED = 0,
            MAC_ACCEPTED = 1,
            AFR_ACCEPTED = 2,
            G2P3_ACCEPTED = 3,
            SND_ACCEPTED = 4,
            TEXT_JOB_ACCEPTED = 5,
            BRTM_ACCEPTED = 6
        }
        private static object mutex = new object();

        public GarlaZaServer()        {
        } // End Constructor

        ~GarlaZaServer()
        {
        }
        #region Private Methods
        /// <summary>
        /// Set as each connection's ConnectionLostAction. It tells the close subscriber about the
        /// PAL first, while it is still reachable, then closes and drops the connection, ignoring
        /// errors from either step.
        /// </summary>
        private void ConnectionLost(CutLincConnection connection)
        {
            OnServerLog?.Invoke($"Server.ConnectionLost", VerL.VerboseAll);
            ClosePalAction?.Invoke(connection.PAL);
            try { connection.Close(); } catch { }

            try { Connections.Remove(connection); } catch { }
        }// End ConnectionLost Method
        /// <summary>
        /// Reads the handshake one byte at a time from the raw socket. The frame starts with '~',
        /// then a command byte; 0xDF and 0xDE are accepted at once, 0xE0 needs one data byte and a
        /// closing '~', 0xE1 and 0xE2 need a closing '~', and 0x01 begins an escaped MAC frame.
        /// macFrame carries the data out for the AFR and MAC cases.
        /// </summary>
        private IdetifyEnums IdentifableClient(TcpClient connectedClient, out byte[] macFrame)
        {
            IdetifyEnums acceptState = IdetifyEnums.NOT_ACCEPTED;

            // make sure this guy is good, if you bomb here, feet wet = death ;) so make sure this guy intended to connect.
            OnServerLog?.Invoke("CLS>Connection Request Received.", VerL.VerboseServer);

            // Twelve bytes leave room for the MAC bytes plus the stored closing '~'. The AFR case
            // uses only index 0, and on a timeout or rejection the array stays all zero.
            macFrame = new byte[12];
            // Work around to get this in fast...
            // 1) sometimes with a local connection (on PC) the packets are broken up and sent in 3-4 packets.
            // 2) we would like a 1mS capability (1000hz). 
            int WatchDogTImer = 500; // 5 seconds to timeout.
            // The timeout is counted in polls of 10 ms each, so changing the sleep also changes
            // the total wait. Once the budget runs out, NOT_ACCEPTED is returned before anything
            // is read.
            while (connectedClient.Client.Available < 1)
            {
                System.Threading.Thread.Sleep(10); // Give it a sec to receive, this may be slower on distant nodes.
                WatchDogTImer--;
                if (WatchDogTImer < 1)
                {
                    return acceptState;
                }
            }
            
            byte[] dataFrame = new byte[1];
            byte idx = 0;
            // Any first byte other than '~', or a failed read, falls through to NOT_ACCEPTED.
            if (connectedClient.Client.Receive(dataFrame, 1, SocketFlags.None) == 1)
            {
                if (dataFrame[0] == (byte)'~')
                {
                    if (connectedClient.Client.Receive(dataFrame, 1, SocketFlags.None) == 1)
                    {
                        if (dataFrame[0] == 0xDF)
                        {
                            acceptState = IdetifyEnums.SND_ACCEPTED;
                        }
                        else if (dataFrame[0] == 0xDE)
                        {
                            acceptState = IdetifyEnums.TEXT_JOB_ACCEPTED;
                        }
                        else if (dataFrame[0] == 0xE0)//AFR
                        {
                            // This data byte is later cast to PALOBJECTS to pick the firmware file
                            // tag. If the read fails, macFrame[0] stays 0, but the closing '~'
                            // check still decides acceptance.
                            if (connectedClient.Client.Receive(dataFrame, 1, SocketFlags.None) == 1)
                            {
                                macFrame[0] = dataFrame[0];
                            }

                            if (connectedClient.Client.Receive(dataFrame, 1, SocketFlags.None) == 1)
                            {
                                if (dataFrame[0] == (byte)'~')
                                {
                                    acceptState = IdetifyEnums.AFR_ACCEPTED;
                                }
                            }

                        }
                        else if (dataFrame[0] == 0xE1)//G2.3
                        {
                            if (connectedClient.Client.Receive(dataFrame, 1, SocketFlags.None) == 1)
                            {
                                if (dataFrame[0] == (byte)'~')
                                {
                                    acceptState = IdetifyEnums.G2P3_ACCEPTED;
                                }
                            }
                        }
                        else if (dataFrame[0] == 0xE2)//BRTM
                        {
                            if (connectedClient.Client.Receive(dataFrame, 1, SocketFlags.None) == 1)
                            {
                                if (dataFrame[0] == (byte)'~')
                                {
                                    acceptState = IdetifyEnums.BRTM_ACCEPTED;
                                }
                            }
                        }
                        else if (dataFrame[0] == 0x01)
                        {
                            // MAC_ACCEPTED is set up front and only reset by the length check, so
                            // a frame that ends early still counts as accepted, carrying the bytes
                            // read so far.
                            acceptState = IdetifyEnums.MAC_ACCEPTED;
                            while (true)
                            {
                                // The check runs before each read. A 12-byte frame with no closing
                                // '~' is therefore rejected on the next pass rather than
                                // overrunning the array.
                                if (idx >= macFrame.Length)
                                {
                                    acceptState = IdetifyEnums.NOT_ACCEPTED; // frame longer than a MAC frame
                                    break;
                                }
                                if (connectedClient.Client.Receive(dataFrame, 1, SocketFlags.None) == 1)
                                {
                                    // 0x7D is an escape: 0x7D 0x5E yields 0x7E and 0x7D 0x5D
                                    // yields 0x7D. Any other byte after 0x7D stores nothing. For
                                    // example, ~ 01 AB 7D 5E CD ~ gives macFrame AB 7E CD 7E.
                                    if (dataFrame[0] == 0x7D)
                                    {
                                        if (connectedClient.Client.Receive(dataFrame, 1, SocketFlags.None) == 1)
                                        {
                                            if (dataFrame[0] == 0x5E)
                                            {
                                                macFrame[idx++] = 0x7E; // escaped 0x7E, not 0x7D
                                            }
                                            else if (dataFrame[0] == 0x5D)
                                            {
                                                macFrame[idx++] = 0x7D;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The closing '~' is stored too, so a six-byte MAC fills
                                        // indices 0 to 6 before the loop stops.
                                        if (dataFrame[0] == '~')
                                        {
                                            macFrame[idx++] = dataFrame[0];
                                            break;
                                        }
                                        macFrame[idx++] = dataFrame[0];
                                    }
                                }
                                else
                                {
                                    // A read that returns no byte ends the loop, with acceptState
                                    // still MAC_ACCEPTED.
                                    break; // remote side closed the connection
                                }
                            }
                        }
                    } // End if SF Received
                }// command received
            }
            
            return acceptState;
        } // End Accepted Method

        /// <summary>
        /// Overwrites bit 31 of the size word according to MiraLio.StaticOptions.Option1213 and
        /// leaves the lower 31 bits alone. For example, 1000 (0x3E8) becomes 0x800003E8 when the
        /// option is set, and stays 0x3E8 when it is clear.
        /// </summary>
        private uint SetImageLocation(uint fileSize)
        {
            if(MiraLio.StaticOptions.Option1213) // Set top bit, 
            {
                fileSize |= 0x80000000;
            }
            else
            {
                fileSize &= 0x7FFFFFFF; // Clear top bit, 1213
            }
            return fileSize;
        }
        /// <summary>
        /// Sends a firmware image described by an eight-entry info array: [0] is the file path, [2]
        /// to [4] are version numbers and [7] is the byte count. The wire order is a 4-byte size
        /// word, a 4-byte version word, then the image on a background thread. Being async void, it
        /// returns to OnNewConnectionHandler at the first await, before any bytes are sent.
        /// </summary>
        private async void DirectLoader(TcpClient connectedClient, byte[] firmware, string[] firmwareinfo, string ft)
        {

            // An info array of any other length sends nothing at all.
            if (firmwareinfo.Length == 8)
            {
                if (firmware == null)
                {
                    // The buffer size comes from the text in [7], not from the file on disk.
                    firmware = new byte[Convert.ToInt32(firmwareinfo[7])];
                    FileAttributes fa = File.GetAttributes(firmwareinfo[0]);

                    // ReadAsync can return fewer bytes than asked for; in that case the check
                    // below fails and nothing is written to the client.
                    int i = await File.OpenRead(firmwareinfo[0]).ReadAsync(firmware, 0, firmware.Length);
                    
                    if (i == firmware.Length)
                    {
                        
                        OnServerLog?.Invoke($"{ft} File size: {firmware.Length}", VerL.VerboseServer);
                        byte[] firmSize = new byte[4]; // assume its less than 4Gb, negotiate options later.
                        uint fileSize = Convert.ToUInt32(firmwareinfo[7]);
                        // Bit 31 of the size is replaced here, so a receiver must mask it off to
                        // get the byte count.
                        fileSize = SetImageLocation(fileSize);
                        // NetworkOrder.HostToStream puts the size word into firmSize starting at
                        // offset 0, and the whole 4-byte buffer is written.
                        new NetworkOrder().HostToStream(ref firmSize, 0, fileSize);
                        connectedClient.GetStream().Write(firmSize, 0, 4);
                        // firmSize is reused for a second word: major, minor and build as single
                        // bytes plus a zero pad. Each value must fit in 0 to 255, or
                        // Convert.ToByte throws.
                        firmSize[0] = Convert.ToByte(firmwareinfo[2]);
                        firmSize[1] = Convert.ToByte(firmwareinfo[3]);
                        firmSize[2] = Convert.ToByte(firmwareinfo[4]);
                        firmSize[3] = 0;
                        connectedClient.GetStream().Write(firmSize, 0, 4);
                        // Lingering for up to 300 seconds lets the queued image still drain when
                        // Close runs right after the last Write.
                        connectedClient.LingerState = new LingerOption(true, 300);
                        OnServerLog?.Invoke("DirectLoader>Streaming Firmware...", VerL.VerboseServer);
                        // The image is written on a dedicated thread so the handler's thread is
                        // not blocked. The thread owns the client from here on and closes it on
                        // both success and failure.
                        new Thread(delegate ()
                        {
                            OnServerLog?.Invoke("CLS>Starting Transfer.", VerL.VerboseServer);
                            OnServerLog?.Invoke("DirectLoader>Downloading", VerL.VerboseServer);
                            try
                            {
                                connectedClient.GetStream().Write(firmware, 0, i);
                            }
                            catch (Exception ex)
                            {
                                OnServerLog?.Invoke($"DirectLoader>Transfer Fault, {ex.Message}", VerL.VerboseServer);
                                connectedClient.Close();
                                firmware = null;
                                return;
                            }
                            connectedClient.Close();
                            OnServerLog?.Invoke($"DirectLoader>Flashing.", VerL.VerboseServer);
                            OnServerLog?.Invoke($"DirectLoader>Transfer closed on completion.", VerL.VerboseServer);
                            firmware = null;
                        }).Start();
                        OnServerLog?.Invoke("DirectLoader>Download Started in parallel.", VerL.VerboseServer);
                    }

                }
            }
        }

        /// <summary>
        /// Callback run by the listener for each accepted TcpClient. The handshake is read
        /// synchronously first, then one switch arm serves the request. Every arm except
        /// MAC_ACCEPTED ends with the socket closed or handed to a transfer thread; in the MAC
        /// case, the connection object takes ownership.
        /// </summary>
        private async void OnNewConnectionHandler(TcpClient connectedClient)
        {

            FirmwareHelper fh = new FirmwareHelper();
            fh.OnServerLog = OnServerLog;
            // The default firmware list is read for every connection. The AFR and MAC arms use it,
            // while BRTM and G2P3 replace it with the side-load list.
            string[] files = fh.GetFirmwareFiles();
            string fileTag="!";
            byte[] firmware = null;
            // macFrame is only meaningful for the AFR and MAC results.
            IdetifyEnums iEnum = IdentifableClient(connectedClient, out byte[] macFrame);
            OnServerLog?.Invoke($"CLS>Remote Request, {iEnum.ToString()}", VerL.VerboseServer);

            switch (iEnum)
            {
                case IdetifyEnums.TEXT_JOB_ACCEPTED:
                    {

                        OnServerLog?.Invoke("CLS>Local G2Job File Requested...", VerL.VerboseServer);
                        // Nothing is sent and the socket is left as is when the path is missing.
                        if (File.Exists(CurrentJobToStream)==true)
                        {
                            OnServerLog?.Invoke($"CLS>Text job streaming in parallel, {CurrentJobToStream}...", VerL.VerboseServer);
                            String text = File.ReadAllText(CurrentJobToStream);
                            // The prefix is the character count. Since each character becomes
                            // exactly one byte below, it equals the payload size. BitConverter
                            // writes it in host byte order, unlike the NetworkOrder prefix in the
                            // SND case.
                            uint len = (uint)text.Length;
                            Byte[] blen = System.BitConverter.GetBytes(len);
                            connectedClient.Client.Send(blen);
                            char[] ascii = text.ToCharArray();
                            List<byte> stream = new List<byte>();
                            foreach (char c in ascii)
                            {
                                // Convert.ToByte throws on any character above 255, so the job
                                // file must contain only single-byte characters.
                                stream.Add(Convert.ToByte(c));
                            }
                            // Set before the send so the payload can still drain if the socket is
                            // closed soon after.
                            connectedClient.LingerState = new LingerOption(true, 300);
                            connectedClient.Client.Send(stream.ToArray());
                            OnServerLog?.Invoke(string.Format("CLS>Text job {0} ... stream complete, size was {1}B", CurrentJobToStream, len), VerL.VerboseServer);
                        }
                        else
                        {
                            OnServerLog?.Invoke($"CLS>Invalid text job selected, {CurrentJobToStream}.", VerL.VerboseServer);
                        }

                    }
                    break;
                case IdetifyEnums.SND_ACCEPTED:
                    {
                        BinaryFormatter bf = new BinaryFormatter();

                        NetworkOrder hoDOr = new NetworkOrder();


                        OnServerLog?.Invoke($"CLS>Local SND Requested...", VerL.VerboseServer);
                        OnServerLog?.Invoke("CLS>Download Started in parallel.", VerL.VerboseServer);
                        using (var ms = new MemoryStream())
                        {
                            
                            // The device collection is serialized into memory first, because its
                            // length must be known for the prefix.
                            bf.Serialize(ms, CLSystemNetworkDefinitionManager.NetworkDevices);
                            Byte[] LenFrame = new Byte[4];
                            // Wire order: a 4-byte length from NetworkOrder, the serialized bytes,
                            // then a single 0x7E byte, after which the socket is closed.
                            hoDOr.HostToStream(ref LenFrame, 0, ms.ToArray().Length);
                            connectedClient.Client.Send(LenFrame);
                            connectedClient.Client.Send(ms.ToArray());
                            Byte[] closingF = new Byte[1];
                            closingF[0] = 0x7E;
                            connectedClient.Client.Send(closingF);
                            connectedClient.Close();
                        }

                        OnServerLog?.Invoke("CLS>SND transfer complete.", VerL.VerboseServer);
                    }
                    break;
                case IdetifyEnums.BRTM_ACCEPTED:
                    {
                        // The folder is fixed; GetFirmwareInfo then picks the entry for the "BRTM"
                        // tag from that list.
                        files = fh.GetSideLoadFiles("C:\\ControllerData\\bin");
                        OnServerLog?.Invoke("CLS>Processing BRTM Firmware Request.", VerL.VerboseServer);
                        OnServerLog?.Invoke("BRTM>Connected", VerL.VerboseServer);
                        fileTag = "BRTM";
                        string[] firmwareinfo = fh.GetFirmwareInfo(fileTag, files);

                        // DirectLoader is not awaited, so this arm finishes at once and the
                        // transfer runs on.
                        DirectLoader(connectedClient, firmware, firmwareinfo, fileTag);
                    }
                    break;
                case IdetifyEnums.G2P3_ACCEPTED:
                    {
                        // Same flow as BRTM, with the "G23" tag.
                        files = fh.GetSideLoadFiles("C:\\ControllerData\\bin");
                        OnServerLog?.Invoke("CLS>Processing G2.3 Firmware Request.", VerL.VerboseServer);
                        OnServerLog?.Invoke("G2.3>Connected", VerL.VerboseServer);
                        fileTag = "G23";
                        string[] firmwareinfo = fh.GetFirmwareInfo(fileTag, files);

                        DirectLoader(connectedClient, firmware, firmwareinfo, fileTag);
                    }
                    break;
                case IdetifyEnums.AFR_ACCEPTED:
                    // Get a list of files...
                    //[0]path, [1]File,[2] Major,  [3]Minor,   [4]Build,   [5]Revision
                    //"          50.08.00.000.bit"
                    string[] sipa = connectedClient.Client.RemoteEndPoint.ToString().Split(':');
                    // RemoteEndPoint text in "a.b.c.d:port" form is split first at ':' and then at
                    // '.', giving four octet strings. This relies on an IPv4 endpoint.
                    sipa = sipa[0].Split('.');
                    CutLincConnection tempc=null;
                    string[] newC = connectedClient.Client.RemoteEndPoint.ToString().Split(':');
                    // A registered connection is matched by IP address alone, ignoring the port,
                    // and the first match wins. The Console line prints each comparison.
                    foreach (CutLincConnection c in Connections)
                    {
                        string[] foundC = c.Client.Client.Client.RemoteEndPoint.ToString().Split(':');
                        Console.WriteLine($"{newC[0]} == {foundC[0]}");
                        if (newC[0].Equals(foundC[0]))
                        {
                            tempc = c;
                            break;
                        }
                    }
                    if (tempc != null)
                    {
                        byte tnode = tempc.Node;
                        byte tpalid = tempc.PAL.Object;
                        // A PAL object id of 1 gives 30 here; any other id gives 0.
                        byte tdt = (tpalid == 1) ? (byte)30 : (byte)0;
                        byte[] bipa = new byte[8];
                        bipa[7] = Convert.ToByte(sipa[0]);
                        bipa[6] = Convert.ToByte(sipa[1]);
                        bipa[5] = Convert.ToByte(sipa[2]);
                        bipa[4] = Convert.ToByte(sipa[3]);
                        bipa[3] = tnode;
                        bipa[2] = tpalid;
                        bipa[1] = tdt;
                        bipa[0] = 0;
                        ulong tdata = BitConverter.ToUInt64(bipa, 0);

                        // The packed value goes to every connection whose node is 31, at address
                        // 51, through the ulong ForwardTo overload. The firmware request itself is
                        // served whether or not a match was found.
                        AbstractPalData<ulong> apd = new AbstractPalData<ulong> { node = 31, address = 51, ilk= ENUM_ILK.CL_TU64_FRAME, data = tdata };
                        ForwardTo(apd);
                    }

                    OnServerLog?.Invoke("CLS>Processing App Firmware Request.", VerL.VerboseServer);

                    // The byte that followed 0xE0 in the handshake picks the firmware file tag.
                    fileTag = fh.GetFileTag((PALOBJECTS)Convert.ToInt32(macFrame[0]));

                    string[] firmwareinfo1 = fh.GetFirmwareInfo(fileTag, files);


                    // Unlike DirectLoader, this path sends only the size word, with no version
                    // word, before the image.
                    if (firmwareinfo1.Length == 8)
                    {
                        if (firmware == null)
                        {
                            firmware = new byte[Convert.ToInt32(firmwareinfo1[7])];
                            FileAttributes fa = File.GetAttributes(firmwareinfo1[0]);

                            int i = await File.OpenRead(firmwareinfo1[0]).ReadAsync(firmware, 0, firmware.Length);

                            if (i == firmware.Length)
                            {
                                OnServerLog?.Invoke(string.Format("File size: {0}", firmware.Length), VerL.VerboseServer);
                                byte[] firmSize = new byte[4]; // assume its less than 4Gb, negotiate options later.
                                uint fileSize = Convert.ToUInt32(firmwareinfo1[7]);
                                // Sizes of 2^31 and above are refused, because bit 31 of the size
                                // word is taken over by SetImageLocation.
                                if (fileSize < 0x80000000)
                                {
                                    fileSize = SetImageLocation(fileSize);
                                    new NetworkOrder().HostToStream(ref firmSize, 0, fileSize);
                                    connectedClient.GetStream().Write(firmSize, 0, 4);
                                    connectedClient.LingerState = new LingerOption(true, 300);
                                    OnServerLog?.Invoke("CLS>Streaming Firmware...", VerL.VerboseServer);

                                    // As in DirectLoader, the thread owns the client from here and
                                    // closes it after writing i bytes or on a write fault.
                                    new Thread(delegate ()
                                    {
                                        OnServerLog?.Invoke("CLS>Starting Transfer.", VerL.VerboseServer);
                                        try
                                        {
                                            connectedClient.GetStream().Write(firmware, 0, i);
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
                                    OnServerLog?.Invoke($"CLS>Firmware Transfer does not support files larger than {0x80000000}.", VerL.VerboseServer);
                                }
                            }

                        }
                    }

                    break;

                case IdetifyEnums.MAC_ACCEPTED:
                    {
                        string MacString = macFrame[0] + ":" + macFrame[1] + ":" + macFrame[2] + ":" + macFrame[3] + ":" + macFrame[4] + ":" + macFrame[5];// MacString holds decimal bytes, e.g. 171:205:171:205:171:205
                        foreach (CLDClientDefinition cd in ListOfClientDefinitions)
                        {
                            // Definitions are tried in list order, and the first one whose MAC
                            // string matches wins.
                            if (cd.MAC == MacString)
                            {
                                OnServerLog?.Invoke($"CLS>Accepted Connection:     MAC={MacString,-20} IP={connectedClient.Client.RemoteEndPoint.ToString(),-25}", VerL.VerboseServer);

                                CutLincConnection connection = new CutLincConnection();
                                // The PAL type comes from the definition's ObjectID. A null
                                // product means the id is not one the factory builds, and the
                                // socket is closed.
                                connection.PAL = CLPALFactory.GenerateNewProduct((PALOBJECTS)Convert.ToInt32(cd.ObjectID));
                                if (connection.PAL != null)
                                {
                                    connection.Node = Convert.ToByte(cd.RtNode);
                                    connection.PatternBuffer = new CutLincPatternBuffer();
                                    connection.PatternBuffer.OnServerLogAction += OnServerLog;

                                    connection.PAL.OnServerLogAction = OnServerLog;
                                    connection.Client = new CutLincClient(connectedClient);
                                    connection.BindDelegates();
                                    connection.Client.OnServerLogAction += OnServerLog;
                                    connection.PAL.OnServerLogAction = OnServerLog;
                                    // The definition's node number is stored on both the
                                    // connection and its PAL; routing by node reads the
                                    // connection's copy.
                                    connection.PAL.Node = Convert.ToByte(cd.RtNode);
                                    connection.PAL.Object = Convert.ToByte(cd.ObjectID);
                                    connection.PAL.CutGroup = Convert.ToByte(cd.CutGroup);
                                    // From here, a dropped link runs ConnectionLost, which
                                    // notifies the close subscriber and removes this entry.
                                    connection.ConnectionLostAction = ConnectionLost;
                                    // The connection is listed before the PAL and connection
                                    // subscribers are called, so they already find it in
                                    // Connections.
                                    Connections.Add(connection);
                                    NewPALAssigned?.Invoke(connection.PAL);
                                    newConnection?.Invoke(connection);

                                    // Incoming request frames go to
                                    // OnRequestReceivedActionHandeler, and data frames for
                                    // forwarding go to ForwardActionMethod.
                                    connection.ReceivedQFrameAction = OnRequestReceivedActionHandeler;
                                    connection.ProcessForwardRouteTable = ForwardActionMethod;

                                    //check the firmware, return the version.
                                    fileTag = fh.GetFileTag((PALOBJECTS)Convert.ToInt32(cd.ObjectID));
                                    string[] firmwareinfo = fh.GetFirmwareInfo(fileTag, files);
                                    if (firmwareinfo.Length == 8)
                                    {
                                        //[0]path, [1]File,[2] Major,  [3]Minor,   [4]Build,   [5]Revision
                                        //"          50.08.00.000.bit"
                                        ushort major = Convert.ToUInt16(firmwareinfo[2]);
                                        ushort minor = Convert.ToUInt16(firmwareinfo[3]);
                                        ushort build = Convert.ToUInt16(firmwareinfo[4]);
                                        ushort revision = Convert.ToUInt16(firmwareinfo[5]);

                                        connection.PAL.OnFileUpdateVersion = (ulong)(0xFFFF000000000000 & ((ulong)major << 48));
                                        connection.PAL.OnFileUpdateVersion |= (ulong)(0x0000FFFF00000000 & ((ulong)minor << 32));
                                        connection.PAL.OnFileUpdateVersion |= (ulong)(0x00000000FFFF0000 & ((ulong)build << 16));
                                        connection.PAL.OnFileUpdateVersion |= (ulong)(0x000000000000FFFF & ((ulong)revision));
                                    }

                                }
                                else
                                {
                                    OnServerLog("CLS>Failed to create a proper PAL, Invalid PAL ID " + cd.ObjectID + ", closing connection.", VerL.VerboseServer);
                                    connectedClient.Close();
                                }

                                // The method ends after the first matching definition, even when
                                // the PAL could not be built.
                                return;
                            }
                        } // Foreach cd

                        // Reached only when no definition matches; the peer is logged by its MAC
                        // string and disconnected.
                        OnServerLog?.Invoke($"CLS>     Remote Phy: {MacString}", VerL.VerboseServer);
                        OnServerLog?.Invoke($"CLS>Rejected Connection from Phy: {MacString}", VerL.VerboseServer);
                        connectedClient.Close();
                        // Remote PHY is not listed in XML file as a connectable PAL.
                    }
                    break;
                default:
                    {
                        // Covers NOT_ACCEPTED, including timeouts, bad frames and over-long MAC
                        // frames.
                        OnServerLog?.Invoke("CLS>Unknown Request from IP : " + ((IPEndPoint)connectedClient.Client.RemoteEndPoint).Address, VerL.VerboseServer);
                        OnServerLog?.Invoke("CLS>Rejected Connection.", VerL.VerboseServer);
                        connectedClient.Close();
                    }
                    break;
            }
        }// End OnNewConnectionHandler method

        /// <summary>
        /// Returns the index of the first record whose owner node and address match the frame, or
        /// -1. An exception during the search is also reported as -1. Callers hold RequestLock.
        /// </summary>
        private int getForwardIndex(FrameDataObject<object> obj)
        {
            int foundIndex;

            try
            {
                foundIndex = FowardRequestTable.FindIndex(x => x.RoutOwnerNode == obj.Node && x.Address == obj.Address);
            }
            catch
            {
                foundIndex = -1;
            }

            return foundIndex;
        }// End getForwardIndex Method
        /// <summary>
        /// Wall-clock time with milliseconds, for example 14:03:07.125, used in the RT+ and RT- log
        /// lines.
        /// </summary>
        private String TimeStamp()
        {
            return DateTime.Now.ToString("HH:mm:ss.fff");
        }
        /// <summary>
        /// Adds at most one record per owner node and address pair. A second request for the same
        /// pair, even from another target, is dropped until ForwardActionMethod removes the first.
        /// </summary>
        private void addForwardIndex(FrameDataObject<object> obj, byte targetNode)
        {
            // Your adding to the index
            lock (RequestLock)
            {
                if (getForwardIndex(obj) == -1)
                {
                    // Argument 4 is printed second, so the columns are time, "-", node, address
                    // and "-".
                    OnServerLog?.Invoke(string.Format("RT+ {0,-13} {4,-10} {1,-3} {2,-25} {3,-30}", TimeStamp(), obj.Node, obj.Address, "-", "-"), VerL.VerboseServer);
                    FowardRequestTable.Add(new ForwardRoutingRequestRecord
                    {
                        TargetNode = targetNode,
                        RoutOwnerNode = obj.Node,
                        Address = obj.Address

                    });
                }
            }
        }// End Method

        /// <summary>
        /// ForwardActionMethod(FrameDataObject<object> obj)
        /// This method searches for request that need data forwarded to it then it sends that data on. 
        /// </summary>
        /// <param name="obj"></param>
        public void ForwardActionMethod(FrameDataObject<object> obj)
        {
            // Holding RequestLock for the whole loop keeps addForwardIndex from changing the table
            // between the lookup and RemoveAt.
            lock (RequestLock)
            {
                int index = 0;
                // This is for searching for matches off-turn, e.g.
                // Node 3 request info from Node 2,7,8
                // The order should be pretty consistent, but we need to make sure it is serviced.
                int cycleProtect = FowardRequestTable.Count;
                // Each pass handles one matching record. cycleProtect caps the passes at the table
                // size seen on entry, so the loop ends even if matches keep appearing.
                while (((index = getForwardIndex(obj)) != -1)&&(cycleProtect!=0))
                {
                    cycleProtect--;
                    for (int j = 0; j < Connections.Count; j++)
                    {
                        // Every connection whose node equals the record's TargetNode gets a copy.
                        // If none match, the record is still removed below.
                        if (Connections[j]?.Node == FowardRequestTable[index]?.TargetNode)
                        {

                            CLDataTFrame t = new CLDataTFrame
                            {
                                Ilk = obj.ILK,
                                Node = obj.Node,
                                Address = obj.Address
                            };
                            // obj.Data is a boxed value, and each cast unboxes it, so the boxed
                            // type must be exactly the one named by the ILK, or the cast throws
                            // InvalidCastException.
                            switch (obj.ILK)
                            {
                                case ENUM_ILK.CL_TU8_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((byte)obj.Data));
                                    break;
                                case ENUM_ILK.CL_TS8_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((sbyte)obj.Data));
                                    break;
                                case ENUM_ILK.CL_TU16_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((ushort)obj.Data));
                                    break;
                                case ENUM_ILK.CL_TS16_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((short)obj.Data));
                                    break;
                                case ENUM_ILK.CL_TU32_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((uint)obj.Data));
                                    break;
                                case ENUM_ILK.CL_TS32_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((int)obj.Data));
                                    break;
                                case ENUM_ILK.CL_TU64_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((ulong)obj.Data));
                                    break;
                                case ENUM_ILK.CL_TS64_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((long)obj.Data));
                                    break;
                                case ENUM_ILK.CL_TF32_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((float)obj.Data));
                                    break;
                                case ENUM_ILK.CL_TF64_FRAME:
                                    Connections[j]?.Client.OutputStreamQueue.Enqueue(t.toStream((double)obj.Data));
                                    break;
                                default:
                                    {
                                        // An ILK outside the ten typed frames leaves the method
                                        // with the record still in the table.
                                        return;
                                    }
                            }
                        }
                    }// For LOOP
                     // remove the request
                    OnServerLog?.Invoke(string.Format("RT- {0,-13} {4,-10} {1,-3} {2,-25} {3,-30}", TimeStamp(), obj.Node, obj.Address, obj.Data, "-"), VerL.VerboseServer);
                    // The record is removed only after every matching connection has had the frame
                    // queued.
                    FowardRequestTable.RemoveAt(index);
                } // While loop
            }// End Lock
        }// End Method

        /// <summary>
        /// Runs for each request frame a connection receives. It first records that data at
        /// obj.Node and obj.Address should later reach targetNode, then passes the request to the
        /// connection that owns obj.Node.
        /// </summary>
        private void OnRequestReceivedActionHandeler(FrameDataObject<object> obj, byte targetNode)
        {
            // here you want to look at the response to the received request and act upon it
            addForwardIndex(obj, targetNode);

            for (int j = 0; j < Connections.Count; j++)
            {
                if (Connections[j].Node == obj.Node)
                {
                    // When SkipDataCheck is set, the request is rebuilt as a Q frame and queued
                    // straight to the owning node's output. Otherwise the PAL decides what to do
                    // with it.
                    if (Connections[j].PAL.SkipDataCheck)
                    {
                        CLDataQFrame qf = new CLDataQFrame
                        {
                            Ilk = obj.ILK,
                            Address = obj.Address,
                            Node = obj.Node
                        };
                        Connections[j].Client.OutputStreamQueue.Enqueue(qf.toStream(obj.ILK));
                    }
                    else
                    {
                        Connections[j].PAL.ReceivedQFrameActionMethod(obj);
                    }
                }
            }
        }// On Request ReceivedActionHandler Delegate
        #endregion Private Methods
        #region Interface Methods
        /// <summary>
        /// Adds to the public multicast delegate, so every registered logger receives every line.
        /// </summary>
        public void RegisterOnServiceLog(Action<string, VerL> onServerLog)
        {
            OnServerLog += onServerLog;
        }//End RegisteronServiceLog method
        public void RegisterClientCloseAction(Action<AbstractPALProduct> ActionClientCLoseHandler)
        {
            // Replaces any earlier handler; only one close handler is kept.
            ClosePalAction = ActionClientCLoseHandler;
        }//End RegisterClientCloseAction method
        /// <summary>
        /// Creates a new listener and registers OnNewConnectionHandler on every call. Only the
        /// first call after construction or StopListener actually starts it and returns true, so
        /// later calls return false.
        /// </summary>
        public bool StartListner(string ip, int port, Action<string> ListenerLog)
        {
            this.ip = ip;
            this.port = port;

            // create a new listener
            listener = new CutLincListener(ListenerLog);
            listener.RegisterConnectionAction(OnNewConnectionHandler);
            if (started == false)
            {
                listener.Start(ip, port);
                started = true;
                // Without any server logger, the start notice goes to the listener's own log
                // callback instead.
                if (OnServerLog == null)
                {
                    ListenerLog?.Invoke("CLS>Listener Started");
                }
                OnServerLog?.Invoke("CLS>Listener Started", VerL.VerboseServer);
                return true;
            }
            return false;
        }// End StartListener Method
        /// <summary>
        /// Closes each connection, stops the listener, clears the started flag so StartListner can
        /// run again, and empties Connections. Any exception is logged and gives false.
        /// </summary>
        public bool StopListener()
        {
            try
            {
                foreach (CutLincConnection connection in Connections)
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }

                if (listener != null)
                {
                    listener.Stop();
                }

                started = false;
                Connections?.Clear();
                OnServerLog?.Invoke("CLS>Listener Closed", VerL.VerboseServer);
            }
            catch (Exception ex)
            {
                OnServerLog?.Invoke(string.Format("CLS>Closing all Fault, {0}", ex.ToString()), VerL.VerboseServer);
                return false;
            }
            return true;
        }//End StopLinstener Method
        /// <summary>
        /// Only the first registration is kept; later calls return false and leave it unchanged.
        /// </summary>
        public bool RegisterPALAction(Action<AbstractPALProduct> ActionHandeler)
        {
            if (NewPALAssigned == null)
            {
                NewPALAssigned = ActionHandeler;
                return true;
            }
            return false;
        }//End RegisterPALAction Method
        public void RegisterNewCutLincConnection(Action<CutLincConnection> NewConnection)
        {
            // Multicast: each registered handler runs for every newly admitted connection.
            newConnection += NewConnection;
            return;
        }//End RegisterNewCuLincConnectionMethod



        // Unicast forwarding
        public void ForwardTo(AbstractPalData<byte> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Data is delivered to every connection whose node equals data.node, so duplicate
                // nodes each get a copy. With no match, the data is dropped silently.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method
        public void ForwardTo(AbstractPalData<sbyte> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Same node match as the byte overload, for sbyte data.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method
        public void ForwardTo(AbstractPalData<ushort> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Same node match as the byte overload, for ushort data.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method
        public void ForwardTo(AbstractPalData<short> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Same node match as the byte overload, for short data.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method
        public void ForwardTo(AbstractPalData<uint> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Same node match as the byte overload, for uint data.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method
        public void ForwardTo(AbstractPalData<int> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Same node match as the byte overload, for int data.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method
        public void ForwardTo(AbstractPalData<ulong> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Same node match as the byte overload; the AFR handshake uses this ulong version
                // to reach node 31.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method
        public void ForwardTo(AbstractPalData<long> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Same node match as the byte overload, for long data.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method
        public void ForwardTo(AbstractPalData<float> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Same node match as the byte overload, for float data.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method
        public void ForwardTo(AbstractPalData<double> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // Same node match as the byte overload, for double data.
                if (Connections[j].Node == data.node)
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
            }
        }// End Forward Method


        /// <summary>
        /// Routes by the source node instead of the target node. Data from node 0 goes to node 31,
        /// data from node 31 goes to node 0, and data from nodes 1 to 30 goes to node 31. Node
        /// numbers above 31 reach no connection.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<byte> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    // Nodes 1 to 30 all converge on node 31; none of them reaches node 0 through
                    // this method.
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method
        /// <summary>
        /// Same routing rules as the byte overload, for sbyte data.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<sbyte> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method
        /// <summary>
        /// Same routing rules as the byte overload, for ushort data.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<ushort> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method
        /// <summary>
        /// Same routing rules as the byte overload, for short data.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<short> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method
        /// <summary>
        /// Same routing rules as the byte overload, for uint data.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<uint> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method
        /// <summary>
        /// Same routing rules as the byte overload, for int data.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<int> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method
        /// <summary>
        /// Same routing rules as the byte overload, for ulong data.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<ulong> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method
        /// <summary>
        /// Same routing rules as the byte overload, for long data.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<long> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method
        /// <summary>
        /// Same routing rules as the byte overload, for float data.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<float> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method
        /// <summary>
        /// Same routing rules as the byte overload, for double data; every connection registered on
        /// node 0 or 31 gets its own copy.
        /// </summary>
        public void ForwardToHmiBm(AbstractPalData<double> data)
        {
            // search tp which node it needs to go

            for (int j = 0; j < Connections.Count; j++)
            {
                // HMI to BM
                if ((data.node == 0) && (Connections[j].Node == 31))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                // BM to HMI
                else if ((data.node == 31) && (Connections[j].Node == 0))
                {
                    Connections[j].OnUnicastDataActionMethod(data);
                }
                else if ((0 < data.node) && (data.node < 31))
                {
                    if (Connections[j].Node == 31)
                    {
                        Connections[j].OnUnicastDataActionMethod(data);
                    }
                }
            }
        }// End Forward Method

        #endregion Interface Methods
    }
}
