// Stand-in for one of the plant's field devices - gas console FLGC, power supplies FL300/FL170/FL450,
// APC, torch - which can't be had here. A DeviceNode is made only of the project's own classes: it
// answers the server's start datagrams with its node datagram (and pair datagrams), connects with its
// MAC frame when the server activates its MAC, holds its values in the PAL product CLPALFactory makes
// for its type, applies the writes it receives and reports the value it then holds, answers reads
// from what it holds, and keeps up heartbeats through CutLincClient. Nothing it reports is canned.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using CutLincDiscovery;
using GarlaZa;
using NordaRel;
using TelbeRix;
using ZalteNex;

namespace DeviceNodes
{
    public class DeviceNode
    {
        public PALOBJECTS Type { get; }
        /// <summary>
        /// The type as given on the command line, for the log (FLGC and its alias FL share a value).
        /// </summary>
        public string Name { get; }
        public byte[] Mac { get; }
        /// <summary>
        /// Given on the command line and sent in the node datagram; the server's activation sets it.
        /// </summary>
        public byte Node { get; private set; }
        public byte CutGroup { get; private set; }
        /// <summary>
        /// MACs of the devices wired to this one (a gas console's power supply and APC), sent as pair
        /// datagrams after the node datagram.
        /// </summary>
        public List<byte[]> Paired { get; } = new List<byte[]>();

        private readonly string adapter;
        private readonly IPAddress adapterIP;
        private readonly Action<byte[]> sendDatagram;
        private readonly object sync = new object();
        private CutLincConnection conn = null;
        private bool noProductLogged = false;
        /// <summary>
        /// Object types of the other nodes, learned from the server's activations as the HMI learns
        /// them; used to address their fields.
        /// </summary>
        private readonly Dictionary<byte, PALOBJECTS> others = new Dictionary<byte, PALOBJECTS>();
        private readonly Dictionary<PALOBJECTS, AbstractPALProduct> names = new Dictionary<PALOBJECTS, AbstractPALProduct>();

        public DeviceNode(PALOBJECTS type, string name, byte[] mac, byte node, string adapter, IPAddress adapterIP, Action<byte[]> sendDatagram)
        {
            Type = type;
            Name = name;
            Mac = mac;
            Node = node;
            this.adapter = adapter;
            this.adapterIP = adapterIP;
            this.sendDatagram = sendDatagram;
        }

        private void Log(string s)
        {
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {Name} node {Node}: {s}");
        }

        /// <summary>
        /// Messages of the project's classes; of an exception only its first line.
        /// </summary>
        private void LibraryLog(string s, VerL v)
        {
            Log("  " + s.Split('\n')[0].TrimEnd());
        }

        private static string MacText(byte[] m)
        {
            return string.Join(":", m.Select(b => b.ToString("X2")));
        }

        private static AbstractPALProduct NewProduct(PALOBJECTS type)
        {
            try { return CLPALFactory.GenerateNewProduct(type); }
            catch (NotImplementedException) { return null; }
        }

        /// <summary>
        /// Handles one datagram from the discovery group. Datagrams for other MACs only teach this
        /// node which object sits on which node.
        /// </summary>
        public void OnDatagram(byte[] datagram)
        {
            switch ((ENUM_ILK)datagram[0])
            {
                case ENUM_ILK.CLD_START_DATAGRAM:
                    CLDStartDatagram start = new CLDStartDatagram();
                    if (start.Compile(datagram) && start.Start)
                        AnswerStart(start);
                    break;
                case ENUM_ILK.CLD_ACTIVATE_DATAGRAM:
                    CLDActivateNode activate = new CLDActivateNode();
                    if (!activate.Compile(datagram))
                        break;
                    if (activate.MACAddress.SequenceEqual(Mac))
                        Activate(activate);
                    else if (activate.ObjectType != PALOBJECTS.SERVER)
                        lock (sync) { others[activate.RTNode] = activate.ObjectType; }
                    break;
                case ENUM_ILK.CLD_NODE_LED_DATAGRAM:
                    CLDIdentifyDatagram identify = new CLDIdentifyDatagram(datagram);
                    if (identify.Compile(datagram) && identify.MACAddress.SequenceEqual(Mac))
                        Log($"identify: LED {(identify.EnableLED ? "on" : "off")}");
                    break;
            }
        }

