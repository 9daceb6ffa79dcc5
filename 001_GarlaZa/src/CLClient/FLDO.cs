/*
 * Exposes selected properties and methods of a FineLineAVM, plus FLDO_ settings held on an
 * FldoFlavmMack, to one remote station as plain-text UDP commands. The constructor binds the
 * socket to a named adapter and builds reflection tables, then starts a five-second timer and the
 * first asynchronous receive. While FLDO_RemoteIp is the broadcast address, the timer advertises
 * this listener and incoming datagrams are only checked for a pairing command. Once paired, each
 * datagram from that address is parsed and dispatched through ProcessGet, ProcessSet or
 * ProcessMethod, answered with ACK or NACK, and the receive is re-armed.
 */
using System;
using GarraRen;
using GarlaZa;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Collections.Generic;

namespace CLClient
{
    internal class FLDO
    {
        /// <summary>
        /// Target instance for every exposed name that does not start with FLDO_.
        /// </summary>
        internal FineLineAVM vm;
        /// <summary>
        /// Holds the FLDO_ network settings, and its public member names decide which FineLineAVM
        /// members are reachable at all.
        /// </summary>
        FldoFlavmMack vmMask;

        /// <summary>
        /// The setter rebuilds endPoint with the local port and stores the text in FLDO_RemoteIp,
        /// which the receive filter reads on each datagram; remotePoint, which all sends use, is
        /// not rebuilt here.
        /// </summary>
        public String IpAddress 
        { 
            get => serverAddr.ToString();
            set 
            { 
                IPAddress.TryParse(value, out serverAddr);
                endPoint = new IPEndPoint(serverAddr, Convert.ToInt32(vmMask.FLDO_LocalPort));
                vmMask.FLDO_RemoteIp = value;
            }
        }

        private IPAddress serverAddr;

        /// <summary>
        /// Dispatch tables searched by name; lookups return the first entry with a matching name,
        /// so overloaded methods are reachable only through the first overload found.
        /// </summary>
        List<PropertyInfo> properties = new List<PropertyInfo>();
        List<PropertyInfo> maskProperties = new List<PropertyInfo>();
        List<MethodInfo> methods = new List<MethodInfo>();
        List<MethodInfo> maskMethods = new List<MethodInfo>();

        IPEndPoint endPoint = null;
        internal IPEndPoint remotePoint = null;
        internal UdpClient client = new UdpClient();
        /// <summary>
        /// Makes the timer send the "Connected" acknowledgement at most once.
        /// </summary>
        private Boolean connected = false;
        private Timer? ConnectionProcessTimer;

        private ulong receivedCount = 0;

        /// <summary>
        /// The mask must exist before any FLDO_ value is read, and the socket must be bound before
        /// ArmReceiver calls BeginReceive.
        /// </summary>
        internal FLDO(FineLineAVM flam, String AdapterName)
        {
            vm = flam;
            vmMask = new FldoFlavmMack(this);

            serverAddr = IPAddress.Parse(vmMask.FLDO_RemoteIp);
            CLNetworkHelper clnh = new CLNetworkHelper();
            // The local address comes from the named adapter, so the socket binds to that
            // interface rather than to all addresses.
            vmMask.FLDO_LocalIp = (clnh.GetAdapterIP(AdapterName));
            vmMask.FLDO_LocalPort = vmMask.FLDO_LocalPort;
            vmMask.FLDO_EndPoint = vmMask.FLDO_LocalIp + ":" + (vmMask.FLDO_LocalPort);
            client.DontFragment = true;
            client.EnableBroadcast = true;

            endPoint = new IPEndPoint(serverAddr, Convert.ToInt32(vmMask.FLDO_LocalPort));
            // All outgoing datagrams go to remotePoint, fixed here from the remote IP and port
            // read at construction.
            remotePoint = new IPEndPoint(IPAddress.Parse(vmMask.FLDO_RemoteIp), Convert.ToInt32(vmMask.FLDO_RemotePort));
            IPEndPoint localEP = new IPEndPoint(IPAddress.Parse(vmMask.FLDO_LocalIp), Convert.ToInt32(vmMask.FLDO_LocalPort));
            client.Client.Bind(localEP);

            Type mask = typeof(FldoFlavmMack);
            PropertyInfo[] inf = mask.GetProperties();

            foreach (PropertyInfo p in inf)
            {
                maskProperties.Add(p);
            }

            foreach (MethodInfo p in mask.GetMethods())
            {
                // Keeps public methods only, dropping property accessors and any name containing
                // the mask class name.
                if (p.IsPublic && !p.Name.StartsWith("get_") && !p.Name.StartsWith("set_") && !p.Name.Contains("FldoFlavmMack"))
                    maskMethods.Add(p);
            }

            Type t = typeof(FineLineAVM);
            foreach (PropertyInfo p in t.GetProperties())
            {
                // A FineLineAVM property is exposed only when the mask declares a property with
                // the same name; the mask acts as an allow-list.
                if (maskProperties.Find(X => X.Name.Equals(p.Name)) != null)
                {
                    properties.Add(p);
                }
            }

            foreach (MethodInfo p in t.GetMethods())
            {
                if (maskMethods.Find(X => X.Name.Equals(p.Name)) != null)
                {
                    methods.Add(p);
                }
            }

            // The mask's own FLDO_ members are added after the FineLineAVM matches, so they are
            // found by the same name lookup.
            foreach (PropertyInfo p in maskProperties)
            {
                if (p.Name.StartsWith("FLDO_"))
                {
                    properties.Add(p);
                }
            }

            foreach (MethodInfo p in maskMethods)
            {
                if (p.Name.StartsWith("FLDO_"))
                {
                    methods.Add(p);
                }
            }

            
            // The timer is started before the receive is armed, and both run on pool threads from
            // here on.
            StartConnectionProcessTimer();
            ArmReceiver();
        }

