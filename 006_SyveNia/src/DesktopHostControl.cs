
/*
 * Hosts the desktop application: constructing it shows the main form as a single instance, and
 * Initilize later sets up the chart model once. Initilize may start the server program found under
 * Program Files, restores the saved settings, builds the model from them and passes it the private
 * Host* handlers. Each handler forwards the lists or found records the model reports to a matching
 * guest delegate, so a caller only receives what a stored delegate picks up.
 */
using FinelineKeypad;

using GarraRen;

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;


namespace SyveNia
    {
    public class DesktopHostControl : HostControl
        {
        public bool Initialized { get; set; }
        public Control MarkingSelectControl { get; set; }
        public Control CuttingSelectControl { get; set; }
        /// <summary>
        /// Null until the first Initilize call; later calls return this same model and skip the
        /// whole setup.
        /// </summary>
        public CLClient.FineLineAVM VM { get; private set; } = null;
        /// <summary>
        /// Set by the single-instance check in the constructor; Initilize declares a local variable
        /// of the same name for a different mutex.
        /// </summary>
        public Mutex AppMutex { get; set; }
        private Action<List<string>> guestMaterialListAction = null;
        private Action<List<string>, bool, List<char>> guestCurrentListAction = null;
        private Action<List<string>> guestThicknessListAction = null;
        private Action<List<string>> guestUnitsListAction = null;
        private Action<List<string>> guestConsumableTypeListAction = null;
        private Action<List<string>> guestMarkingGasesAction = null;
        private Action<ChartCutRecord, ChartMarkRecord, string, string, bool> guestFoundRecordAction = null;
        private Action<SelectedNVM> guestChartNvmAction = null;
        private Action<string, string, string, string, string, string> guestUpdateSelections = null;
        public static Form1 MainScreen;
        public object Host { get; set; }
        /// <summary>
        /// Visual styles and text rendering are set first because SetCompatibleTextRenderingDefault
        /// throws once any window has been created.
        /// </summary>
        public DesktopHostControl()
            {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            // In DesktopHostControl we will use static context of the form because
            //  of calling Application.Run with it.

            MainScreen = new Form1();
            MainScreen.Host = this;
            bool createdNew;
            // Passing true requests initial ownership; createdNew is true only if no mutex of this
            // name existed, and it must then also pass InstanceLock.Claim to count as the first
            // instance.
            AppMutex = new Mutex(true, Form1.TITLE, out createdNew);
            createdNew = createdNew && InstanceLock.Claim(Form1.TITLE);

            // A second instance shows the message and returns without running the form, so the
            // constructor ends at once.
            if(!createdNew)
                {
                MessageBox.Show(MainScreen.Text + " is already running! Exiting the application.");
                return;
                }

            // Application.Run blocks until the main form closes, so the constructor does not
            // return while the application runs.
            Application.Run(MainScreen);
            }
        /// <summary>
        /// ServiceLog receives progress text, and foundRecordHandler becomes the target for records
        /// the model reports.
        /// </summary>
        public CLClient.FineLineAVM Initilize(Action<string> ServiceLog, Action<ChartCutRecord, ChartMarkRecord, string, string, bool> foundRecordHandler)
            {
            if(VM == null)
                {
                bool mutCtrl;
                // A newly created CLFServer mutex means no process holds that name, and mutCtrl
                // then decides whether the server is started.
                Mutex AppMutex = new Mutex(true, "CLFServer", out mutCtrl);
                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                // ServerApp is appended as it stands, so it must begin with a separator; the
                // default yields the Program Files folder followed by the stored relative path.
                string ServiceApp = string.Format("{0}{1}", programFiles, NVM.Instance.ServerApp);
                // A missing file, or a path that resolves outside Program Files, for example
                // through '..' segments, blocks the start.
                if(File.Exists(ServiceApp) == false || !IsInsideFolder(ServiceApp, programFiles))
                    {
                    mutCtrl = false;
                    }
                if(mutCtrl)
                    {
                    // The mutex is released and disposed before the start, so this process no
                    // longer holds the name when the server runs.
                    AppMutex.ReleaseMutex();
                    AppMutex.Dispose();
                    try
                        {
                        // Any failure from Process.Start is logged rather than thrown, and
                        // Initilize carries on.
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
                    // Reached when the mutex already existed or the path check failed.
                    ServiceLog(string.Format("Skipped Exe: {0}{1}", ServiceApp, Environment.NewLine));
                    }

                // Restore the saved settings.
                if(NVM.Instance.RestoreNVM())
                    {
                    // Setup Override translation directory or copying default translation file.
                    if(!Directory.Exists(new ISO639p3Model().Path))
                        {
                        // These steps run only when RestoreNVM reports a version change, which
                        // includes a first run with no saved file.
                        Directory.CreateDirectory(new ISO639p3Model().Path);
                        }
                    // An existing phrases file is left as it is; only a missing one gets the
                    // embedded default.
                    if(!File.Exists(Path.Combine(new ISO639p3Model().Path, "FL-DPI Phrases.txt")))
                        {
                        File.WriteAllBytes(Path.Combine(new ISO639p3Model().Path, "FL-DPI Phrases.txt"), FlpResource.FL_DPI_Phrases);
                        }
                    }
                // The adapter name comes from the settings restored just above.
                VM = new CLClient.FineLineAVM(ServiceLog, NVM.Instance.AdapterName);
                // The torch enables are kept in the NVM: the model starts from the saved ones and
                // the NVM then holds the model's array, so a change is saved with the next write.
                NVM.Instance.ActiveTorches.CopyTo(VM.ActiveTorches, 0);
                NVM.Instance.ActiveTorches = VM.ActiveTorches;

                // Save a reference for an external Restore App method
                guestFoundRecordAction = foundRecordHandler;
                // Only the consumable-type forward gets a target here, the main form's handler; a
                // guest field left null makes its forwarding handler do nothing.
                guestConsumableTypeListAction = MainScreen.ConsumableTypesHandler;

                // The handlers are stored before charts initialise so records and lists reported
                // from InitializeCharts onward reach the caller.
                VM.InitializeCharts(this.HostMaterialHandler, this.HostCutCurrentsHandler, this.HostAcceptableThickenssesHandler, this.HostUnitsHandler, this.HostConsumableTypeHandler, this.HostMarkingGasesHandler, this.HostFoundRecordHandler);
                }
            // On repeat calls the arguments are ignored and the existing model is returned.
            return VM;
            }
        /// <summary>
        /// Both paths are made absolute first, so '..' parts are resolved before comparing. The
        /// base gets exactly one trailing separator, so with base C:\Program Files a file in
        /// C:\Program Files (x86) fails the prefix test. Case is ignored, and any exception, such
        /// as from an invalid path, gives false.
        /// </summary>
        internal static bool IsInsideFolder(string filePath, string baseFolder)
            {
            try
                {
                string full = System.IO.Path.GetFullPath(filePath);
                string root = System.IO.Path.GetFullPath(baseFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
                }
            catch(Exception)
                {
                return false;
                }
            }
        /// <summary>
        /// Forwards the selected settings to guestChartNvmAction, dropping them while that field is
        /// null.
        /// </summary>
        private void HostNVMChartselection(SelectedNVM obj)
            {
            guestChartNvmAction?.Invoke(obj);
            }
        /// <summary>
        /// Each Host* handler from here on is passed to the model and forwards its arguments
        /// unchanged to the matching guest field, dropping them while that field is null.
        /// </summary>
        private void HostFoundRecordHandler(ChartCutRecord cutData, ChartMarkRecord markData, string CutTransferHeight, string MarkTransferHeight, bool isMetric)
            {
            guestFoundRecordAction?.Invoke(cutData, markData, CutTransferHeight, MarkTransferHeight, isMetric);
            }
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
        public void UpdateHostData()
            {
            }
        public void UpdateHostData(ChartCutRecord cutData, ChartMarkRecord markData, string TransferHeight, bool isMetric)
            {
            }
        public void UpdateHostData(ChartCutRecord cutData, ChartMarkRecord markData, string CutTransferHeight, string MarkTransferHeight, bool isMetric, CLClient.FineLineAVM vm)
            {
            }
        public void UpdateForMarking()
            {
            }
        public void UpdateForCutting()
            {
            }
        public void CleanUpMemeory()
            {
            }
        public void TicProcessor(bool isError)
            {
            }
        }
    }
