/*
 * Joins the host to a machine bus through one network adapter and relays typed field values in
 * both directions. Configure starts a long-running task that waits until Registered is true, then
 * polls a discovery listener. It answers start datagrams with this host's MAC, IP, mask and
 * gateway, and passes activation datagrams to ProcessCLDActivateNode. An activation carrying the
 * local MAC opens the server connection as nrtC and subscribes the own product's readable fields
 * to the RoutedData handlers, which raise the DataIn actions. Activations from other MACs fill the
 * cut groups, and a later SERVER activation builds the sorted list, runs the registration
 * callbacks and wires each found product to UnicastHandler, which queues frames on nrtC. Send,
 * Request, Restart and Close work on the same nrtC, FoundCG and task state.
 */
using System;
using System.IO.Pipes;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using System.Threading;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Diagnostics;
using NordaRel;
using CutLincDiscovery;
using ZalteNex;
using GarlaZa;
using TelbeRix;
using System.Net.Http;

namespace CLClient
{
    /// <summary>
    /// Built only through the internal constructor, which configures the instance at once; the
    /// parameterless constructor is private and does nothing.
    /// </summary>
    internal class AMachineInterface   
    {
        #region Definitions
        /// <summary>
        /// Filled by GetLocalMac in Configure. A length of 6 means the adapter was found. It tells
        /// the own activation from others, and it is copied into start replies and the MAC frame.
        /// </summary>
        private byte[] localMAC;
        public PALOBJECTS PalType { get; set; }
        /// <summary>
        /// Null until an activation with the local MAC connects to its server. ConnectionLost and
        /// Close set it back to null. The null checks gate SERVER handling, outgoing queues and the
        /// own-node test in Send.
        /// </summary>
        public GarlaZa.CutLincConnection nrtC = null;
        /// <summary>
        /// Activations already handled, matched by MAC, so a node is added to a cut group only
        /// once. The own entry is replaced on each new own activation.
        /// </summary>
        private List<CLDActivateNode> FoundList = new List<CLDActivateNode>();
        private CLNetworkHelper clnh = new CLNetworkHelper();
        /// <summary>
        /// Parsed by threadDoWork to bind the discovery listener. It is replaced by the adapter IP
        /// only when the adapter reports a 6-byte MAC.
        /// </summary>
        private string localIPString = "0.0.0.0";
        private IPAddress serverAddress = new IPAddress(0);
        /// <summary>
        /// Recreated each time Configure starts a task. Its token goes to StartNew and is read by
        /// threadDoWork. Restart and Dispose cancel it.
        /// </summary>
        private CancellationTokenSource cts;
        /// <summary>
        /// A non-null value means a listener task is referenced. Configure refuses to start another
        /// while it is set, and Restart, Dispose and the faulted check clear it.
        /// </summary>
        private Task interfaceTask = null;
        /// <summary>
        /// Read by threadDoWork when it builds start replies, so the IP and gateway are looked up
        /// on the adapter named in the last starting Configure.
        /// </summary>
        private string adapter = "";

        #region Phantoms
        /// <summary>
        /// The default prints to the console, so logging works before a caller supplies its own
        /// action.
        /// </summary>
        public Action<string> ServiceLogAction { get; set; } = PhantomServiceLog;
        /// <summary>
        /// Raised for each own activation before the connection attempt. The default sleeps one
        /// second, which delays that attempt.
        /// </summary>
        public Action<CLDActivateNode> FoundNodeAction { get; set; } = PhantomAddFound;
        /// <summary>
        /// No default; every call site checks for null before raising it.
        /// </summary>
        public Action<EnumBusModes> ModeChangeAction { get; set; } = null;
        /// <summary>
        /// Receives error 11 when the server connection cannot be made and error 12 from
        /// ConnectionLost.
        /// </summary>
        public Action<SystemErrorMsg> MiErrorAction { get; set; }
        #endregion //End Action

        #region CL_MachineInterface_Actions
        /// <summary>
        /// Raised by RoutedDataU8 with the value, the product's cut group and its object type. The
        /// other nine work the same way for their types, and all default to PhantomDataAction.
        /// </summary>
        public Action<AbstractPalData<byte>, byte, PALOBJECTS> DataInByteAction { get; set; } = PhantomDataAction;
        public Action<AbstractPalData<sbyte>, byte, PALOBJECTS> DataInSByteAction { get; set; } = PhantomDataAction;
        public Action<AbstractPalData<ushort>, byte, PALOBJECTS> DataInUShortAction { get; set; } = PhantomDataAction;
        public Action<AbstractPalData<short>, byte, PALOBJECTS> DataInShortAction { get; set; } = PhantomDataAction;
        public Action<AbstractPalData<uint>, byte, PALOBJECTS> DataInUIntAction { get; set; } = PhantomDataAction;
        public Action<AbstractPalData<int>, byte, PALOBJECTS> DataInIntAction { get; set; } = PhantomDataAction;
        public Action<AbstractPalData<ulong>, byte, PALOBJECTS> DataInULongAction { get; set; } = PhantomDataAction;
        public Action<AbstractPalData<long>, byte, PALOBJECTS> DataInLongAction { get; set; } = PhantomDataAction;
        public Action<AbstractPalData<float>, byte, PALOBJECTS> DataInFloatAction { get; set; } = PhantomDataAction;
        public Action<AbstractPalData<double>, byte, PALOBJECTS> DataInDoubleAction { get; set; } = PhantomDataAction;
        #endregion 

