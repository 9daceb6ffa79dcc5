using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GarraRen;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VMDPlasmaInterface;

namespace SyveNia
{
    /// <summary>
    /// Many public members dereference mf or VM with no null check, so RunProgramVMD must have
    /// created mf and Initilize must have created VM before those calls are made.
    /// </summary>
    public class HostControlForVMD : IVMD, HostControl
    {
        #region DLL Imports

        /// <summary>
        /// Win32 SetParent; LocalSetParent uses it to place the form's window inside the host
        /// window whose handle it receives, and a zero parent handle makes the form a top-level
        /// window again.
        /// </summary>
        [DllImport("user32")]
        public static extern IntPtr SetParent(IntPtr child, IntPtr parent);

        #endregion DLL Imports

        #region Internal Only Routines

        /// <summary>
        /// Four ints in the Win32 RECT order so GetWindowRect can fill it directly; LocalSetParent
        /// takes width as right minus left and height as bottom minus top.
        /// </summary>
        [ComVisible(false)]
        public struct RECT
        {
            public int left, top, right, bottom;
        }

        /// <summary>
        /// Win32 call that fills a RECT with the screen coordinates of a window's outer bounds;
        /// here it sizes the form to a new parent.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// Numbers reported for VMDCommMessages.PROCESS_TYPE; GetParameter sends MARK (2) when the
        /// chart is in marking, CUT (1) for plain cutting mode and the bare number 4 for any other
        /// cutting mode, so RESET and OXY are not reported from here.
        /// </summary>
        public enum ProcessTypes
        {
            RESET = 0,
            CUT = 1,
            MARK = 2,
            OXY = 3,
        }

        /// <summary>
        /// Message ids the host passes as generic_param. GetParameter casts the int to this enum,
        /// so an id with no case, including one that matches no member, lands in the default branch
        /// and returns false. Four members are also sent outward as plain ints through
        /// UpdateCutCharts to say which update happened.
        /// </summary>
        public enum VMDCommMessages
        {
            /// <summary>
            /// Message #0 - VMD Material
            /// </summary>
            MATERIAL = 0,

            /// <summary>
            /// Message #1 - Current ACM PROCESS_CURRENT
            /// </summary>
            CURRENT = 1,

            /// <summary>
            /// Message #2 - Deprecated - Use #16 THICKNESS
            /// </summary>
            THICKNESS = 2,

            /// <summary>
            /// Message #3
            /// </summary>
            ARC_VOLTAGE = 3,

            /// <summary>
            /// Message #4
            /// </summary>
            PIERCE_HEIGHT = 4,

            /// <summary>
            /// Message #5
            /// </summary>
            PIERCE_DELAY = 5,

            /// <summary>
            /// Message #6
            /// </summary>
            CUT_HEIGHT = 6,

            /// <summary>
            /// Message #7
            /// </summary>
            PLASMA_PRESSURE = 7,

            /// <summary>
            /// Message #8
            /// </summary>
            PREFLOW_PRESSURE = 8,

            /// <summary>
            /// Message #9
            /// </summary>
            POSTFLOW_PRESSURE = 9,

            /// <summary>
            /// Message #10
            /// </summary>
            SHIELD_PRESSURE = 10,

            /// <summary>
            /// Message #11
            /// </summary>
            TRANSFER_HEIGHT = 11,

            /// <summary>
            /// Message #12 - PLASMA_GAS_CUT && PLASMA_GAS_MARK
            /// </summary>
            GAS_COMBO = 12,

            /// <summary>
            /// Message #13
            /// </summary>
            TRAVEL_SPEED = 13,

            /// <summary>
            /// Message #14
            /// </summary>
            PROCESS_TYPE = 14,

            /// <summary>
            /// Message #15
            /// </summary>
            KERF = 15,

            /// <summary>
            /// Message #16 - ACM THICKNESS2 Thickness2 / MECH_THICKNESS
            /// </summary>
            THICKNESS_CHART = 16,

            /// <summary>
            /// Message #17
            /// </summary>
            RETRACT_DISTANCE = 17,

            /// <summary>
            /// Message #18
            /// </summary>
            SYSTEM_TYPE = 18,

            /// <summary>
            /// Message #19 - PLASMA_GAS_CUT
            /// </summary>
            GAS_COMBO_CUT = 19,

            /// <summary>
            /// Message #20 - PLASMA_GAS_MARK
            /// </summary>
            GAS_COMBO_MARK = 20,

            /// <summary>
            /// Message #21
            /// </summary>
            DATA_LOAD_COMPLETE = 21,

            /// <summary>
            /// Message #22
            /// </summary>
            MOTION_TAC = 22,

            /// <summary>
            /// Message #23
            /// </summary>
            IHS_CONTROL = 23,

            /// <summary>
            /// Message #24
            /// </summary>
            IHS_STATUS = 24,

            /// <summary>
            /// Message #25
            /// </summary>
            APP_ERR = 25,

            /// <summary>
            /// Message #26
            /// </summary>
            USING_FL300 = 26,

            /// <summary>
            /// Message #27
            /// </summary>
            INITIALIZE = 27,

            /// <summary>
            /// Message #28
            /// </summary>
            GET_ALL_FROM_PLASMA = 28,

            /// <summary>
            /// Message #29
            /// </summary>
            COMMISH_PALSMA = 29,

            /// <summary>
            /// Message #30
            /// </summary>
            GET_CONFIG_FROM_PLASMA = 30,

            /// <summary>
            /// Message #31
            /// </summary>
            APC_ENABLED = 31,

            /// <summary>
            /// Message #32
            /// </summary>
            ARC_HOLD_ENABLED = 32,

            /// <summary>
            /// Message #33
            /// </summary>
            ARC_HOLD_TTS = 33,

            /// <summary>
            /// Message #34
            /// </summary>
            ADV_PIERCE = 34,

            // Extensions
            T_SMART_BEVEL = 40,

            T_SMART_VELOCITY = 41,

            // SUPPORT EXTENSIONS
            CUT_GROUP = 99,

            /// <summary>
            /// 65535 is also the value ClearLastAcmDataset writes into each field it resets in
            /// LastAcmParams.
            /// </summary>
            NOT_DEFINED = 65535
        }

        #endregion Internal Only Routines

        #region Public Data

        /// <summary>
        /// Created in RunProgramVMD with initial ownership under the name Form1.TITLE, and the
        /// reference is kept here. While that owned mutex stays open, a second RunProgramVMD asking
        /// for the same name gets createdNew false and closes its form.
        /// </summary>
        public Mutex AppMutex { get; set; }
        /// <summary>
        /// True after an ACM_COMMAND of 1 or 2 in SetAutomaticParameters. The next UpdateHostData
        /// then sends GET_CONFIG_FROM_PLASMA instead of GET_ALL_FROM_PLASMA and clears the flag, so
        /// only one host update is narrowed per command; ClearStartHold also clears it when the
        /// purge wait ends.
        /// </summary>
        public bool ExcludeUpdate = false;
        /// <summary>
        /// Caller callbacks that the private Host*Handler methods forward to; each forward uses
        /// ?.Invoke, so a callback left null makes its forward do nothing.
        /// </summary>
        private Action<List<string>> guestMaterialListAction = null;
        private Action<List<string>, bool, List<char>> guestCurrentListAction = null;
        private Action<List<string>> guestThicknessListAction = null;
        private Action<List<string>> guestUnitsListAction = null;
        private Action<List<string>> guestConsumableTypeListAction = null;
        private Action<List<string>> guestMarkingGasesAction = null;
        private Action<ChartCutRecord, ChartMarkRecord, string, string, bool> guestFoundRecordAction = null;
        private Action<SelectedNVM> guestChartNvmAction = null;
        private Action<string, string, string, string, string, string> guestUpdateSelections = null;
        /// <summary>
        /// Form built by RunProgramVMD with Host pointing back at this object; it stays null until
        /// then, and methods such as GetHandle, SetUnitsVMD and PushOverrides dereference it
        /// directly.
        /// </summary>
        protected Form1 mf = null;
        /// <summary>
        /// Outer size of the last non-zero parent window, recorded by LocalSetParent; a zero width
        /// means no parent has been measured yet, and SetLanguageVMD then skips its resize.
        /// </summary>
        private Size FormSize = new Size(0, 0);
        private string MarkingShieldGas = "";
        private string MarkingPlasmaGas = "";
        /// <summary>
        /// Set from the ACM PSI fields divided by 10, and to 0 for a marking job. PushOverrides
        /// only acts on values that round above 0, so raw 725 gives 72.5 and is pushed, while raw 5
        /// gives 0.5, which Math.Round takes to 0 under its default to-even rule and skips.
        /// </summary>
        private double PlasmaPressure = 0, ShieldPressure = 0;
        private bool ApcDispince = false;