        void StartConnectionProcessTimer()
        {
            var dueTime = new TimeSpan(0, 0, 0);
            var interval = new TimeSpan(0, 0, 0, 5, 0);
            // Zero due time fires the first tick at once, then every five seconds.
            ConnectionProcessTimer = new Timer((obj) => ConnectionProcessWorker(obj), new AutoResetEvent(false), dueTime, interval);

        }

        void ConnectionProcessWorker(object? state)
        {
            // The broadcast address marks the unpaired state; the worker keeps advertising until a
            // pairing command replaces it.
            if (vmMask.FLDO_RemoteIp.Equals("255.255.255.255"))
            {
                AdvertiseListener();
            }
            else
            {
                if (!connected)
                {
                    connected = true;
                    AckNack("Connected", true, String.Empty);
                }
            }
        }

        internal void ArmReceiver()
        {
            // EndReceive overwrites the endpoint carried in UdpState with the actual sender's
            // address.
            UdpState s = new UdpState();
            s.Client = client;
            s.EndPoint = new IPEndPoint(IPAddress.Parse(vmMask.FLDO_RemoteIp), Convert.ToInt32(vmMask.FLDO_RemotePort));
            client.BeginReceive(new AsyncCallback(ReceiverFired), s);
        }

        private void ReceiverFired(IAsyncResult ar)
        {
            UdpClient c = ((UdpState)(ar.AsyncState)).Client;
            IPEndPoint ep = ((UdpState)(ar.AsyncState)).EndPoint;
            // After this call ep holds the sender, which the filter below compares with
            // FLDO_RemoteIp.
            Byte[] receiveBytes = c.EndReceive(ar, ref ep);
            String message = Encoding.ASCII.GetString(receiveBytes);
            receivedCount++;

            if (!vmMask.FLDO_RemoteIp.Equals("255.255.255.255"))
            {
                // Datagrams from any other address are dropped, but the receive is still re-armed
                // below.
                if (!ep.Address.Equals(IPAddress.Parse(vmMask.FLDO_RemoteIp)))
                {
                    // Only the FL-DO station named by FLDO_RemoteIp may set properties or call methods.
                }
                else if (message.Contains("property="))
                {
                    if (message.Contains("set="))
                    {
                        // Expects exactly two space-separated tokens, e.g. "property=Gain set=12":
                        // name[1] is "Gain" and value[1] is "12"; '%' stands for a space inside
                        // values.
                        String[] msgs = message.Split(' ');
                        if (msgs.Length == 2)
                        {
                            String[] name = msgs[0].Split('=');
                            String[] value = msgs[1].Split('=');
                            AckNack(message, ProcessSet(name[1], value[1].Replace('%', ' ')), name[1].Replace('%',' '));
                        }
                    }

                    // Form "property=Name get"; a readable value is sent back as a property
                    // message, while an unknown or unreadable name gets a NACK.
                    if (message.Contains("get"))
                    {
                        String[] msgs = message.Split(' ');
                        if (msgs.Length == 2)
                        {
                            String[] name = msgs[0].Split('=');
                            Object? prp = ProcessGet(name[1].Replace('%',' '));
                            if (prp != null)
                            {
                                string value = Convert.ToString(prp);
                                PropertyToNetwork(name[1].Replace('%', ' '), value);
                            }
                            else
                            {
                                AckNack(message, false, name[1]);
                            }
                        }
                    }
                }
                else if (message.Contains("method="))
                {
                    // Form "method=Name args=a,b" or "args=void"; e.g. "args=1,%on" yields
                    // arguments "1" and "%on", and ProcessMethod turns '%' into a space.
                    if (message.Contains("args="))
                    {
                        String[] msgs = message.Split(' ');
                        if (msgs.Length == 2)
                        {
                            String[] name = msgs[0].Split('=');
                            String[] value = msgs[1].Split('=');
                            if (value[1].Equals("void"))
                                AckNack(message, ProcessMethod(name[1], new String[0]), String.Empty);
                            else
                                AckNack(message, ProcessMethod(name[1], value[1].Split(',')), String.Empty);
                        }
                    }
                }
            }
            else
            {
                // Unpaired state: only a set of FLDO_RemoteIp is acted on, and once that succeeds
                // later datagrams take the paired branch and the timer stops advertising.
                vm.ServiceLogHandler("FLDO> Connecting... " + message);
                if (message.Contains("property=FLDO_RemoteIp"))
                {
                    if (message.Contains("set="))
                    {
                        String[] msgs = message.Split(' ');
                        if (msgs.Length == 2)
                        {
                            String[] name = msgs[0].Split('=');
                            String[] value = msgs[1].Split('=');
                            AckNack(message, ProcessSet(name[1], value[1]), name[1]);

                            //Since we have a connection, we may as well tell the devise everything we know.
                            AdvertisePropertiesToNetwork();
                            // After pairing the peer receives a full list of exposed properties
                            // and methods.
                            AdvertiseMethodsToNetwork();
                        }
                    }
                }
            }
            // Re-arming after every datagram keeps exactly one receive outstanding.
            ArmReceiver();
        }