        #region CL_MachineInterface_Properties    
        /// <summary>
        /// Groups is indexed by cutting group and filled by AddToCutGroups. SortedList is built on
        /// a SERVER activation and is used for every lookup by node.
        /// </summary>
        public FoundCutGroups  FoundCG { get; set; } = new FoundCutGroups();
        /// <summary>
        /// Set true after the first Configure pass even when the adapter was not found. While it is
        /// true, Configure calls Restart instead of starting a task.
        /// </summary>
        public bool Configured { get; private set; } = false;
        /// <summary>
        /// Set before the callbacks run, so a repeated SERVER activation does not run them again.
        /// Nothing in this class sets it back to false.
        /// </summary>
        private bool ProcessRegisterRequestsComplete = false;
        private string Adapter = "";
        /// <summary>
        /// Supplied by the caller and run once, in type order from byte to double, by
        /// ProcessRegisterRequests during the first handled SERVER activation.
        /// </summary>
        public Action ProcessByteRegistrations {get; set;} = null;
        public Action ProcessSByteRegistrations { get; set; } = null;
        public Action ProcessUShortRegistrations { get; set; } = null;
        public Action ProcessShortRegistrations { get; set; } = null;
        public Action ProcessUIntRegistrations { get; set; } = null;
        public Action ProcessIntRegistrations { get; set; } = null;
        public Action ProcessULongRegistrations { get; set; } = null;
        public Action ProcessLongRegistrations { get; set; } = null;
        public Action ProcessFloatRegistrations { get; set; } = null;
        public Action ProcessDoubleRegistrations { get; set; } = null;
        /// <summary>
        /// threadDoWork polls this every 100 ms and does not open the discovery listener until the
        /// caller sets it true.
        /// </summary>
        public Boolean Registered { get; set; } = false;
        #endregion

        #region ConstructionandDisposal
        private AMachineInterface() { }
        /// <summary>
        /// Calls Configure directly, so a listener task may already be running when construction
        /// returns.
        /// </summary>
        internal AMachineInterface(TaskScheduler ts=null, Action<string> serviceLogAction =null, string adapter="CutLinc", PALOBJECTS id = PALOBJECTS.GHMI)
        {
            Configure(ts, serviceLogAction, adapter, id);
        }
        /// <summary>
        /// Each call cycles the state. With Configured false, a pass starts the task if the adapter
        /// has a 6-byte MAC, then sets Configured and skips Restart. With Configured true, it calls
        /// Restart, which clears Configured and the task, so the next call starts a fresh listener.
        /// Example: call 1 starts the task, call 2 restarts, call 3 starts again.
        /// </summary>
        public void Configure(TaskScheduler ts = null, Action<string> serviceLogAction = null, string adapter = "CutLinc" , PALOBJECTS id = PALOBJECTS.GHMI )
        {
            bool reentryFlag = false;
            // PalType and Adapter are updated on every call, including one that only restarts.
            // PalType becomes the object type sent in start replies.
            PalType = id;
            Adapter = adapter;
            if (serviceLogAction != null)
            {
                ServiceLogAction = serviceLogAction;
            }
            // A faulted task is dropped and Configured cleared, so this same call falls through
            // and starts a new task instead of restarting.
            if(interfaceTask?.IsFaulted ?? false)
            {
                Console.WriteLine("!!!!!! Faulted Task !!!!!!!!");
                interfaceTask.Dispose();
                interfaceTask = null;
                Configured = false;
            }
            //verify that the Machine interface is available or has disconnected
            if (!Configured)
            {
                if (ts == null)
                    ts = TaskScheduler.Default;

                this.adapter = adapter;

                // Only the adapter's MAC length decides whether a task is started. Any other
                // length logs the failure but still marks the instance configured.
                localMAC = clnh.GetLocalMac(adapter);
                if (localMAC.Length == 6)
                {
                    localIPString = clnh.GetAdapterIP(adapter);
                    if (ts == null)
                        ts = TaskScheduler.Default;

                    // Must exist before StartNew, because threadDoWork reads cts.Token as its
                    // first step.
                    cts = new CancellationTokenSource();

                    if (interfaceTask == null)
                    {
                        // LongRunning fits the task, which blocks in sleep and polling loops for
                        // as long as the interface lives.
                        interfaceTask = Task.Factory.StartNew(() => threadDoWork(localIPString), cts.Token, TaskCreationOptions.LongRunning, ts);
                        ServiceLogAction(@"CutLinc Machine Interface Created.");
                    }
                    else
                    {
                        // Guards against a second listener while one is still referenced; a caller
                        // must Restart, Close or Dispose first.
                        throw new Exception("CutLinc> can not create interfaceTask, not null.");
                    }
                }
                else
                {
                    ServiceLogAction($"{adapter}, Network Not Available. Length = {localMAC.Length}");
                }
                // Set on both branches, so a missing adapter leaves no task but makes the next
                // Configure take the Restart path.
                Configured = true;
                // Marks that this call performed the start pass, so the Restart below is skipped
                // for it.
                reentryFlag = true;

              
            }
            // Reached only when Configured was already true and the task had not faulted.
            if (!reentryFlag)
            {
                Restart();
            }
        }
        /// <summary>
        /// Called by Restart and set as the client's ClosedAction. It reports error 12, then closes
        /// and clears nrtC so the next own activation reconnects. Until then, SERVER activations
        /// are ignored.
        /// </summary>
        private void ConnectionLost()
        {
            if (MiErrorAction != null)
            {
                MiErrorAction(new SystemErrorMsg { Id = 12,
                    Name = MI_ERR_TYPES.ERR_CL_CONNECT_FAILED.ToString(),
                    Info = @"",
                    Src = @"CLMI",
                    Module = @"",
                    obj = null });
            }
            if (nrtC != null)
            {
                nrtC.Close();
                nrtC = null;
            }
            if (ModeChangeAction != null)
                ModeChangeAction(EnumBusModes.CL_BM_NONOP);
            
        }

