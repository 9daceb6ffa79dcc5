using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CLClient;
using GarraRen;

using NamedPipes;

namespace SyveNia
{
    /// <summary>
    /// Hosts Form1 for the Burny CNC. Initilize builds the chart client as the desktop host does and
    /// then opens the CNC's links through BurnyApi: shared memory "CC1" and "EC1", the
    /// height-control servers and the ACM pipe. Found chart records go to the CNC through
    /// UpdateHostData.
    /// </summary>
    [ComVisible(false)]
    public class CLClientEmbeddedHmi : HostControl
    {
        public bool Initialized { get; set; }
        public Control MarkingSelectControl { get; set; }
        public Control CuttingSelectControl { get; set; }
        public FineLineAVM VM { get; private set; } = null;
        public Mutex AppMutex { get; set; }
        /// <summary>
        /// Null until Initilize has run, and again after CleanUpMemeory.
        /// </summary>
        public BurnyApi Burny { get; private set; } = null;
        /// <summary>
        /// The CNC's window, which plasma errors and feed-rate changes are posted to.
        /// </summary>
        public IntPtr BurnyContainer { get; set; } = IntPtr.Zero;

        private Form1 mf = null;
        /// <summary>
        /// This host's own view of the echo block "EC1" that BurnyApi creates.
        /// </summary>
        private SharedMem CAPEcho = new SharedMem();
        private int LastCutSpeed = -1;
        private Action<List<string>> guestMarkingGasesAction = null;
        private Action<ChartCutRecord, ChartMarkRecord, string, string, bool> guestFoundRecordAction = null;

        public CLClientEmbeddedHmi(Form1 mainForm)
        {
            mf = mainForm;
        }

        /// <summary>
        /// Only the first call launches the server, restores settings, builds the chart client and
        /// opens the CNC's links; later calls return the same VM.
        /// </summary>
        public FineLineAVM Initilize(Action<string> ServiceLog, Action<ChartCutRecord, ChartMarkRecord, string, string, bool> foundRecordHandler)
        {
            if (VM == null)
            {
                bool mutCtrl;
                // A newly created "CLFServer" mutex means no other process has that name open, and
                // only then is the server started.
                Mutex ServerMutex = new Mutex(true, "CLFServer", out mutCtrl);
                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                string ServiceApp = string.Format("{0}{1}", programFiles, NVM.Instance.ServerApp);
                if (File.Exists(ServiceApp) == false || !DesktopHostControl.IsInsideFolder(ServiceApp, programFiles))
                {
                    mutCtrl = false;
                }
                if (mutCtrl)
                {
                    ServerMutex.ReleaseMutex();
                    ServerMutex.Dispose();
                    try
                    {
                        System.Diagnostics.Process.Start(ServiceApp);
                    }
                    catch
                    {
                        ServiceLog(string.Format("Server Application does not exist.{0}", Environment.NewLine));
                        ServiceLog(string.Format("   {0}{1}", ServiceApp, Environment.NewLine));
                    }
                }
                else
                {
                    ServiceLog(string.Format("Skipped Exe: {0}{1}", ServiceApp, Environment.NewLine));
                }

                // Restore the saved settings; the phrase file is written only when absent.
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
                VM = new FineLineAVM(ServiceLog, NVM.Instance.AdapterName);

                // The links come before the charts, so a record found while the charts load
                // already reaches the CNC.
                Burny = new BurnyApi(VM, mf, PowerSupplyControl, ExecutePurge);
                Burny.UpdateError = TicProcessor;
                CAPEcho.CreateMem("EC1", Marshal.SizeOf(typeof(CAP_ECHO_ENDPOINTS)));

                guestFoundRecordAction = foundRecordHandler;
                VM.InitializeCharts(this.HostMarkingGasesHandler, this.HostFoundRecordHandler);
                Initialized = true;
            }
            return VM;
        }

        private void HostFoundRecordHandler(ChartCutRecord cutData, ChartMarkRecord markData, string CutTransferHeight, string MarkTransferHeight, bool isMetric)
        {
            guestFoundRecordAction?.Invoke(cutData, markData, CutTransferHeight, MarkTransferHeight, isMetric);
        }

        private void HostMarkingGasesHandler(List<string> obj)
        {
            guestMarkingGasesAction?.Invoke(obj);
        }