        internal void AdvertiseListener()
        {
            String message = "property=FLDO_EndPoint endPoint=" + vmMask.FLDO_EndPoint;
            client.Send(Encoding.ASCII.GetBytes(message), message.Length, remotePoint);
        }

        /// <summary>
        /// Replies "ACK " or "NACK " plus the original text; when a property name is given, its
        /// current value is echoed so the peer sees the state after success or failure.
        /// </summary>
        internal void AckNack(String msg, Boolean success, String property)
        {
            String message = String.Empty;
            if (!success)
            {
                message = "NACK " + msg;
                client.Send(Encoding.ASCII.GetBytes(message), message.Length, remotePoint);
                if (!property.Equals(String.Empty))
                    PropertyToNetwork(property, Convert.ToString(ProcessGet(property)));
            }
            else
            {
                message = "ACK " + msg;
                client.Send(Encoding.ASCII.GetBytes(message), message.Length, remotePoint);

                if (!property.Equals(String.Empty))
                    PropertyToNetwork(property, Convert.ToString(ProcessGet(property)));
            }
        }

        internal void AdvertisePropertiesToNetwork()
        {
            foreach (PropertyInfo pi in properties)
            {
                Object? o = ProcessGet(pi.Name);
                String val = Convert.ToString(o);
                // One line per exposed property, e.g. "PropertyInfo=Gain Getter=True
                // Setter=False".
                String message = "PropertyInfo=" + pi.Name + " Getter=" + pi.CanRead.ToString() + " Setter=" + pi.CanWrite.ToString();
                client.Send(Encoding.ASCII.GetBytes(message), message.Length, remotePoint);
            }
        }

        internal void AdvertiseMethodsToNetwork()
        {
            foreach(MethodInfo mi in methods) 
            {
                Object? o = ProcessGet(mi.Name);
                String val = Convert.ToString(o);

                String val2 = "";
                foreach (ParameterInfo p in mi.GetParameters())
                {
                    // Parameters (a, b) build "a,b,", trimmed to "a,b"; a method without
                    // parameters reports "void", the same token the receiver accepts for no
                    // arguments.
                    val2 = val2 + p.Name + ",";
                }
                val2 = val2.Equals("") ? "void" : val2;
                val2 = val2.Trim(',');

                String message = "MethodInfo=" + mi.Name + " Passes=" + val2;
                client.Send(Encoding.ASCII.GetBytes(message), message.Length, remotePoint);
            }
        }