        private void AnswerStart(CLDStartDatagram start)
        {
            CLNetworkHelper clnh = new CLNetworkHelper();
            IPEndPoint ep = new IPEndPoint(adapterIP, 0);
            CLDNodeDatagram answer = new CLDNodeDatagram
            {
                ObjectType = Type,
                MACAddress = (byte[])Mac.Clone(),
                IPAddress = adapterIP.GetAddressBytes(),
                IPSubnetMask = clnh.GetIPv4Mask(ep),
                IPGateWay = IPAddress.Parse(clnh.GetGateWayIP(adapter)).GetAddressBytes(),
                DHCPEnabled = clnh.IsDhcpEnabled(ep),
                RTNode = Node,
                CuttingGroup = CutGroup
            };
            sendDatagram(answer.StreamDatagram());
            foreach (byte[] paired in Paired)
                sendDatagram(new CLPairMacDatagram { OriginMACAddress = Mac, PairedMACAddress = paired }.StreamDatagram());
            Log($"found: start datagram from server {MacText(start.MACAddress)} answered with node datagram {MacText(Mac)}" +
                string.Concat(Paired.Select(p => $", pair {MacText(p)}")));
        }

        private void Activate(CLDActivateNode activate)
        {
            lock (sync)
            {
                if (conn != null)
                {
                    // Activations repeat while the bus is not operational. Like the HMI, a connected
                    // node whose bus mode the server dropped to NONOP reports PREOP again.
                    AbstractPalData<sbyte> mode;
                    if (conn.PAL.GetField((ushort)conn.PAL.GetIndex((ushort)PalHeaderFieldEnums.PALHF_BusMode_S8), out mode) && mode.data < (sbyte)EnumBusModes.CL_BM_PREOP_NRT)
                    {
                        conn.PAL.UpdateField((ushort)PalHeaderFieldEnums.PALHF_BusMode_S8, (sbyte)EnumBusModes.CL_BM_PREOP_NRT);
                        Log($"bus mode {EnumBusModes.CL_BM_PREOP_NRT} (reactivated)");
                    }
                    return;
                }
                AbstractPALProduct pal = NewProduct(Type);
                if (pal == null)
                {
                    if (!noProductLogged)
                        Log($"activated, but the project has no PAL product for {Name}: not connecting");
                    noProductLogged = true;
                    return;
                }
                Node = activate.RTNode;
                CutGroup = activate.CuttingGroup;
                string server = new IPAddress(activate.ServerAddress).ToString();
                Log($"activated: node {Node}, cut group {CutGroup}, server {server}:{activate.ServerPort}");

                pal.RemoveAllPhantomActions();
                pal.Node = Node;
                pal.CutGroup = CutGroup;
                pal.OnServerLogAction = LibraryLog;
                CutLincClient client = new CutLincClient();
                // The MAC frame is queued before the connection exists, so it is the first thing the
                // server reads: that is how it identifies this device.
                client.OutputStreamQueue.Enqueue(new CLMacFrame().toStream(Mac));
                if (!client.Connect(server, activate.ServerPort))
                {
                    Log($"connect to {server}:{activate.ServerPort} failed");
                    return;
                }
                client.OnServerLogAction = LibraryLog;
                CutLincPatternBuffer buffer = new CutLincPatternBuffer { OnServerLogAction = LibraryLog };
                CutLincConnection c = new CutLincConnection(client, buffer, pal);
                // The far end is the server, not a node: with no node of its own the connection hands
                // every Q frame to ReceivedQFrameAction, and OnRead answers those for this node.
                c.Node = 0xFF;
                c.ReceivedQFrameAction = OnRead;
                c.ConnectionLostAction = OnLost;
                pal.RegisterRouteAction(Seen<byte>, Seen<sbyte>, Seen<ushort>, Seen<short>, Seen<uint>, Seen<int>, Seen<ulong>, Seen<long>, Seen<float>, Seen<double>);
                for (ushort address = 0; address < pal.AbstractPALLength; address++)
                    RegisterApplied(pal, address);
                conn = c;
                Log($"connected to {server}:{activate.ServerPort} with MAC frame {MacText(Mac)}");

                // As the HMI does, the bus mode is reported a second after the MAC frame, once the
                // server has taken the connection on.
                new Thread(() =>
                {
                    Thread.Sleep(1000);
                    pal.UpdateField((ushort)PalHeaderFieldEnums.PALHF_Node_S8, (sbyte)Node);
                    pal.UpdateField((ushort)PalHeaderFieldEnums.PALHF_CutGroup_S8, (sbyte)CutGroup);
                    pal.UpdateField((ushort)PalHeaderFieldEnums.PALHF_BusMode_S8, (sbyte)EnumBusModes.CL_BM_PREOP_NRT);
                    Log($"bus mode {EnumBusModes.CL_BM_PREOP_NRT}");
                }) { IsBackground = true }.Start();
            }
        }

