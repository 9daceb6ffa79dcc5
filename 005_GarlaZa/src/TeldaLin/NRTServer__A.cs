/*
 * Loads a network definition of client devices, drops the ones outside a cut-group bit mask, and
 * runs a background state machine that moves the bus through its modes. The machine activates
 * those devices through a discovery listener and waits until every defined client holds a server
 * connection. It then steps the bus mode through pre-operational to operational, and back to
 * non-operational when a connection drops. Each connecting PAL gets typed change handlers that log
 * every field update and forward it through ForwardToHmiBm, plus route handlers that write
 * incoming values into the PAL of the addressed node when that field's access flag is set. A
 * separate discovery mode sends start datagrams, collects node and pairing replies, and hands the
 * found list to the host through FoundListUpdated and a ControlKey handshake. The bus mode fields
 * are static, so all instances share them, and StartBusModeWorker must follow construction and the
 * setting of DiscoveryIP.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Linq;
using GarlaZa;
using NordaRel;
using TelbeRix;
using CutLincDiscovery;
using ZalteNex;
using CLNrt;
using CLSystemNetworkDefinition;
using static CLSystemNetworkDefinition.CLSystemNetworkDefinitionManager;
using static MiraLio.StaticOptions;

namespace TeldaLin
{
    public class NRTServer__A
    {
        /// <summary>
        /// Created in the constructor; the worker, the lookups and every route and change handler
        /// read its Connections and ListOfClientDefinitions.
        /// </summary>
        public CutLincServerInterface Server { get; set; }
        /// <summary>
        /// Stays null until the worker first reaches OP with all clients connected and finds a GHMI
        /// definition; LogHandler skips it while it is null.
        /// </summary>
        public UDPLogClient udpLogClient = null;
        /// <summary>
        /// Static, so shared by every instance: the mode the worker acts on in each pass.
        /// SwitchBusDiscovery can change it from another thread between passes.
        /// </summary>
        static ZalteNex.EnumBusModes busMode = ZalteNex.EnumBusModes.CL_BM_NONOP;
        /// <summary>
        /// Mode last reported by the worker's change log; a pass that ends with busMode different
        /// from it logs BMC= and copies busMode here.
        /// </summary>
        static ZalteNex.EnumBusModes preBusMode = ZalteNex.EnumBusModes.CL_BM_OP;
        /// <summary>
        /// Step counter inside the current mode. The NONOP branch uses 0 to 2, while the discovery
        /// branch counts up from 0 and stays at 15 once it gets there.
        /// </summary>
        static uint subBusMode = 0;
        /// <summary>
        /// Outgoing datagrams go through its OutputPacketQueue and received ones come from
        /// InputPacketQueue. The worker creates it when null, and closes and clears it once
        /// activation step 2 succeeds.
        /// </summary>
        public CLDiscoveryListener DiscoveryListener = null;
        private Thread BusModeThread = null;
        /// <summary>
        /// Mode the worker starts in. Only the constructor assigns it, setting CL_BM_DISCOVERY when
        /// a definition with ObjectID 4 is listed; otherwise it keeps the enum's default value.
        /// </summary>
        private ZalteNex.EnumBusModes InitialBusMode;
        /// <summary>
        /// Adapter whose local MAC goes into the discovery start datagram.
        /// </summary>
        public string AdapterName { get; set; } = "CutLinc";
        /// <summary>
        /// Invoked when discovery hands over its found list; the worker then blocks until
        /// ControlKey changes from F24.
        /// </summary>
        public Action FoundListUpdated = null;
        /// <summary>
        /// Receives a message and its verbosity level; every log line from this class passes
        /// through it when it is set.
        /// </summary>
        public Action<string, ZalteNex.VerL> LogActionHandler { get; set; } = null;
        /// <summary>
        /// Write-only. A 6-byte MAC queues an identify datagram for that address with EnableLED
        /// taken from LedOn, then flips LedOn, so repeated writes alternate on and off, starting
        /// with on. Values of any other length are ignored. While DiscoveryListener is null nothing
        /// is sent, but LedOn still flips.
        /// </summary>
        public byte[] ActivateLED { set { if (value.Length == 6) { CLDIdentifyDatagram cldp = new CLDIdentifyDatagram(value); cldp.EnableLED = LedOn; cldp.MACAddress = value; DiscoveryListener?.OutputPacketQueue.Enqueue(cldp.StreamDatagram()); LedOn = !LedOn; }; } }
        /// <summary>
        /// Compared with DiscoveryTrys in the final discovery step to decide when the found list is
        /// handed over.
        /// </summary>
        public readonly int DISCOVERY_RETRY_COUNT;
        /// <summary>
        /// Handshake with the host. The worker sets F24 when discovery hands over and polls every
        /// 100 ms until another thread writes a different key; Escape then sets Option905.
        /// </summary>
        public ConsoleKey ControlKey = ConsoleKey.Escape;
        /// <summary>
        /// Counts passes through the final discovery step since the last hand-over, and is reset to
        /// 0 after each hand-over.
        /// </summary>
        private int DiscoveryTrys = 0;
        /// <summary>
        /// Node datagrams collected during discovery, one per distinct six-byte MAC; replaced by a
        /// new list when a discovery round starts.
        /// </summary>
        public List<CLDNodeDatagram> CommishNodes = new List<CLDNodeDatagram>();
        /// <summary>
        /// Pairing datagrams: received ones, unique by origin MAC, plus pairs the final discovery
        /// step builds. Replaced by a new list when a discovery round starts.
        /// </summary>
        public List<CLPairMacDatagram> pairedDevices = new List<CLPairMacDatagram>();
        /// <summary>
        /// Bit n set keeps definitions whose CutGroup is n; taken from the constructor argument.
        /// </summary>
        private byte TorchMask = 0x0F;
        public CLNetworkHelper clh = new CLNetworkHelper();
        /// <summary>
        /// Must hold a parseable IP address before the worker creates a discovery listener or sends
        /// an activation, because each of those passes it to IPAddress.Parse.
        /// </summary>
        public string DiscoveryIP = "";
        /// <summary>
        /// LED state the next ActivateLED write sends.
        /// </summary>
        private bool LedOn = true;

        /// <summary>
        /// Loads the stored network definition, removes definitions outside the torch mask,
        /// switches the start mode to discovery if an obsolete device is listed, and creates the
        /// server with its PAL connect and close handlers. tempLogAction is the only log sink here
        /// because LogActionHandler, a settable property, can only be assigned after construction.
        /// </summary>
        public NRTServer__A(Action<string> tempLogAction = null, byte torchMask = 0x0f)
        {
            TorchMask = torchMask;

            TalveDor.CLId.IdentifyEnvironment(null);

            if(Option513)
            {
                // Assigned before DeserializeCollection runs, as RootPath is below.
                FileName = "SNDU.xml";
            }

            RootPath = TalveDor.CLId.RootPath;
            DeserializeCollection();

            // Removals are collected first and applied after the loop, so NetworkDevices is never
            // modified while the foreach enumerates it.
            List<CLDClientDefinition> ToRemove = new List<CLDClientDefinition>();
            foreach (CLDClientDefinition cd in NetworkDevices)
            {
                bool intConverted = false;
                int index;
                // A CutGroup that is not an integer skips the mask test, so that definition is
                // kept.
                intConverted = int.TryParse(cd.CutGroup, out index);
                if (intConverted)
                {
                    // With mask 0x0F, CutGroup 2 gives 0x04, which lies inside the mask, so the
                    // definition is kept. CutGroup 5 gives 0x20, which the mask clears, so the
                    // definition is removed unless its ObjectID is 3. Shifts of 8 or more truncate
                    // to 0 in the byte cast and pass the test.
                    byte IndexMask = (byte)(0x01 << index);
                    if (((IndexMask & TorchMask) != IndexMask) && (!cd.ObjectID.Equals("3")))
                    {
                        ToRemove.Add(cd);
                    }
                }
            }
            foreach (CLDClientDefinition cd in ToRemove)
            {
                tempLogAction?.Invoke("!> Removing SND Device from Network " + cd.Name + ", " + cd.MAC + ", " + cd.CutGroup);
                NetworkDevices.Remove(cd);
            }

            // Only the first definition with ObjectID 4 counts: it runs Option421Method, logs a
            // warning and sets the start mode to discovery, then the loop stops.
            foreach (CLDClientDefinition cd in NetworkDevices)
            {
                if (cd.ObjectID.Equals("4"))
                {
                    Option421Method();
                    tempLogAction?.Invoke("#Warning> Obsolete Device FLPC found in SND file, rediscovery in progress...");
                    InitialBusMode = ZalteNex.EnumBusModes.CL_BM_DISCOVERY;
                    break;
                }
            }

            // Both handlers are registered as soon as the server exists, so PAL connections and
            // closures reach them.
            Server = new GarlaZaServer();
            // Initiate listening loop
            // Register a event handler for new client entry, so that we can register action later.
            Server.RegisterPALAction(NewPalActionHandler);
            Server.RegisterClientCloseAction(ClosedPalActionHandler);
        }

        /// <summary>
        /// Returns the PAL object name of the first connection on the given node, or * when no
        /// connection has that node; used as a column in the log lines.
        /// </summary>
        private string ObjLookUp(byte node)
        {
            CutLincConnection connection = Server.Connections.Find(X => X.Node == node);
            if (connection != null)
            {
                return ((PALOBJECTS)connection.PAL.Object).ToString();
            }
            return "*";
        }

        /// <summary>
        /// Returns the field's enum name when the node is connected and the address is below the
        /// name count; otherwise returns the address in decimal. For example, address 300 on a PAL
        /// with 120 names logs as 300.
        /// </summary>
        private string FieldLookup(byte node, ushort address)
        {
            CutLincConnection connection = Server.Connections.Find(X => X.Node == node);
            if ((connection != null) && (address < connection.PAL.EnumNames.Count))
            {
                return connection.PAL.EnumNames[address];
            }
            return Convert.ToString(address);
        }

        /// <summary>
        /// Local time with milliseconds, such as 14:03:07.250, used as the first log column.
        /// </summary>
        private string TimeStamp()
        {
            return DateTime.Now.ToString("HH:mm:ss.fff");
        }

        //  This method is to demonstrate according action when a pal is closed will be easliy done in this structure.
        private void ClosedPalActionHandler(AbstractPALProduct pal)
        {
        }

        //  This method is the handler when a pal is connected. We may want to synchronize some field in the pal into local. 
        //  Or we want to register a call action to specific field in the pal for some specific mapping. 
        //  We may also just leave it there for left-overs.
        //  Register To Action by Bitness
        private void CommonNewPalProcess(ref AbstractPALProduct pal)
        {
            // Route actions for all ten value types are registered in one call before the
            // per-field change handlers.
            LogHandler("CLA>Register PAL: " + ((PALOBJECTS)pal.Object).ToString());

            // Register Route Actions to ensure the message can be forwarded to right destination.
            pal.RegisterRouteAction(routeU8Action, routeS8Action, routeU16Action, routeS16Action, routeU32Action, routeS32Action, routeU64Action, routeS64Action, routeF32Action, routeF64Action);

            // Register action when any field in PAL is updated.
            // We don't need to care anything. Just display them.
            for (ushort u16FieldIndex = 0; u16FieldIndex < pal.AbstractPALLength; u16FieldIndex++)
            {
                // Each field gets the change handler whose generic type matches its ILK frame
                // type. A field of any other type gets no change handler, so its changes are
                // neither logged nor forwarded.
                switch (pal.FieldLut[u16FieldIndex].Type)
                {
                    case ZalteNex.ENUM_ILK.CL_TU8_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeU8);
                            break;
                        }
                    case ZalteNex.ENUM_ILK.CL_TS8_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeS8);
                            break;
                        }
                    case ZalteNex.ENUM_ILK.CL_TU16_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeU16);
                            break;
                        }
                    case ZalteNex.ENUM_ILK.CL_TS16_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeS16);
                            break;
                        }
                    case ZalteNex.ENUM_ILK.CL_TU32_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeU32);
                            break;
                        }
                    case ZalteNex.ENUM_ILK.CL_TS32_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeS32);
                            break;
                        }
                    case ZalteNex.ENUM_ILK.CL_TU64_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeU64);
                            break;
                        }
                    case ZalteNex.ENUM_ILK.CL_TS64_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeS64);
                            break;
                        }
                    case ZalteNex.ENUM_ILK.CL_TF32_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeF32);
                            break;
                        }
                    case ZalteNex.ENUM_ILK.CL_TF64_FRAME:
                        {
                            pal.Register(u16FieldIndex, OnChangeF64);
                            break;
                        }
                    default:
                        break;
                }
            }
            // Remove un-related field action, since this server app has no body to backup its field value.
            pal.RemoveAllPhantomActions();
            // Give all fields a sync based on its value.
            pal.Synced = true;
        }

        //  Based on PAL object, assigned different handler
        //  Common PAL will use same method.
        private void NewPalActionHandler(AbstractPALProduct pal)
        {
            // The PAL's object code is checked against every defined PALOBJECTS value. Only a
            // match runs CommonNewPalProcess, so a PAL with an unknown code gets no route or
            // change handlers and only the warning below is logged.
            Array Objects = Enum.GetValues(typeof(TelbeRix.PALOBJECTS));
            bool Warning = true;
            foreach (TelbeRix.PALOBJECTS Object in Objects)
            {
                if (pal.Object == (int)Object)
                {
                    LogHandler("CLA>: Pal Connected, type:" + Object.ToString());
                    CommonNewPalProcess(ref pal);
                    Warning = false;
                    break;
                }
            }
            if (Warning)
            {
                LogHandler("CLA>Warning: Unknown PAL Object on the Network, " + pal.Object.ToString() + ".");
            }
        }

        /// <summary>
        /// Runs BusModeWorker on a background thread, which does not keep the process alive on
        /// exit, and passes Server.Connections as the start argument.
        /// </summary>
        public void StartBusModeWorker()
        {
            BusModeThread = new Thread(new ParameterizedThreadStart(BusModeWorker));
            BusModeThread.IsBackground = true;
            BusModeThread.Start(Server.Connections);
        }

        /// <summary>
        /// Restarts discovery from its first step on the worker's next pass. preBusMode is set to
        /// OP, which differs from discovery, so the worker logs the change.
        /// </summary>
        public void SwitchBusDiscovery()
        {
            subBusMode = 0;
            preBusMode = ZalteNex.EnumBusModes.CL_BM_OP;
            busMode = ZalteNex.EnumBusModes.CL_BM_DISCOVERY;
        }

        /// <summary>
        /// This method sends an ActivateNode datagram for the server, with its address and port, to the discovery port.
        /// </summary>
        private void ActivateBusMaster()
        {
            // Command BusMaster with ServerAddress and Port
            CLDActivateNode AN = new CLDActivateNode();
            // A single datagram typed SERVER carries this server's address and port but no MAC.
            // Nothing is queued while DiscoveryListener is null.
            AN.ObjectType = TelbeRix.PALOBJECTS.SERVER;
            // The server address is the adapter IP the listener joined the group on, DiscoveryIP;
            // the listener's socket is bound to any address.
            AN.ServerAddress = IPAddress.Parse(DiscoveryIP).GetAddressBytes();
            AN.ServerPort = 48548;
            DiscoveryListener?.OutputPacketQueue.Enqueue(AN.StreamDatagram());
        }
        /// <summary>
        /// This method consctructs and ActiviateNode datagram from the definition file, and sends it to the discovery port.
        /// </summary>
        /// <param name="skipMaster">When true the ActivateNode is not sent to the Master node.</param>
        private void ActivateNodes(bool skipMaster)
        {
          
            List<string> MacList = new List<string>();

            foreach (CLDClientDefinition cd in NetworkDevices)
            {
                MacList.Add(cd.MAC);

                // With skipMaster set, the definition whose RtNode is exactly "0" is passed over;
                // the worker passes false.
                if (skipMaster && cd.RtNode == "0")
                {
                    continue;
                }
                else
                {
                    CLDActivateNode AN = new CLDActivateNode();

                    byte palObject = 0xFF;
                    // An ObjectID that is not a byte ends the whole method, so the definitions
                    // after it in the list get no activation on this call.
                    if (!Byte.TryParse(cd.ObjectID, out palObject)) return;

                    AN.ObjectType = (TelbeRix.PALOBJECTS)palObject;
                    string[] macStrs = cd.MAC.Split('-');
                    if (macStrs.Length == 6)
                    {
                        // The dash form is read as hex, then cd.MAC is rewritten in colon form
                        // with decimal bytes. For example, 0A-1B-2C-3D-4E-5F becomes
                        // 10:27:44:61:78:95, which the colon branch reads on later calls.
                        AN.MACAddress = new byte[] { Convert.ToByte(macStrs[0], 16), Convert.ToByte(macStrs[1], 16), Convert.ToByte(macStrs[2], 16), Convert.ToByte(macStrs[3], 16), Convert.ToByte(macStrs[4], 16), Convert.ToByte(macStrs[5], 16) };
                        // Fix the MAC examine back.
                        cd.MAC = AN.MACAddress[0] + ":" + AN.MACAddress[1] + ":" + AN.MACAddress[2] + ":" + AN.MACAddress[3] + ":" + AN.MACAddress[4] + ":" + AN.MACAddress[5];

                    }
                    else
                    {
                        // The colon form is read as decimal; a MAC in neither form leaves
                        // MACAddress unset.
                        macStrs = cd.MAC.Split(':');
                        if (macStrs.Length == 6)
                            AN.MACAddress = new byte[] { Convert.ToByte(macStrs[0], 10), Convert.ToByte(macStrs[1], 10), Convert.ToByte(macStrs[2], 10), Convert.ToByte(macStrs[3], 10), Convert.ToByte(macStrs[4], 10), Convert.ToByte(macStrs[5], 10) };

                    }

                    // Convert.ToBoolean accepts true or false text in any letter case and throws
                    // FormatException on other text.
                    AN.RTEnabled = Convert.ToBoolean(cd.UsingRt);
                    // palObject is reused here. A CutGroup or RtNode that is not a byte leaves it
                    // at 0, because TryParse sets its out value to 0 on failure.
                    Byte.TryParse(cd.CutGroup, out palObject);
                    AN.CuttingGroup = palObject;
                    Byte.TryParse(cd.RtNode, out palObject);
                    AN.RTNode = palObject;

                    // Command BusMaster with ServerAddress and Port
                    AN.ServerAddress = IPAddress.Parse(DiscoveryIP).GetAddressBytes();
                    AN.ServerPort = 48548;
                    DiscoveryListener?.OutputPacketQueue.Enqueue(AN.StreamDatagram());
                }
            }
        }

        /// <summary>
        /// Either sink may be null and is then skipped.
        /// </summary>
        private void LogHandler(string s)
        {
            // All messages from this helper are logged at VerboseApp, and in OP also go to the HMI's UDP log.
            LogActionHandler?.Invoke(s, ZalteNex.VerL.VerboseApp);
            udpLogClient?.LogQueue.Enqueue(s);
        }

        /// <summary>
        /// Stops the server's listener when the garbage collector finalizes this object, at a time
        /// the runtime chooses.
        /// </summary>
        ~NRTServer__A()
        {
            Server?.StopListener();
        }

        //  Handler method to recieve digits and route them to handler for logging.
        //  Different methods based on different bitness turned out to be more insightful, no need to know bitness
        private void OnChangeU8(AbstractPalData<byte> data)
        {
            // Logs the source node, its object name, the field address and name, and the value in
            // fixed-width columns. The => arrows set these lines apart from the -> lines of the
            // route actions. The record is then forwarded unchanged through ForwardToHmiBm, and
            // the nine other OnChange handlers do the same for their value types.
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        private void OnChangeS8(AbstractPalData<sbyte> data)
        {
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        private void OnChangeU16(AbstractPalData<ushort> data)
        {
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        private void OnChangeS16(AbstractPalData<short> data)
        {
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        private void OnChangeU32(AbstractPalData<uint> data)
        {
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        private void OnChangeS32(AbstractPalData<int> data)
        {
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        private void OnChangeU64(AbstractPalData<ulong> data)
        {
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        private void OnChangeS64(AbstractPalData<long> data)
        {
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        private void OnChangeF32(AbstractPalData<float> data)
        {
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        private void OnChangeF64(AbstractPalData<double> data)
        {
            LogHandler(string.Format(">   {0,-13} {1,8} => {2,-8} {3,8} => {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), data.node, "0|31", ObjLookUp(data.node), "BM|HMI", data.address, FieldLookup(data.node, data.address), data.data));
            Server.ForwardToHmiBm(data);
        }

        //  Handler method to recieve digits and route them to destination PAL, same like above, tho, different bitness have separated method.
        //  Here, when we forward messages, the important role to decide message destination will be "the field access flag".
        private void routeU8Action(AbstractPalData<byte> data)
        {
            // Every connection whose node equals data.node receives the value, so duplicate node
            // numbers each get it, and nothing is logged when no connection has the node.
            // data.address indexes c.PAL.Access directly, so it must lie within that array.
            foreach (CutLincConnection c in this.Server.Connections)
            {
                //	If we found the node
                if (c.Node == data.node)
                {
                    //	If the field has an access flag set (configured by xml file)
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        //	Update to the right PAL client.
                        c.PAL.UpdateField(data.address, data.data);
                        // The source column is left empty; the line shows the target node and its
                        // object name.
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "     ", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        // A field whose access flag holds the default value is not written; the
                        // refusal is logged with node, ILK type, address and value.
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }

        /// <summary>
        /// Same routing as routeU8Action for sbyte values. Its log passes an empty string where the
        /// others pass five spaces, and the width-8 column pads both to the same eight spaces.
        /// </summary>
        private void routeS8Action(AbstractPalData<sbyte> data)
        {
            foreach (CutLincConnection c in this.Server.Connections)
            {
                if (c.Node == data.node)
                {
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        c.PAL.UpdateField(data.address, data.data);
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }

        private void routeU16Action(AbstractPalData<ushort> data)
        {
            foreach (CutLincConnection c in this.Server.Connections)
            {
                if (c.Node == data.node)
                {
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        c.PAL.UpdateField(data.address, data.data);
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "     ", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }

        private void routeS16Action(AbstractPalData<short> data)
        {
            foreach (CutLincConnection c in this.Server.Connections)
            {
                if (c.Node == data.node)
                {
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        c.PAL.UpdateField(data.address, data.data);
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "     ", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }

        private void routeU32Action(AbstractPalData<uint> data)
        {
            foreach (CutLincConnection c in this.Server.Connections)
            {
                if (c.Node == data.node)
                {
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        c.PAL.UpdateField(data.address, data.data);
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "     ", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }
        private void routeS32Action(AbstractPalData<int> data)
        {
            foreach (CutLincConnection c in this.Server.Connections)
            {
                if (c.Node == data.node)
                {
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        c.PAL.UpdateField(data.address, data.data);
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "     ", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }

        private void routeU64Action(AbstractPalData<ulong> data)
        {
            foreach (CutLincConnection c in this.Server.Connections)
            {
                if (c.Node == data.node)
                {
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        c.PAL.UpdateField(data.address, data.data);
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "     ", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }

        private void routeS64Action(AbstractPalData<long> data)
        {
            foreach (CutLincConnection c in this.Server.Connections)
            {
                if (c.Node == data.node)
                {
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        c.PAL.UpdateField(data.address, data.data);
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "     ", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }
        private void routeF32Action(AbstractPalData<float> data)
        {
            foreach (CutLincConnection c in this.Server.Connections)
            {
                if (c.Node == data.node)
                {
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        c.PAL.UpdateField(data.address, data.data);
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "     ", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }
        private void routeF64Action(AbstractPalData<double> data)
        {
            foreach (CutLincConnection c in this.Server.Connections)
            {
                if (c.Node == data.node)
                {
                    if (c.PAL.Access[data.address] != default(ZalteNex.FieldAccess))
                    {
                        c.PAL.UpdateField(data.address, data.data);
                        LogHandler(string.Format(">   {0,-13} {1,8} -> {2,-8} {3,8} -> {4,-8} {5,5}:{6,-25} ={7,-12}", TimeStamp(), "", data.node, "     ", ObjLookUp(c.Node), data.address, FieldLookup(data.node, data.address), data.data));
                    }
                    else
                    {
                        LogHandler("Not Routed (Access=N), " + data.node + ",T: " + data.ilk + ",A: " + data.address + ",V:" + data.data);
                    }
                }
            }
        }

        /// <summary>
        /// Walks every field index of the PAL and forwards each record for which the byte overload
        /// of GetField returns true, skipping the rest. The other SendAll methods repeat this for
        /// their own types.
        /// </summary>
        private void SendAllBytes(CutLincConnection Connection)
        {
            AbstractPalData<byte> temp = new AbstractPalData<byte>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }

        private void SendAllSBytes(CutLincConnection Connection)
        {
            AbstractPalData<sbyte> temp = new AbstractPalData<sbyte>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }

        private void SendAllUShorts(CutLincConnection Connection)
        {
            AbstractPalData<ushort> temp = new AbstractPalData<ushort>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }

        private void SendAllShorts(CutLincConnection Connection)
        {
            AbstractPalData<short> temp = new AbstractPalData<short>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }

        private void SendAllUInts(CutLincConnection Connection)
        {
            AbstractPalData<uint> temp = new AbstractPalData<uint>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }

        private void SendAllInts(CutLincConnection Connection)
        {
            AbstractPalData<int> temp = new AbstractPalData<int>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }

        private void SendAllULongs(CutLincConnection Connection)
        {
            AbstractPalData<ulong> temp = new AbstractPalData<ulong>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }
        private void SendAllLongs(CutLincConnection Connection)
        {
            AbstractPalData<long> temp = new AbstractPalData<long>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }
        private void SendAllFloats(CutLincConnection Connection)
        {
            AbstractPalData<float> temp = new AbstractPalData<float>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }

        private void SendAllDoubles(CutLincConnection Connection)
        {
            AbstractPalData<double> temp = new AbstractPalData<double>();
            ushort index = 0;
            for (index = 0; index < Connection.PAL.AbstractPALLength; index++)
            {
                if (Connection.PAL.GetField(index, out temp))
                {
                    Server.ForwardToHmiBm(temp);
                }
            }
        }
        /// <summary>
        /// True for the GHMI and PXHMI object codes, compared after casting the object code to
        /// byte.
        /// </summary>
        private bool isHMI(CutLincConnection cc)
        {
            byte pd = (byte)cc.PAL.Object;
            if ((pd == (byte)PALOBJECTS.GHMI) || (pd == (byte)PALOBJECTS.PXHMI))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Compares the ObjectID text with the decimal form of the GHMI and PXHMI codes as whole
        /// strings, so text with leading zeros does not match.
        /// </summary>
        private bool isHMI(CLDClientDefinition cd)
        {
            if ((cd.ObjectID.CompareTo(((int)PALOBJECTS.GHMI).ToString()) == 0) || (cd.ObjectID.CompareTo(((int)PALOBJECTS.PXHMI).ToString()) == 0))
                return true;
            else
                return false;
        }
        /// <summary>
        /// True only while Option421, Option422 and Option423 are all false.
        /// </summary>
        private bool areAllOpt420sClear => (!Option421 && !Option422 && !Option423);

        /// <summary>
        /// Each pass acts on busMode, logs any mode change, sleeps 50 ms and increments cc01, so 20
        /// passes take at least one second. The loop runs while the thread's state reads exactly
        /// Background.
        /// </summary>
        private void BusModeWorker ( object e)
        {
            List<CutLincConnection> Connections = (List<CutLincConnection>)e;
            // The start mode comes from the constructor. preBusMode starts at OP, so the first
            // pass logs the start mode unless that mode is OP.
            busMode = InitialBusMode;
            preBusMode = ZalteNex.EnumBusModes.CL_BM_OP;


            List < AbstractPalData<sbyte> >commandFields = new List<AbstractPalData<sbyte>>();
            // Pass counter that paces re-activation in step 0; several transitions reset it.
            UInt32 cc01 = 0;
            // Both flags are set on entering OP, so the extension version and the HMI power types
            // are written once per entry.
            bool areExtensionsUpdated = false;
            bool areNetworkDevicesUpdated = false;


            LogActionHandler?.Invoke("BMW> Network Definition -------------------------------------------------", ZalteNex.VerL.VerboseApp);
            // With no definitions the activation steps can never advance, so a SwitchBusDiscovery
            // command line is posted through the handler with BeginInvoke, which does not wait for
            // it.
            if (NetworkDevices.Count<1)
            {
                LogActionHandler?.BeginInvoke("#Command SwitchBusDiscovery", ZalteNex.VerL.VerboseApp, null, null);
            }
            foreach (CLDClientDefinition client in NetworkDevices)
            {
                // Copies each definition into the server's list, which every connection-count
                // check below compares against. Enum.Parse needs ObjectID to be a PALOBJECTS name
                // or number, or it throws out of the worker.
                Server.ListOfClientDefinitions.Add(client);
                LogActionHandler?.Invoke($"Node> {client.Name,-10} {client.MAC,-25} {Enum.Parse(typeof(PALOBJECTS), client.ObjectID).ToString(),-10} {client.RtNode,-5} {client.CutGroup,-10}", ZalteNex.VerL.VerboseApp);
            }
            LogActionHandler?.Invoke("-------------------------------------------------------------------------", ZalteNex.VerL.VerboseApp);

            // The state is read from this running thread itself, where a background thread reports
            // exactly Background.
            while (BusModeThread.ThreadState == System.Threading.ThreadState.Background)
            {
                switch (busMode)
                {
                    case ZalteNex.EnumBusModes.CL_BM_NONOP:
                    case ZalteNex.EnumBusModes.CL_BM_PREOP_RT:
                    default:
                        {
                            // Activation runs in three steps counted by subBusMode: wait for every
                            // client to connect, activate the bus master, then wait on the bus
                            // mode fields.
                            switch (subBusMode)
                            {
                                case 0:
                                    {
                                        // Creating the listener uses up a whole pass; activation
                                        // datagrams are only queued on later passes.
                                        if (DiscoveryListener == null)
                                        {
                                            LogHandler("CLA>Creating Discovery Listener.");
                                            DiscoveryListener = new CLDiscoveryListener(IPAddress.Parse(DiscoveryIP));
                                        }
                                        else
                                        {
                                            // Re-Activate after 1000 ms (20 loops)
                                            if (cc01 >= 20)
                                            {
                                                cc01 = 0;
                                                ActivateNodes(false);
                                            }
                                            // With two or more definitions, the step advances only
                                            // when all of them are connected. For example, with 3
                                            // defined and 2 connected, it keeps re-sending
                                            // activation about once a second. The singleton case
                                            // needs exactly one of each, and with zero definitions
                                            // neither test passes.
                                            if ((Server.ListOfClientDefinitions.Count > 1) && (Server.ListOfClientDefinitions.Count == Server.Connections.Count))
                                            {
                                                subBusMode++;
                                                cc01 = 0;
                                                LogHandler("CLA>All clients connected..");
                                            }
                                            else
                                            if ((Server.ListOfClientDefinitions.Count == 1) && (Server.Connections.Count == 1))
                                            {
                                                subBusMode++;
                                                LogHandler("CLA>Singleton client connected.");
                                            }
                                        }
                                        break;
                                    }
                                case 1:
                                    {
                                        // Queued on every 50 ms pass until the counts match,
                                        // including the pass that advances.
                                        ActivateBusMaster();
                                        if (Server.ListOfClientDefinitions.Count == Server.Connections.Count)
                                        {
                                            subBusMode++;
                                            LogHandler("CLA>Activating Bus Master.");
                                        }
                                        break;
                                    }
                                case 2:
                                    {
                                        // Rebuilt on each pass from each connection's BusMode_S8
                                        // header field, skipping PALs that lack the field or whose
                                        // GetField returns false.
                                        commandFields.Clear();
                                        foreach (CutLincConnection p in Server.Connections)
                                        {
                                            AbstractPalData<sbyte> adB = new AbstractPalData<sbyte>();
                                            int index = p.PAL.GetIndex((ushort)PalHeaderFieldEnums.PALHF_BusMode_S8);
                                            if ((index != -1) && p.PAL.GetField((ushort)index, out adB))
                                            {
                                                commandFields.Add(adB);
                                            }
                                        }
                                        // Step 2 waits while any collected value is 0. Once none
                                        // is 0, including when no PAL reported the field and Find
                                        // returns null, the mode moves to PREOP_NRT.
                                        AbstractPalData<sbyte> ms = commandFields.Find(X => X.data == 0);
                                        if (ms == null)
                                        {
                                            busMode = ZalteNex.EnumBusModes.CL_BM_PREOP_NRT;
                                            subBusMode = 0;
                                            cc01 = 0;
                                            // The log action is detached before Close, and the
                                            // field is cleared so the next NONOP or discovery pass
                                            // builds a new listener.
                                            DiscoveryListener.OnServerLogAction = null;
                                            DiscoveryListener.Close();
                                            DiscoveryListener = null;
                                            LogHandler("CLA>Discovery activation complete, all devices are connected as expected.");
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        // Any other step value, such as one left over from the
                                        // discovery sequence, restarts activation at step 0.
                                        subBusMode = 0;
                                        break;
                                    }
                            }
                            break;
                        }
                    case ZalteNex.EnumBusModes.CL_BM_PREOP_NRT:
                        {
                            // With all clients still connected, each PAL's BusMode_S8 is set to 3,
                            // read back and forwarded; after a 500 ms pause both update flags are
                            // set and the mode becomes OP. If a client is missing, the current
                            // values are forwarded and the mode falls back to NONOP, where
                            // subBusMode is still 0 from step 2.
                            if (Server.ListOfClientDefinitions.Count == Server.Connections.Count)
                            {
                                foreach (CutLincConnection p in Server.Connections)
                                {
                                    p.PAL.UpdateField((ushort)PalHeaderFieldEnums.PALHF_BusMode_S8, (sbyte)3);
                                    AbstractPalData<sbyte> adB = new AbstractPalData<sbyte>();
                                    int index = p.PAL.GetIndex((ushort)PalHeaderFieldEnums.PALHF_BusMode_S8);
                                    if (p.PAL.GetField((ushort)index, out adB))
                                    {
                                        // GetField was called with the index from GetIndex; the
                                        // forwarded record carries the header field id as its
                                        // address instead.
                                        adB.address = (ushort)PalHeaderFieldEnums.PALHF_BusMode_S8;
                                        Server.ForwardToHmiBm(adB);
                                    }
                                }
                                Thread.Sleep(500);
                                areExtensionsUpdated = true;
                                areNetworkDevicesUpdated = true;
                                busMode = ZalteNex.EnumBusModes.CL_BM_OP;
                                cc01 = 0;
                            }
                            else
                            {
                                foreach (CutLincConnection p in Server.Connections)
                                {
                                    AbstractPalData<sbyte> adB = new AbstractPalData<sbyte>() ;
                                    int index = p.PAL.GetIndex((ushort)PalHeaderFieldEnums.PALHF_BusMode_S8);
                                    if (p.PAL.GetField((ushort)index, out adB))
                                    {
                                        adB.address = (ushort)PalHeaderFieldEnums.PALHF_BusMode_S8;
                                        Server.ForwardToHmiBm(adB);
                                    }
                                }
                                busMode = ZalteNex.EnumBusModes.CL_BM_NONOP;
                                cc01 = 0;
                            }
                            break;
                        }
                    case ZalteNex.EnumBusModes.CL_BM_OP:
                        {
                            // While every definition still has a connection, OP passes do only the
                            // one-time work below: starting the UDP log client and the two flagged
                            // updates.
                            if (Server.ListOfClientDefinitions.Count == Server.Connections.Count)
                            {
                                // This runs once, on the first OP pass with all clients connected.
                                // Without a GHMI entry among the definitions no log sender is
                                // started, and every ObjectID checked must be numeric for
                                // Convert.ToInt32.
                                if (udpLogClient == null)
                                {
                                    CLDClientDefinition HMI = Server.ListOfClientDefinitions.Find(x => { return Convert.ToInt32(x.ObjectID) == (int)PALOBJECTS.GHMI; });
                                    if (HMI != null)
                                    {
                                        udpLogClient = new UDPLogClient();
                                        // The sender is started with the IP of the GHMI
                                        // definition.
                                        udpLogClient.StartSender(HMI.IP);
                                    }
                                }
                                if (areExtensionsUpdated)
                                {
                                    areExtensionsUpdated = false;
                                    // Extensions
                                    foreach (CutLincConnection p in Server.Connections)
                                    {
                                        // Only PALs with a nonzero on-file update version and an
                                        // object code of FLGC or 8 are advertised; the field is
                                        // set to 0 first, then to the file version.
                                        if (p.PAL.OnFileUpdateVersion != 0)
                                        {
                                            if (p.PAL.Object == (byte)PALOBJECTS.FLGC || p.PAL.Object == 8)
                                            {
                                                p.PAL.UpdateField((ushort)PalHeaderFieldEnums.PALHF_UpdateVersion_U64, 0UL);

                                                // The 64-bit version is split into four 16-bit parts
                                                // in BitConverter's byte order and printed from the
                                                // highest part down. On a little-endian machine,
                                                // 0x0001000200030004 prints as 1.2.3.4.
                                                byte[] bytebuffer = BitConverter.GetBytes(p.PAL.OnFileUpdateVersion);
                                                ushort[] uints = new ushort[4];

                                                uints[0] = (ushort)((bytebuffer[1] << 8) + bytebuffer[0]);
                                                uints[1] = (ushort)((bytebuffer[3] << 8) + bytebuffer[2]);
                                                uints[2] = (ushort)((bytebuffer[5] << 8) + bytebuffer[4]);
                                                uints[3] = (ushort)((bytebuffer[7] << 8) + bytebuffer[6]);
                                                LogActionHandler?.Invoke($"Server> Advertising  UpdateVersion_U64, {uints[3]}.{uints[2]}.{uints[1]}.{uints[0]}", ZalteNex.VerL.VerboseApp);
                                                p.PAL.UpdateField((ushort)PalHeaderFieldEnums.PALHF_UpdateVersion_U64, p.PAL.OnFileUpdateVersion);
                                            }
                                        }
                                    }
                                }
                                // For each APC, FL300 or object code 7, the device's object code
                                // is written into the GHMI field for its cut group; nothing is
                                // written without a GHMI connection.
                                if (areNetworkDevicesUpdated)
                                {
                                    areNetworkDevicesUpdated = false;
                                    foreach (CutLincConnection p in Server.Connections)
                                    {
                                        if (p.PAL.Object == (byte)PALOBJECTS.APC || p.PAL.Object == (byte)PALOBJECTS.FL300 || p.PAL.Object == 7)
                                        {
                                            CutLincConnection HMI = Server.Connections.Find(X => { return X.PAL.Object == (byte)PALOBJECTS.GHMI; }
                                            );
                                            if (HMI != null)
                                            {
                                                byte MapTo = p.PAL.CutGroup;
                                                GHMIEnum ghe;
                                                // Cut groups 0 to 3 map to PowerTypeCG0_U8 through
                                                // PowerTypeCG3_U8, so a device in group 2 writes its
                                                // code to PowerTypeCG2_U8. Any other group maps to
                                                // EOE and is skipped.
                                                switch (MapTo)
                                                {
                                                    case 0:
                                                        ghe = GHMIEnum.PowerTypeCG0_U8;
                                                        break;
                                                    case 1:
                                                        ghe = GHMIEnum.PowerTypeCG1_U8;
                                                        break;
                                                    case 2:
                                                        ghe = GHMIEnum.PowerTypeCG2_U8;
                                                        break;
                                                    case 3:
                                                        ghe = GHMIEnum.PowerTypeCG3_U8;
                                                        break;
                                                    default: 
                                                        ghe = GHMIEnum.EOE;
                                                        break;
                                                }
                                                if (ghe != GHMIEnum.EOE)
                                                    HMI.PAL.UpdateField((ushort)ghe, p.PAL.Object);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Lost Connection, Stop Network.
                                busMode = ZalteNex.EnumBusModes.CL_BM_NONOP;
                                // Shows how many connections remain, for example [2 of 3].
                                LogHandler("CLA>Lost Connection, now [" + Server.Connections.Count + " of " + Server.ListOfClientDefinitions.Count + "]");

                                busMode = ZalteNex.EnumBusModes.CL_BM_NONOP;
                                // Each remaining PAL is sent BusMode_S8 0 and the value is
                                // forwarded. subBusMode is still 0 from step 2, so the NONOP
                                // branch then builds a new listener and re-activates.
                                foreach (CutLincConnection p in Server.Connections)
                                {
                                    p.PAL.UpdateField((ushort)PalHeaderFieldEnums.PALHF_BusMode_S8, (sbyte)0);
                                    AbstractPalData<sbyte> adB = new AbstractPalData<sbyte>();
                                    int index = p.PAL.GetIndex((ushort)PalHeaderFieldEnums.PALHF_BusMode_S8);
                                    if (p.PAL.GetField((ushort)index, out adB))
                                    {
                                        adB.address = (ushort)PalHeaderFieldEnums.PALHF_BusMode_S8;
                                        Server.ForwardToHmiBm(adB);
                                    }
                                }
                            }
                            break;
                        }
                    case ZalteNex.EnumBusModes.CL_BM_DISCOVERY:
                        {
                            // Step 0 resets both result lists. Steps 1 to 4 each sleep 100 ms and
                            // queue a start datagram with the adapter's MAC, first creating the
                            // listener if needed, which takes a pass without advancing. Steps 5 to
                            // 9 only wait, and steps 10 to 14 drain received datagrams. From 15 on
                            // subBusMode stops advancing, so the last branch repeats every pass.
                            if (subBusMode < 1)
                            {
                                pairedDevices = new List<CLPairMacDatagram>();
                                CommishNodes = new List<CLDNodeDatagram>();
                                subBusMode++;
                            }
                            else if (subBusMode < 5)
                            {
                                Thread.Sleep(100);
                                if (DiscoveryListener == null)
                                {
                                    LogHandler("CLA>Creating Discovery Listener.");
                                    DiscoveryListener = new CLDiscoveryListener(IPAddress.Parse(DiscoveryIP));
                                }
                                else
                                {
                                    CLDStartDatagram SD = new CLDStartDatagram();
                                    // The log line below reads indexes 0 to 5, so GetLocalMac must
                                    // return at least six bytes.
                                    SD.MACAddress = clh.GetLocalMac(AdapterName);
                                    SD.Start = true;

                                    DiscoveryListener.OutputPacketQueue.Enqueue(SD.StreamDatagram());
                                    LogHandler(string.Format("StartDatagram: {0}:{1}:{2}:{3}:{4}:{5}", SD.MACAddress[0], SD.MACAddress[1], SD.MACAddress[2], SD.MACAddress[3], SD.MACAddress[4], SD.MACAddress[5]));
                                    subBusMode++;
                                }
                            }
                            else if (subBusMode < 10)
                            {
                                Thread.Sleep(100);
                                subBusMode++;
                            }
                            else if (subBusMode < 15)
                            {
                                Thread.Sleep(100);
                                subBusMode++;
                                byte[] datagram;
                                // The listener exists here because steps 1 to 4 advance only once
                                // it is set.
                                while (DiscoveryListener.InputPacketQueue.TryDequeue(out datagram))
                                {
                                    // The first byte of each datagram selects its type; other
                                    // types are dropped.
                                    switch ((ZalteNex.ENUM_ILK)datagram[0])
                                    {
                                        case ZalteNex.ENUM_ILK.CLD_PAIR_MAC_DATAGRAM:
                                            {
                                                CLPairMacDatagram clpmd = new CLPairMacDatagram();
                                                clpmd.Compile(datagram);
                                                // A pairing already held for the same origin MAC is
                                                // not added again, even if its paired MAC differs.
                                                if (pairedDevices.Find(X => X.OriginMACAddress.SequenceEqual(clpmd.OriginMACAddress)) == null)
                                                {
                                                    pairedDevices.Add(clpmd);
                                                }
                                                break;
                                            }
                                        case ZalteNex.ENUM_ILK.CLD_NODE_DATAGRAM:
                                            {
                                                CLDNodeDatagram clnd = new CLDNodeDatagram();
                                                clnd.Compile(datagram);
                                                // Nodes are unique by all six MAC bytes, and only a
                                                // newly added node is logged.
                                                if (CommishNodes.Find(X => X.MACAddress[0] == clnd.MACAddress[0] && X.MACAddress[1] == clnd.MACAddress[1] && X.MACAddress[2] == clnd.MACAddress[2] && X.MACAddress[3] == clnd.MACAddress[3] && X.MACAddress[4] == clnd.MACAddress[4] && X.MACAddress[5] == clnd.MACAddress[5]) == null)
                                                {
                                                    CommishNodes.Add(clnd);
                                                    string nodeInfo = string.Format("{0}:{1}:{2}:{3}:{4}:{5} : {6}.{7}.{8}.{9}", clnd.MACAddress[0], clnd.MACAddress[1], clnd.MACAddress[2], clnd.MACAddress[3], clnd.MACAddress[4], clnd.MACAddress[5], clnd.IPAddress[0], clnd.IPAddress[1], clnd.IPAddress[2], clnd.IPAddress[3]);
                                                    LogActionHandler?.Invoke(string.Format("> Received {0} using MAC, {1} ", clnd.ObjectType.ToString(), nodeInfo), ZalteNex.VerL.VerboseAll);
                                                    // Non-GHMI nodes whose first three MAC bytes are not
                                                    // 00, 04, EE in hex get an extra warning line.
                                                    if (((clnd.MACAddress[0] != 0x00) || (clnd.MACAddress[1] != 0x04) || (clnd.MACAddress[2] != 0xEE)) && (clnd.ObjectType != PALOBJECTS.GHMI))
                                                    {
                                                        LogActionHandler?.Invoke(string.Format("#Warning> Discovered {0} using nonstandard MAC, {1} ", clnd.ObjectType.ToString(), nodeInfo), ZalteNex.VerL.VerboseAll);
                                                    }
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // NetworkDevices is cleared on every pass of this final step.
                                NetworkDevices.Clear();
                                CLDNodeDatagram apcNode = CommishNodes.Find(X => X.ObjectType == PALOBJECTS.APC);
                                // Because this branch repeats every pass, DiscoveryTrys counts 50
                                // ms passes. Each pass below DISCOVERY_RETRY_COUNT adds one, and
                                // the pass that reaches it hands over the found list.
                                if (DiscoveryTrys >= DISCOVERY_RETRY_COUNT)
                                {
                                    LogHandler("#Command: DiscoveryComplete");
                                    // F24 marks the wait. FoundListUpdated runs on this worker
                                    // thread, and the loop then polls until another thread writes
                                    // a new key. Escape sets Option905, which enables the pairing
                                    // below.
                                    ControlKey = ConsoleKey.F24;
                                    FoundListUpdated?.Invoke();
                                    while (ControlKey == ConsoleKey.F24)
                                    {
                                        Thread.Sleep(100);
                                    }
                                    if (ControlKey == ConsoleKey.Escape)
                                    {
                                        Option905 = true;
                                    }
                                    DiscoveryTrys = 0;
                                }
                                else
                                {
                                    DiscoveryTrys++;
                                }
                                // When Option905 is set, no pairing was received and more than two
                                // nodes were found, one pair is built from the first FLGC to the
                                // first FL170, FL300 or FL450. Once pairedDevices holds that pair,
                                // later passes skip this block.
                                if (Option905 && (pairedDevices.Count == 0) && (CommishNodes.Count > 2))
                                {
                                    CLPairMacDatagram pair = new CLPairMacDatagram();
                                    CLDNodeDatagram originNode = CommishNodes.Find(X => X.ObjectType == PALOBJECTS.FLGC);
                                    CLDNodeDatagram pairedNode = CommishNodes.Find(X => X.ObjectType == PALOBJECTS.FL170 || X.ObjectType == PALOBJECTS.FL300 || X.ObjectType == PALOBJECTS.FL450);
                                    if ((originNode != null) && (pairedNode != null))
                                    {
                                        pair.OriginMACAddress = originNode.MACAddress;
                                        pair.PairedMACAddress = pairedNode.MACAddress;
                                        pairedDevices.Add(pair);
                                    }
                                }
                                // Independent of received pairs, an APC is paired once with the
                                // FLGC when both are present and Option905 is set.
                                if (Option905 && (apcNode != null))
                                {
                                    CLPairMacDatagram pair = new CLPairMacDatagram();
                                    CLDNodeDatagram originNode = CommishNodes.Find(X => X.ObjectType == PALOBJECTS.FLGC);
                                    if ((originNode != null) && (pairedDevices.Find(X => X.OriginMACAddress.SequenceEqual(originNode.MACAddress) && X.PairedMACAddress.SequenceEqual(apcNode.MACAddress)) == null))
                                    {
                                        pair.OriginMACAddress = originNode.MACAddress;
                                        pair.PairedMACAddress = apcNode.MACAddress;
                                        pairedDevices.Add(pair);
                                    }
                                }
                            }
                            break;
                        }
                }

                // Reports each mode change once, for example BMC= CL_BM_OP after PREOP_NRT.
                if (busMode != preBusMode)
                {
                    LogActionHandler?.Invoke($"BMC= {busMode.ToString()}", VerL.VerboseApp);
                    preBusMode = busMode;
                }
                Thread.Sleep(50);
                cc01++;
            }
        }
    }
}