        /// <summary>
        /// Finds the product by node in SortedList. Before a SERVER activation builds that list,
        /// the null-conditional chain ends the call. The address must be below Access.Length and
        /// GetField must succeed at GetIndex(address). With the data check on, only a changed value
        /// is written and raised: stored 5, incoming 5 gives no callback, while incoming 7 is
        /// written and raised. With SkipDataCheck, every value is raised.
        /// </summary>
        private void RoutedDataU8(AbstractPalData<Byte> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if(product != null)
            { 
                // Rejects addresses beyond the product's access table before GetIndex and GetField
                // are called.
                if(data.address < product.Access.Length)
                { 
                AbstractPalData<byte> buff = new AbstractPalData<byte>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        // A changed value with the check enabled is written into the field object
                        // from GetField, then raised with the product's cut group and object type.
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInByteAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                        }
                        else
                        {
                            // Reached when the value is unchanged or the check is skipped. Only
                            // the skip case writes and raises, so an unchanged value with the
                            // check on is dropped.
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInByteAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same lookup, bounds check and change filter as RoutedDataU8, for sbyte fields, raising
        /// DataInSByteAction.
        /// </summary>
        private void RoutedDataS8(AbstractPalData<SByte> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if (product != null)
            {
                if (data.address < product.Access.Length)
                {
                    AbstractPalData<SByte> buff = new AbstractPalData<SByte>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInSByteAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                        }
                        else
                        {
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInSByteAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same filter as RoutedDataU8 for ushort fields, raising DataInUShortAction.
        /// </summary>
        private void RoutedDataU16(AbstractPalData<UInt16> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if (product != null)
            {
                if (data.address < product.Access.Length)
                {
                    AbstractPalData<UInt16> buff = new AbstractPalData<UInt16>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInUShortAction(data, product.CutGroup, (PALOBJECTS)product.Object);

                        }
                        else
                        {
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInUShortAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same filter as RoutedDataU8 for short fields, raising DataInShortAction.
        /// </summary>
        private void RoutedDataS16(AbstractPalData<Int16> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if (product != null)
            {
                if (data.address < product.Access.Length)
                {
                    AbstractPalData<Int16> buff = new AbstractPalData<Int16>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInShortAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                        }
                        else
                        {
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInShortAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same filter as RoutedDataU8 for uint fields, raising DataInUIntAction.
        /// </summary>
        private void RoutedDataU32(AbstractPalData<UInt32> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if (product != null)
            {
                if (data.address < product.Access.Length)
                {
                    AbstractPalData<UInt32> buff = new AbstractPalData<UInt32>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInUIntAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                        }
                        else
                        {
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInUIntAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same filter as RoutedDataU8 for int fields, raising DataInIntAction.
        /// </summary>
        private void RoutedDataS32(AbstractPalData<Int32> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if (product != null)
            {
                if (data.address < product.Access.Length)
                {
                    AbstractPalData<Int32> buff = new AbstractPalData<Int32>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInIntAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                        }
                        else
                        {
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInIntAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same filter as RoutedDataU8 for ulong fields, raising DataInULongAction.
        /// </summary>
        private void RoutedDataU64(AbstractPalData<UInt64> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if (product != null)
            {
                if (data.address < product.Access.Length)
                {
                    AbstractPalData<UInt64> buff = new AbstractPalData<UInt64>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInULongAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                        }
                        else
                        {
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInULongAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same filter as RoutedDataU8 for long fields, raising DataInLongAction.
        /// </summary>
        private void RoutedDataS64(AbstractPalData<Int64> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if (product != null)
            {
                if (data.address < product.Access.Length)
                {
                    AbstractPalData<Int64> buff = new AbstractPalData<Int64>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInLongAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                        }
                        else
                        {
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInLongAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same filter as RoutedDataU8 for float fields, raising DataInFloatAction. The comparison
        /// is exact floating-point inequality, so any bit change counts as new.
        /// </summary>
        private void RoutedDataF32(AbstractPalData<Single> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if (product != null)
            {
                if (data.address < product.Access.Length)
                {
                    AbstractPalData<Single> buff = new AbstractPalData<Single>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInFloatAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                        }
                        else
                        {
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInFloatAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same filter as RoutedDataU8 for double fields, raising DataInDoubleAction, again with
        /// exact inequality.
        /// </summary>
        private void RoutedDataF64(AbstractPalData<double> data)
        {
            AbstractPALProduct product = FoundCG?.SortedList?.Find(X => X.Node == data.node);
            if (product != null)
            {
                if (data.address < product.Access.Length)
                {
                    AbstractPalData<double> buff = new AbstractPalData<double>();
                    if (product.GetField((ushort)product.GetIndex(data.address), out buff))
                    {
                        if (buff.data != data.data && !product.SkipDataCheck)
                        {
                            buff.data = data.data;
                            DataInDoubleAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                        }
                        else
                        {
                            if (product.SkipDataCheck)
                            {
                                buff.data = data.data;
                                DataInDoubleAction(data, product.CutGroup, (PALOBJECTS)product.Object);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Its object first parameter lets this one method serve as the default for all ten typed
        /// DataIn actions. It prints the cut group, named node here, and the object type.
        /// </summary>
        private static void PhantomDataAction(object arg1, byte node, PALOBJECTS arg2)
        {
            Console.WriteLine("Phantom> Data " + node + " " + arg2.ToString());
        }
        private static void PhantomError(byte node, uint error)
        {
            while (true)
            {
                Console.WriteLine("Phantom> Error " + node + " " + error);
                Thread.Sleep(1000);
            }
        }
        private static void PhantomServiceLog(string s)
        {
            Console.WriteLine("Phantom> " + s);
        }
        /// <summary>
        /// Default FoundNodeAction; its one-second sleep runs on the discovery thread before each
        /// own-node connection.
        /// </summary>
        private static void PhantomAddFound(CLDActivateNode x)
        {
            Thread.Sleep(1000);
        }
        /// <summary>
        /// Matches the two-argument log callback given to the client, pattern buffer and product.
        /// The verbosity level is ignored and every message is forwarded.
        /// </summary>
        private void onServerLog(string s, VerL verbose)
        {
            if(ServiceLogAction!=null)
            {
                ServiceLogAction(s);
            }
        }
        private void onServerLog(string s)
        {
            if (ServiceLogAction != null)
            {
                ServiceLogAction(s);
            }
        }
        /// <summary>
        /// Repeats cancellation and disposal of the token and task until the task reports Canceled
        /// or one second passes, logging any exception each round. The task reference is cleared
        /// either way, so a later Configure can start a new one.
        /// </summary>
        public void Dispose()
        {
            if (interfaceTask != null)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                while (!interfaceTask.IsCanceled && sw.ElapsedMilliseconds < 1000)
                {
                    try
                    {
                        cts.Cancel();
                        cts.Dispose();
                        interfaceTask.Dispose();
                    }
                    catch (Exception e)
                    {
                        onServerLog(e.ToString(), VerL.VerboseAll);
                    }
                }
                interfaceTask = null;
            }
        }
        #endregion

        /// <summary>
        /// Forwards to the factory's registration check with the object, address and ILK type
        /// unchanged.
        /// </summary>
        public void CheckRegistration(PALOBJECTS ObjectId, UInt16 address, ENUM_ILK type)
        {
            CLPALFactory.CheckRegistration(ObjectId, address, type);
        }
        /// <summary>
        /// Cleanly tear down.
        /// </summary>
        public void Close()
        {
            // The listener is stopped first, so no activation can rebuild nrtC while the
            // connection is torn down.
            Dispose();
            // The connection is taken into a local and nrtC cleared before Close, so code that
            // checks nrtC treats it as gone from that point.
            GarlaZa.CutLincConnection conn = nrtC;
            nrtC = null;
            conn?.Close();
        }
        /// <summary>
        /// Cleanly tear down, clean up cutiongroups, wait for reconnect.
        /// </summary>
        public void Restart()
        {
            // Clearing Configured and the task reference lets the next Configure start a fresh
            // listener. Cancelling the token ends the running loop at its next check.
            Configured = false;
            cts?.Cancel();
            interfaceTask = null;
            // Closes and clears nrtC and reports error 12 and NONOP. FoundList and the cut groups
            // are kept and reused on reconnect.
            ConnectionLost();
        }
        /// <summary>
        /// Retreive ILK type (ENUM_ILK) based on input
        /// </summary>
        /// <param name="pal">LcDotNS2.DTOs.PALOBJECT</param>
        /// <param name="address">PAL Field independant of ILK type (UInt16)</param>
        /// <returns>info</returns>
        public ENUM_ILK GetIlkType(PALOBJECTS pal, ushort address)
        {
            // CL_EOE is returned when no found product has the requested object type.
            ENUM_ILK retVal = ENUM_ILK.CL_EOE;
            // Takes the first product in SortedList with a matching object byte, so SortedList
            // must already be built by a SERVER activation.
            AbstractPALProduct product = FoundCG.SortedList.Find(X => X.Object == (byte)pal);
            if(product!=null)
            {
                retVal = product.GetILK(address);
            }
            return retVal;
        }
        /// <summary>
        /// Recipient of assigned node number.
        /// </summary>
        /// <returns>byte</returns>
        public byte GetAssignedNode()
        {
            // 255 stands for no connection; otherwise the node assigned by the own activation is
            // returned.
            if (nrtC != null)
                return nrtC.Node;
            return 255;
        }

        
        private void BwDiscovery_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Only logs; it has no effect on the discovery task's state.
            ServiceLogAction("Discovery Thread Stopped.");
        }
    
        /// <summary>
        /// Runs the caller's registration callbacks once, from byte to double, skipping any left
        /// null. It is called from SERVER handling after SortedList has been built.
        /// </summary>
        private void ProcessRegisterRequests()
        {
            if (!ProcessRegisterRequestsComplete)
            {
                ProcessRegisterRequestsComplete = true;//block reentry
                if (ProcessByteRegistrations != null)
                    ProcessByteRegistrations();
                if (ProcessSByteRegistrations != null)
                    ProcessSByteRegistrations();
                if (ProcessUShortRegistrations != null)
                    ProcessUShortRegistrations();
                if (ProcessShortRegistrations != null)
                    ProcessShortRegistrations();
                if (ProcessUIntRegistrations != null)
                    ProcessUIntRegistrations();
                if (ProcessIntRegistrations != null)
                    ProcessIntRegistrations();
                if (ProcessULongRegistrations != null)
                    ProcessULongRegistrations();
                if (ProcessLongRegistrations != null)
                    ProcessLongRegistrations();
                if (ProcessFloatRegistrations != null)
                    ProcessFloatRegistrations();
                if (ProcessDoubleRegistrations != null)
                    ProcessDoubleRegistrations();

            }
        }
        /// <summary>
        /// Packs node, address and ILK into a T-frame with the serialized byte value and queues it
        /// on the client's output stream. Without a live client the write is dropped silently.
        /// </summary>
        private void UnicastHandler(AbstractPalData<byte> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Same framing and queueing as the byte overload, for sbyte values.
        /// </summary>
        private void UnicastHandler(AbstractPalData<sbyte> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Same framing and queueing as the byte overload, for ushort values.
        /// </summary>
        private void UnicastHandler(AbstractPalData<ushort> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Same framing and queueing as the byte overload, for short values.
        /// </summary>
        private void UnicastHandler(AbstractPalData<short> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Same framing and queueing as the byte overload, for uint values.
        /// </summary>
        private void UnicastHandler(AbstractPalData<uint> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Same framing and queueing as the byte overload, for int values.
        /// </summary>
        private void UnicastHandler(AbstractPalData<int> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Same framing and queueing as the byte overload, for ulong values.
        /// </summary>
        private void UnicastHandler(AbstractPalData<ulong> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Same framing and queueing as the byte overload, for long values.
        /// </summary>
        private void UnicastHandler(AbstractPalData<long> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Same framing and queueing as the byte overload, for float values.
        /// </summary>
        private void UnicastHandler(AbstractPalData<float> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Same framing and queueing as the byte overload, for double values.
        /// </summary>
        private void UnicastHandler(AbstractPalData<double> data)
        {
            CLDataTFrame flip = new CLDataTFrame
            {
                Node = data.node,
                Address = data.address,
                Ilk = data.ilk
            };
            if (nrtC?.Client != null)
                nrtC.Client.OutputStreamQueue.Enqueue(flip.toStream(data.data));
        }
        /// <summary>
        /// Creates a product for the node's object type and files it under its cutting group. An
        /// unknown type, a group index past Groups, or a null group slot drops the product.
        /// Example: CuttingGroup 3 with four groups is added, but with three groups it is lost.
        /// </summary>
        private void AddToCutGroups(CLDActivateNode clad)
        {
            AbstractPALProduct product = CLPALFactory.GenerateNewProduct(clad.ObjectType);
            if (product != null)
            {
                product.Node = (byte)clad.RTNode;
                product.CutGroup = clad.CuttingGroup;
                if (clad.CuttingGroup < FoundCG.Groups.Count() && FoundCG.Groups[clad.CuttingGroup] != null)
                    FoundCG.Groups[clad.CuttingGroup].Add(product);
            }
        }
        /// <summary>
        /// RTU found threadspace
        /// </summary>
        private void ProcessCLDActivateNode(CLDActivateNode clad)
        {
            // The local MAC decides the branch, so the own node never enters FoundList through the
            // foreign path.
            if (!clad.MACAddress.SequenceEqual(localMAC))
            {
                // Reads SkipDataCheck from the own PAL, so it is ignored until the own-node
                // activation has built nrtC.
                if (clad.ObjectType == PALOBJECTS.SERVER)
                {
                    if (nrtC == null)
                        return;

                    // The sorted list must exist before the registration callbacks and the loop
                    // below, as both work from it.
                    FoundCG.GenerateSortList();
                    // Copies the own PAL's flag, which is false after connecting, to every found
                    // product.
                    FoundCG.SkipDataCheckAll = nrtC.PAL.SkipDataCheck;
                    ProcessRegisterRequests();
                    FoundCG.GeneratePowerSupplyList(2);
                    FoundCG.GeneratePowerSupplyList(6);
                    FoundCG.GeneratePowerSupplyList(7);
                    FoundCG.GenerateGasConsoleLilst(1);

                    // Gives each found product the ten UnicastHandler overloads; overload
                    // resolution matches each to the delegate type it fills. Field writes on these
                    // products can then leave through nrtC.
                    foreach (AbstractPALProduct element in FoundCG.SortedList)
                    {
                        element.RegisterUnitcastActions(UnicastHandler, UnicastHandler, UnicastHandler, UnicastHandler, UnicastHandler,
                                                        UnicastHandler, UnicastHandler, UnicastHandler, UnicastHandler, UnicastHandler);
                    }
                }
                else
                {
                    // Only the first activation per MAC is kept. A later one from the same MAC,
                    // even with another node or group, is ignored.
                    if (FoundList.Find(X => clad.MACAddress.SequenceEqual(X.MACAddress)) == null)
                    {
                        FoundList.Add(clad);
                        AddToCutGroups(clad);
                    }
                }
            }
            else
            {
                if (nrtC == null)
                {
                    // A new product is built per connection, so field values of an earlier session
                    // are not carried over.
                    AbstractPALProduct product = CLPALFactory.GenerateNewProduct(clad.ObjectType);
                    CutLincPatternBuffer lcpb = new CutLincPatternBuffer();
                    CutLincClient cl = new CutLincClient();
                    // The server address comes from the datagram, not from the field of the same
                    // name.
                    IPAddress serverAddress = new IPAddress(clad.ServerAddress);

                    product.RemoveAllPhantomActions();
                    product.Node = (byte)clad.RTNode;
                    // After ConnectionLost the own entry of the last session is replaced, as its
                    // product still holds that session's values.
                    CLDActivateNode last = FoundList.Find(X => X.MACAddress.SequenceEqual(localMAC));
                    if (last != null)
                    {
                        FoundList.Remove(last);
                        // Strips the old product from every group by its former node and cut
                        // group; null group slots are skipped.
                        Array.ForEach(FoundCG.Groups, G => G?.RemoveAll(X => X.Node == last.RTNode && X.CutGroup == last.CuttingGroup));
                    }
                    // The own node is recorded and FoundNodeAction raised before the connection is
                    // tried, so both happen even if Connect fails.
                    FoundList.Add(clad);
                    AddToCutGroups(clad);
                    FoundNodeAction?.Invoke(clad);
                    // Connects to the server named in this activation on a fixed port; the rest of
                    // setup runs only when that succeeds.
                    if ( cl.Connect(serverAddress.ToString(), 48548))
                    { 
                        cl.OnServerLogAction = onServerLog; //redirec
                        lcpb.OnServerLogAction = onServerLog;
                        product.OnServerLogAction = onServerLog;
                        // Wraps client, pattern buffer and product. From here nrtC is non-null,
                        // and SERVER activations and Send start using it.
                        nrtC = new CutLincConnection(cl, lcpb, product);

                        nrtC.Client.OnServerLogAction = onServerLog;
                        nrtC.PAL.OnServerLogAction = onServerLog;
                        
                        nrtC.Node = (byte)clad.RTNode;
                        // Turns the change filter on for the own PAL; the next SERVER activation
                        // copies this to every found product.
                        nrtC.PAL.SkipDataCheck = false;
                        // Routes own-PAL traffic to the ten RoutedData handlers, which forward to
                        // the DataIn actions.
                        nrtC.PAL.RegisterRouteAction(RoutedDataU8, RoutedDataS8, RoutedDataU16, RoutedDataS16, RoutedDataU32,
                                                     RoutedDataS32, RoutedDataU64, RoutedDataS64, RoutedDataF32, RoutedDataF64);

                        // Lets writes on the own PAL be queued to the server as T-frames.
                        nrtC.PAL.RegisterUnitcastActions(UnicastHandler, UnicastHandler, UnicastHandler, UnicastHandler, UnicastHandler,
                                                         UnicastHandler, UnicastHandler, UnicastHandler, UnicastHandler, UnicastHandler);
                        // Subscribes every field whose access includes R to the handler matching
                        // its type. Example: an access of R|W ANDed with R gives R and is
                        // registered, while W alone is skipped. Types other than the ten frames
                        // are left out.
                        for (ushort index = 0; index < product.AbstractPALLength; index++)
                        {
                            //verify if we can automaticly subscribe
                            switch (product.FieldLut[index].Type)
                            {
                                case ENUM_ILK.CL_TU8_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataU8);
                                    }
                                    break;
                                case ENUM_ILK.CL_TS8_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataS8);
                                    }
                                    break;
                                case ENUM_ILK.CL_TU16_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataU16);
                                    }
                                    break;
                                case ENUM_ILK.CL_TS16_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataS16);
                                    }
                                    break;
                                case ENUM_ILK.CL_TU32_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataU32);
                                    }
                                    break;
                                case ENUM_ILK.CL_TS32_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataS32);
                                    }
                                    break;
                                case ENUM_ILK.CL_TU64_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataU64);
                                    }
                                    break;
                                case ENUM_ILK.CL_TS64_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataS64);
                                    }
                                    break;
                                case ENUM_ILK.CL_TF32_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataF32);
                                    }
                                    break;
                                case ENUM_ILK.CL_TF64_FRAME:
                                    if ((product.Access[index] & FieldAccess.R) == FieldAccess.R)
                                    {
                                        product.Register(index, RoutedDataF64);
                                    }
                                    break;
                            }
                        }
                        // Set only after setup, so a close of this client runs ConnectionLost.
                        cl.ClosedAction = ConnectionLost;
                        //Send the Mac address to complete the log with the server for profiling.
                        CLMacFrame mac = new CLMacFrame();

                        if (nrtC?.Client != null)
                            nrtC.Client.OutputStreamQueue.Enqueue(mac.toStream(localMAC));

                        // Marked synced only after the subscriptions and MAC frame are in place.
                        product.Synced = true;


                        // Field 27 is set to 1 one second after connecting, and PREOP_NRT is then
                        // reported.
                        Thread.Sleep(1000);
                        product.UpdateField(27, ( sbyte) 1);
                        if (ModeChangeAction != null)
                            ModeChangeAction(ZalteNex.EnumBusModes.CL_BM_PREOP_NRT);
                       
                    }
                    else
                    {
                        // nrtC stays null, so the next activation with the local MAC tries the
                        // connection again.
                        MiErrorAction?.Invoke(new SystemErrorMsg
                        {
                            
                            Id = 11,
                            Name = MI_ERR_TYPES.ERR_CL_CONNECT_FAILED.ToString(),
                            Info = @"",
                            Src = @"CLMI",
                            Module = cl.ToString(),
                            obj = null
                        });
                    }
                }
                else
                {
                    // Already connected: an own activation only re-checks field 27 while the
                    // socket reports connected.
                    if (nrtC?.Client != null && nrtC.Client.Client.Connected)
                    {
                        AbstractPalData<sbyte>  rec = new AbstractPalData<sbyte>();
                        
                        nrtC.PAL.GetField((ushort)nrtC.PAL.GetIndex(27), out rec);

                        // A value below 1 gets the same one-second pause, write of 1 and PREOP_NRT
                        // report as the first connection.
                        if (rec.data< 1)
                        {
                            Thread.Sleep(1000);
                            nrtC.PAL.UpdateField(27,  (sbyte)1);
                            if (ModeChangeAction != null)
                                ModeChangeAction(ZalteNex.EnumBusModes.CL_BM_PREOP_NRT); // Routing no longer supported. Use this to spike discovery.

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Waits for Registered, binds a discovery listener to the adapter IP and polls its input
        /// queue once per millisecond until the token is cancelled. An invalid IP string ends the
        /// method without listening. Any exception in the loop is logged and ends it, and the
        /// listener is closed either way.
        /// </summary>
        private void threadDoWork(object e)
        {
            // The token is read once, so a later Configure that replaces cts does not affect this
            // loop.
            CancellationToken token = cts.Token;
            while (!Registered)
            {
                Thread.Sleep(100);
            }
            string z = (string) e;
            IPAddress address = null;
            if (IPAddress.TryParse(z, out address))
            {
                CLDiscoveryListener cldl = new CLDiscoveryListener(address);
                cldl.OnServerLogAction = onServerLog; //redirect
                byte[] packet = new byte[1500];
                try
                {
                    while (!token.IsCancellationRequested)
                    {
                        if (cldl.InputPacketQueue.TryDequeue(out packet))
                        {
                            // The first byte of each datagram selects its type; unknown types are
                            // ignored.
                            switch (packet[0])
                            {
                                case (byte) ENUM_ILK.CLD_ACTIVATE_DATAGRAM:
                                    CLDActivateNode da = new CLDActivateNode();
                                    da.Compile(packet);
                                    ProcessCLDActivateNode(da);
                                    break;
                                case (byte) ENUM_ILK.CLD_START_DATAGRAM:
                                    // localMAC has six bytes here, because Configure starts this
                                    // task only in that case.
                                    CLDNodeDatagram dr = new CLDNodeDatagram
                                    {
                                        MACAddress = {[0] = localMAC[0],
                                            [1] = localMAC[1],
                                            [2] = localMAC[2],
                                            [3] = localMAC[3],
                                            [4] = localMAC[4],
                                            [5] = localMAC[5]},
                                        IPAddress = address.GetAddressBytes()
                                    };
                                    CLNetworkHelper clnh = new CLNetworkHelper();
                                    // The IP is read fresh from the adapter, replacing the
                                    // listener address set just above.
                                    dr.IPAddress = IPAddress.Parse(clnh.GetAdapterIP(adapter)).GetAddressBytes();
                                    // Mask and DHCP state are taken from the listener's bound
                                    // local endpoint.
                                    dr.IPSubnetMask = clnh.GetIPv4Mask(cldl.Client.Client.LocalEndPoint);
                                    dr.IPGateWay = IPAddress.Parse(clnh.GetGateWayIP(adapter)).GetAddressBytes();
                                    dr.ObjectType = PalType;
                                    dr.RTEnabled = false;
                                    dr.DHCPEnabled = clnh.IsDhcpEnabled(cldl.Client.Client.LocalEndPoint);
                                    dr.CuttingGroup = 0;        //NRT always cutting group 0
                                    dr.RTNode = 31;
                                    dr.RTEnabled = false;
                                    // The reply goes out through the listener's output queue, not
                                    // the server connection.
                                    cldl.OutputPacketQueue.Enqueue(dr.StreamDatagram());
                                    break;

                                // Accepted but not acted on.
                                case (byte) ENUM_ILK.CLD_NODE_RECONFIGURE:
                                    break;
                            }
                        }
                        // Keeps the polling loop from spinning a core when the queue is empty.
                        Thread.Sleep(1);
                    }
                }
                catch (Exception e1)
                {
                    if (ServiceLogAction != null)
                        ServiceLogAction(e1.ToString());
                }
                // Runs after a cancel or a caught exception, so the listener is released on both
                // paths.
                cldl.Close();
            }
        }
        #endregion
        #region PublicInterface
        /// <summary>
        /// Folds the three FL power-supply types into FLPS so they compare equal; every other type
        /// is returned as is. Example: FL300 becomes FLPS.
        /// </summary>
        public  PALOBJECTS UnifyFLPS( PALOBJECTS pal)
        {
            switch (pal)
            {
                case PALOBJECTS.FL170:
                case PALOBJECTS.FL300:
                case PALOBJECTS.FL450:
                    {
                        return PALOBJECTS.FLPS;
                    }
                default:
                    {
                        return pal;
                    }
            }
        }


        /// <summary>
        /// Searches only the given cut group, comparing unified types, so FL300 matches an FL450
        /// product. The field's T-frame ILK is mapped to the matching Q-frame ILK and a query is
        /// queued for that node and address. An empty group does nothing, and cutGroup must index a
        /// non-null slot of Groups.
        /// </summary>
        public void Request(PALOBJECTS obj, ushort address, byte cutGroup)
        {
            obj = UnifyFLPS(obj);

            if (FoundCG.Groups[cutGroup].Count > 0)
            {
                AbstractPALProduct product = FoundCG.Groups[cutGroup].Find(X => (byte)UnifyFLPS((PALOBJECTS)X.Object) == (byte)obj);
                if (product != null)
                {
                    CLDataQFrame q = new CLDataQFrame();

                    // The ILK comes from the product's field table. Only the ten T-frame types
                    // produce a query; any other type is logged.
                    switch (product.GetILK(address))
                    {
                        case ENUM_ILK.CL_TU8_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QU8_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QU8_FRAME));
                            break;
                        case ENUM_ILK.CL_TS8_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QS8_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QS8_FRAME));
                            break;
                        case ENUM_ILK.CL_TU16_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QU16_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QU16_FRAME));
                            break;
                        case ENUM_ILK.CL_TS16_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QS16_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QS16_FRAME));
                            break;
                        case ENUM_ILK.CL_TU32_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QU32_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QU32_FRAME));
                            break;
                        case ENUM_ILK.CL_TS32_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QS32_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QS32_FRAME));
                            break;
                        case ENUM_ILK.CL_TU64_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QU64_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QU64_FRAME));
                            break;
                        case ENUM_ILK.CL_TS64_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QS64_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QS64_FRAME));
                            break;
                        case ENUM_ILK.CL_TF32_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QF32_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QF32_FRAME));
                            break;
                        case ENUM_ILK.CL_TF64_FRAME:
                            q.Address = address;
                            q.Ilk = ENUM_ILK.CL_QF64_FRAME;
                            q.Node = product.Node;
                            if (nrtC?.Client != null)
                                nrtC.Client.OutputStreamQueue.Enqueue(q.toStream(ENUM_ILK.CL_QF64_FRAME));
                            break;
                        default:
                            if (ServiceLogAction != null)
                                ServiceLogAction("MI> Requested Address no found.");
                            break;
                    }

                }
                else
                {
                    // Logged when the group has products but none of the unified type.
                    if (ServiceLogAction != null)
                        ServiceLogAction("MI> FAULT! object not found. " + obj + ":" + address + ":" + cutGroup);
                }
            }
        }

        /// <summary>
        /// Without a connection, the lifted comparison with a null node is false, so the value goes
        /// to SortedList. A node matching nothing there is dropped.
        /// </summary>
        public void Send(AbstractPalData<byte> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);

            }
            else
            {
                FoundCG.SortedList.Find(X => X.Node == data.node)?.UpdateField(data.address, data.data);
            }
        }

        /// <summary>
        /// Unlike the other overloads, it skips the search when SortedList has not been built yet.
        /// </summary>
        public void Send(AbstractPalData<sbyte> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);
            }
            else
            {
                if (FoundCG.SortedList != null)
                {
                    AbstractPALProduct product = FoundCG.SortedList.Find(X => X.Node == data.node);
                    product?.UpdateField(data.address, data.data);
                }
            }
        }

        /// <summary>
        /// Same routing as the byte overload, for ushort values.
        /// </summary>
        public void Send(AbstractPalData<ushort> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);
            }
            else
            {
                FoundCG.SortedList.Find(X => X.Node == data.node)?.UpdateField(data.address, data.data);
            }
        }

        /// <summary>
        /// Same routing as the byte overload, for short values.
        /// </summary>
        public void Send(AbstractPalData<short> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);
            }
            else
            {
                FoundCG.SortedList.Find(X => X.Node == data.node)?.UpdateField(data.address, data.data);
            }
        }

        /// <summary>
        /// Same routing as the byte overload, for uint values.
        /// </summary>
        public void Send(AbstractPalData<uint> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);
            }
            else
            {
                FoundCG.SortedList.Find(X => X.Node == data.node)?.UpdateField(data.address, data.data);

            }
        }