        /// <summary>
        /// Spaces in name and value are encoded as '%', the inverse of the decoding in
        /// ReceiverFired; success means the sent byte count equals the message length.
        /// </summary>
        internal Boolean PropertyToNetwork(String name, String value)
        {
            Boolean success = false;
            name = name.Replace(' ', '%');
            value = value.Replace(' ', '%');
            String message = "property=" + name + " set=" + value;
            if (message.Length == client.Send(Encoding.ASCII.GetBytes(message), message.Length, remotePoint))
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// A value that Convert.ChangeType rejects yields null, which ProcessSet treats as failure.
        /// </summary>
        private Object? ConvertInput(PropertyInfo p, String value)
        {
            Object? o = null;
            Type t = p.PropertyType;
            try
            {
                o = Convert.ChangeType(value, t);
            }
            catch
            {

            }
            return o;
        }

        /// <summary>
        /// Besides Convert.ChangeType, integer text is accepted for the two enum parameter types,
        /// e.g. "2" becomes (PowerSupplyOnStates)2; other failures leave null.
        /// </summary>
        private Object? ConvertInput(ParameterInfo p, String value)
        {
            Object? o = null;
            Type t = p.ParameterType;
            try
            {
                o = Convert.ChangeType(value, t);
            }
            catch
            {
                if (t.Equals(typeof(PowerSupplyOnStates)))
                {
                    if (int.TryParse(value, out int n)) o = (PowerSupplyOnStates)n;
                }

                if (t.Equals(typeof(ConsumableTypes)))
                {
                    if (int.TryParse(value, out int n)) o = (ConsumableTypes)n;
                }
            }
            return o;
        }

        /// <summary>
        /// Returns null for an unknown name or a write-only property, as well as for a null value.
        /// </summary>
        internal Object? ProcessGet(String name)
        {
            Object? o =  null;
            PropertyInfo? p = properties.Find(X => X.Name.Equals(name));

            if (p != null)
            {
                if (p.CanRead)
                {
                    // The FLDO_ prefix selects the mask instance as target; every other name reads
                    // from vm.
                    if (name.StartsWith("FLDO_"))
                    {
                        o = p.GetValue(vmMask);
                    }
                    else
                        o = p.GetValue(vm);
                }
            }
            return o;
        }

        /// <summary>
        /// Succeeds only if the name is exposed, the property is writable and the text converts to
        /// its type.
        /// </summary>
        internal Boolean ProcessSet(String name, String value)
        {
            Boolean success = false;

            PropertyInfo? p = properties.Find(X => X.Name.Equals(name));

            if (p != null)
            {
                if (p.CanWrite)
                {
                    Object? o = ConvertInput(p, value);
                    if (o != null)
                    {
                        if (name.StartsWith("FLDO_"))
                        {
                            p.SetValue(vmMask, o);
                        }
                        else
                        {
                            p.SetValue(vm, o);
                        }

                        success = true;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// The argument count must equal the parameter count, and any argument that fails to
        /// convert aborts before invoking; the method's return value is discarded and success only
        /// means the call was made.
        /// </summary>
        internal Boolean ProcessMethod(String name, String[] args)
        {
            Boolean success = false;

            MethodInfo? p = methods.Find(X => X.Name.Equals(name));

            if (p != null)
            {
                ParameterInfo[] pis = p.GetParameters();
                if (pis.Length == args.Length)
                {
                    List<Object?> inputs = new List<Object?>();
                    for (int i = 0; i < pis.Length; i++)
                    {
                        inputs.Add(ConvertInput(pis[i], args[i].Replace('%',' ')));
                    }
                    // A single null input, such as unparseable enum text, rejects the whole call.
                    if (!inputs.Contains(null))
                    {
                        if (name.StartsWith("FLDO_"))
                        {
                            p.Invoke(vmMask, inputs.ToArray());
                        }
                        else
                        {
                            p.Invoke(vm, inputs.ToArray());
                        }
                        success = true;
                    }
                }
            }
            return success;
        }
    }
}