        private void RegisterApplied(AbstractPALProduct pal, ushort address)
        {
            switch (pal.GetILK(address))
            {
                case ENUM_ILK.CL_TU8_FRAME: pal.Register(address, Applied<byte>); break;
                case ENUM_ILK.CL_TS8_FRAME: pal.Register(address, Applied<sbyte>); break;
                case ENUM_ILK.CL_TU16_FRAME: pal.Register(address, Applied<ushort>); break;
                case ENUM_ILK.CL_TS16_FRAME: pal.Register(address, Applied<short>); break;
                case ENUM_ILK.CL_TU32_FRAME: pal.Register(address, Applied<uint>); break;
                case ENUM_ILK.CL_TS32_FRAME: pal.Register(address, Applied<int>); break;
                case ENUM_ILK.CL_TU64_FRAME: pal.Register(address, Applied<ulong>); break;
                case ENUM_ILK.CL_TS64_FRAME: pal.Register(address, Applied<long>); break;
                case ENUM_ILK.CL_TF32_FRAME: pal.Register(address, Applied<float>); break;
                case ENUM_ILK.CL_TF64_FRAME: pal.Register(address, Applied<double>); break;
            }
        }

        private static string FieldName(AbstractPALProduct pal, ushort address)
        {
            return address < pal.EnumNames.Count ? pal.EnumNames[address] : address.ToString();
        }

        /// <summary>
        /// A write for this node has been stored in the PAL; the device reports the value it now
        /// holds, which the server passes on to the HMI.
        /// </summary>
        private void Applied<T>(AbstractPalData<T> data)
        {
            CutLincConnection c = conn;
            if (c == null)
                return;
            Log($"write applied: {FieldName(c.PAL, data.address)} = {data.data}");
            if (data.address == (ushort)PalHeaderFieldEnums.PALHF_BusMode_S8)
                Log($"bus mode {(EnumBusModes)Convert.ToInt32(data.data)}");
            Report(c.PAL, data.address);
        }

        /// <summary>
        /// Sends the held value of one field, through the PAL's own answer to a read.
        /// </summary>
        private static void Report(AbstractPALProduct pal, ushort address)
        {
            pal.ReceivedQFrameActionMethod(new FrameDataObject<object>
            {
                // Each Q ilk is its T ilk plus ten (CL_QU8_FRAME = CL_TU8_FRAME + 10).
                ILK = pal.GetILK(address) + 10,
                Node = pal.Node,
                Address = address,
                Data = true
            });
        }

        private void OnRead(FrameDataObject<object> request, byte connectionNode)
        {
            CutLincConnection c = conn;
            if (c == null || request.Node != c.PAL.Node)
                return;
            Log($"read: {FieldName(c.PAL, request.Address)}");
            c.PAL.ReceivedQFrameActionMethod(request);
        }

        /// <summary>
        /// A value of another node that reached this one: the answer to its read, or what the server
        /// forwards to the HMI node.
        /// </summary>
        private void Seen<T>(AbstractPalData<T> data)
        {
            PALOBJECTS type;
            AbstractPALProduct peer = null;
            lock (sync)
            {
                if (others.TryGetValue(data.node, out type) && !names.TryGetValue(type, out peer))
                    names[type] = peer = NewProduct(type);
            }
            Log($"node {data.node} {(peer != null ? FieldName(peer, data.address) : data.address.ToString())} = {data.data}");
        }

        private void OnLost(CutLincConnection c)
        {
            lock (sync)
            {
                if (conn != c)
                    return;
                conn = null;
            }
            Log("connection lost; waiting for the next activation");
            // Closing joins the client's own threads, one of which is reporting this loss.
            new Thread(() => { try { c.Close(); } catch { } }) { IsBackground = true }.Start();
        }