        /// <summary>
        /// Filled by InitializeChartThicknessList from the loaded charts. ConvertMilsToFlp finds a
        /// match in ThicknessesAsDouble and then reads ThicknessesAsString at the same index, so
        /// the two lists are read as paired by position.
        /// </summary>
        private List<double> ThicknessesAsDouble = new List<double>();
        private List<string> ThicknessesAsString = new List<string>();

        /// <summary>
        /// Set by the first UpdateHostData call, which is the only call that sends INITIALIZE
        /// through UpdateCutCharts.
        /// </summary>
        public bool Initialized { get; set; }

        public int PlasmaType { get; set; }
        /// <summary>
        /// Notification sink that receives a VMDCommMessages value cast to int: INITIALIZE,
        /// GET_ALL_FROM_PLASMA or GET_CONFIG_FROM_PLASMA from UpdateHostData, and
        /// DATA_LOAD_COMPLETE from ClearStartHold. When it is null nobody is told.
        /// </summary>
        public Action<int> UpdateCutCharts { get; set; }

        public Control MarkingSelectControl { get; set; }
        public Control CuttingSelectControl { get; set; }

        /// <summary>
        /// Both adapters exist from construction, so GetParameter can read CURRENT and
        /// GAS_COMBO_CUT from the cutting one and both marking gas ids from the marking one
        /// whichever is active. ConvertAll refills them in UpdateHostData, and
        /// ConvertVMDMaterialToFlp reads MaterialMap from the cutting one.
        /// </summary>
        private VmdChartAdapter VmdMarkingChart = new VmdChartAdapter();
        private VmdChartAdapter VmdCuttingChart = new VmdChartAdapter();

        /// <summary>
        /// Null until Initilize creates it; Initilize builds it only once and returns the same
        /// object on later calls.
        /// </summary>
        public CLClient.FineLineAVM VM { get; private set; } = null;

        #endregion Public Data

        #region Private Data

        /// <summary>
        /// Chart-form strings from the latest SetAutomaticParameters call. Material also filters
        /// InitializeChartThicknessList, and DisplayThickness keeps the looked-up thickness text
        /// before the imperial trim in ConvertVMDThicknessToFlp.
        /// </summary>
        private string Material, Thickness, DisplayThickness, Current;
        /// <summary>
        /// True when the ACM PROCESS is 0, false for 1 and 4.
        /// </summary>
        private bool MarkingProcess;
        /// <summary>
        /// Plasma and shield gas joined by a colon, such as "Air:N2"; for cutting jobs it is a copy
        /// of the chart's current marking gases.
        /// </summary>
        private string MarkingGases;
        /// <summary>
        /// Copy of the most recent ACM_PARAMS; ClearLastAcmDataset overwrites eight of its fields
        /// with 65535 on each full host update.
        /// </summary>
        private ACM_PARAMS LastAcmParams;
        /// <summary>
        /// Stamped at the start of SetAutomaticParameters so ClearStartHold can log how long the
        /// job took to clear its start hold.
        /// </summary>
        public DateTime TimeIn;
        /// <summary>
        /// Active adapter that every GetParameter chart id except CURRENT and the gas combos reads
        /// from. UpdateHostData with records, UpdateForMarking or UpdateForCutting point it at the
        /// marking or cutting adapter; it is null before any of them run.
        /// </summary>
        private IChartAdapter VmdChart;
        /// <summary>
        /// Shared-memory block created in the constructor, written by UpdateHostData with records
        /// and released by CleanUpMemeory.
        /// </summary>
        private SdsSharedMem Sds = new SdsSharedMem();

        #endregion Private Data

        #region Init and Open Communications

        /// <summary>
        /// Creates the shared memory first, so it exists before any chart update writes into it.
        /// </summary>
        public HostControlForVMD()
        {
            Sds.CreateMem();
        }

        /// <summary>
        /// Builds VM only once: when VM exists the body is skipped and the existing client is
        /// returned. The server executable is started only when this process is first to create the
        /// "CLFServer" mutex; otherwise the start is skipped and logged.
        /// </summary>
        public CLClient.FineLineAVM Initilize(Action<string> ServiceLog, Action<ChartCutRecord, ChartMarkRecord, string, string, bool> foundRecordHandler)
        {
            if (VM == null)
            {
                bool createdNew;
                // Passing true asks to own the mutex at once; createdNew is true only when no
                // mutex of that name existed before.
                Mutex ServerMutex = new Mutex(true, "CLFServer", out createdNew);

                // String.Format adds no separator between the two parts, so any backslash between
                // them has to come from ServerApp.
                string path = String.Format("{0}{1}", "C:\\Program Files", NVM.Instance.ServerApp);

                if (createdNew)
                {
                    // The probe mutex is released and disposed straight away, so this process does
                    // not keep the name.
                    ServerMutex.ReleaseMutex();
                    ServerMutex.Dispose();
                    try
                    {
                        // A failed start is logged with the path and setup carries on, so VM is
                        // still built.
                        Process.Start(path);
                    }
                    catch
                    {
                        ServiceLog.Invoke($"Server Application does not exist.{Environment.NewLine}");
                        ServiceLog.Invoke($"   {path}{Environment.NewLine}");
                    }
                }
                else
                {
                    ServiceLog.Invoke($"Skipped Exe: {path}{Environment.NewLine}");
                }

                // With a form, the NVM restore and phrase-file setup run through mf.Invoke on the
                // form's UI thread, and this call waits for them to finish; without a form they
                // run on the calling thread. Both branches do the same work.
                if (mf != null)
                {
                    mf.Invoke(new Action(() =>
                    {
                        // The phrases directory and file are made only when RestoreNVM returns
                        // true, and an existing phrases file is left as it is instead of being
                        // rewritten from FlpResource.
                        if (NVM.Instance.RestoreNVM())
                        {
                            if (!Directory.Exists(new ISO639p3Model().Path))
                            {
                                Directory.CreateDirectory(new ISO639p3Model().Path);
                            }
                            if (!File.Exists(Path.Combine(new ISO639p3Model().Path, "FL-DPI Phrases.txt")))
                            {
                                File.WriteAllBytes(Path.Combine(new ISO639p3Model().Path, "FL-DPI Phrases.txt"), FlpResource.FL_DPI_Phrases);
                            }
                        }
                    }));
                }
                else
                {
                    if (NVM.Instance.RestoreNVM())
                    {
                        if (!Directory.Exists(new ISO639p3Model().Path))
                        {
                            Directory.CreateDirectory(new ISO639p3Model().Path);
                        }
                        if (!File.Exists(Path.Combine(new ISO639p3Model().Path, "FL-DPI Phrases.txt")))
                        {
                            File.WriteAllBytes(Path.Combine(new ISO639p3Model().Path, "FL-DPI Phrases.txt"), FlpResource.FL_DPI_Phrases);
                        }
                    }
                }

                // Built after the NVM restore, so the adapter name is read from NVM.Instance after
                // RestoreNVM has run.
                VM = new CLClient.FineLineAVM(ServiceLog, NVM.Instance.AdapterName);
                // The caller's record handler is stored before InitializeCharts, so any record
                // HostFoundRecordHandler receives from then on reaches it.
                guestFoundRecordAction = foundRecordHandler;
                VM.InitializeCharts(HostMarkingGasesHandler, HostFoundRecordHandler);
                // Sends the chart selections VM now holds to the chart-NVM callback, if one is
                // set.
                guestChartNvmAction?.Invoke(new SelectedNVM()
                {
                    Torch = VM.SelectedTorch.ToString(),
                    Consumable = VM.ChartConsumableType.ToString(),
                    Units = VM.ChartUnits,
                    Material = VM.ChartMaterialType,
                    Current = VM.ChartCurrent,
                    Marking = VM.ChartMarking.ToString(),
                    MarkingGasses = VM.ChartMarkingGases,
                    Thickness = VM.ChartThickness
                });
            }
            return VM;
        }

