/*
 * Connects the ACM message queue of a BurnyAcmHandler to the VM's cut-chart selection, and sends
 * chart-derived height-control values to one or two serial servers. The constructor opens two
 * shared-memory areas and starts each serial link on its own thread, according to option bits in
 * an INI file. It also starts a loop that takes queued ACM messages to the form's thread. Setting
 * messages are buffered in msg until a LOAD_PLASMA_SETTINGS message arrives. Its task applies them
 * in a fixed order, compares the result with the VM's chart, then calls SetAllParameters, purges
 * or releases the start hold. TransmitHeightControlParameters packs the marking or cutting chart
 * into INOVA_PARAMS and sends them on HeightControlThread, and CloseBurnyHandler frees the memory,
 * stops the threads and disconnects the servers.
 */
using BILSERIALSVRLib;
using BVHCServerLib;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace SyveNia
{
    [ComVisible(false)]
    public class BurnyApi
    {
        /// <summary>
        /// WM_USER is 0x0400 (1024), so the three messages below are 1328, 1329 and 1330; the error
        /// and feedrate ones are posted to the window handle given to NotifyBurnyError and
        /// NotfiyBurnyFeedrateChanged.
        /// </summary>
        public const uint WM_USER = 0x0400;
        public const uint WM_PLASMA_RETURN = (WM_USER + 304);
        public const uint WM_PLASMA_ERROR = (WM_USER + 305);
        public const uint WM_PLASMA_FEEDRATE = (WM_USER + 306);

        /// <summary>
        /// Milliseconds slept between ReadRequest polls in BurnySendInovaParams, and once after the
        /// mask change in BurnySendInovaParamsToSmartHC.
        /// </summary>
        private const int ACM_LOOP_TIME = 10;

        public CLClient.FineLineAVM VM;
        public Form1 mf;
        /// <summary>
        /// Both callbacks must be non-null, since ProcessMessage calls them directly for
        /// POWER_SUPPLY_ON, POWER_SUPPLY_OFF and PERFORM_GAS_PURGE.
        /// </summary>
        private Action<bool> PowerSupplyControl;
        private Action ExecutePurge;

        public BurnyAcmHandler BurnyAcm;

        private Thread ProcessBurnyAcmQueue; //a thread to process the Queue behind the ACM script
        /// <summary>
        /// Runs one BurnySendInovaParams or BurnySendInovaParamsToSmartHC call at a time;
        /// TransmitHeightControlParameters replaces it and CloseBurnyHandler aborts it.
        /// </summary>
        private Thread HeightControlThread;

        /// <summary>
        /// Static, so every instance shares the servers and their tokens; each is created on its
        /// own thread in InitializeBurnyServers and stays null if its option is off or its setup
        /// throws.
        /// </summary>
        public static CNCinner BILServer;
        public static CNCbvhc BvhcServer;

        /// <summary>
        /// COM port number for the BILServer link; it stays 1 unless the BURNY_IL ini supplies a
        /// non-empty value.
        /// </summary>
        public static int BurnySerialPort = 1;
        /// <summary>
        /// Tokens stay -1 until InitSerialPort sets a non-negative one; every send and disconnect
        /// checks for &gt;= 0 first.
        /// </summary>
        public static int BILToken = -1;
        public static int BILToken2 = -1;

        /// <summary>
        /// Masks tested against the hex value of optionsHexString: bit 27 is 0x08000000 and bit 12
        /// is 0x1000.
        /// </summary>
        public const uint BURNY_SMARTHC_OPTION = (1 << 27);
        public const uint BURNY_FL300_OPTION = (1 << 12);

        /// <summary>
        /// Only its size is used here, to size the EC1 shared-memory area in the constructor.
        /// </summary>
        public static CAP_ECHO_ENDPOINTS CAPEchoEndpoints;
        public Action<System.Collections.Generic.List<string>> NormalThicknessHandler {get; set; }

        /// <summary>
        /// Null until other code assigns it; IsBurnyChartValid gates UpdateSharedMemory and
        /// TransmitHeightControlParameters on it, while the values sent come from the marking and
        /// cutting adapters below.
        /// </summary>
        public BurnyChartAdapter BurnyChart;
        public BurnyChartAdapter BurnyMarkingChart = new BurnyChartAdapter();
        public BurnyChartAdapter BurnyCuttingChart = new BurnyChartAdapter();

        /// <summary>
        /// Static, so all instances write the same mapped areas, and CloseBurnyHandler disposes
        /// both for every instance.
        /// </summary>
        private static SharedMem BurnySharedMem = new SharedMem();
        private static SharedMem CAPEchoMem = new SharedMem();
        public EchoCapDaemon ecd;

        /// <summary>
        /// Win32 PostMessage queues the message and returns without waiting for the target window
        /// to handle it.
        /// </summary>
        [DllImport("User32", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hwnd, uint Msg, uint wParam, uint lParam);

        private string MarkingShieldGas = "";
        private string MarkingPlasmaGas = "";
        private string Material = "";

        //FL300
        private ushort[] thicknessFloat = new ushort[2];
        /// <summary>
        /// thicknessFloat holds the two 16-bit words sent as SET_THICKNESS_FH and SET_THICKNESS_FL;
        /// the load task copies their bytes into thicknessFP to rebuild a float.
        /// </summary>
        private float[] thicknessFP = new float[2];
        /// <summary>
        /// Paired lists filled by ConvertFlpThicknessToDouble: the load task and ConvertMilsToFlp
        /// match a number in ThicknessesAsDouble, then read the string at the same index to get the
        /// chart's own thickness text.
        /// </summary>
        private System.Collections.Generic.List<double> ThicknessesAsDouble = new System.Collections.Generic.List<double>();
        private System.Collections.Generic.List<string> ThicknessesAsString = new System.Collections.Generic.List<string>();
        //

        private bool ApcDispince = false;
        /// <summary>
        /// Thickness, Current, Material and MarkingGases hold the values requested over ACM; each
        /// load starts them from the VM's chart and compares them back to it.
        /// </summary>
        private string Thickness = "";
        private string DisplayThickness;
        private string Current = "";
        private string MarkingGases = "";
        /// <summary>
        /// True for marking, false for cutting; SET_PLASMA_GAS and SET_SHIELD_GAS only change
        /// MarkingGases while it is true.
        /// </summary>
        private bool Process;

        /// <summary>
        /// Reset to 0 by every load, so a pressure that was not resent in that load is skipped by
        /// PushOverrides.
        /// </summary>
        private double PlasmaPressure = 0.0;
        private double ShieldPressure = 0.0;

        /// <summary>
        /// Settings that arrive outside a load. A bag keeps no order, so when two messages of one
        /// kind are buffered, the one the load task takes last is the one applied.
        /// </summary>
        private ConcurrentBag<AcmMessage> msg = new ConcurrentBag<AcmMessage>();     //stored messages that are receieved after set all

        /// <summary>
        /// Last error state posted by NotifyBurnyError; it starts false, so a first call with false
        /// posts nothing.
        /// </summary>
        private bool IsError = false;

        /// <summary>
        /// Optional; invoked with true when a load ends in a chart error.
        /// </summary>
        public Action<bool> UpdateError = null;

        /// <summary>
        /// The steps must keep this order: VM is assigned before BurnyAcm and the EchoCapDaemon
        /// read its ServiceLogHandler, and the chart adapters made by field initializers already
        /// exist when InitializeBurnyServers writes their flags.
        /// </summary>
        public BurnyApi(CLClient.FineLineAVM vm, Form1 mf, Action<bool> powerSupplyControl, Action executePurge)
        {
            PowerSupplyControl = powerSupplyControl;
            ExecutePurge = executePurge;
            VM = vm;
            this.mf = mf;
            BurnySharedMem.CreateMem();

            // EC1 is sized to CAP_ECHO_ENDPOINTS; UsingFL300 = 1 and ProhibitStart = 0 are the
            // same values ClearStartHold writes later.
            CAPEchoMem.CreateMem("EC1", Marshal.SizeOf(CAPEchoEndpoints));
            CAPEchoMem.UsingFL300 = 1;
            CAPEchoMem.ProhibitStart = 0;
            //Initialize Burny Servers
            InitializeBurnyServers();

            BurnyAcm = new BurnyAcmHandler();
            BurnyAcm.ServiceLogHandler = VM.ServiceLogHandler;
            // The loop thread runs until CloseBurnyHandler aborts it or an exception ends it.
            ProcessBurnyAcmQueue = new Thread(ExecuteBurnyAcmHandlerLoop);
            ProcessBurnyAcmQueue.Start();
            CreateCapBypass();
        }

        private void CreateCapBypass() {
            // The daemon owns ecd.CapBypass, which ProcessGangOfSevenMatch writes, and
            // EchoDaemonThread, which CloseBurnyHandler aborts.
            ecd = new EchoCapDaemon(VM.ServiceLogHandler);
        }
        
        /// <summary>
        /// Rebuilds both thickness lists from every loaded chart whose material equals the Material
        /// field and whose amp rating equals AmpRaiting. It takes records only from unit blocks
        /// whose UnitsClass contains VM.ChartUnits. Material must already hold the requested value,
        /// so the load task applies SET_MATERIAL before calling this. A thickness text that cannot
        /// be parsed makes ConvertFlpThicknessToDouble throw out of here.
        /// </summary>
        public void InitializeChartThicknessList(string AmpRaiting)
        {
            //need to convert flp thicknesses to doubles in both metric and imperial formats for easier comparison
            ThicknessesAsDouble = new System.Collections.Generic.List<double>();
            ThicknessesAsString = new System.Collections.Generic.List<string>();

            // Example: with Material "Mild Steel" and AmpRaiting "130", only charts with exactly
            // those two strings contribute, and their records are added in order with repeated
            // entries skipped.
            VM.LoadedCharts.Charts.Where(c => c.Material == Material && c.ConsumableAmpRaiting == AmpRaiting).ToList().ForEach(chart =>
                chart.UnitBlocks.Where(ub => ub.UnitsClass.Contains(VM.ChartUnits)).ToList().ForEach(unit =>
                    unit.Records.ForEach(record => ConvertFlpThicknessToDouble(record.Thickness))
                )
            );
        }

        /// <summary>
        /// Shared memory is disposed first. Then each live worker thread is aborted and given up to
        /// one second to end, and each server that got a token is disconnected and its COM object
        /// released. Last comes a forced collection that waits for pending finalizers.
        /// </summary>
        public void CloseBurnyHandler()
        {
            BurnySharedMem.DisposeMem();
            CAPEchoMem.DisposeMem();

            if (ProcessBurnyAcmQueue != null)
            {
                if (ProcessBurnyAcmQueue.IsAlive)
                {
                    // Abort raises ThreadAbortException inside the loop, whose catch logs it
                    // before the thread ends.
                    ProcessBurnyAcmQueue.Abort();
                    ProcessBurnyAcmQueue.Join(1000);
                }
            }
            // The constructor creates ecd before returning, so only its thread needs a null check.
            if (ecd.EchoDaemonThread != null)
            {
                if (ecd.EchoDaemonThread.IsAlive)
                {
                    ecd.EchoDaemonThread.Abort();
                    ecd.EchoDaemonThread.Join(1000);
                }
            }
            if (HeightControlThread != null)
            {
                if (HeightControlThread.IsAlive)
                {
                    HeightControlThread.Abort();
                    HeightControlThread.Join(1000);
                }
            }
            // A token of -1 means InitSerialPort never produced a link, so there is nothing to
            // disconnect.
            if (BILToken >= 0)
            {
                if (BILServer != null)
                {
                    BILServer.Disconnect(BILToken);
                    // A stand-in link (not COM) has nothing to release.
                    if (Marshal.IsComObject(BILServer))
                        Marshal.FinalReleaseComObject(BILServer);
                }
            }
            if (BILToken2 >= 0)
            {
                if (BvhcServer != null)
                {
                    BvhcServer.Disconnect(BILToken2);
                    if (Marshal.IsComObject(BvhcServer))
                        Marshal.FinalReleaseComObject(BvhcServer);
                }
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Bumps new_data_flag before each write, so every copy placed in shared memory carries a
        /// counter one higher than the copy before it.
        /// </summary>
        public void UpdateSharedMemory()
        {
            if (IsBurnyChartValid())
            {
                BurnyChart.BurnyCAP.config.new_data_flag = BurnyChart.BurnyCAP.config.new_data_flag + 1;
                BurnySharedMem.WriteToMem(BurnyChart.BurnyCAP);
            }
        }

        /// <summary>
        /// Only checks that BurnyChart has been assigned; its contents are not examined.
        /// </summary>
        public bool IsBurnyChartValid()
        {
            if (BurnyChart == null) return false;
            return true;
        }
        
        #region Burny Shared Mem ACM Logic
        /// <summary>
        /// Polls the handler's queue about once a millisecond and runs each message through a
        /// blocking Invoke when the form needs it, so messages are handled one at a time in queue
        /// order. Any exception, including the abort from CloseBurnyHandler, leaves the while loop
        /// and is logged. The thread then ends, and no further messages are read.
        /// </summary>
        private void ExecuteBurnyAcmHandlerLoop()
        {
            try
            {
                while (true)
                {
                    Thread.Sleep(1);
                    // TryDequeue never blocks, so a pass over an empty queue costs two 1 ms
                    // sleeps.
                    if (BurnyAcm.AcmMessageQueue.TryDequeue(out AcmMessage m))
                    {
                        if (mf.InvokeRequired)
                        {
                            mf.Invoke((MethodInvoker)(() =>
                            {
                                ProcessBurnyAcmMessage(m);
                            }));
                        }
                        else
                        {
                            ProcessBurnyAcmMessage(m);
                        }
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
            }
            catch (Exception ex)
            {
                VM.ServiceLogHandler.Invoke("ExecuteBurnyAcmHandlerLoop Error: " + ex.ToString());
            }
        }

        /// <summary>
        /// Rounding only decides whether a value counts. With the default rounding, 0.4 and 0.5
        /// both become 0 and are skipped, while 0.6 becomes 1 and the unrounded 0.6 is sent. The
        /// form gets both values only when both pass. The VM gets each passing value on its own,
        /// converted with TryBarToPsi.
        /// </summary>
        public void PushOverrides() {
            double formatedPP = Math.Round(PlasmaPressure);
            double formatedSP = Math.Round(ShieldPressure);

            if ((formatedPP > 0) && (formatedSP > 0))
            {
                mf.FromHostOverridePressures(PlasmaPressure, ShieldPressure);
            }
            if (formatedPP > 0)
            {
                VM.ServiceLogHandler.Invoke("  Override Plasma Pressure, = " + PlasmaPressure.ToString());
                VM.OverridePlasmaPSI(VM.TryBarToPsi(PlasmaPressure));
            }
            if (formatedSP > 0)
            {
                VM.ServiceLogHandler.Invoke("  Override Shield Pressure, = " + ShieldPressure.ToString());
                VM.OverrideShieldPSI(VM.TryBarToPsi(ShieldPressure));
            }
        }

        /// <summary>
        /// Applies one message to the fields or runs one callback. data must box exactly the type
        /// each case unboxes (string, ushort or double), or an InvalidCastException escapes. Kinds
        /// without a case, NONE included, do nothing, so the load task can pass unfilled
        /// placeholders safely.
        /// </summary>
        private void ProcessMessage(AcmMessage m)
        {
            switch (m.message)
            {
                case AcmMessageEnum.SET_MATERIAL:
                    Material = (string)m.data;
                    break;
                case AcmMessageEnum.SET_THICKNESS_FH:
                    thicknessFloat[0] = (ushort)m.data;
                    break;
                case AcmMessageEnum.SET_THICKNESS_FL:
                    thicknessFloat[1] = (ushort)m.data;
                    break;
                case AcmMessageEnum.DISABLE_DISPENSE_ADDITIVE:
                    // Only 1 sets ApcDispince; any other value clears it. The load task passes it
                    // to VM.DisableApcDispense at the end.
                    ApcDispince = ((ushort)m.data == 1) ? true : false;
                    break;
                case AcmMessageEnum.SET_CURRENT:
                    Current = ((ushort)m.data).ToString();
                    break;
                case AcmMessageEnum.SET_PLASMA_GAS:
                    // Gas messages count only in marking mode, so Process must be set before they
                    // are applied. After SET_PLASMA_GAS "Ar" with the shield gas still "",
                    // MarkingGases is "Ar:" until SET_SHIELD_GAS "N2" turns it into "Ar:N2".
                    if (Process)
                    {
                        MarkingPlasmaGas = (string)m.data;
                        MarkingGases = MarkingPlasmaGas + ":" + MarkingShieldGas;
                    }
                    break;
                case AcmMessageEnum.SET_PLASMA_PSI:
                    PlasmaPressure = (double)m.data;
                    break;
                case AcmMessageEnum.SET_SHIELD_GAS:
                    if (Process)
                    {
                        MarkingShieldGas = (string)m.data;
                        MarkingGases = MarkingPlasmaGas + ":" + MarkingShieldGas;
                    }
                    break;
                case AcmMessageEnum.SET_SHIELD_PSI:
                    ShieldPressure = (double)m.data;
                    break;
                case AcmMessageEnum.SET_PROCESS:
                    // Only 0 and 1 are accepted; the load task catches the throw for any other
                    // value and records FAILED_TO_FIND_PROCESS.
                    if ((ushort)m.data == 1) Process = true;
                    else if ((ushort)m.data == 0) Process = false;
                    else throw new Exception("ACM> Invalid Process selected.");
                    break;
                case AcmMessageEnum.RESET_PIERCE_COUNTER:
                    break;
                case AcmMessageEnum.POWER_SUPPLY_ON:
                    PowerSupplyControl(true);
                    break;
                case AcmMessageEnum.POWER_SUPPLY_OFF:
                    PowerSupplyControl(false);
                    break;
                case AcmMessageEnum.PERFORM_GAS_PURGE:
                    ExecutePurge();
                    break;
                case AcmMessageEnum.NODE_FOCUS:
                    break;
            }
        }

        /// <summary>
        /// If the supply is off, asks the form to switch it and checks once per second. It logs and
        /// gives up after the sixteenth check that is still not ON, and leaves the hold untouched.
        /// Once the supply is on, it raises VM.StartProhibited and hands off to FooWaitForPurge.
        /// </summary>
        private async void FooWaitForSystemOn()
        {
            int bail = 0;
            if (VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF)
            {
                mf.ChangeSystemPowerState();
                while (VM.PlasmaSystemOn != CLClient.PowerSupplyOnStates.ON)
                {
                    await System.Threading.Tasks.Task.Delay(1000);
                    bail++;
                    if (bail > 15)
                    {
                        VM.ServiceLogHandler.Invoke("15s System On Hold Failed.");
                        return;
                    }
                }
            }
            // Raising the hold here means FooWaitForPurge waits until other code clears it again.
            VM.StartProhibited = true;
            FooWaitForPurge();
        }

        /// <summary>
        /// Waits in one-second steps for other code to clear VM.StartProhibited, then releases the
        /// shared-memory hold through ClearStartHold. After 151 waits with the flag still set, it
        /// logs and returns without releasing the hold.
        /// </summary>
        private async void FooWaitForPurge()
        {
            int bail = 0;
            while (VM.StartProhibited)
            {
                await System.Threading.Tasks.Task.Delay(1000);
                bail++;
                if (bail > 150)
                {
                    VM.ServiceLogHandler.Invoke("150s Start Hold Failed.");
                    return;
                }
            }
            ClearStartHold();
        }

        /// <summary>
        /// Pressure overrides are pushed before ProhibitStart is cleared, so the new pressures are
        /// requested before the start is allowed.
        /// </summary>
        private void ClearStartHold()
        {
            PushOverrides();
            CAPEchoMem.UsingFL300 = 1;
            CAPEchoMem.ProhibitStart = 0;
            VM.ServiceLogHandler.Invoke("Start Hold Cleared.");
        }

        /// <summary>
        /// Writes 1 to the daemon's GOSMatched only when all five requested values equal the VM's
        /// current chart values, and writes 0 on any difference.
        /// </summary>
        public void ProcessGangOfSevenMatch()
        {
            if ((Material.Equals(VM.ChartMaterialType)) &&
                (Current.Equals(VM.ChartCurrent)) &&
                (Thickness.Equals(VM.ChartThickness)) &&
                (Process.Equals(VM.ChartMarking)) &&
                (MarkingGases.Equals(VM.ChartMarkingGases))
                ) 
            {
                ecd.CapBypass.GOSMatched = 1;

            } else
            {
                ecd.CapBypass.GOSMatched = 0;
            }
        }

        /// <summary>
        /// Called by the queue loop one message at a time. A LOAD_PLASMA_SETTINGS message starts a
        /// Task and returns at once, so the caller is not held while settings load.
        /// </summary>
        private void ProcessBurnyAcmMessage(AcmMessage message)
        {
            if (message.message == AcmMessageEnum.LOAD_PLASMA_SETTINGS)
            {
                VM.ServiceLogHandler.Invoke("Trigger Load Task, " + message.message.ToString() + " | " + message.data.ToString());
                // Drains msg, resets the fields to the VM's chart and applies the buffered
                // settings in a fixed order. A changed selection is then pushed through
                // SetAllParameters; with no change, only the error check and start-hold handling
                // run. An exception ends the task, is logged and leaves VM.StartProhibited set.
                System.Threading.Tasks.Task T1 = new System.Threading.Tasks.Task(() =>
                {
                    try
                    {
                        //task started - do not proceed until finished
                        AcmMessage GOS_m_material = new AcmMessage() { message = AcmMessageEnum.NONE };
                        // One slot per setting kind. Each starts as NONE, so a kind that was not
                        // buffered is skipped when the slots are applied below.
                        AcmMessage GOS_m_current = new AcmMessage() { message = AcmMessageEnum.NONE };
                        AcmMessage GOS_m_plasma_gas = new AcmMessage() { message = AcmMessageEnum.NONE };
                        AcmMessage GOS_m_shield_gas = new AcmMessage() { message = AcmMessageEnum.NONE };
                        AcmMessage GOS_m_thickness = new AcmMessage() { message = AcmMessageEnum.NONE };
                        AcmMessage GOS_m_thickness_fl = new AcmMessage() { message = AcmMessageEnum.NONE };
                        AcmMessage GOS_m_thickness_fh = new AcmMessage() { message = AcmMessageEnum.NONE };
                        AcmMessage GOS_m_process = new AcmMessage() { message = AcmMessageEnum.NONE };
                        AcmMessage GOS_m_plasma_psi = new AcmMessage() { message = AcmMessageEnum.NONE };
                        AcmMessage GOS_m_shield_psi = new AcmMessage() { message = AcmMessageEnum.NONE };
                        AcmMessage GOS_m_dispense_apc_additive = new AcmMessage() { message = AcmMessageEnum.NONE };

                        string CM;
                        string CC;
                        string CT;
                        bool CMark;
                        string MarkGasses;

                        // Takes every buffered message. Kinds without a slot are dropped, and a
                        // repeated kind overwrites its slot. A message added while this runs is
                        // either taken now or kept for the next load.
                        while (msg.IsEmpty == false)
                        {
                            AcmMessage copy = new AcmMessage();
                            // TryTake can fail if the bag was emptied by another taker first; the
                            // loop then rechecks IsEmpty.
                            if (msg.TryTake(out copy) == true)
                            {
                                switch (copy.message)
                                {
                                    case AcmMessageEnum.SET_MATERIAL:
                                        GOS_m_material = copy;
                                        break;
                                    case AcmMessageEnum.SET_THICKNESS:
                                        GOS_m_thickness = copy;
                                        break;
                                    case AcmMessageEnum.SET_THICKNESS_FL:
                                        GOS_m_thickness_fl = copy;
                                        break;
                                    case AcmMessageEnum.SET_THICKNESS_FH:
                                        GOS_m_thickness_fh = copy;
                                        break;
                                    case AcmMessageEnum.DISABLE_DISPENSE_ADDITIVE:
                                        GOS_m_dispense_apc_additive = copy;
                                        break;
                                    case AcmMessageEnum.SET_CURRENT:
                                        GOS_m_current = copy;
                                        break;
                                    case AcmMessageEnum.SET_PROCESS:
                                        GOS_m_process = copy;
                                        break;
                                    case AcmMessageEnum.SET_PLASMA_GAS:
                                        GOS_m_plasma_gas = copy;
                                        break;
                                    case AcmMessageEnum.SET_SHIELD_GAS:
                                        GOS_m_shield_gas = copy;
                                        break;
                                    case AcmMessageEnum.SET_PLASMA_PSI:
                                        GOS_m_plasma_psi = copy;
                                        break;
                                    case AcmMessageEnum.SET_SHIELD_PSI:
                                        GOS_m_shield_psi = copy;
                                        break;
                                    case AcmMessageEnum.SET_CUT_PIERCE_TIME:
                                        break;
                                    case AcmMessageEnum.SET_PREFLOW_GAS:
                                        break;
                                    case AcmMessageEnum.SET_PREFLOW_PSI:
                                        break;
                                }
                            }
                        }

                        // Every field starts from the VM's chart, so a setting not sent since the
                        // last load keeps the chart's value and adds no difference to the
                        // comparison below.
                        Process = VM.ChartMarking;
                        Material = VM.ChartMaterialType;
                        Current = VM.ChartCurrent;
                        Thickness = VM.ChartThickness;
                        MarkingGases = VM.ChartMarkingGases;
                        ShieldPressure = 0.0;
                        PlasmaPressure = 0.0;

                        //ACM receipt is synchronous, order not guaranteed.
                        if (GOS_m_plasma_psi.message != AcmMessageEnum.NONE) ProcessMessage(GOS_m_plasma_psi);
                        if (GOS_m_shield_psi.message != AcmMessageEnum.NONE) ProcessMessage(GOS_m_shield_psi);
                        // Material and current go in before thickness because
                        // InitializeChartThicknessList filters charts by both.
                        if (GOS_m_material.message != AcmMessageEnum.NONE) ProcessMessage(GOS_m_material);
                        // These two calls have no guard; a NONE placeholder falls through
                        // ProcessMessage's switch and changes nothing.
                        ProcessMessage(GOS_m_current);
                        ProcessMessage(GOS_m_dispense_apc_additive);

                        // Thickness is rebuilt only when both words arrived; with either missing,
                        // Thickness keeps VM.ChartThickness.
                        if (GOS_m_thickness_fl.message != AcmMessageEnum.NONE && GOS_m_thickness_fh.message != AcmMessageEnum.NONE)
                        {
                            thicknessFloat[0] = 0;
                            thicknessFloat[1] = 0;

                            ProcessMessage(GOS_m_thickness_fl);
                            ProcessMessage(GOS_m_thickness_fh);

                            // BlockCopy offsets are in bytes, and the four copies build two floats
                            // from the two 16-bit words. On a little-endian machine,
                            // thicknessFP[1] takes its low half from thicknessFloat[1] (the FL
                            // word) and its high half from thicknessFloat[0] (the FH word). Only
                            // thicknessFP[1] is used below.
                            Buffer.BlockCopy(thicknessFloat, 0, thicknessFP, 0, 2);
                            Buffer.BlockCopy(thicknessFloat, 2, thicknessFP, 2, 2);
                            Buffer.BlockCopy(thicknessFloat, 2, thicknessFP, 4, 2);
                            Buffer.BlockCopy(thicknessFloat, 0, thicknessFP, 6, 2);

                            string test = string.Format("{0:N4}", thicknessFP[1]);

                            // Current serves as the amp-rating filter here, so the list holds only
                            // thicknesses of charts for the requested material and current.
                            InitializeChartThicknessList(Current);

                            try
                            {
                                // First throws when no listed thickness lies within the tolerance:
                                // 0.1 when the unit name contains "metric", 0.001 otherwise. The
                                // catch then keeps the float's own text. Example: 0.2505 against a
                                // listed 0.25 differs by 0.0005 and matches in imperial, giving
                                // back the chart's string for 0.25.
                                double matched = ThicknessesAsDouble.First(thickness => IsInRange(thickness, thicknessFP[1], VM.ChartUnits.ToLower().Contains("metric")? 0.1 : 0.001));
                                Thickness = ThicknessesAsString[ThicknessesAsDouble.IndexOf(matched)];
                            }
                            catch
                            {
                                Thickness = thicknessFP[1].ToString();
                            }
                        }
                        // Process is applied after thickness and before the gases, since gas
                        // messages only count in marking mode. An invalid value records
                        // FAILED_TO_FIND_PROCESS and rethrows to the outer catch, which sets
                        // VM.StartProhibited.
                        if (GOS_m_process.message != AcmMessageEnum.NONE)
                        {
                            try
                            {
                                ProcessMessage(GOS_m_process);
                            }
                            catch (Exception e)
                            {
                                VM.SetInvalidProcessChartError(GarraRen.CutChartManager.CCErrors.FAILED_TO_FIND_PROCESS);
                                throw e;
                            }
                        }
                        if (GOS_m_plasma_gas.message != AcmMessageEnum.NONE) ProcessMessage(GOS_m_plasma_gas);
                        if (GOS_m_shield_gas.message != AcmMessageEnum.NONE) ProcessMessage(GOS_m_shield_gas);

                        // Snapshots of the VM's chart; CMark and MarkGasses are the marking values
                        // PostSetAllErrorCheck shows on the HMI.
                        CM = VM.ChartMaterialType;
                        CC = VM.ChartCurrent;
                        CT = VM.ChartThickness;
                        CMark = VM.ChartMarking;
                        MarkGasses = VM.ChartMarkingGases;

                        // A difference in any of the five values sends the whole selection to
                        // SetAllParameters; otherwise only error and hold handling runs.
                        if (!((Material.Equals(VM.ChartMaterialType)) &&
                            (Current.Equals(VM.ChartCurrent)) &&
                            (Thickness.Equals(VM.ChartThickness)) &&
                            (Process.Equals(VM.ChartMarking))) ||
                            !MarkingGases.Equals(VM.ChartMarkingGases)
                            )
                        {
                            VM.ServiceLogHandler.Invoke("----------------------------------------");
                            VM.ServiceLogHandler.Invoke("ACM Data: Change Detected.");
                            VM.ServiceLogHandler.Invoke("  Material = " + Material.ToString());
                            VM.ServiceLogHandler.Invoke("  Current = " + Current.ToString());
                            VM.ServiceLogHandler.Invoke("  Thickness = " + Thickness.ToString());
                            VM.ServiceLogHandler.Invoke("  Process = " + Process.ToString());
                            VM.ServiceLogHandler.Invoke("  MarkingGases = " + MarkingGases.ToString());
                            VM.ServiceLogHandler.Invoke("----------------------------------------");

                            // On success with the supply off, the task returns here: no purge or
                            // hold release, no HMI update and no DisableApcDispense call.
                            if (VM.SetAllParameters(VM.ChartConsumableType, Material, Current, Thickness, VM.ChartUnits, Process, MarkingGases))
                            {
                                if (VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF)
                                {
                                    return;
                                }

                                // With a start hold set, FooWaitForPurge is started before
                                // VM.Purge so it is already waiting when StartProhibited clears.
                                // Without a hold, ClearStartHold runs at once.
                                if (VM.StartProhibited)
                                {
                                    var t = new System.Threading.Tasks.Task(FooWaitForPurge);
                                    t.Start();
                                    VM.Purge();
                                } else
                                {
                                    ClearStartHold();
                                }

                                mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), Material, Current, Thickness, VM.ChartUnits, Process, MarkingGases);
                            }
                            else
                            {
                                // On failure, the call is repeated once when a chart error is set.
                                // The start is then held, and the HMI gets blanks for the fields
                                // the error points at.
                                bool newTorch = false;
                                if (VM.ChartError != GarraRen.CutChartManager.CCErrors.SUCCESS)
                                {
                                    VM.SetAllParameters(VM.ChartConsumableType, Material, Current, Thickness, VM.ChartUnits, Process, MarkingGases); //just in-case consumables were changed
                                }
                                VM.ServiceLogHandler.Invoke("SetAllParameters error=" + VM.ChartError.ToString());
                                VM.StartProhibited = true;
                                PostSetAllErrorCheck(ref CMark, ref MarkGasses);
                                if (UpdateError != null) UpdateError(true);
                            }
                        }
                        else
                        {
                            VM.ServiceLogHandler.Invoke("ACM Data: No Change Detected.");
                            // In this branch all five values already equal the chart, so this
                            // writes 1; the change branch above never writes GOSMatched.
                            ProcessGangOfSevenMatch();
                            // PostSetAllErrorCheck returns true only when ChartError is SUCCESS.
                            // The purge or hold release below therefore runs only without a chart
                            // error, and only while the power supply is not off.
                            bool needPurge = PostSetAllErrorCheck(ref CMark, ref MarkGasses);

                            if (needPurge)
                            {
                                if (VM.PlasmaSystemOn != CLClient.PowerSupplyOnStates.OFF)
                                {
                                    if (VM.StartProhibited)
                                    {
                                        VM.ServiceLogHandler.Invoke("Purge started.");

                                        var t = new System.Threading.Tasks.Task(FooWaitForPurge);
                                        t.Start();
                                        VM.Purge();
                                    }
                                    else
                                    {
                                        ClearStartHold();
                                    }
                                }
                            }
                        }
                        // Reached after either branch unless the task returned or threw earlier.
                        VM.DisableApcDispense(ApcDispince);
                        VM.ServiceLogHandler.Invoke(string.Format("DisableApcDispense = {0}", ApcDispince));
                    }
                    catch (Exception ee)
                    {
                        VM.ServiceLogHandler.Invoke(message.ToString() + " : " + ee.ToString());
                        VM.StartProhibited = true;
                    }
                });
                T1.Start();
            } else if (message.message == AcmMessageEnum.PERFORM_GAS_PURGE ||
                message.message == AcmMessageEnum.POWER_SUPPLY_ON ||
                message.message == AcmMessageEnum.POWER_SUPPLY_OFF)
            {
                // Commands take effect at once; a load keeps only settings.
                VM.ServiceLogHandler.Invoke("Command " + message.message.ToString() + " | " + message.data.ToString());
                ProcessMessage(message);
            } else
            {
                VM.ServiceLogHandler.Invoke("ContextSave " + message.message.ToString() + " | " + message.data.ToString());
                // Every other setting is only buffered here. It takes effect when the next load
                // drains msg.
                msg.Add(message);
            }
        }

        /// <summary>
        /// Send this message at the end of the SetAllParameters message queue shuffle to get back error checking. 
        /// </summary>
        /// <param name="cMark"></param>
        /// <param name="cMarkGasses"></param>
        /// <returns>Return True for no errors. Return False for "SetAllParameters" had errors.</returns>
        private bool PostSetAllErrorCheck(ref bool cMark, ref string cMarkGasses)
        {
            // cMark and cMarkGasses are only passed on to the HMI; neither is written.
            bool ret = true;
            // The HMI gets blanks for the fields the error points at: material for
            // FAILED_TO_FIND_MATERIAL, current and thickness for FAILED_TO_FIND_CURRENT or
            // FAILED_TO_FIND_THICKNESS, and all three for any other error.
            if (VM.ChartError != GarraRen.CutChartManager.CCErrors.SUCCESS)
            {
                if (VM.ChartError == GarraRen.CutChartManager.CCErrors.FAILED_TO_FIND_MATERIAL)
                {
                    mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), "", Current, Thickness, VM.ChartUnits, cMark, cMarkGasses);
                }
                else if (VM.ChartError == GarraRen.CutChartManager.CCErrors.FAILED_TO_FIND_CURRENT || VM.ChartError == GarraRen.CutChartManager.CCErrors.FAILED_TO_FIND_THICKNESS)
                {
                    mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), Material, "", "", VM.ChartUnits, cMark, cMarkGasses);
                }
                else
                {
                    mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), "", "", "", VM.ChartUnits, cMark, cMarkGasses);
                }
                VM.ServiceLogHandler.Invoke("ChartERROR: " + VM.ChartError.ToString());

                UpdateError?.Invoke(true);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Valid gases are exactly two parts split on ':'. The first must be Air, N2 or Ar and the
        /// second Air or N2, so "Ar:N2" passes while "N2:Ar" and "Air" fail. A null value is first
        /// filled from VM.ChartMarkingGases.
        /// </summary>
        private bool GasesValid()
        {
            if (MarkingGases == null)
            {
                MarkingGases = VM.ChartMarkingGases;
            }
            if (MarkingGases == null) return false;

            string[] GasSplit = MarkingGases.Split(':');
            if (GasSplit.Length != 2) return false;
            if ((((GasSplit[0] == "Air") || (GasSplit[0] == "N2") || (GasSplit[0] == "Ar")) && 
                ((GasSplit[1] == "Air") || 
                    (GasSplit[1] == "N2"))))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes only the first chart whose material, amp rating and consumable type match. It
        /// returns true if any of that chart's unit blocks for VM.ChartUnits has a record whose
        /// thickness string equals Thickness exactly. No tolerance applies, so "0.25" does not
        /// match "0.250".
        /// </summary>
        private bool IsCutChartValid()
        {
            var found = VM.LoadedCharts.Charts.FirstOrDefault(chart => chart.Material == Material && chart.ConsumableAmpRaiting == Current && chart.ConsumableType == VM.ChartConsumableType.ToString());
            if (found != null)
            {
                foreach (var unit in found.UnitBlocks)
                {
                    if (unit.UnitsClass.Contains(VM.ChartUnits) && unit.Records.Any(record => record.Thickness == Thickness))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #region Thickness Converters
        /// <summary>
        /// Turns a raw count into the chart's thickness string. The count is divided by 1000 and
        /// looked up in ThicknessesAsDouble within 0.01 for metric or 0.001 otherwise. Example:
        /// 6350 becomes 6.35 and matches a listed 6.35. The metric test here is an exact lowercase
        /// comparison, and any failure, including no match, returns an empty string.
        /// </summary>
        private string ConvertMilsToFlp(ushort data)
        {
            string thicknessAsString;
            try
            {
                if (VM.ChartUnits.ToLower() == "metric")
                {
                    double thicknessMM = ((double)data) / 1000.0;

                    //fix for 4.464 and 9.464
                    if (thicknessMM >= 4.463 && thicknessMM <= 4.465) thicknessMM = 70.0;
                    else if (thicknessMM >= 9.463 && thicknessMM <= 9.465) thicknessMM = 75.0;

                    double thicknessDouble = ThicknessesAsDouble.First(thickness => IsInRange(thickness, thicknessMM, 0.01));
                    thicknessAsString = ThicknessesAsString[ThicknessesAsDouble.IndexOf(thicknessDouble)];
                }
                else
                { //imperial
                    double thicknessInch = ((double)data) / 1000.0;
                    double thicknessDouble = ThicknessesAsDouble.First(thickness => IsInRange(thickness, thicknessInch, 0.001));
                    thicknessAsString = ThicknessesAsString[ThicknessesAsDouble.IndexOf(thicknessDouble)];
                }
            }
            catch
            {
                thicknessAsString = "";
            }
            return thicknessAsString;
        }

        /// <summary>
        /// The comparison is strict: a difference exactly equal to the tolerance counts as out of
        /// range.
        /// </summary>
        private bool IsInRange(double test, double value, double tolerance)
        {
            if (System.Math.Abs(test - value) < tolerance) return true;
            return false;
        }
        #endregion
        #endregion

        /// <summary>
        /// Posts message 1330 with both parameters 0 and returns without waiting for the window.
        /// </summary>
        public void NotfiyBurnyFeedrateChanged(IntPtr burnyContainer)
        {
            PostMessage(burnyContainer, WM_PLASMA_FEEDRATE, 0, 0);
        }

        /// <summary>
        /// Posts only when the state changes: lParam 0x0004 on entering error and 0 on leaving it.
        /// It also sets FinelineReady in the EC1 memory to 0 or 1 to match.
        /// </summary>
        public void NotifyBurnyError(IntPtr burnyContainer, bool isError)
        {
            if (IsError != isError)
            {
                IsError = isError;
                if (isError)
                {
                    PostMessage(burnyContainer, WM_PLASMA_ERROR, 0, 0x0004);
                    CAPEchoMem.FinelineReady = 0;
                }
                else
                {
                    PostMessage(burnyContainer, WM_PLASMA_ERROR, 0, 0x0000);
                    CAPEchoMem.FinelineReady = 1;
                }
            }
        }

        /// <summary>
        /// The marking chart's values are sent when VM.ChartMarking is set, the cutting chart's
        /// otherwise. Nothing is sent unless a server exists and BurnyChart is set.
        /// </summary>
        public void TransmitHeightControlParameters()
        {
            if ((BILServer != null || BvhcServer != null) && IsBurnyChartValid())
            {
                // Both branches fill the same fields, and in both the motion delay is a copy of
                // the pierce time.
                BurnyPlasmaInterface.INOVA_PARAMS InovaParams = new BurnyPlasmaInterface.INOVA_PARAMS();

                if (VM.ChartMarking)
                {
                    // Format codes: 0 turns volts into hundredths, 1 turns a height into
                    // thousandths of an inch, 2 turns seconds into milliseconds.
                    InovaParams.THC_ARC_VOLTS = ConvertToBurnyServerFormat(0, BurnyMarkingChart.BurnyCAP.config.arc_volts);
                    InovaParams.THC_PIERCE_HGT = ConvertToBurnyServerFormat(1, BurnyMarkingChart.BurnyCAP.config.pierce_height);
                    InovaParams.THC_PROCESS_HGT = ConvertToBurnyServerFormat(1, BurnyMarkingChart.BurnyCAP.config.torch_distance);
                    InovaParams.THC_TRANSFER_HGT = ConvertToBurnyServerFormat(1, BurnyMarkingChart.BurnyCAP.config.transfer_height);
                    InovaParams.THC_PIERCE_TIME = ConvertToBurnyServerFormat(2, BurnyMarkingChart.BurnyCAP.config.pierce_delay);
                    InovaParams.THC_MOTION_DELAY = InovaParams.THC_PIERCE_TIME;
                }
                else
                {
                    InovaParams.THC_ARC_VOLTS = ConvertToBurnyServerFormat(0, BurnyCuttingChart.BurnyCAP.config.arc_volts);
                    InovaParams.THC_PIERCE_HGT = ConvertToBurnyServerFormat(1, BurnyCuttingChart.BurnyCAP.config.pierce_height);
                    InovaParams.THC_PROCESS_HGT = ConvertToBurnyServerFormat(1, BurnyCuttingChart.BurnyCAP.config.torch_distance);
                    InovaParams.THC_TRANSFER_HGT = ConvertToBurnyServerFormat(1, BurnyCuttingChart.BurnyCAP.config.transfer_height);
                    InovaParams.THC_PIERCE_TIME = ConvertToBurnyServerFormat(2, BurnyCuttingChart.BurnyCAP.config.pierce_delay);
                    InovaParams.THC_MOTION_DELAY = InovaParams.THC_PIERCE_TIME;
                }

                // Both blocks run when both tokens are valid, and they share the one
                // HeightControlThread field.
                if (BILToken >= 0)
                {
                    try
                    {
                        // A running thread is aborted and given 500 ms to end; if it has not ended
                        // by then, nothing is sent this time.
                        if (HeightControlThread != null)
                        {
                            if (!HeightControlThread.IsAlive)
                            {
                                // Thread.Start(object) boxes the struct, so the thread works on
                                // its own copy of the parameters.
                                HeightControlThread = new Thread(BurnySendInovaParams);
                                HeightControlThread.Start(InovaParams);
                            }
                            else
                            {
                                HeightControlThread.Abort();
                                if (HeightControlThread.Join(500))
                                {
                                    HeightControlThread = new Thread(BurnySendInovaParams);
                                    HeightControlThread.Start(InovaParams);
                                }
                            }
                        }
                        else
                        {
                            HeightControlThread = new Thread(BurnySendInovaParams);
                            HeightControlThread.Start(InovaParams);
                        }
                    }
                    catch (Exception tracker)
                    {
                        VM.ServiceLogHandler.Invoke("TransmitHeightControlParameters(>=0) : " + tracker.ToString());
                    }
                }
                // A running thread is not aborted here. If the block above has just started the
                // BILServer send, that thread is alive, so the SmartHC send waits 250 ms and
                // starts only if HeightControlThread has finished by then.
                if (BILToken2 >= 0)
                {
                    try
                    {
                        if (HeightControlThread != null)
                        {
                            if (!HeightControlThread.IsAlive)
                            {
                                System.Diagnostics.StackTrace MyBacktrace = new System.Diagnostics.StackTrace();
                                HeightControlThread = new Thread(BurnySendInovaParamsToSmartHC);
                                HeightControlThread.Start(InovaParams);
                            }
                            else
                            {
                                async void FooSendHCThread()
                                {
                                    await System.Threading.Tasks.Task.Delay(250);
                                    if (!HeightControlThread.IsAlive)
                                    {
                                        HeightControlThread = new Thread(BurnySendInovaParamsToSmartHC);
                                        HeightControlThread.Start(InovaParams);
                                    }
                                }

                                System.Diagnostics.StackTrace MyBacktrace = new System.Diagnostics.StackTrace();
                                var t = new System.Threading.Tasks.Task(FooSendHCThread);
                                t.Start();
                            }
                        }
                        else
                        {
                            HeightControlThread = new Thread(BurnySendInovaParamsToSmartHC);
                            HeightControlThread.Start(InovaParams);
                        }
                    }
                    catch (Exception tracker)
                    {
                        VM.ServiceLogHandler.Invoke("TransmitHeightControlParameters(>=2) : " + tracker.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Takes a boxed INOVA_PARAMS from Thread.Start. It saves the active node mask, sets it to
        /// 1 and sends six requests in turn. When SendRequest reports success 1, ReadRequest is
        /// polled every ACM_LOOP_TIME ms until success changes. The arc voltage goes out twice,
        /// under codes 226 and 237. The old mask is put back afterwards if it differed. An
        /// exception is logged and ends the send.
        /// </summary>
        private void BurnySendInovaParams(object passed)
        {
            BurnyPlasmaInterface.INOVA_PARAMS InovaParams = (BurnyPlasmaInterface.INOVA_PARAMS)passed;

            int requestID = -1;
            int success = -1;
            int messageType = -1;
            int address = -1;
            int index = -1;
            int asType = -1;
            int OldSendReq = -1;

            int SetSendReq = 1; //enable

            try
            {
                BILServer.GetActiveNodeMask(BILToken, out OldSendReq);
                BILServer.SetActiveNodeMask(BILToken, SetSendReq);

                BILServer.SendRequest(BILToken, 226, 0, InovaParams.THC_ARC_VOLTS, out requestID, out success);
                while (success == 1)
                {
                    BILServer.ReadRequest(BILToken, requestID, out messageType, out address, out index, out asType, out success);
                    if (success == 1) Thread.Sleep(ACM_LOOP_TIME);
                }
                success = -1;

                BILServer.SendRequest(BILToken, 237, 0, InovaParams.THC_ARC_VOLTS, out requestID, out success);
                while (success == 1)
                {
                    BILServer.ReadRequest(BILToken, requestID, out messageType, out address, out index, out asType, out success);
                    if (success == 1) Thread.Sleep(ACM_LOOP_TIME);
                }
                success = -1;

                BILServer.SendRequest(BILToken, 229, 0, InovaParams.THC_PROCESS_HGT, out requestID, out success);
                while (success == 1)
                {
                    BILServer.ReadRequest(BILToken, requestID, out messageType, out address, out index, out asType, out success);
                    if (success == 1) Thread.Sleep(ACM_LOOP_TIME);
                }
                success = -1;

                BILServer.SendRequest(BILToken, 227, 0, InovaParams.THC_PIERCE_HGT, out requestID, out success);
                while (success == 1)
                {
                    BILServer.ReadRequest(BILToken, requestID, out messageType, out address, out index, out asType, out success);
                    if (success == 1) Thread.Sleep(ACM_LOOP_TIME);
                }
                success = -1;

                BILServer.SendRequest(BILToken, 225, 0, InovaParams.THC_PIERCE_TIME, out requestID, out success);
                while (success == 1)
                {
                    BILServer.ReadRequest(BILToken, requestID, out messageType, out address, out index, out asType, out success);
                    if (success == 1) Thread.Sleep(ACM_LOOP_TIME);
                }
                success = -1;

                BILServer.SendRequest(BILToken, 224, 0, InovaParams.THC_TRANSFER_HGT, out requestID, out success);
                while (success == 1)
                {
                    BILServer.ReadRequest(BILToken, requestID, out messageType, out address, out index, out asType, out success);
                    if (success == 1) Thread.Sleep(ACM_LOOP_TIME);
                }

                if (OldSendReq != SetSendReq)
                    BILServer.SetActiveNodeMask(BILToken, OldSendReq);
            }
            catch (Exception tracker)
            {
                VM.ServiceLogHandler.Invoke("BurnySendInovaParams : " + tracker.ToString());
            }
        }

        /// <summary>
        /// Sends five values through SendCmd50 with 50 ms between them, scaling back from the
        /// integer format: arc volts divided by 100, the rest by 1000. Example: a chart arc voltage
        /// of 120.5 was packed as 12050 and arrives as 120.5, and an imperial pierce height of
        /// 0.125 was 125 and arrives as 0.125. The node mask is saved, set and restored as in
        /// BurnySendInovaParams.
        /// </summary>
        private void BurnySendInovaParamsToSmartHC(object passed)
        {
            BurnyPlasmaInterface.INOVA_PARAMS InovaParams = (BurnyPlasmaInterface.INOVA_PARAMS)passed;

            int eerrr = -1;
            int ret = -1;
            object data = -1;
            int mask = -1;
            int SetSendReq = 1; //enable

            try
            {
                BvhcServer.GetActiveNodeMask(BILToken2, out mask);
                BvhcServer.SetActiveNodeMask(BILToken2, SetSendReq);
                Thread.Sleep(ACM_LOOP_TIME);

                BvhcServer.SendCmd50(BILToken2, SetSendReq, 3, (float)InovaParams.THC_ARC_VOLTS / 100, out ret, out eerrr);
                ret = -1;
                Thread.Sleep(50);
                BvhcServer.SendCmd50(BILToken2, SetSendReq, 2, (float)InovaParams.THC_PIERCE_HGT / 1000, out ret, out eerrr);
                ret = -1;
                Thread.Sleep(50);
                ///cutting CUT HEIGHT
                float z = ((float)InovaParams.THC_PROCESS_HGT) / 1000;
                BvhcServer.SendCmd50(BILToken2, SetSendReq, 1, z, out ret, out eerrr);
                ret = -1;
                Thread.Sleep(50);
                BvhcServer.SendCmd50(BILToken2, SetSendReq, 20, (float)InovaParams.THC_PIERCE_TIME / 1000, out ret, out eerrr);
                ret = -1;
                Thread.Sleep(50);
                BvhcServer.SendCmd50(BILToken2, SetSendReq, 15, (float)InovaParams.THC_TRANSFER_HGT / 1000, out ret, out eerrr);
                Thread.Sleep(50);
                if (mask != SetSendReq)
                    BvhcServer.SetActiveNodeMask(BILToken2, mask);
            }
            catch (Exception tracker)
            {
                VM.ServiceLogHandler.Invoke("BurnySendInovaParamsToSmartHC : " + tracker.ToString());
            }
        }

        /// <summary>
        /// Reads the option bits, then starts each enabled link on its own thread with a 500 ms
        /// pause before connecting. The constructor therefore returns before either token is set,
        /// and a transmit before then finds the token still below 0 and sends nothing.
        /// </summary>
        private void InitializeBurnyServers()
        {
            BurnyMarkingChart.BurnyCAP.config.new_data_flag = 0;
            BurnyCuttingChart.BurnyCAP.config.new_data_flag = 0;

            uint BurnyHMIINIreporting = 0;
            try
            {
                // The text after '=' on the optionsHexString line is parsed as hex. A missing file
                // or line, or text that is not hex, leaves 0, which enables neither link. Example:
                // "08001000" sets both bit 12 and bit 27.
                BurnyHMIINIreporting = Convert.ToUInt32(BurnyINIReader.ValueFromLineContaining("C:\\ProgramData\\Burny\\SystemIni\\HMI.ini", "optionsHexString", new char[] { '=' }, 1), 16);
            }
            catch { }

            string l = "";
            #region FL300
            // The BILServer link uses the port read from the BURNY_IL ini, kept at 1 when the
            // value is empty, at 9600 baud. SetMasterLink runs only for a valid token, and any
            // exception nulls the server and shows a message box.
            if ((BurnyHMIINIreporting & (uint)BURNY_FL300_OPTION) == BURNY_FL300_OPTION)
            {
                new Thread(() =>
                {
                    try
                    {
                        l = BurnyINIReader.ReadLineFromKey("[BURNY_IL_PORT]", "C:\\ProgramData\\Burny\\Options\\BURNY_IL\\Control\\Burny_IL.ini", 1);

                        string FL300_Port = BurnyINIReader.ReadValueFromLine(l, new char[] { '=' }, 1);
                        if (FL300_Port != String.Empty)
                            BurnySerialPort = Convert.ToInt32(FL300_Port);

                        BILServer = new CNCinner();
                        Thread.Sleep(500);
                        // InitSerialPort writes the token through out; the other numbers are
                        // passed as they stand.
                        BILServer.InitSerialPort(BurnySerialPort, 9600, 0, 8, 0, out BILToken);
                        BILServer.SetEmulatedPort(BILToken, 3);

                        if (BILToken >= 0)
                        {
                            BILServer.SetMasterLink(BILToken, 1, 1, 0, 1);
                        }
                    }
                    catch (Exception)
                    {
                        BILServer = null;
                        System.Windows.Forms.MessageBox.Show("RallaVel.dll error: Ensure a serial port is valid and correctly assigned to the proper port number.");
                    }
                }).Start();
            }
            #endregion
            #region SMARTHC

            //only Load if SMARTHC_INI is available      
            string r = BurnyINIReader.ReadLineFromKey("[BURNY_VHC_PORT_0]", "C:\\ProgramData\\Burny\\Options\\BurnyVHC\\Control\\BurnyVHC.ini", 1);
            // SmartHC starts only when the ini has the section line, the option bit is set and the
            // value read from that line is "1".
            if (r != string.Empty && 
                (BurnyHMIINIreporting & (uint)BURNY_SMARTHC_OPTION) == BURNY_SMARTHC_OPTION)
            {
                string SMARTHC_Status;
                SMARTHC_Status = BurnyINIReader.ReadValueFromLine(r, new char[] { '=' }, 1);
                if (SMARTHC_Status == "1")
                {
                    new Thread(() =>
                    {
                        try
                        {
                            // Port and baud default to "VHC1" and 7 when their lines are empty; r
                            // is reused for each read.
                            string SMARTHC_Port = "VHC1";
                            r = BurnyINIReader.ReadLineFromKey("[BURNY_VHC_PORT_0]", "C:\\ProgramData\\Burny\\Options\\BurnyVHC\\Control\\BurnyVHC.ini", 3);
                            if (r != string.Empty)
                                SMARTHC_Port = BurnyINIReader.ReadValueFromLine(r, new char[] { '=' }, 1);

                            int SMARTHC_Baud = 7;
                            r = BurnyINIReader.ReadLineFromKey("[BURNY_VHC_PORT_0]", "C:\\ProgramData\\Burny\\Options\\BurnyVHC\\Control\\BurnyVHC.ini", 2);
                            if (r != string.Empty)
                                SMARTHC_Baud = Convert.ToInt32(BurnyINIReader.ReadValueFromLine(r, new char[] { '=' }, 1));

                            BvhcServer = new CNCbvhc();
                            Thread.Sleep(500);
                            // BILToken2 is passed by ref, so it keeps -1 unless InitSerialPort
                            // writes a new value.
                            BvhcServer.InitSerialPort(SMARTHC_Port, 0, SMARTHC_Baud, 0, 8, 1, ref BILToken2);

                            if (BILToken2 >= 0)
                            {
                                BvhcServer.SetMasterLink(BILToken2, 1, 1, 0, 0);
                            }
                        }
                        catch (Exception)
                        {
                            // A failure here leaves BvhcServer null and shows no message, unlike
                            // the BILServer link.
                            BvhcServer = null;
                        }
                    }).Start();
                }
            }
            #endregion
        }

        /// <summary>
        /// Object data Format
        /// 0 : Arc Voltage (1V/bit)
        /// 1 : Height (.001 inch/bit) or .0254 mm/bit
        /// 2 : Timer (.001 second/bit)
        /// </summary>
        private ushort ConvertToBurnyServerFormat(int method, double data) 
        {
            // Casts truncate toward zero. Method 0: 120.5 V gives 12050. Method 1 in metric: 3.0
            // mm × 39.370079 = 118.11, and adding 0.5 gives 118.61, stored as 118 thousandths of
            // an inch, so the added 0.5 makes the cast round to nearest. In imperial, 0.125 in
            // gives 125. Method 2: 0.5 s gives 500. Any other method gives 0.
            switch (method)
            {
                case 0:
                    return ((ushort)(data * 100));
                case 1:
                    if (VM.ChartUnits.ToLower() == "metric")          // impacts all units which are available in metric
                        return ((ushort)((data * 39.370079) + 0.5));
                    else                            // the remaining ones only in inch
                        return ((ushort)(data * 1000));
                case 2:
                    return ((ushort)(data * 1000));
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Forwards to NormalThicknessHandler, which must be set before this is called.
        /// </summary>
        public void ThicknessHandler(System.Collections.Generic.List<string> thicknesses)
        {
            NormalThicknessHandler(thicknesses);
        }

        private void ConvertFlpThicknessToDouble(string s)
        {
            string thicknessString;
            if (s.Contains("Ga") || VM.ChartUnits == "Metric")
            {
                thicknessString = s;
            }
            else
            {
                thicknessString = s;
            }
            if (!ThicknessesAsString.Contains(thicknessString)) ThicknessesAsString.Add(thicknessString);

            double T = Convert.ToDouble(s.Split(new System.Collections.Generic.List<char>() { '(' }.ToArray())[0].Trim());
            if (!ThicknessesAsDouble.Contains(T)) ThicknessesAsDouble.Add(T);
        }


    }
}