        /// <summary>
        /// Same routing as the byte overload, for int values.
        /// </summary>
        public void Send(AbstractPalData<int> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);
            }
            else
            {
                FoundCG.SortedList.Find(X => X.Node == data.node)?.UpdateField(data.address, data.data);
            }
        }

        /// <summary>
        /// Same routing as the byte overload, for ulong values.
        /// </summary>
        public void Send(AbstractPalData<ulong> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);
            }
            else
            {
                FoundCG.SortedList.Find(X => X.Node == data.node)?.UpdateField(data.address, data.data);
            }
        }

        /// <summary>
        /// Same routing as the byte overload, for long values.
        /// </summary>
        public void Send(AbstractPalData<long> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);
            }
            else
            {
                FoundCG.SortedList.Find(X => X.Node == data.node)?.UpdateField(data.address, data.data);
            }
        }
        /// <summary>
        /// Same routing as the byte overload, for float values.
        /// </summary>
        public void Send(AbstractPalData<float> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);
            }
            else
            {
                FoundCG.SortedList.Find(X => X.Node == data.node)?.UpdateField(data.address, data.data);
            }
        }

        /// <summary>
        /// Same routing as the byte overload, for double values.
        /// </summary>
        public void Send(AbstractPalData<double> data)
        {
            if (data.node == nrtC?.Node)
            {
                nrtC.PAL.UpdateField(data.address, data.data);
            }
            else
            {
                FoundCG.SortedList.Find(X => X.Node == data.node)?.UpdateField(data.address, data.data);
            }
        }

        #endregion
    }
}