        /// <summary>
        /// Forwards each found chart record, with its transfer heights and units flag, to the
        /// handler given to Initilize.
        /// </summary>
        private void HostFoundRecordHandler(ChartCutRecord cutData, ChartMarkRecord markData, string CutTransferHeight, string MarkTransferHeight, bool isMetric)
        {
            guestFoundRecordAction?.Invoke(cutData, markData, CutTransferHeight, MarkTransferHeight, isMetric);
        }

        /// <summary>
        /// Passed to VM.InitializeCharts; hands the marking-gas list on unchanged to
        /// guestMarkingGasesAction.
        /// </summary>
        private void HostMarkingGasesHandler(List<string> obj)
        {
            guestMarkingGasesAction?.Invoke(obj);
        }

        private void HostConsumableTypeHandler(List<string> obj)
        {
            guestConsumableTypeListAction?.Invoke(obj);
        }

        private void HostUnitsHandler(List<string> obj)
        {
            guestUnitsListAction?.Invoke(obj);
        }

        private void HostAcceptableThickenssesHandler(List<string> obj)
        {
            guestThicknessListAction?.Invoke(obj);
        }

        private void HostCutCurrentsHandler(List<string> obj, bool update, List<char> CutTypes)
        {
            guestCurrentListAction?.Invoke(obj, update, CutTypes);
        }

        private void HostMaterialHandler(List<string> obj)
        {
            guestMaterialListAction?.Invoke(obj);
        }

        /// <summary>
        /// Reading Handle on a control that has no window would create one, so the IsHandleCreated
        /// check returns IntPtr.Zero until the form has a window.
        /// </summary>
        public IntPtr GetHandle()
        {
            if (mf.IsHandleCreated)
                return mf.Handle;
            else
                return IntPtr.Zero;
        }

        /// <summary>
        /// Serves no ushort parameters: value is left unchanged and false is returned for every id.
        /// </summary>
        public bool GetParameter(int generic_param, ref ushort value)
        {
            return false;
        }

        /// <summary>
        /// Answers host reads by id: chart ids read from the active VmdChart or a fixed adapter,
        /// and status ids read VM. Any exception, including one from a null VM or VmdChart, turns
        /// into value 0 and false, and an id with no case also gives 0 and false.
        /// </summary>
        public bool GetParameter(int generic_param, ref double value)
        {
            try
            {
                switch ((VMDCommMessages)generic_param)
                {
                    case VMDCommMessages.CUT_GROUP:
                        value = VM.SelectedTorch;
                        break;

                    case VMDCommMessages.APP_ERR:
                        value = VM.AppErrorGC;
                        break;

                    case VMDCommMessages.MOTION_TAC:
                        value = VM.TAC;
                        break;

                    case VMDCommMessages.IHS_STATUS:
                        // Only bit 0 of Bank0 is reported: Bank0 of 5 (binary 101) gives 1, and 4
                        // (binary 100) gives 0.
                        value = (VM.Bank0 & 1u) == 1u ? 1 : 0;
                        break;

                    case VMDCommMessages.MATERIAL:
                        // Material comes from the active chart, while CURRENT just below reads the
                        // cutting adapter even during marking.
                        value = (VmdChart).MATERIAL;
                        break;

                    case VMDCommMessages.CURRENT:
                        value = VmdCuttingChart.CURRENT;
                        break;

                    case VMDCommMessages.GAS_COMBO_CUT:
                        // GAS_COMBO_CUT and GAS_COMBO_MARK read fixed adapters, and GAS_COMBO
                        // answers with the marking value.
                        value = VmdCuttingChart.GAS_COMBO;
                        break;

                    case VMDCommMessages.GAS_COMBO_MARK:
                        value = VmdMarkingChart.GAS_COMBO;
                        break;

                    // The following are deprecated
                    case VMDCommMessages.GAS_COMBO:
                        value = VmdMarkingChart.GAS_COMBO;
                        break;

                    case VMDCommMessages.ARC_VOLTAGE:
                        value = (VmdChart).THC_ARC_VOLTS;
                        break;

                    case VMDCommMessages.CUT_HEIGHT:
                        value = (VmdChart).THC_PROCESS_HGT;
                        break;

                    case VMDCommMessages.PIERCE_DELAY:
                        // The chart pierce time is divided by 1000 before it is returned, so 750
                        // becomes 0.75.
                        value = (VmdChart).THC_PIERCE_TIME / 1000d;
                        break;

                    case VMDCommMessages.PIERCE_HEIGHT:
                        value = (VmdChart).THC_PIERCE_HGT;
                        break;

                    case VMDCommMessages.TRANSFER_HEIGHT:
                        value = VmdChart.THC_TRANSFER_HGT;
                        break;

                    case VMDCommMessages.THICKNESS:
                    // Both thickness ids return the same chart value.
                    case VMDCommMessages.THICKNESS_CHART:
                        value = VmdChart.THICKNESS;
                        break;

                    case VMDCommMessages.PLASMA_PRESSURE:
                        value = VmdChart.PLASMA_PRESSURE;
                        break;

                    case VMDCommMessages.SHIELD_PRESSURE:
                        value = VmdChart.SHIELD_PRESSURE;
                        break;

                    case VMDCommMessages.TRAVEL_SPEED:
                        value = (VmdChart).TRAVEL_SPEED;
                        break;

                    // Marking takes priority over the cutting mode. A cutting job in
                    // CL_CUTTING_MODE_OXY, which SetAutomaticParameters sets for ACM PROCESS 4,
                    // therefore reports 4, the same number the host sent.
                    case VMDCommMessages.PROCESS_TYPE:
                        if (VM.ChartMarking)
                            value = (int)ProcessTypes.MARK;
                        else
                        {
                            if (VM.CuttingMode == CLClient.CL_CUTTING_MODE.CUTTING)
                                value = (int)ProcessTypes.CUT;
                            else
                                value = 4;
                        }
                        break;

                    case VMDCommMessages.KERF:
                        value = VmdChart.KERF;
                        break;

                    case VMDCommMessages.SYSTEM_TYPE:
                        value = 0;
                        break;

                    // Leaves value as it came in, yet still returns true.
                    case VMDCommMessages.COMMISH_PALSMA:
                        break;

                    case VMDCommMessages.APC_ENABLED:
                        value = (VM.APCAppVersion.Equals("0.0.0.0")) ? 0 : 1;
                        break;

                    case VMDCommMessages.ARC_HOLD_ENABLED:
                        value = (VM.UsingArcHold) ? 1 : 0;
                        break;

                    case VMDCommMessages.ARC_HOLD_TTS:
                        value = Convert.ToDouble(VM.ArcHoldTTS);
                        break;

                    case VMDCommMessages.ADV_PIERCE:
                        value = Convert.ToDouble(VM.HasAdvPierceData);
                        break;

                    default:
                        value = 0;
                        return false;
                }
            }
            catch
            {
                value = 0;
                return false;
            }
            return true;
        }