        /// <summary>
        /// ACM POWER_SUPPLY_ON and OFF, as the status bar's System On and Off do them.
        /// </summary>
        private void PowerSupplyControl(bool on)
        {
            if (on)
            {
                if (VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF)
                    mf.ChangeSystemPowerState();
            }
            else
            {
                mf.buttonSystemOff_Click(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// ACM PERFORM_GAS_PURGE, as the status bar's Purge does it.
        /// </summary>
        private void ExecutePurge()
        {
            mf.buttonPurge_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Writes the chart in use to "CC1" and sends its heights to the height control. A chart
        /// with no amps, material or thickness (IsChartValid) is not sent. A new cut speed is also
        /// posted to the CNC's window.
        /// </summary>
        public void UpdateHostData()
        {
            if (Burny == null || !Burny.IsBurnyChartValid()) return;
            if (!Burny.BurnyChart.IsChartValid())
            {
                VM.ServiceLogHandler("Host Update skipped, chart values incomplete.");
                return;
            }
            Burny.UpdateSharedMemory();
            Burny.TransmitHeightControlParameters();
            VM.ServiceLogHandler("Host Update Performed.");

            if (Burny.BurnyChart.BurnyCAP.config.cut_speed != LastCutSpeed)
            {
                LastCutSpeed = Burny.BurnyChart.BurnyCAP.config.cut_speed;
                try
                {
                    Burny.NotfiyBurnyFeedrateChanged(BurnyContainer);
                }
                catch (Exception tracker)
                {
                    VM.ServiceLogHandler("NotfiyBurnyFeedrateChanged : " + tracker.Message);
                }
            }
        }

        /// <summary>
        /// Both adapters are converted every time, so UpdateForMarking and UpdateForCutting can
        /// switch without converting again.
        /// </summary>
        public void UpdateHostData(ChartCutRecord cutData, ChartMarkRecord markData, string CutTransferHeight, string MarkTransferHeight, bool isMetric, CLClient.FineLineAVM vm)
        {
            if (Burny == null) return;
            try
            {
                Burny.BurnyMarkingChart.ConvertAll(MarkTransferHeight, isMetric, vm, markData);
                Burny.BurnyCuttingChart.ConvertAll(CutTransferHeight, isMetric, vm, cutData);

                if (vm.ChartMarking)
                    Burny.BurnyChart = Burny.BurnyMarkingChart;
                else
                    Burny.BurnyChart = Burny.BurnyCuttingChart;

                UpdateHostData();
            }
            catch (Exception tracker)
            {
                VM.ServiceLogHandler("Unable to obtain valid chart data for Burny : " + tracker.Message);
            }
        }

        public void UpdateForMarking()
        {
            if (Burny == null) return;
            Burny.BurnyChart = Burny.BurnyMarkingChart;
            UpdateHostData();
        }

        public void UpdateForCutting()
        {
            if (Burny == null) return;
            Burny.BurnyChart = Burny.BurnyCuttingChart;
            UpdateHostData();
        }

        /// <summary>
        /// Closes the CNC's links and both shared memory views; called as the form closes.
        /// </summary>
        public void CleanUpMemeory()
        {
            BurnyApi burny = Burny;
            Burny = null;
            if (burny != null)
            {
                burny.CloseBurnyHandler();
                CAPEcho.DisposeMem();
            }
        }

        /// <summary>
        /// Called on every screen tick with the start hold (VM.StartProhibited), and by BurnyApi
        /// with true on a chart error. A hold sets ProhibitStart in "EC1", which BurnyApi clears
        /// once a load is through; the CNC is told of every change of the error state.
        /// </summary>
        public void TicProcessor(bool isError)
        {
            if (Burny == null) return;
            if (isError) CAPEcho.ProhibitStart = 1;
            try
            {
                Burny.NotifyBurnyError(BurnyContainer, isError);
            }
            catch (Exception tracker)
            {
                VM.ServiceLogHandler("TicProcessor : " + tracker.Message);
            }
        }
    }

    /// <summary>
    /// Defines the Plate Data commands that the operator interface command handler must support.
    /// </summary>
    [ComVisible(false)]
    public enum InovaRS422
    {
        /// <summary>
        /// These are the serial command codes, so renumbering breaks the link; declaration order
        /// does not follow code order.
        /// </summary>
        PIERCE_TIME = 225,
        ARC_VOLTS = 226,
        PIERCE_HEIGHT = 227,
        TRANSFER_HEIGHT = 224,
        CONFIRM_ARC_VOLTS = 237,

        CUT_HEIGHT = 229
    }

    [ComVisible(false)]
    public enum SmartHCRS422
    {
        /// <summary>
        /// Each value matches the number in its name, and 0 is kept for an invalid command.
        /// </summary>
        CMD50_0_INVALID_COMMAND = 0,
        CMD50_1_CUT_HEIGHT = 1,
        CMD50_2_PIERCE_HEIGHT = 2,
        CMD50_3_ARC_VOLTS_SP = 3,
        CMD50_4_RETRACT_MODE = 4,
        CMD50_5_AUTO_MAN_MODE = 5,
        CMD50_6_IHS_MODE = 6,
        CMD50_7_PIERCE_COUNT_LIMIT = 7,
        CMD50_8_PRESET1 = 8,
        CMD50_9_PRESET2 = 9,
        CMD50_10_IHS_SPEED = 10,
        CMD50_11_VHC_MAX_SPEED = 11,
        CMD50_12_IHS_ZONE_HEIGHT = 12,
        CMD50_13_DRIVE_AMP_LIMIT = 13,
        CMD50_14_FOLL_ERR_LIMIT = 14,
        CMD50_15_ARCTRANSFERHEIGHT = 15,
        CMD50_16_VHC_PGAIN = 16,
        CMD50_17_VOLTSPERTICK = 17,
        CMD50_18_MAX_JOG_ACCEL = 18,
        CMD50_19_IHS_OFFSET = 19,
        CMD50_20_PIERCE_HT_HOLDTIME = 20,
        CMD50_200_START_LOG = 200,    // Start logging in Control Interface
        CMD50_201_STOP_LOG = 201      // Stop Logging in Control Interface
    }
}

namespace NamedPipes
{
    public delegate void DelegateMessage(string Reply);
}