        private static bool Address(AbstractPALProduct pal, string field, out ushort address)
        {
            if (ushort.TryParse(field, out address))
                return address < pal.AbstractPALLength;
            int i = pal.EnumNames.FindIndex(n => n.Equals(field, StringComparison.OrdinalIgnoreCase) || n.StartsWith(field + "_", StringComparison.OrdinalIgnoreCase));
            address = (ushort)Math.Max(i, 0);
            return i >= 0 && i < pal.AbstractPALLength;
        }

        /// <summary>
        /// The product that stands for node to on this connection: this node's own PAL, or a fresh
        /// product of the peer's type whose writes go out on this connection, as the HMI's found
        /// products do.
        /// </summary>
        private AbstractPALProduct Target(CutLincConnection c, byte to)
        {
            if (to == c.PAL.Node)
                return c.PAL;
            PALOBJECTS type;
            lock (sync)
            {
                if (!others.TryGetValue(to, out type))
                    return null;
            }
            AbstractPALProduct peer = NewProduct(type);
            if (peer == null)
                return null;
            peer.Node = to;
            peer.RegisterUnitcastActions(c.OnUnicastDataActionMethod, c.OnUnicastDataActionMethod, c.OnUnicastDataActionMethod, c.OnUnicastDataActionMethod, c.OnUnicastDataActionMethod,
                                         c.OnUnicastDataActionMethod, c.OnUnicastDataActionMethod, c.OnUnicastDataActionMethod, c.OnUnicastDataActionMethod, c.OnUnicastDataActionMethod);
            return peer;
        }

        /// <summary>
        /// Writes a field of node to (this node's own field is changed and reported; another node's
        /// goes to the server, which routes it).
        /// </summary>
        public void Write(byte to, string field, string value)
        {
            CutLincConnection c = conn;
            AbstractPALProduct target = c == null ? null : Target(c, to);
            ushort address;
            if (target == null || !Address(target, field, out address))
            {
                Log($"write: not connected, or node {to} or field {field} unknown");
                return;
            }
            CultureInfo ci = CultureInfo.InvariantCulture;
            bool sent = false;
            switch (target.GetILK(address))
            {
                case ENUM_ILK.CL_TU8_FRAME: sent = target.UpdateField(address, byte.Parse(value, ci)); break;
                case ENUM_ILK.CL_TS8_FRAME: sent = target.UpdateField(address, sbyte.Parse(value, ci)); break;
                case ENUM_ILK.CL_TU16_FRAME: sent = target.UpdateField(address, ushort.Parse(value, ci)); break;
                case ENUM_ILK.CL_TS16_FRAME: sent = target.UpdateField(address, short.Parse(value, ci)); break;
                case ENUM_ILK.CL_TU32_FRAME: sent = target.UpdateField(address, uint.Parse(value, ci)); break;
                case ENUM_ILK.CL_TS32_FRAME: sent = target.UpdateField(address, int.Parse(value, ci)); break;
                case ENUM_ILK.CL_TU64_FRAME: sent = target.UpdateField(address, ulong.Parse(value, ci)); break;
                case ENUM_ILK.CL_TS64_FRAME: sent = target.UpdateField(address, long.Parse(value, ci)); break;
                case ENUM_ILK.CL_TF32_FRAME: sent = target.UpdateField(address, float.Parse(value, ci)); break;
                case ENUM_ILK.CL_TF64_FRAME: sent = target.UpdateField(address, double.Parse(value, ci)); break;
            }
            Log($"write{(sent ? "" : " failed")}: node {to} {FieldName(target, address)} = {value}");
        }

        /// <summary>
        /// Asks node to for one field; the answer comes back through the server to Seen.
        /// </summary>
        public void Read(byte to, string field)
        {
            CutLincConnection c = conn;
            AbstractPALProduct target = c == null ? null : Target(c, to);
            ushort address;
            if (target == null || !Address(target, field, out address))
            {
                Log($"read: not connected, or node {to} or field {field} unknown");
                return;
            }
            if (target == c.PAL)
            {
                Log("read: a node reads the fields of other nodes");
                return;
            }
            ENUM_ILK q = target.GetILK(address) + 10;
            c.Client.OutputStreamQueue.Enqueue(new CLDataQFrame { Node = to, Address = address }.toStream(q));
            Log($"read sent: node {to} {FieldName(target, address)}");
        }
    }
}