        public ushort GetProcessVMD()
        {
            return 0; // handled by VMD SetProcessVMD call
        }

        /// <summary>
        /// Saves the working directory first and restores it after the try block on both the
        /// success and failure paths. handle stays IntPtr.Zero unless the form is created and wins
        /// both instance locks.
        /// </summary>
        public void RunProgramVMD(string vmd_exe_dir, out string message, out IntPtr handle, bool isDemo)
        {
            // Set the current directory to entry point of the exe
            string CurrentDirectory = Directory.GetCurrentDirectory();
            handle = IntPtr.Zero;

            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                mf = new Form1()
                {
                    Host = this
                };

                // createdNew stays true only when this mutex is new and InstanceLock.Claim then
                // succeeds; && short-circuits, so Claim is not tried when the mutex already
                // existed.
                AppMutex = new Mutex(true, Form1.TITLE, out bool createdNew);
                createdNew = createdNew && InstanceLock.Claim(Form1.TITLE);

                // Losing instance: message says why, the form is closed and the caller receives a
                // zero handle.
                if (!createdNew)
                {
                    message = $"{mf.Text} is already running! Exiting the application.";
                    System.Windows.Forms.MessageBox.Show("Failed to load FL300 HMI: ", message);
                    mf.Close();
                }
                else
                {
                    // Demo runs set ArgIgnoreErrorFlags on the form before it is created.
                    if (true == isDemo)
                    {
                        mf.ArgIgnoreErrorFlags = 0xF;
                    }

                    // Places the form at the screen origin at 800 by 600 with no border or control
                    // box; the Original sizes record that same 800 by 600 as the base for later
                    // resizing.
                    mf.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    mf.DesktopBounds = new System.Drawing.Rectangle(0, 0, 800, 600);
                    mf.ControlBox = false;

                    mf.OriginalHeight = 600;   // To determine how much we should resize per width and height changes
                    mf.OriginalWidth = 800;   // To determine how much we should resize per width and height changes

                    mf.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

                    // CreateControl and then reading Handle force the window handle into
                    // existence, so the caller gets a non-zero handle.
                    mf.CreateControl();
                    handle = mf.Handle;
                    message = "FL300 HMI created";
                }
            }
            catch (Exception ex)
            {
                // Reports the inner exception's message when there is one, and the outer one's
                // otherwise.
                message = (ex.InnerException ?? ex).Message;
                System.Windows.Forms.MessageBox.Show("Failed to load FL300 HMI: ", message);
            }

            // Set the current directory to entry point of the exe
            Directory.SetCurrentDirectory(CurrentDirectory);
        }

        #endregion Init and Open Communications

        #region One time only calls to us

        /// <summary>
        /// Tests the rounded values but passes the unrounded ones on. The form gets both pressures
        /// only when both round above 0, while VM gets each one that does, converted by
        /// TryBarToPsi. For example 72.5 and 0.4 send plasma 72.5 to VM only, and the form gets
        /// nothing.
        /// </summary>
        private void PushOverrides()
        {
            if (Math.Round(PlasmaPressure) > 0 && Math.Round(ShieldPressure) > 0)
            {
                mf.FromHostOverridePressures(PlasmaPressure, ShieldPressure);
            }

            if (Math.Round(PlasmaPressure) > 0)
            {
                VM.ServiceLogHandler("  Override Plasma Pressure, = " + PlasmaPressure.ToString());
                VM.OverridePlasmaPSI(VM.TryBarToPsi(PlasmaPressure));
            }
            if (Math.Round(ShieldPressure) > 0)
            {
                VM.ServiceLogHandler("  Override Shield Pressure, = " + ShieldPressure.ToString());
                VM.OverrideShieldPSI(VM.TryBarToPsi(ShieldPressure));
            }
        }

        private async void FooWaitForSystemOn()
        {
            int bail = 0;
            if (VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF)
            {
                mf.ChangeSystemPowerState();
                while (VM.PlasmaSystemOn != CLClient.PowerSupplyOnStates.ON)
                {
                    await Task.Delay(1000); // one second
                    bail++;
                    if (bail > 15)
                    {
                        VM.ServiceLogHandler("15s System On Hold Failed.");
                        return;
                    }
                }
            }
            VM.StartProhibited = true;
            FooWaitForPurge();
        }

        /// <summary>
        /// Polls every 100 ms while VM keeps StartProhibited set and IsValidated("StartProhibited")
        /// holds. After 1500 polls, about 150 s, it logs and stops with the hold still in place;
        /// otherwise it calls ClearStartHold, at once if the hold is already off at the first
        /// check. Callers launch it through new Task(...).Start() and do not wait for it to end.
        /// </summary>
        private async void FooWaitForPurge()
        {
            int bail = 0;
            while (VM.StartProhibited && VM.IsValidated("StartProhibited"))
            {
                await Task.Delay(100); // 100 msec
                bail++;
                if (bail > 1500)
                {
                    VM.ServiceLogHandler("150s Start Hold Failed.");
                    return;
                }
            }
            ClearStartHold();
        }

        /// <summary>
        /// Runs after the start hold ends: pushes pressure overrides, tells UpdateCutCharts that
        /// data loading is done, then logs the time since TimeIn.
        /// </summary>
        private void ClearStartHold()
        {
            PushOverrides();
            UpdateCutCharts?.Invoke((int)VMDCommMessages.DATA_LOAD_COMPLETE);
            DateTime dt = new DateTime((DateTime.Now - TimeIn).Ticks);
            VM.ServiceLogHandler("Start Hold Cleared. dt=" + dt.ToString("HH.mm.ss.fff"));
            // Clears a pending ExcludeUpdate so the next UpdateHostData does a full
            // GET_ALL_FROM_PLASMA.
            if (ExcludeUpdate)
            {
                VM.ServiceLogHandler("SHC, also cleared ExcludeUpdate.");
                ExcludeUpdate = false;
            }
        }

        /// <summary>
        /// MCT must be an ACM_PARAMS; any other object fails the cast, which the catch turns into a
        /// log entry and StartProhibited. Before Initilize nothing happens, since a null VM returns
        /// at once.
        /// </summary>
        public void SetAutomaticParameters(object MCT)
        {
            try
            {
                if (VM == null)
                    return;

                TimeIn = DateTime.Now;
                ACM_PARAMS acmParams = (ACM_PARAMS)MCT;
                VM.ServiceLogHandler("ACM_PARAMS " + acmParams.ToString());
                LastAcmParams = acmParams;

                VM.ServiceLogHandler("  PROCESS = " + acmParams.PROCESS.ToString());
                VM.ServiceLogHandler("  MPalsam = " + acmParams.PLASMA_GAS_MARK.ToString());
                VM.ServiceLogHandler("  MShield = " + acmParams.SHIELD_GAS_MARK.ToString());

                // PROCESS 1 cuts, 0 marks and 4 cuts in oxy mode; 0 and 1 both use CUTTING mode
                // and differ only in MarkingProcess. Any other number blocks start, sets a chart
                // error and throws, which the catch below logs.
                switch (acmParams.PROCESS) // might need to add range of values, UINT not enum
                {
                    case 1:
                        MarkingProcess = false;
                        VM.CuttingMode = CLClient.CL_CUTTING_MODE.CUTTING;
                        break;

                    case 0:
                        MarkingProcess = true;
                        VM.CuttingMode = CLClient.CL_CUTTING_MODE.CUTTING;
                        break;

                    case 4:
                        MarkingProcess = false;
                        VM.CuttingMode = CLClient.CL_CUTTING_MODE.CL_CUTTING_MODE_OXY;
                        break;

                    default:
                        VM.StartProhibited = true;
                        VM.SetInvalidProcessChartError(CutChartManager.CCErrors.FAILED_TO_FIND_PROCESS);
                        throw new Exception($"Invalid Job Process Selected, {acmParams.PROCESS}.");
                }

                // Material and Current must be converted before InitializeChartThicknessList,
                // which filters charts by them, and the thickness can only be converted once that
                // list is rebuilt. SetMarkingGases needs MarkingProcess from the switch above.
                Material = ConvertVMDMaterialToFlp(acmParams.MATERIAL);
                Current = ConvertVMDCurrentToFlp(acmParams.CURRENT);
                InitializeChartThicknessList(Current);
                Thickness = ConvertVMDThicknessToFlp(acmParams.THICKNESS2);
                SetMarkingGases(acmParams.PLASMA_GAS_MARK, acmParams.SHIELD_GAS_MARK, MarkingProcess);
                ApcDispince = (acmParams.DisableDispenseAddative == 1) ? true : false;

                if (MarkingProcess == false)
                {
                    // Cutting jobs take the raw PSI fields divided by 10, such as 725 to 72.5;
                    // marking jobs zero both, so PushOverrides sends nothing.
                    PlasmaPressure = (acmParams).PLASMA_PSI != 0 ? (acmParams).PLASMA_PSI / 10d : 0;
                    ShieldPressure = (acmParams).SHIELD_PSI != 0 ? (acmParams).SHIELD_PSI / 10d : 0;
                }
                else
                {
                    PlasmaPressure = 0;
                    ShieldPressure = 0;
                }

                // Snapshot of the chart selections before any change, used to give the HMI back
                // its marking choices when the new selection fails.
                string backupMaterial = VM.ChartMaterialType;
                string backupCurrent = VM.ChartCurrent;
                string backupThickness = VM.ChartThickness;
                bool backupMarking = VM.ChartMarking;
                string backupMarkingGases = VM.ChartMarkingGases;

                // ACM_COMMAND 0 and any unknown value clear ExcludeUpdate and go on to the chart
                // comparison; 1 sets it and also goes on; 2 sets it, skips the comparison and only
                // runs the purge wait.
                switch (acmParams.ACM_COMMAND)
                {
                    case 0: // None Required
                    default:
                        {
                            ExcludeUpdate = false;
                        }
                        break;

                    case 1: // SetAuto && Purge
                        {
                            ExcludeUpdate = true; // full, exclude normal following
                        }
                        break;

                    case 2: // minimum parameters
                        {
                            /***** MINIMUM UPDATE REQUIRED *****/
                            ExcludeUpdate = true; // Minimum, exclude normal following
                            // With the plasma system off nothing is waited for, and ExcludeUpdate
                            // stays set for the next host update.
                            if (VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF)
                            {
                                return;
                            }

                            // The wait task is started before Purge so polling is under way when
                            // the purge begins; when start is not prohibited the wait finds no
                            // hold and clears it at once.
                            if (VM.StartProhibited)
                            {
                                new Task(new Action(FooWaitForPurge)).Start();
                                VM.Purge();
                            }
                            else
                            {
                                new Task(new Action(FooWaitForPurge)).Start();
                            }
                        }
                        return;
                }
                VM.ServiceLogHandler("  ExcludeUpdate = " + ExcludeUpdate.ToString());

                // All four chart strings match the current chart, so this branch changes at most
                // the marking flag and does not call SetAllParameters.
                if (Material.Equals(VM.ChartMaterialType)
                    && Current.Equals(VM.ChartCurrent)
                    && Thickness.Equals(VM.ChartThickness)
                    && MarkingGases.Equals(VM.ChartMarkingGases))
                {
                    // Set the Process mode
                    if (!MarkingProcess.Equals(VM.ChartMarking))
                    {
                        VM.ChartMarking = MarkingProcess;
                        VM.ServiceLogHandler("----------------------------------------");
                        VM.ServiceLogHandler("ACM Data: Only Process Changed");
                        VM.ServiceLogHandler("  Marking = " + MarkingProcess.ToString());
                        VM.ServiceLogHandler("----------------------------------------");

                        if (VM.ChartError != 0) VM.ServiceLogHandler("ChartERROR: " + VM.ChartError.ToString());
                        else
                        {
                            if (VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF)
                            {
                                return;
                            }

                            if (VM.StartProhibited)
                            {
                                new Task(new Action(FooWaitForPurge)).Start();
                                // A second task waits 1 s and, if VM still counts no purge cycles
                                // while start is prohibited, starts the purge itself; otherwise it
                                // only logs that a purge began. Task.Delay(...).Wait() blocks that
                                // task's thread for the second.
                                new Task(() =>
                                {
                                    VM.ServiceLogHandler("AutoPurge delay");
                                    Task.Delay(1000).Wait();
                                    if ((VM.PurgeCycles == 0) && VM.StartProhibited)
                                    {
                                        VM.ServiceLogHandler("AutoPurge did not start.");
                                        VM.ServiceLogHandler("Force Purge started.");
                                        VM.Purge();
                                    }
                                    else
                                    {
                                        VM.ServiceLogHandler("AutoPurge started.");
                                    }
                                }).Start();
                            }
                            else
                            {
                                new Task(new Action(FooWaitForPurge)).Start();
                            }
                        }
                        if (VM.ChartError != 0) VM.ServiceLogHandler("ChartERROR: " + VM.ChartError.ToString());
                    }
                    else
                    {
                        // Same chart and same process: the chart error is checked again, and the
                        // purge wait starts only when there is none.
                        VM.ServiceLogHandler("ACM Data: No Change Detected.");

                        if (PostSetAllErrorCheck(ref backupMarking, ref backupMarkingGases))
                        {
                            if (VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF)
                            {
                                return;
                            }

                            if (VM.StartProhibited)
                            {
                                VM.ServiceLogHandler("Purge started.");
                                new Task(new Action(FooWaitForPurge)).Start();
                                VM.Purge();
                            }
                            else
                            {
                                new Task(new Action(FooWaitForPurge)).Start();
                            }
                        }
                    }
                }
                else
                {
                    VM.ServiceLogHandler("----------------------------------------");
                    VM.ServiceLogHandler("ACM Data: Change Detected.");
                    VM.ServiceLogHandler("  Material = " + Material.ToString());
                    VM.ServiceLogHandler("  Current = " + Current.ToString());
                    VM.ServiceLogHandler("  Thickness = " + Thickness.ToString());
                    VM.ServiceLogHandler("  Process = " + MarkingProcess.ToString());
                    VM.ServiceLogHandler("  MarkingGases = " + MarkingGases.ToString());
                    VM.ServiceLogHandler("----------------------------------------");
                    // Applies every selection at once with the current consumable type and units.
                    // On success the purge wait starts and the HMI is updated, though with the
                    // system off the method returns before the HMI update. On failure start is
                    // blocked and the HMI is refreshed with some fields blanked according to
                    // ChartError.
                    if (VM.SetAllParameters(VM.ChartConsumableType, Material, Current, Thickness, VM.ChartUnits, MarkingProcess, MarkingGases))
                    {
                        if (VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF)
                        {
                            return;
                        }

                        if (VM.StartProhibited)
                        {
                            new Task(new Action(FooWaitForPurge)).Start();
                            VM.Purge();
                        }
                        else
                        {
                            new Task(new Action(FooWaitForPurge)).Start();
                        }
                        mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), Material, Current, Thickness, VM.ChartUnits, MarkingProcess, MarkingGases);
                    }
                    else
                    {
                        VM.StartProhibited = true;
                        if (VM.ChartError == CutChartManager.CCErrors.FAILED_TO_FIND_THICKNESS)
                        {
                            mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), "", Current, Thickness, VM.ChartUnits, backupMarking, backupMarkingGases);
                        }
                        else if (VM.ChartError == CutChartManager.CCErrors.FAILED_TO_FIND_CURRENT
                            || VM.ChartError == CutChartManager.CCErrors.FAILED_TO_FIND_MATERIAL)
                        {
                            mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), Material, "", "", VM.ChartUnits, backupMarking, backupMarkingGases);
                        }
                        else
                        {
                            mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), "", "", "", VM.ChartUnits, backupMarking, MarkingGases);
                        }
                        VM.ServiceLogHandler("ChartERROR: " + VM.ChartError.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                VM.ServiceLogHandler(ex.ToString());
                VM.StartProhibited = true;
            }
        }

        /// <summary>
        /// Returns true when VM reports no chart error. Otherwise it refreshes the HMI with fields
        /// blanked according to the error kind, logs the error and returns false. The ref arguments
        /// are only read.
        /// </summary>
        private bool PostSetAllErrorCheck(ref bool backupMarking, ref string backupMarkingGases)
        {
            bool error = true;
            if (VM.ChartError != 0)
            {
                if (VM.ChartError == CutChartManager.CCErrors.FAILED_TO_FIND_THICKNESS)
                {
                    mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), "", Current, Thickness, VM.ChartUnits, backupMarking, backupMarkingGases);
                }
                else if (VM.ChartError == CutChartManager.CCErrors.FAILED_TO_FIND_CURRENT
                    || VM.ChartError == CutChartManager.CCErrors.FAILED_TO_FIND_MATERIAL)
                {
                    mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), Material, "", "", VM.ChartUnits, backupMarking, backupMarkingGases);
                }
                else
                {
                    mf.HmiUpdateFromHost(VM.ChartConsumableType.ToString(), "", "", "", VM.ChartUnits, backupMarking, backupMarkingGases);
                }
                VM.ServiceLogHandler("ChartERROR: " + VM.ChartError.ToString());
                error = false;
            }

            return error;
        }

        private bool IsNewAcmParameters(ACM_PARAMS acmParams)
        {
            VM.ServiceLogHandler("-------------------------------");
            VM.ServiceLogHandler($"CURRENT.Equals({LastAcmParams.CURRENT},{acmParams.CURRENT})");
            VM.ServiceLogHandler($"THICKNESS.Equals({LastAcmParams.THICKNESS},{acmParams.THICKNESS})");
            VM.ServiceLogHandler($"MATERIAL.Equals({LastAcmParams.MATERIAL},{acmParams.MATERIAL})");
            VM.ServiceLogHandler($"PROCESS.Equals({LastAcmParams.PROCESS},{acmParams.PROCESS})");
            VM.ServiceLogHandler($"PLASMA_PSI.Equals({LastAcmParams.PLASMA_PSI},{acmParams.PLASMA_PSI})");
            VM.ServiceLogHandler($"SHIELD_PSI.Equals({LastAcmParams.SHIELD_PSI},{acmParams.SHIELD_PSI})");
            VM.ServiceLogHandler($"PLASMA_GAS_MARK.Equals({LastAcmParams.PLASMA_GAS_MARK},{acmParams.PLASMA_GAS_MARK})");
            VM.ServiceLogHandler($"SHIELD_GAS_MARK.Equals({LastAcmParams.SHIELD_GAS_MARK},{acmParams.SHIELD_GAS_MARK})");

            bool result = false;
            if ((LastAcmParams.CURRENT == acmParams.CURRENT)
                    && (LastAcmParams.THICKNESS == acmParams.THICKNESS)
                    && (LastAcmParams.MATERIAL == acmParams.MATERIAL)
                    && (LastAcmParams.PROCESS == acmParams.PROCESS)
                    && (LastAcmParams.PLASMA_PSI == acmParams.PLASMA_PSI)
                    && (LastAcmParams.SHIELD_PSI == acmParams.SHIELD_PSI)
                    && (LastAcmParams.PLASMA_GAS_MARK == acmParams.PLASMA_GAS_MARK)
                    && (LastAcmParams.SHIELD_GAS_MARK == acmParams.SHIELD_GAS_MARK))
                result = false;
            else
                result = true;

            VM.ServiceLogHandler("-------------------------------");
            VM.ServiceLogHandler($"Result = {result}");

            return result;
        }

        /// <summary>
        /// Marking jobs map each numeric gas code to a name, so 2 and 1 give "Air:N2". Code 3 and
        /// codes above 5 map to "*", and if either side is "*" the raw numbers are joined instead,
        /// so 3 and 1 give "3:1". Cutting jobs copy the chart's marking gases, so the gas string
        /// does not make SetAutomaticParameters see a change.
        /// </summary>
        private void SetMarkingGases(ushort plasma, ushort shield, bool process)
        {
            if (process)
            {
                switch (plasma)
                {
                    case 0: MarkingPlasmaGas = "O2"; break;

                    case 1: MarkingPlasmaGas = "N2"; break;
                    case 2: MarkingPlasmaGas = "Air"; break;
                    case 4: MarkingPlasmaGas = "H17"; break;
                    case 5: MarkingPlasmaGas = "Ar"; break;

                    default: MarkingPlasmaGas = "*"; break; // Default
                }

                switch (shield)
                {
                    case 0: MarkingShieldGas = "O2"; break;

                    case 1: MarkingShieldGas = "N2"; break;
                    case 2: MarkingShieldGas = "Air"; break;
                    case 4: MarkingShieldGas = "H17"; break;
                    case 5: MarkingShieldGas = "Ar"; break;

                    default: MarkingShieldGas = "*"; break; // Default
                }

                if (!MarkingPlasmaGas.Equals("*") && !MarkingShieldGas.Equals("*"))
                {
                    MarkingGases = MarkingPlasmaGas + ":" + MarkingShieldGas;
                }
                else
                {
                    MarkingGases = String.Format("{0}:{1}", plasma, shield);
                }
            }
            else
            {
                MarkingGases = VM.ChartMarkingGases;
            }
        }

        private string ConvertVMDThicknessToFlp(uint vmdThickness)
        {
            return ConvertMilsToFlp(vmdThickness);
        }

        /// <summary>
        /// Returns "" when no loaded thickness is within tolerance. Otherwise it records
        /// DisplayThickness and, for non-metric units, shortens decimal strings that are not gauge
        /// values.
        /// </summary>
        private string ConvertVMDThicknessToFlp(ushort vmdThickness)
        {
            string result = ConvertMilsToFlp(vmdThickness);
            if (result != "")
            {
                DisplayThickness = result; /* Save display thickness before altering for Bevel. */

                if (result.Contains(".") && VM.ChartUnits.ToLower() != "metric")
                {
                    if (result.Contains(".") && !result.Contains("Ga"))
                    {
                        // Keeps at most the first six characters and then drops spaces. A string
                        // such as "0.250 (1/4)" becomes "0.250"; "0.25" stays whole. Gauge strings
                        // and metric units are left whole.
                        result = result.Remove(Math.Min(6, result.Length));
                        result = result.Replace(" ", String.Empty);
                    }
                }
                return result;
            }
            else
                return "";
        }

        /// <summary>
        /// Strict less-than: a difference equal to the tolerance does not count, while 0.250
        /// against 0.2505 does with tolerance 0.001.
        /// </summary>
        private bool IsInRange(double test, double value, double tolerance)
        {
            if (Math.Abs(test - value) < tolerance) return true;
            else return false;
        }

        /// <summary>
        /// Divides the raw value by 1000 and returns the chart string of the first loaded thickness
        /// within 0.1 when the units name contains "metric" in any case, or within 0.001 otherwise.
        /// With no match First throws, and the catch returns the number itself, so 250 becomes
        /// "0.25" in the current culture's format.
        /// </summary>
        private string ConvertMilsToFlp(uint data)
        {
            string result = "";
            double mm = data / 1000.0;

            double test;
            // thicknesses are REALLY small when gauge is being used.
            try
            {
                test = ThicknessesAsDouble.First(thickness => IsInRange(thickness, mm, VM.ChartUnits.ToLower().Contains("metric") ? .1 : .001));
                result = ThicknessesAsString[ThicknessesAsDouble.IndexOf(test)];
            }
            catch
            {
                result = mm.ToString();
            }
            return result;
        }

        /// <summary>
        /// Scales by 1000 like the uint overload but with tighter tolerances: 0.01 when the units
        /// are exactly "metric" ignoring case, and 0.001 otherwise. A raw 6000 in metric becomes
        /// 6.0 and matches a loaded 6 entry; with no match, or any exception, it returns "".
        /// </summary>
        private string ConvertMilsToFlp(ushort data)
        {
            double test;

            // thicknesses are REALLY small when gauge is being used.
            try
            {
                if (VM.ChartUnits.ToLower() == "metric")
                {
                    double mm = data / 1000.0;
                    if (mm >= 4.463 && mm <= 4.465) mm = 70; // special case to support Aluminum Factor 70 .176"
                    else if (mm >= 9.463 && mm <= 9.465) mm = 75; // special case to support Steel Factor 75 .375"
                    test = ThicknessesAsDouble.First(thickness => IsInRange(thickness, mm, .01));
                    return ThicknessesAsString[ThicknessesAsDouble.IndexOf(test)];
                }
                else
                {
                    double inch = data / 1000.0;
                    test = ThicknessesAsDouble.First(thickness => IsInRange(thickness, inch, .001));
                    return ThicknessesAsString[ThicknessesAsDouble.IndexOf(test)];
                }
            }
            catch { }
            return "";
        }

        private void ConvertFlpThicknessToDouble(string s)
        {
            string flpThickness;

            if (s.Contains("Ga") || VM.ChartUnits == "Metric")
            {
                flpThickness = s;
            }
            else
            {
                flpThickness = s;
            }

            if (!ThicknessesAsString.Contains(flpThickness))
                ThicknessesAsString.Add(flpThickness);

            double num = Convert.ToDouble(s.Split(new List<char>() { '(' }.ToArray())[0].Trim());
            if (!ThicknessesAsDouble.Contains(num))
                ThicknessesAsDouble.Add(num);
        }

        /// <summary>
        /// Rebuilds both thickness lists from scratch for charts of the Material field and the
        /// given amp rating, taking every record of each unit block whose UnitsClass contains
        /// VM.ChartUnits. Consumable type is not filtered, so matching charts of different
        /// consumable types are merged. Material has to be set before this call.
        /// </summary>
        public void InitializeChartThicknessList(string AmpRaiting)
        {
            ThicknessesAsDouble = new List<double>();
            ThicknessesAsString = new List<string>();
            VM.LoadedCharts.Charts.Where(c => c.Material == Material && c.ConsumableAmpRaiting == AmpRaiting)
                .ToList<Consumable>().ForEach((Consumable chart) => chart.UnitBlocks
                    .Where(ub => ub.UnitsClass.Contains(VM.ChartUnits))
                    .ToList<ChartUnitGroup>().ForEach(unit => unit.Records
                        .ForEach(record => ConvertFlpThicknessToDouble(record.Thickness))));
        }

        /// <summary>
        /// Looks the code up in the cutting adapter's MaterialMap; a code that is not there, say 9,
        /// becomes "(X)=9" and is passed on as the material.
        /// </summary>
        private string ConvertVMDMaterialToFlp(ushort vmdMaterial)
        {
            return VmdCuttingChart.MaterialMap.ContainsKey(vmdMaterial) ? VmdCuttingChart.MaterialMap[vmdMaterial] : $"(X)={vmdMaterial}";
        }

        /// <summary>
        /// Codes 0 to 6 map to fixed chart current strings, so 3 gives "170"; any larger code is
        /// returned as its own digits, so 12 gives "12".
        /// </summary>
        private string ConvertVMDCurrentToFlp(ushort vmdCurrent)
        {
            if (vmdCurrent == 0) return "30";
            else if (vmdCurrent == 1) return "80";
            else if (vmdCurrent == 2) return "140";
            else if (vmdCurrent == 3) return "170";
            else if (vmdCurrent == 4) return "200";
            else if (vmdCurrent == 5) return "300";
            else if (vmdCurrent == 6) return "450";
            else return $"{vmdCurrent}";
        }

        private bool IsCutChartValid()
        {
            var testParameters = VM.LoadedCharts.Charts.FirstOrDefault(chart =>
                    chart.Material == Material &&
                    chart.ConsumableAmpRaiting == Current &&
                    chart.ConsumableType == VM.ChartConsumableType.ToString());

            if (testParameters != null)
            {
                foreach (var testgroup in testParameters.UnitBlocks)
                {
                    if (testgroup.UnitsClass.Contains(VM.ChartUnits) && testgroup.Records.Any(record => record.Thickness == Thickness))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool GasesValid()
        {
            if (MarkingGases == null)
            {
                MarkingGases = VM.ChartMarkingGases;
            }
            if (MarkingGases == null) return false;
            string[] gases = MarkingGases.Split(':');
            if (gases.Length != 2) return false;
            if ((gases[0] == "Air" || gases[0] == "N2" || gases[0] == "Ar") && (gases[1] == "Air" || gases[1] == "N2"))
            {
                return true;
            }
            return false;
        }

        #endregion One time only calls to us

        #region Not used

        /// <summary>
        /// Makes the first letter a capital and the rest lower case, so "GERMAN" becomes "German",
        /// then passes listed languages to the form and logs the rest. An empty string makes
        /// Substring throw. The language step waits for a form window handle, but the stored parent
        /// size is applied again either way.
        /// </summary>
        public void SetLanguageVMD(string Language)
        {
            if (mf != null && mf.IsHandleCreated)
            {
                string test = Language.Substring(0, 1);
                test = test.ToUpper();
                string rest = Language.Substring(1);
                test = test + rest.ToLower();
                switch (test)
                {
                    case "Chinese":
                    case "Spanish":
                    case "Portuguese":
                    case "English":
                    case "German":
                    case "French":
                    case "Polish":
                    case "Russian":
                    case "Italian":
                    case "Hungarian":
                    case "Czech":
                    case "Slovak":
                        mf.UpdateLanguage(test);
                        break;

                    default:
                        VM.ServiceLogHandler("Invalid Language Selection, SetLanguageVMD(" + test + ")");
                        break;
                }
            }
            // Applies the size taken from the last parent window again and runs the form's resize
            // handler with it.
            if (FormSize.Width != 0)
            {
                mf.Size = FormSize;
                mf.Form1_SizeChanged(null, new EventArgs());
            }
        }

        /// <summary>
        /// Set the current mode of the HMI (Manual or External)
        /// </summary>
        /// <param name="is_auto">
        ///   True if we are operating in External mode (the Controller)<para/>
        ///   False if we are operating in Manual mode (the HMI)
        /// </param>
        public void SetMode(bool is_auto)
        {
            // do not need this function, as we are handling our own mode of operation here in the laser, but it still needs to exist
        }

        /// <summary>
        /// A zero parent is applied at once; any other parent is queued on the calling thread's
        /// Dispatcher at ContextIdle priority, so it runs only when that dispatcher works through
        /// its queue.
        /// </summary>
        public void SetNewParent(int new_parent, bool show)
        {
            System.Windows.Threading.Dispatcher d = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            if (new_parent == 0)
            {
                LocalSetParent(new_parent, show);
            }
            else
            {
                d.BeginInvoke(new Action(() =>
                {
                    LocalSetParent(new_parent, show);
                }), System.Windows.Threading.DispatcherPriority.ContextIdle, null);
            }
        }

        /// <summary>
        /// Every id reaches the empty default, so values the host sets here are ignored.
        /// </summary>
        public void SetParameter(int generic_param, ushort value)
        {
            switch ((VMDCommMessages)generic_param)
            {
                default:
                    break;
            }
        }

        public void SetParameter(int generic_param, double value)
        {
            switch ((VMDCommMessages)generic_param)
            {
                default:
                    break;
            }
        }

        public ushort SetProcessVMD(byte Process)
        {
            return 0; // handled by VMD ProcessVMD call
        }

        public void SetUIState(uint state)
        {
            // windows cannot control the UI state of this device
        }

        /// <summary>
        /// Any non-zero byte selects "Metric" and 0 selects "Imperial"; "Metric" is the same
        /// spelling ConvertFlpThicknessToDouble compares with.
        /// </summary>
        public void SetUnitsVMD(byte UnitsOfMeausre)
        {
            if (UnitsOfMeausre > 0)
            {
                mf.SetUnitsFromHost("Metric");
            }
            else
            {
                mf.SetUnitsFromHost("Imperial");
            }
        }

        #endregion Not used

        #region Internal only Routines

        /// <summary>
        /// Queued at ContextIdle on the calling thread's Dispatcher: the form drops TopMost, goes
        /// to the back, and is shown and then hidden straight away, so it ends hidden.
        /// </summary>
        public void StartAfterIdle()
        {
            System.Windows.Threading.Dispatcher d = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            d.BeginInvoke(new Action(() =>
            {
                mf.TopMost = false;
                mf.SendToBack();
                mf.Show();
                mf.Hide();
            }), System.Windows.Threading.DispatcherPriority.ContextIdle, null);
        }

        // Include in own method as we do not want the value in our calling stack
        private void LocalSetParent(int new_parent, bool show)
        {
            // Reading Handle on a disposed form would throw, so the call returns early instead.
            if (mf.IsDisposed)
                return;
            // A zero new_parent detaches the form; the form then moves to (-1, -1) and is shown,
            // then hidden again when show is false.
            SetParent(mf.Handle, (IntPtr)new_parent);
            mf.Location = new System.Drawing.Point(-1, -1);
            mf.Show();
            if (!show) mf.Hide();
            // Only a real parent is measured: a window from 100 to 900 across and 50 to 650 down
            // gives 800 by 600, and Math.Abs keeps the size positive whichever edge is larger.
            if (new_parent != 0)
            {
                RECT rect_child;
                GetWindowRect((IntPtr)new_parent, out rect_child);
                FormSize = new Size(Math.Abs(rect_child.right - rect_child.left), Math.Abs(rect_child.bottom - rect_child.top));
                mf.Size = FormSize;
                mf.Form1_SizeChanged(null, new EventArgs());
            }
        }

        public void ProxyIHS(uint state)
        {
        }

        public void ProxyPlasmaStart(uint state)
        {
        }

        /// <summary>
        /// The null check makes this call do nothing before RunProgramVMD has built the form.
        /// </summary>
        public void ShowScreen(bool show)
        {
            if (mf != null)
            {
                if (show)
                {
                    mf.Show();
                }
                else
                {
                    mf.Hide();
                }
            }
        }

        /// <summary>
        /// Closes the form if one was built; the mutexes and shared memory are not touched here.
        /// </summary>
        public void Shutdown()
        {
            if (mf != null)
            {
                mf.Close();
            }
        }

        #endregion Internal only Routines

        #region Needs done

        /// <summary>
        /// Sends INITIALIZE once, on the first call. After that a normal update clears the stored
        /// ACM values and asks for everything, while a pending ExcludeUpdate asks only for
        /// configuration and is cleared, so the call after it is a full update again.
        /// </summary>
        public void UpdateHostData()
        {
            if (!Initialized)
            {
                Initialized = true;

                UpdateCutCharts?.Invoke((int)VMDCommMessages.INITIALIZE);
            }

            if (ExcludeUpdate == false)
            {
                ClearLastAcmDataset();
                VM.ServiceLogHandler("Host Update Performed.");
                UpdateCutCharts?.Invoke((int)VMDCommMessages.GET_ALL_FROM_PLASMA);
            }
            else
            {
                VM.ServiceLogHandler("Host Update Excluded, Update Minimum set.");
                UpdateCutCharts?.Invoke((int)VMDCommMessages.GET_CONFIG_FROM_PLASMA);
                ExcludeUpdate = false;
            }
        }

        /// <summary>
        /// Writes 65535 into eight fields of LastAcmParams and leaves its other fields as they
        /// were.
        /// </summary>
        private void ClearLastAcmDataset()
        {
            LastAcmParams.CURRENT = 65535;
            LastAcmParams.THICKNESS = 65535;
            LastAcmParams.MATERIAL = 65535;
            LastAcmParams.PROCESS = 65535;
            LastAcmParams.PLASMA_PSI = 65535;
            LastAcmParams.SHIELD_PSI = 65535;
            LastAcmParams.PLASMA_GAS_MARK = 65535;
            LastAcmParams.SHIELD_GAS_MARK = 65535;
        }

        /// <summary>
        /// Converts the marking data first, then the cutting data, using the vm argument. The
        /// active adapter follows vm.ChartMarking, both adapters go to shared memory, and the
        /// parameterless overload then sends the notification. An exception at any step is logged
        /// and the later steps are skipped, so UpdateSDS is not reached when a conversion throws.
        /// </summary>
        public void UpdateHostData(ChartCutRecord cutData, ChartMarkRecord markData, string CutTransferHeight, string MarkTransferHeight, bool isMetric, CLClient.FineLineAVM vm)
        {
            try
            {
                VmdMarkingChart.ConvertAll(MarkTransferHeight, isMetric, vm, markData);
                VmdCuttingChart.ConvertAll(CutTransferHeight, isMetric, vm, cutData);

                if (vm.ChartMarking)
                    VmdChart = VmdMarkingChart;
                else
                    VmdChart = VmdCuttingChart;

                Sds.UpdateSDS(VmdCuttingChart, VmdMarkingChart, isMetric, vm.ChartMarking);
                UpdateHostData();
            }
            catch
            {
                VM.ServiceLogHandler("Unable to obtain valid chart data for VMD");
            }
        }

        /// <summary>
        /// Makes the marking adapter active without converting any data again, then runs the same
        /// host update as a chart change.
        /// </summary>
        public void UpdateForMarking()
        {
            VmdChart = VmdMarkingChart;
            UpdateHostData();
        }

        public void UpdateForCutting()
        {
            VmdChart = VmdCuttingChart;
            UpdateHostData();
        }

        /// <summary>
        /// Releases the shared memory the constructor created; UpdateHostData with records writes
        /// to it, so this belongs after the last chart update.
        /// </summary>
        public void CleanUpMemeory()
        {
            Sds.DisposeMem();
        }

        public void TicProcessor(bool isError)
        {
            // Not required nor used by FL300 HMI
        }
        #endregion Needs done
    }
}
