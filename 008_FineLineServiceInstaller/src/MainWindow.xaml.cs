/*
 * Runs a WPF window that, once loaded, stops a running server process, moves existing firmware
 * files aside and unpacks each embedded package resource into fixed folders, then offers the
 * packages as clickable tiles. Background work runs on BackgroundWorker instances kept one at a
 * time in the shared bw field, and each worker method and helper reports through that field. The
 * inProgress and extractionComplete flags gate when a new worker may start. Startup is chained:
 * Window_Loaded starts KillServerWorker, whose completion calls WrapPanel_Loaded, which starts
 * PopulatePackagesWorker to build tiles in a fixed tag order. A tile click dispatches on the
 * extension of its ExtractLocation, running an .exe directly or unpacking a .zip according to the
 * tag in its path.
 */
using TalveDor;
using ZalteNex;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text;
using System.Threading;

namespace FineLineServiceInstaller
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Progress value shown while the flashing monitor in T_Elapsed is in its flashing state;
        /// its lowest bit decides which colour the status light gets on each step.
        /// </summary>
        private int flashing;
        /// <summary>
        /// Single-operation guard. It is set when a worker is started and cleared by the worker
        /// itself near its end. Tile clicks and WrapPanel_Loaded check it before starting another
        /// worker.
        /// </summary>
        private bool inProgress = false;
        /// <summary>
        /// The worker currently in use. Worker methods and helpers such as BackupTempFirmwareFile
        /// and ExtractFile call ReportProgress through this field rather than through a parameter,
        /// so it must refer to the worker that is running them.
        /// </summary>
        public BackgroundWorker bw = null;
        /// <summary>
        /// These folder paths are filled in by the constructor. FirmwarePath, TempPath,
        /// DiscoveryPath and BinPath end with a directory separator, so file names are appended to
        /// them directly.
        /// </summary>
        private string FirmwarePath = "";
        public string BinPath = "";
        private string TempPath = "";
        private string DiscoveryPath = "";
        /// <summary>
        /// Pack URIs for the tile icons, built from this assembly's own name so they resolve to
        /// images compiled into it.
        /// </summary>
        private string ResourceAgcImage = "pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component/img/agc.png";
        private string ResourceHmiImage = "pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component/img/hmi.png";
        private string ResourceSrvImage = "pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component/img/srv.png";
        private string ResourceFlpImage = "pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component/img/flp.png";
        private string ResourceDevImage = "pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component/img/dev.png";

        /// <summary>
        /// Substrings that identify a package inside an embedded resource name. The text from the
        /// tag onward becomes the extracted file name and the tile label suffix, and it is what
        /// sorting, removal and zip dispatch match against.
        /// </summary>
        private readonly string TagFLCAN = "FLCAN-";
        private readonly string TagFLGC = "FLGC-";
        private readonly string TagCLServer = "CLFServer-";
        private readonly string TagFL300 = "S33101-";
        private readonly string TagFL170 = "S33755-";
        private readonly string TagDev = "CLDEV-";
        private readonly string TagFLHMI = "FLHMI-";
        private readonly string TagFLBURNY = "FLBurny-";
        private readonly string TagFLVMD = "FLVMD-";

        /// <summary>
        /// Maps a tag to an installed program or folder. The TagFLBURNY and TagFLVMD zip branches
        /// unpack into their entries, and RunOnClose starts the entry for a given tag.
        /// </summary>
        Dictionary<string, string> InstalledLocation = new Dictionary<string, string>();

        /// <summary>
        /// Values substituted into the adpt, show and verb arguments of the batch file written by
        /// CreateServerStartBatchFile.
        /// </summary>
        private string Adapter = "CutLinc";
        private string Show = "f";
        private string Verbose = "VerboseAll";
        /// <summary>
        /// Window_Loaded clears this flag and KillServerWorker sets it again at its end. Tile
        /// clicks do nothing while it is false, so no package is run before every resource has been
        /// extracted.
        /// </summary>
        private bool extractionComplete = true;
        private bool NoStartOpt = false;
        private bool setupAutoStart = false;

        private System.Diagnostics.Process clfs = null;
        string localBank0 = "";
        /// <summary>
        /// Counters for the flashing monitor. IrqCounter counts timer ticks toward the next
        /// ten-tick evaluation, and Bank0Counter is zeroed after each evaluation. QuietCounter
        /// drops by one each tick as a timeout, shown in tenths: 150 displays as 15.
        /// </summary>
        int Bank0Counter = 0;
        int IrqCounter = 0;
        /// <summary>
        /// Monitor state: 0 waits for any activity, 1 waits for flashing to begin, 2 tracks
        /// flashing, and 3 means finished or failed.
        /// </summary>
        int AGCUpdateCounterStatus = 0;
        int QuietCounter = 150;
        /// <summary>
        /// Allows a single timeout extension while in state 1 before the monitor reports failure.
        /// </summary>
        bool triedRebooting = false;
        /// <summary>
        /// True when no launched installer is marked as running. Launch code sets it false before
        /// starting a process, and P_Exited sets it back. Every KillServerProgress report also sets
        /// it true.
        /// </summary>
        bool exitedInstaller = true;

        public MainWindow()
        {
            InitializeComponent();

            // Only these four tags have installed locations. RunOnClose ignores any other tag, and
            // the zip branches read the TagFLBURNY and TagFLVMD entries by key.
            InstalledLocation.Add(TagCLServer, @"C:\Program Files\Zalberix Electric\CLFServer\CLFServer.exe");
            InstalledLocation.Add(TagFLHMI, @"C:\Program Files\Zalberix Electric\FineLine\HMI\FineLine.exe");
            InstalledLocation.Add(TagFLVMD, @"C:\Program Files (x86)\Zalberix Electric\VMD");
            InstalledLocation.Add(TagFLBURNY, @"C:\Program Files (x86)\Zalberix Electric\Burny");

            CLId.IdentifyEnvironment(LogHandler);
            // All working folders sit under CLId.RootPath and end with a separator, which
            // ExtractFile and the zip code rely on when they append names.
            FirmwarePath = $"{CLId.RootPath}{Path.DirectorySeparatorChar}CutLinc{Path.DirectorySeparatorChar}Firmware{Path.DirectorySeparatorChar}";
            TempPath = $"{CLId.RootPath}{Path.DirectorySeparatorChar}CutLinc{Path.DirectorySeparatorChar}temp{Path.DirectorySeparatorChar}";
            DiscoveryPath = $"{CLId.RootPath}{Path.DirectorySeparatorChar}CutLinc{Path.DirectorySeparatorChar}Discovery{Path.DirectorySeparatorChar}";
            // BinPath is set only when the platform is Windows and stays empty otherwise.
            if (CLId.Platform == OSPlatform.Windows)
                BinPath = $"C:{Path.DirectorySeparatorChar}Program Files{Path.DirectorySeparatorChar}Zalberix Electric{Path.DirectorySeparatorChar}CutLincServer{Path.DirectorySeparatorChar}";

            // Later steps write under Program Files, change firewall rules and register
            // assemblies. Without elevation the process exits right after the message, before any
            // of that runs.
            if (!IsAdministrator())
            {
                MessageBox.Show("Please select \"Run as Administrator\" when executing this application.");
                Environment.Exit(0);
            }

            // Only an argument exactly equal to NoStartOpt (case-sensitive) sets the flag. The
            // first element of the array is the program's own path, so it never matches.
            string[] Arguments_and_values = System.Environment.GetCommandLineArgs();
            foreach (String argils in Arguments_and_values)
            {
                if (argils.Equals("NoStartOpt"))
                    NoStartOpt = true;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Killing is best effort. If clfs has already exited or cannot be killed, the
            // exception is swallowed so the temp cleanup below still runs.
            try
            {
                clfs?.Kill();
            }
            catch
            {

            }

            // Removes the extracted .exe and .zip packages when the window closes. Backed-up
            // firmware survives because its names end with the bracketed timestamp suffix, not
            // with .exe or .zip.
            foreach (var file in Directory.GetFiles(TempPath))
            {
                if (file.EndsWith(".exe") || file.EndsWith(".zip"))
                {
                    File.Delete(file);
                }
            }
            base.OnClosed(e);
        }

        // Log Utility
        public void LogHandlerAll(string s)
        {
            Console.WriteLine(s);
        }
        /// <summary>
        /// Both handlers write to the console, and the verbosity argument does not filter anything.
        /// LogHandler is also the callback handed to CLId.IdentifyEnvironment in the constructor.
        /// </summary>
        private void LogHandler(string s, VerL verbose = VerL.VerboseAll)
        {
            Console.WriteLine(s);
        }


        /// <summary>
        /// Runs on the KillServerWorker thread before extraction. It empties FirmwarePath by moving
        /// each file into TempPath, so the later ExtractFile(TagFLGC, FirmwarePath) writes into an
        /// empty folder.
        /// </summary>
        private void BackupTempFirmwareFile()
        {
            bw.ReportProgress(0, "Creating Temporary firmware file.");

            // Suffix made of the current month, day, year, hour, minute and second in square
            // brackets. It is appended after the full file name including its extension, so each
            // run's backups get distinct names.
            string backup = $"[{DateTime.Now.ToString("MM-dd-yyy-HH-mm-ss")}]";
            if (!Directory.Exists(FirmwarePath))
            {
                Directory.CreateDirectory(FirmwarePath);
            }

            string[] fileEntries = Directory.GetFiles(FirmwarePath);
            if (fileEntries.Length != 0)
            {
                // CreateDirectory has no effect when the folder already exists, so TempPath is
                // only created when there is something to move.
                Directory.CreateDirectory(TempPath);
                foreach (string fileName in fileEntries)
                {
                    LogHandler($"Archive File: {fileName}");
                    File.Move(fileName, $@"{TempPath}{Path.DirectorySeparatorChar}{Path.GetFileName(fileName)}{backup}");
                }
            }
            bw.ReportProgress(100, "Temporary firmware copy complete");
        }

        /// <summary>
        /// Will Populate the Packages Options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PopulatePackagesProgress(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread once per resource name sent by PopulatePackagesWorker.
            // UserState carries the full manifest resource name, not a path.
            ProgressBarStart.Value = e.ProgressPercentage;
            string destPath = (string)e.UserState;
            string pkgType = "";
            string showPkgType = "";
            string pakShow = "";
            string pkgIcon = "";
            string dest = string.Empty;
            bool hide = true;

            // pkgType is the resource name from the tag onward, the same cut ExtractFile makes. So
            // dest + pkgType is where the file was written: a name ending in .FLHMI-x.zip gives
            // TempPath + FLHMI-x.zip.
            if (destPath.Contains(TagFLCAN))
            {
                pkgType = destPath.Remove(0, destPath.IndexOf(TagFLCAN));
                showPkgType = "CAN Bridge Drivers - ";
                pakShow = "CAN Update";
                pkgIcon = ResourceAgcImage;
                dest = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) ;
                hide = true;
            }
            // The TagFLCAN test above is a separate if. From here on the tags are tried in order
            // and the first match wins. TagFLCAN and TagFLGC packages keep hide true, so they are
            // extracted but never get a tile.
            if (destPath.Contains(TagFLGC))
            {
                pkgType = destPath.Remove(0, destPath.IndexOf(TagFLGC));
                showPkgType = "Gas Control - ";
                pakShow = "GasControl Update";
                pkgIcon = ResourceAgcImage;
                dest = FirmwarePath;
                hide = true;
            }
            else if (destPath.Contains(TagCLServer))
            {
                pkgType = destPath.Remove(0, destPath.IndexOf(TagCLServer));
                showPkgType = "CutLinc Server - ";
                pakShow = "CutLinc Update";
                pkgIcon = ResourceSrvImage;
                dest = TempPath;
                hide = false;
            }
            else if (destPath.Contains(TagFLHMI))
            {
                pkgType = destPath.Remove(0, destPath.IndexOf(TagFLHMI));
                showPkgType = "Fineline HMI - ";
                pakShow = "Desktop Application Update";
                pkgIcon = ResourceHmiImage;
                dest = TempPath;
                hide = false;
                // Finding this package reveals its option button and label, which WrapPanel_Loaded
                // collapsed before population started. The TagFLVMD and TagFLBURNY cases below do
                // the same for their buttons.
                InstallDesktopButton.Visibility = Visibility.Visible;
                LabelInstallDesktopButton.Visibility = Visibility.Visible;
            }
            else if (destPath.Contains(TagFLVMD))
            {
                pkgType = destPath.Remove(0, destPath.IndexOf(TagFLVMD));
                showPkgType = "Fineline VMD - ";
                pakShow = "VMD Update";
                pkgIcon = ResourceHmiImage;
                dest = TempPath;
                hide = false;
                InstallDesktopAccumove.Visibility = Visibility.Visible;
                LabelInstallDesktopAccumove.Visibility = Visibility.Visible;
            }            
            else if (destPath.Contains(TagFLBURNY))
            {
                pkgType = destPath.Remove(0, destPath.IndexOf(TagFLBURNY));
                showPkgType = "Fineline BURNY - ";
                pakShow = "Burny Update";
                pkgIcon = ResourceHmiImage;
                dest = TempPath;
                hide = false;
                InstallDesktopBurny.Visibility = Visibility.Visible;
                LabelInstallDesktopBurny.Visibility = Visibility.Visible;
            }
            else if (destPath.Contains(TagFL300))
            {
                pkgType = destPath.Remove(0, destPath.IndexOf(TagFL300));
                showPkgType = "FL300 Supply - ";
                pakShow = "FL300 Update";
                pkgIcon = ResourceFlpImage;
                dest = TempPath;
                hide = false;
            }
            else if (destPath.Contains(TagFL170))
            {
                pkgType = destPath.Remove(0, destPath.IndexOf(TagFL170));
                showPkgType = "FL170 Supply - ";
                pakShow = "FL170 Update";
                pkgIcon = ResourceFlpImage;
                dest = TempPath;
                hide = false;
            }
            else if (destPath.Contains(TagDev))
            {
                pkgType = destPath.Remove(0, destPath.IndexOf(TagDev));
                showPkgType = "CutLinc Examples - ";
                pakShow = "Development Update";
                pkgIcon = ResourceDevImage;
                dest = TempPath;
                hide = false;
            }

            // Tiles are added collapsed. They only become visible through ShowUPIs after one of
            // the three option buttons is clicked.
            if (!hide)
            {
                UpdatePackageItem upi = new UpdatePackageItem
                {
                    PackageIcon = pkgIcon,
                    PackageType = $"{showPkgType}{pkgType}",
                    PackageShow = pakShow,
                    ExtractLocation = dest + pkgType
                };
                upi.Margin = new Thickness(5);
                // Every tile shares one click handler, which reads ExtractLocation to decide how
                // to install.
                upi.Clicked += Upi_CLicked;
                upi.Width = 125;
                upi.Background = new SolidColorBrush(Colors.LightGray);
                upi.Visibility = Visibility.Collapsed;
                WrapPanelPackages.Children.Add(upi);
            }

            // The final 100 report clears the status, reveals the option grid and removes every
            // child of the panel that is not a tile. InstallAllProgress relies on this when it
            // casts each child to UpdatePackageItem.
            if (ProgressBarStart.Value == 100)
            {
                LableStatus.Content = "";
                SelectionGrid.Visibility = Visibility.Visible;
                List<UIElement> removeItems = new List<UIElement>();
                foreach (var item in WrapPanelPackages.Children)
                {
                    if (item is UIElement)
                    {
                        if (!(item is UpdatePackageItem))
                        {
                            removeItems.Add(item as UIElement);
                        }
                    }
                }
                foreach (var item in removeItems)
                {
                    WrapPanelPackages.Children.Remove(item);
                }
            }
        }


        /// <summary>
        /// Timer callback that drives the flashing monitor state machine.
        /// </summary>
        private void T_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timeout drops on every tick, but the state is evaluated only on each tenth tick,
            // using the Bank0Counter total gathered since the previous evaluation.
            IrqCounter++;
            QuietCounter--;
            if (IrqCounter == 10)
            {
                IrqCounter = 0;

                switch (AGCUpdateCounterStatus)
                {
                    case 0:
                        {
                            // State 0: any count in the window counts as a connection. Progress
                            // jumps to 25 and flashing is seeded at 25 so later steps count up
                            // from there.
                            if (Bank0Counter > 0)
                            {
                                bw?.ReportProgress(25, $"Connected. {QuietCounter / 10.0}");
                                AGCUpdateCounterStatus++;
                                flashing = 25;
                            }
                        }
                        break;
                    case 1:
                        {
                            // State 1: more than two counts in one window means flashing began.
                            // The timeout resets to 300, displayed as 30.0, and the report moves
                            // flashing to 26.
                            if (Bank0Counter > 2)
                            {
                                QuietCounter = 300;
                                AGCUpdateCounterStatus++;
                                bw.ReportProgress(++flashing, "Started" + $"{QuietCounter / 10.0}");
                            }
                            else
                            {
                                bw?.ReportProgress(25, $"Awaiting Flash. {QuietCounter / 10.0}");
                            }
                        }
                        break;
                    case 2:
                        {
                            // State 2: a window with exactly one count is treated as the end of
                            // flashing. Any other count keeps the progress animation going.
                            if (Bank0Counter == 1)
                            {
                                bw.ReportProgress(100, $"Flashing Complete, reboot AGC when Flashing Status Indicator is Gray.");
                                AGCUpdateCounterStatus = 3;
                            }
                            else
                            {
                                // Keeps the value under 100 so the bar never shows completion
                                // early. At 100 it drops back to 98, and the increment below
                                // reports 99.
                                if (flashing > 99)
                                    flashing = 98;

                                // Alternates the status light on each evaluation. From flashing 26
                                // (even) the report is 27 with the dark light, then 28 with the
                                // bright one. The -2 code is read by InstallShieldManageProgress
                                // as a light command, not a percentage.
                                if ((flashing & 0x01) == 0x01)
                                {
                                    bw.ReportProgress(++flashing, $"Flashing ..." + $"{QuietCounter / 10.0}");
                                    bw?.ReportProgress(-2, true);
                                }
                                else
                                {
                                    bw.ReportProgress(++flashing, $"Flashing ..." + $"{QuietCounter / 10.0}");
                                    bw?.ReportProgress(-2, false);
                                }
                            }
                        }
                        break;
                    default:
                        {

                        }
                        break;
                }

                // On the first timeout in state 1, the monitor pauses one second and allows
                // another 300 ticks. Any other timeout reports failure and ends in state 3.
                if (QuietCounter < 1)
                {
                    if (AGCUpdateCounterStatus == 1 && !triedRebooting)
                    {
                        Thread.Sleep(1000);
                        triedRebooting = true;
                        QuietCounter = 300;
                    }
                    else
                    {
                        AGCUpdateCounterStatus = 0xff;
                        bw.ReportProgress(100, $"Failed to Update Gas Controller.");
                        AGCUpdateCounterStatus = 3;
                    }
                }
                // Zeroed here so each evaluation sees only the counts of the latest ten ticks.
                Bank0Counter = 0;
            }
        }

        /// <summary>
        /// Progress handler that drives both the log box and the status light.
        /// </summary>
        private void InstallShieldManageProgress(object sender, ProgressChangedEventArgs e)
        {
            // Negative values are commands rather than percentages. -1 appends the UserState text
            // to the log, -2 sets the light bright or dark from a bool, and -3 turns it gray. Any
            // other value updates the bar and the status label.
            if (e.ProgressPercentage == -1)
            {
                textBoxLog.AppendText((string)e.UserState);
                textBoxLog.ScrollToEnd();
            }
            else if (e.ProgressPercentage == -2)
            {
                if ((bool)e.UserState)
                    RectangleFlashinLED.Fill = new SolidColorBrush(Colors.LightGreen);
                else
                    RectangleFlashinLED.Fill = new SolidColorBrush(Colors.DarkGreen);
            }
            else if (e.ProgressPercentage == -3)
            {
                RectangleFlashinLED.Fill = new SolidColorBrush(Colors.DarkGray);
            }
            else
            {
                ProgressBarStart.Value = e.ProgressPercentage;
                LableStatus.Content = e.UserState;
            }
        }

        /// <summary>
        /// Run the EXE from Temp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstallShieldManagerWorker(object sender, DoWorkEventArgs e)
        {
            bw.ReportProgress(100, $"Installing, {(string)e.Argument}");

            // An installer is launched only when no earlier one is still marked running. Otherwise
            // the worker goes straight to clearing inProgress and reporting completion.
            if (exitedInstaller)
            {
                string filepath = (string)e.Argument;
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = filepath;

                // The flag is cleared before Start, and P_Exited, attached after Start, sets it
                // back. WaitForExit then blocks this worker thread until the installer ends.
                exitedInstaller = false;
                p.Start();
                p.EnableRaisingEvents = true;
                p.Exited += P_Exited;

                bw.ReportProgress(10, $"Installing, {(string)e.Argument} started");
                p.WaitForExit();
                p.Close();
            }
            // Releases the single-operation guard so the next tile click can start a worker.
            inProgress = false;
            bw.ReportProgress(100, $"Installing, {(string)e.Argument} complete");
        }


        /// <summary>
        /// Progress handler for InstallZipWorker. It updates the bar and label only, with none of
        /// the negative command codes.
        /// </summary>
        private void InstallZipProgress(object sender, ProgressChangedEventArgs e)
        {
            ProgressBarStart.Value = e.ProgressPercentage;
            LableStatus.Content = e.UserState;
        }

        /// <summary>
        /// Run the EXE from Temp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstallZipWorker(object sender, DoWorkEventArgs e)
        {
            // Picks a branch by the tag in the zip's path. Progress runs 0 to 25 while the target
            // is cleared and 25 to 50 while entries are extracted. In the last branch it runs 50
            // to 100 while an installer runs.
            string filepath = (string)e.Argument;
            if (filepath.Contains(TagDev))
            {
                // The development folder is emptied of its top-level files before extraction.
                // Subfolders and their contents stay, since GetFiles is not recursive.
                if (!System.IO.Directory.Exists(@"C:\Users\Public\Documents\CLDEV"))
                {
                    System.IO.Directory.CreateDirectory(@"C:\Users\Public\Documents\CLDEV");
                    bw.ReportProgress(25, $"Creating Directory, {(string)e.Argument}");
                }
                else
                {
                    string[] fileEntries = System.IO.Directory.GetFiles(@"C:\Users\Public\Documents\CLDEV");
                    // The division is done on integers before the result becomes a double. Four
                    // files give 25 / 4 = 6, so the reports read 6, 12, 18 and 24.
                    double perFile = fileEntries.Length != 0 ? 25 / fileEntries.Length : 25;
                    double percent = 0;
                    foreach (string fileName in fileEntries)
                    {
                        percent += perFile;
                        bw.ReportProgress((int)percent, $"Deleting File, {fileName}.");
                        System.IO.File.Delete(fileName);
                    }
                }

                using (ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(filepath))
                {
                    // Entries use the same stepping, offset by 25: ten entries give 2 each, so the
                    // last report is 45.
                    double perFile = 25 / archive.Entries.Count;
                    double percent = 0;
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        percent += perFile;
                        bw.ReportProgress(25 + (int)percent, $"Extracting File, {entry.Name}.");
                        // Gets the full path to ensure that relative segments are removed.
                        string destinationPath = Path.GetFullPath(Path.Combine(@"C:\Users\Public\Documents\CLDEV", entry.FullName));
                        // Everything before the last backslash is the entry's folder. It is
                        // created first because ExtractToFile does not create missing folders.
                        string dirPath = destinationPath.Remove(destinationPath.LastIndexOf("\\"));
                        if (!System.IO.Directory.Exists(dirPath))
                        {
                            System.IO.Directory.CreateDirectory(dirPath);
                        }
                        // Entries that name a folder end in a separator after normalisation. They
                        // only produce the directory above; file entries are extracted with
                        // overwrite enabled.
                        if (!destinationPath.EndsWith("\\")) System.IO.Compression.ZipFileExtensions.ExtractToFile(entry, destinationPath, true);  
                    }
                }

                bw.ReportProgress(100, $"Complete, Development Kit location: {@"C:\Users\Public\Documents\CLDEV"}");
            }
            else if (filepath.Contains(TagFLBURNY))
            {
                // Two targets under the TagFLBURNY installed location: a System subfolder for the
                // two server entries and the base folder for everything else.
                string dirPath = InstalledLocation[TagFLBURNY] + "\\System";
                string systemPath = InstalledLocation[TagFLBURNY] + "\\";

                if (!System.IO.Directory.Exists(dirPath))
                {
                    System.IO.Directory.CreateDirectory(dirPath);
                    bw.ReportProgress(25, $"Creating Directory, {dirPath}");
                }

                // Before the files are replaced, a batch of regasm /unregister calls for the two
                // assemblies in the base folder is written and started.
                string[] arrLine = {
                "\"C:\\Windows\\Microsoft.NET\\Framework\\v4.0.30319\\regasm\" \"" + systemPath +"RallaVel.dll\" /unregister",
                "\"C:\\Windows\\Microsoft.NET\\Framework\\v4.0.30319\\regasm\" \"" + systemPath +"BurnyPlasmaInterface.dll\" /unregister"};
                // The same helper batch name in TempPath is deleted and rewritten for both the
                // unregister step and the register step.
                string batPath = TempPath + "instalHelper.bat";
                if (System.IO.File.Exists(batPath))
                    System.IO.File.Delete(batPath);
                System.IO.File.WriteAllLines(batPath, arrLine, Encoding.ASCII);
                System.Diagnostics.Process.Start(batPath);

                using (ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(filepath))
                {
                    double perFile = 25 / archive.Entries.Count;
                    double percent = 0;
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        percent += perFile;
                        bw.ReportProgress(25 + (int)percent, $"Extracting File, {entry.Name}.");
                        string targetPath;
                        // Entries whose path mentions either server name go under System. The
                        // entry's own FullName is still appended below, so its folder structure is
                        // kept beneath the chosen target.
                        if (entry.FullName.Contains("BILServer"))
                            targetPath = dirPath;
                        else if (entry.FullName.Contains("BVHCServer"))
                            targetPath = dirPath;
                        else
                            targetPath = systemPath;
                        
                        if (!System.IO.Directory.Exists(targetPath))
                        {
                            System.IO.Directory.CreateDirectory(targetPath);
                        }
                        targetPath = Path.GetFullPath(Path.Combine(targetPath , entry.FullName));
                        // Creates the entry's parent folder, which can be deeper than targetPath
                        // when the entry sits in a subfolder of the archive.
                        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                        if (!targetPath.EndsWith("\\")) entry.ExtractToFile(targetPath, true);
                    }
                }

                // Now Register the COM
                arrLine = new string[]{
                    "\"C:\\Windows\\Microsoft.NET\\Framework\\v4.0.30319\\regasm\" \"" + systemPath +"RallaVel.dll\" /tlb",
                    "\"C:\\Windows\\Microsoft.NET\\Framework\\v4.0.30319\\regasm\" \"" + systemPath +"BurnyPlasmaInterface.dll\" /tlb"
                };
                batPath = TempPath + "instalHelper.bat";
                if (System.IO.File.Exists(batPath))
                    System.IO.File.Delete(batPath);
                System.IO.File.WriteAllLines(batPath, arrLine, Encoding.ASCII);
                // With /tlb, regasm also exports and registers a type library for each assembly
                // registered from the freshly extracted files.
                System.Diagnostics.Process.Start(batPath);

                bw.ReportProgress(100, $"Complete, Burny Updated.");
            }
            else if (filepath.Contains(TagFLVMD))
            {
                // Unpacks directly over the TagFLVMD installed folder, keeping archive paths and
                // overwriting existing files. Nothing is deleted first.
                string dirPath = InstalledLocation[TagFLVMD] + "\\";

                if (!System.IO.Directory.Exists(dirPath))
                {
                    System.IO.Directory.CreateDirectory(dirPath);
                    bw.ReportProgress(25, $"Creating Directory, {dirPath}");
                }


                using (ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(filepath))
                {
                    double perFile = 25 / archive.Entries.Count;
                    double percent = 0;
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        percent += perFile;
                        bw.ReportProgress(25 + (int)percent, $"Extracting File, {entry.Name}.");
                        string targetPath = Path.GetFullPath(Path.Combine(dirPath, entry.FullName));
                        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                        if (!targetPath.EndsWith("\\")) entry.ExtractToFile(targetPath, true);
                    }
                }

                bw.ReportProgress(100, $"Complete, VMD Updated.");
            }
            else
            {
                // Branch for zips with no other matching tag. The FL folder under Public Documents
                // is cleared of its top-level files, the archive is unpacked there, and one
                // installer from it is run.
                if (!System.IO.Directory.Exists(@"C:\Users\Public\Documents\FL"))
                {
                    System.IO.Directory.CreateDirectory(@"C:\Users\Public\Documents\FL");
                    bw.ReportProgress(25, $"Creating Directory, {(string)e.Argument}");
                }
                else
                {
                    string[] fileEntries = System.IO.Directory.GetFiles(@"C:\Users\Public\Documents\FL");
                    double perFile = fileEntries.Length != 0 ? 25 / fileEntries.Length : 25;
                    double percent = 0;
                    foreach (string fileName in fileEntries)
                    {
                        percent += perFile;
                        bw.ReportProgress((int)percent, $"Deleting File, {fileName}.");
                        System.IO.File.Delete(fileName);
                    }
                }

                using (ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(filepath))
                {
                    double perFile = 25 / archive.Entries.Count;
                    double percent = 0;
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        percent += perFile;
                        bw.ReportProgress(25 + (int)percent, $"Extracting File, {entry.Name}.");
                        // Gets the full path to ensure that relative segments are removed.
                        string destinationPath = Path.GetFullPath(Path.Combine(@"C:\Users\Public\Documents\FL", entry.FullName));
                        string dirPath = destinationPath.Remove(destinationPath.LastIndexOf("\\"));
                        if (!System.IO.Directory.Exists(dirPath))
                        {
                            System.IO.Directory.CreateDirectory(dirPath);
                        }
                        if (!destinationPath.EndsWith("\\")) System.IO.Compression.ZipFileExtensions.ExtractToFile(entry, destinationPath, true);
                    }
                }

                // Only top-level files are scanned. The first .exe in GetFiles order is launched,
                // and the break stops the scan after it.
                string[] fileinstalls = System.IO.Directory.GetFiles(@"C:\Users\Public\Documents\FL");
                foreach (string fi in fileinstalls)
                {
                    if (fi.EndsWith(".exe"))
                    {
                        Process installer = new Process();
                        installer.StartInfo.WorkingDirectory = @"C:\Users\Public\Documents\FL";
                        installer.StartInfo.FileName = fi;

                        // exitedInstaller is set false before Start, and P_Exited sets it true,
                        // which ends the polling loop below.
                        exitedInstaller = false;
                        installer.Start();
                        installer.EnableRaisingEvents = true;
                        installer.Exited += P_Exited;

                        // Busy indicator while waiting. Reports climb from 51 to 100, wrap to 50,
                        // and repeat once per second until the installer exits.
                        int per = 50;
                        while (exitedInstaller == false)
                        {
                            per++;
                            if (per > 100)
                                per = 50;
                            bw.ReportProgress(per, $"Installing, {(string)e.Argument} in progress");
                            Thread.Sleep(1000);
                        }
                        break;
                    }
                }
                bw.ReportProgress(100, $"Installing, {(string)e.Argument} complete");
            }
            // Every branch reaches this line, which releases the single-operation guard.
            inProgress = false;
        }

        /// <summary>
        /// Checks whether the current Windows identity belongs to the built-in Administrators role.
        /// Under UAC a non-elevated token reports false.
        /// </summary>
        public static bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Writes a two-line batch file beside the server executable that starts it with adpt, show
        /// and verb taken from Adapter, Show and Verbose. Elevation is checked first because the
        /// file goes under Program Files. WriteAllLines replaces any existing file.
        /// </summary>
        private void CreateServerStartBatchFile()
        {
            if (IsAdministrator())
            {
                string[] args = {
                                    $"echo off",
                                    $"\"C:\\Program Files\\Zalberix Electric\\CutLincServer\\CutLincFrameworkServer.exe\" adpt={Adapter} show={Show} verb={Verbose}"
                                };
                System.IO.File.WriteAllLines(@"C:\Program Files\Zalberix Electric\CutLincServer\startCLServer.bat", args);
            }
            else
            {
                MessageBox.Show("Please select \"Run as Administrator\" when executing this application.");
            }
        }

        /// <summary>
        /// Raised when a launched installer ends. InstallShieldManagerWorker checks this flag
        /// before it launches, and the last InstallZipWorker branch polls it.
        /// </summary>
        private void P_Exited(object sender, EventArgs e)
        {
            exitedInstaller = true;
        }

        private void Upi_CLicked(object sender, EventArgs e)
        {
            // Clicks are ignored silently until extraction has finished. While another operation
            // holds inProgress, they are refused with a message.
            if (extractionComplete)
            {
                if (!inProgress)
                {
                    UpdatePackageItem upi = (UpdatePackageItem)sender;

                    // Run Executables
                    if (System.IO.Path.GetExtension(upi.ExtractLocation) == ".exe")
                    {
                        if (System.IO.File.Exists(upi.ExtractLocation))
                        {
                            inProgress = true;
                            // A fresh worker replaces bw because the worker methods report through
                            // that field. The tile turns green once the work is queued.
                            bw = new System.ComponentModel.BackgroundWorker();
                            bw.DoWork += InstallShieldManagerWorker;
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = true;
                            bw.ProgressChanged += InstallShieldManageProgress;
                            bw.RunWorkerAsync(upi.ExtractLocation);
                            upi.Background = new SolidColorBrush(Colors.Green);
                        }
                        else
                        {
                            MessageBox.Show($"Missing File?");
                        }
                    }

                    // Run install from Zip
                    if (System.IO.Path.GetExtension(upi.ExtractLocation) == ".zip")
                    {
                        if (System.IO.File.Exists(upi.ExtractLocation))
                        {
                            inProgress = true;
                            bw = new System.ComponentModel.BackgroundWorker();
                            bw.DoWork += InstallZipWorker;
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = true;
                            bw.ProgressChanged += InstallZipProgress;
                            bw.RunWorkerAsync(upi.ExtractLocation);
                            upi.Background = new SolidColorBrush(Colors.Green);
                        }
                        else
                        {
                            MessageBox.Show($"Missing File?");
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Operation in Progress.");
                }
            }
        }

        /// <summary>
        /// Moves the first entry containing tag to index 0 and returns whether one was found. Later
        /// entries with the same tag stay where they are.
        /// </summary>
        private bool bubbleTag(string tag, ref List<string> list)
        {
            bool found = false;
            int idx = list.FindIndex(X => X.Contains(tag));
            if (idx != -1)
            {
                string clFs = list[idx];
                list.RemoveAt(idx);
                list.Insert(0, clFs);
                found = true;
            }
            return found;
        }

        /// <summary>
        /// Each call moves its match to the front, so the last call ends up first. For the tags
        /// present, the order becomes TagCLServer, TagFLCAN, TagFLGC, TagFL300, TagFL170,
        /// TagFLBURNY, TagFLVMD, TagFLHMI, TagDev, then other names in their original order.
        /// Reordering these calls reorders the tiles.
        /// </summary>
        private void SortTags(ref List<string> list)
        {
            bubbleTag(TagDev, ref list);
            bubbleTag(TagFLHMI, ref list);
            bubbleTag(TagFLVMD, ref list);
            bubbleTag(TagFLBURNY, ref list);
            bubbleTag(TagFL170, ref list);
            bubbleTag(TagFL300, ref list);
            bubbleTag(TagFLGC, ref list);
            bubbleTag(TagFLCAN, ref list);
            bubbleTag(TagCLServer, ref list);
        }

        private void PopulatePackagesWorker(object sender, DoWorkEventArgs e)
        {
            // Step per resource, using integer division. Seven resources give 14, so reports read
            // 14, 28 and so on up to 98, before the closing 100 that triggers the final layout in
            // PopulatePackagesProgress.
            int progInc = 100 / Assembly.GetExecutingAssembly().GetManifestResourceNames().Length;
            int progress = 0;

            List<string> resources = new List<string>();
            foreach (string res in Assembly.GetExecutingAssembly().GetManifestResourceNames())
            {
                resources.Add(res);
            }

            SortTags(ref resources);

            foreach (string res in resources)
            {
                bw.ReportProgress(progInc * ++progress, res);
                // The pause spaces out the reports so the UI thread handles each resource in turn.
                Thread.Sleep(400);
            }
            // Cleared before the final 100 report, which reveals the option grid.
            inProgress = false;
            bw.ReportProgress(100, "");
        }

        /// <summary>
        /// Copies every embedded resource whose name contains embedTag to destPath plus the name
        /// from the tag onward. Several matching resources are each written in turn, and each one
        /// reports its own run from 0 to 100.
        /// </summary>
        private void ExtractFile(string embedTag, string destPath)
        {
            string[] EmbeddedArr = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string embedded in EmbeddedArr)
            {
                LogHandler(embedded);
                if (embedded.Contains(embedTag))
                {
                    Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream(embedded);
                    string embeddedItem = embedded.Remove(0, embedded.IndexOf(embedTag));
                    bw.ReportProgress(0, $"Extracting File: {embeddedItem}");

                    if (!System.IO.Directory.Exists(destPath))
                    {
                        System.IO.Directory.CreateDirectory(destPath);
                    }

                    // destPath must end with a separator because the name is appended directly,
                    // and KillServerWorker passes paths that do.
                    string destFile = destPath + embeddedItem;
                    FileStream output = new FileStream(destFile, FileMode.Create);
                    // Chunk size is one hundredth of the resource. When each read fills the
                    // buffer, a 1000-byte resource copies 10 bytes per read until count reaches
                    // 990, reporting 1 to 99, and the rest goes byte by byte. Resources under 100
                    // bytes get a zero chunk and go entirely through the byte loop.
                    long bytesPerPercent = resource.Length / 100;
                    int buffCount = 0;
                    byte[] bytes = new byte[bytesPerPercent];
                    int count = 0;
                    if (bytesPerPercent > 0 && resource.Length > bytesPerPercent)
                    {
                        while (count < resource.Length - bytesPerPercent)
                        {
                            int readBytes = resource.Read(bytes, 0, (int)bytesPerPercent);
                            output.Write(bytes, 0, readBytes);
                            count += readBytes;
                            bw.ReportProgress(++buffCount, $"Extracting File: {embeddedItem}");
                        }
                    }
                    // Final block
                    while (count < resource.Length)
                    {
                        output.WriteByte((byte)resource.ReadByte());
                        count++;
                    }
                    output.Close();
                    // KillServerProgress watches for this 100 to reset the colour of the matching
                    // tile.
                    bw.ReportProgress(100, $"Extracting File: {embeddedItem}");
                }
            }
        }

        private void KillServerProgress(object sender, ProgressChangedEventArgs e)
        {
            ProgressBarStart.Value = e.ProgressPercentage;
            LableStatus.Content = e.UserState;
            // At 100, the file name is recovered by stripping the extraction prefix from the
            // status text, and any tile whose ExtractLocation contains it turns light gray. A
            // status shorter than the prefix makes Remove throw, and the empty catch skips that
            // tile.
            if (ProgressBarStart.Value == 100)
            {
                foreach (var item in WrapPanelPackages.Children)
                {
                    if (item is UpdatePackageItem)
                    {
                        UpdatePackageItem upi = (UpdatePackageItem)item;
                        try
                        {
                            string file = LableStatus.Content.ToString().Remove(0, "Extracting File: ".Length);
                            if (upi.ExtractLocation.Contains(file))
                            {
                                upi.Background = new SolidColorBrush(Colors.LightGray);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // Every report from the startup worker also marks any installer as exited, which
            // resets the gate InstallShieldManagerWorker checks.
            exitedInstaller = true;
        }

        /// <summary>
        /// Looks up processes by name and kills the first one found, returning true. When none is
        /// running it returns false. Only the first match is killed because the loop returns on its
        /// first pass.
        /// </summary>
        private bool KillServer()
        {
            Process[] expToClose = Process.GetProcessesByName("CutLincFrameworkServer");

            for (int i = 0; i < expToClose.Length; i++)
            {
                Process p = expToClose[i];
                p.Kill();
                return true;
            }
            return false;
        }

        private void KillServerWorker(object sender, DoWorkEventArgs e)
        {
            // Startup sequence started by Window_Loaded: stop the server, move old firmware aside,
            // then extract each package to the folder PopulatePackagesProgress later uses for its
            // tile.
            bw.ReportProgress(0, "Closing CutLinc Server.");

            if (KillServer())
            {
                bw.ReportProgress(100, "Closed CutLinc Server, success.");
            }
            else
            {
                bw.ReportProgress(100, "CutLinc Serve is not Running.");
            }

            BackupTempFirmwareFile();

            /* Prepopulate */
            ExtractFile(TagCLServer, TempPath);
            // TagFLGC goes to FirmwarePath and TagFLCAN to the user's Documents folder; every
            // other tag goes to TempPath. These match the dest values PopulatePackagesProgress
            // chooses for each tag.
            ExtractFile(TagFLGC, FirmwarePath);
            ExtractFile(TagFLCAN,  System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\");
            ExtractFile(TagFL300, TempPath);
            ExtractFile(TagFL170, TempPath);
            ExtractFile(TagFLHMI, TempPath);
            ExtractFile(TagFLVMD, TempPath);
            ExtractFile(TagFLBURNY, TempPath);
            ExtractFile(TagDev, TempPath);
            // Setting extractionComplete here is what lets tile clicks start installs.
            extractionComplete = true;
            inProgress = false;
            // Last report of the startup worker. Its completion handler, KillServerComplete, then
            // starts tile population.
            bw.ReportProgress(101, "Click the Update Packages, Icons, below to complete the updates.");
        }

        private void ButtonStart_Click(object sender, RoutedEventArgs e)
        {
            if (!inProgress)
            {


            }
        }

        /// <summary>
        /// Runs on the UI thread with the tile panel as UserState. It first starts tiles labelled
        /// as the server package, then tiles whose label holds one of six tags, sleeping while
        /// inProgress is set before each tile. Every child is cast to UpdatePackageItem, so the
        /// panel must hold only tiles.
        /// </summary>
        private void InstallAllProgress(object sender, ProgressChangedEventArgs e)
        {
            WrapPanel wp = (WrapPanel)e.UserState;
            foreach (var item in wp.Children)
            {
                while (inProgress)
                {
                    Thread.Sleep(1000);
                }
                UpdatePackageItem upi = (UpdatePackageItem)item;
                if (upi.PackageType.Contains("CutLinc Server -"))
                {
                    Upi_CLicked(upi, null);
                }
            }

            foreach (var item in wp.Children)
            {
                while (inProgress)
                {
                    Thread.Sleep(1000);
                }
                UpdatePackageItem upi = (UpdatePackageItem)item;
                if (upi.PackageType.Contains(TagFLHMI))
                {
                    Upi_CLicked(upi, null);
                }
                else if (upi.PackageType.Contains(TagFLVMD))
                {
                    Upi_CLicked(upi, null);
                }
                else if (upi.PackageType.Contains(TagFLBURNY))
                {
                    Upi_CLicked(upi, null);
                }
                else if (upi.PackageType.Contains(TagCLServer))
                {
                    Upi_CLicked(upi, null);
                }
                else if (upi.PackageType.Contains(TagFLGC))
                {
                    Upi_CLicked(upi, null);
                }
                else if (upi.PackageType.Contains(TagFLCAN))
                {
                    Upi_CLicked(upi, null);
                }
            }
        }

        /// <summary>
        /// Passes the panel through ReportProgress so the installs are started from the UI thread,
        /// which owns the tiles.
        /// </summary>
        private void InstallAllWorker(object sender, DoWorkEventArgs e)
        {
            bw.ReportProgress(0, WrapPanelPackages);
        }

        /// <summary>
        /// Collapses the three option buttons and their labels, which PopulatePackagesProgress
        /// reveals again when it finds the matching package. It then starts tile population unless
        /// another operation holds inProgress. The arguments are not read, so KillServerComplete
        /// passes nulls.
        /// </summary>
        private void WrapPanel_Loaded(object sender, RoutedEventArgs e)
        {
            InstallDesktopAccumove.Visibility = Visibility.Collapsed;
            InstallDesktopBurny.Visibility = Visibility.Collapsed;
            InstallDesktopButton.Visibility = Visibility.Collapsed;
            LabelInstallDesktopAccumove.Visibility = Visibility.Collapsed;
            LabelInstallDesktopBurny.Visibility = Visibility.Collapsed;
            LabelInstallDesktopButton.Visibility = Visibility.Collapsed;

            if (!inProgress)
            {
                inProgress = true;
                bw = new System.ComponentModel.BackgroundWorker();
                bw.DoWork += PopulatePackagesWorker;
                bw.WorkerSupportsCancellation = true;
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += PopulatePackagesProgress;
                bw.RunWorkerCompleted += PopulatePackagesComplete;
                bw.RunWorkerAsync();
            }
        }

        private void AutoStartSetup(bool startOp)
        {
        }

        /// <summary>
        /// Fills the release notes window from embedded text resources matched by name, leaving
        /// unset any property whose resource is not found. Returns true after the dialog closes,
        /// whether or not any notes were found.
        /// </summary>
        private bool ShowReleaseNotes()
        {
            bool ret = false;
            ReleaseNotesWindow rnw = new ReleaseNotesWindow();
            foreach (string embedded in Assembly.GetExecutingAssembly().GetManifestResourceNames())
            {
                if (embedded.Contains("GHMIReleaseNotes.txt"))
                {
                    string result = string.Empty;
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    using (Stream stream = assembly.GetManifestResourceStream(embedded))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        result = reader.ReadToEnd();
                    }
                    rnw.GHMIReleaseNotes = result;
                }
                if (embedded.Contains("FLGCReleaseNotes.txt"))
                {
                    string result = string.Empty;
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    using (Stream stream = assembly.GetManifestResourceStream(embedded))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        result = reader.ReadToEnd();
                    }
                    rnw.FLGCReleaseNotes = result;
                }
                if (embedded.Contains("CLFSReleaseNotes.txt"))
                {
                    string result = string.Empty;
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    using (Stream stream = assembly.GetManifestResourceStream(embedded))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        result = reader.ReadToEnd();
                    }
                    rnw.CLFSReleaseNotes = result;
                }
            }

            rnw.ShowDialog();
            ret = true;
            return ret;
        }

        /// <summary>
        /// Writes every embedded resource name to the console once tile population ends.
        /// </summary>
        private void PopulatePackagesComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            foreach (string embedded in Assembly.GetExecutingAssembly().GetManifestResourceNames())
            {
                LogHandler(embedded);
            }
        }

        private void ButtonCreateServerStartBatFile_Click(object sender, RoutedEventArgs e)
        {
            CreateServerStartBatchFile();
            this.Focus();
        }

        /// <summary>
        /// Only sets the cancellation request on whichever worker bw currently holds.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            bw?.CancelAsync();
        }

        /// <summary>
        /// Runs the command through cmd /c with a hidden window style, echoes it to the console,
        /// and returns without waiting for it to finish.
        /// </summary>
        private void PerfromSilentCmdAction(string arg)
        {
            Process p = new Process();
            ProcessStartInfo psi = new ProcessStartInfo("cmd", "/c " + arg);
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo = psi;
            Console.WriteLine(arg);
            p.Start();
        }

        /// <summary>
        /// Deletes and then re-adds inbound and outbound allow rules for the programs at the
        /// TagFLHMI and TagCLServer installed paths, so repeated runs leave one rule per name
        /// instead of duplicates. Each command is launched without waiting, and the one-second
        /// pauses space them out, about eight seconds in all.
        /// </summary>
        private void FwAllowAll_Click(object sender, RoutedEventArgs e)
        {
            string uAl = "netsh advfirewall firewall delete rule name=\"FLHMI-IN\" program=\"C:\\Program Files\\Zalberix Electric\\FineLine\\HMI\\FineLine.exe\" ";
            PerfromSilentCmdAction(uAl);
            Thread.Sleep(1000);
            uAl = "netsh advfirewall firewall delete rule name=\"FLHMI-OUT\" program=\"C:\\Program Files\\Zalberix Electric\\FineLine\\HMI\\FineLine.exe\" ";
            PerfromSilentCmdAction(uAl);
            Thread.Sleep(1000);
            uAl = "netsh advfirewall firewall delete rule name=\"CLFS-IN\" program=\"C:\\Program Files\\Zalberix Electric\\CLFServer\\CLFServer.exe\" ";
            PerfromSilentCmdAction(uAl);
            Thread.Sleep(1000);
            uAl = "netsh advfirewall firewall delete rule name=\"CLFS-OUT\" program=\"C:\\Program Files\\Zalberix Electric\\CLFServer\\CLFServer.exe\" ";
            PerfromSilentCmdAction(uAl);
            Thread.Sleep(1000);
            uAl = "netsh advfirewall firewall add rule name=\"FLHMI-IN\" dir=in action=allow program=\"C:\\Program Files\\Zalberix Electric\\FineLine\\HMI\\FineLine.exe\" enable=yes";
            PerfromSilentCmdAction(uAl);
            Thread.Sleep(1000);
            uAl = "netsh advfirewall firewall add rule name=\"FLHMI-OUT\" dir=out action=allow program=\"C:\\Program Files\\Zalberix Electric\\FineLine\\HMI\\FineLine.exe\" enable=yes";
            PerfromSilentCmdAction(uAl);
            Thread.Sleep(1000);
            uAl = "netsh advfirewall firewall add rule name=\"CLFS-IN\" dir=in action=allow program=\"C:\\Program Files\\Zalberix Electric\\CLFServer\\CLFServer.exe\" enable=yes";
            PerfromSilentCmdAction(uAl);
            Thread.Sleep(1000);
            uAl = "netsh advfirewall firewall add rule name=\"CLFS-OUT\" dir=out action=allow program=\"C:\\Program Files\\Zalberix Electric\\CLFServer\\CLFServer.exe\" enable=yes";
            PerfromSilentCmdAction(uAl);
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Starts the entry registered for tag in InstalledLocation through the shell, with no
        /// arguments, and does nothing for unknown tags. Disposing the Process object afterward
        /// does not stop the started program.
        /// </summary>
        private void RunOnClose(string tag)
        {
            if (InstalledLocation.ContainsKey(tag))
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = InstalledLocation[tag];
                    process.StartInfo.Arguments = "";
                    process.StartInfo.UseShellExecute = true;
                    process.Start();
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Firewall rules are updated on a pool thread alongside the startup worker, which
            // keeps the pauses off the UI thread. The discarded task means its completion and any
            // exception go unobserved.
            _ = Task.Run(() => 
            {
                FwAllowAll_Click(null, e); 
            });

            // Both guards are set before KillServerWorker starts, so tile clicks and
            // WrapPanel_Loaded hold off until extraction ends. KillServerComplete then chains into
            // tile population.
            inProgress = true;
            extractionComplete = false;
            bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += KillServerWorker;
            bw.ProgressChanged += KillServerProgress;
            bw.RunWorkerCompleted += KillServerComplete;
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            ProgressBarStart.Value = 1;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Chains the end of startup extraction into tile population.
        /// </summary>
        private void KillServerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            WrapPanel_Loaded(null, null);
        }

        private void AutoStartButton_Click(object sender, RoutedEventArgs e)
        {
            AutoStartSetup(false);
        }

        private void ReleaseNotesButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ShowReleaseNotes())
            {
                MessageBox.Show("Release Notes are missing.");
            }
        }

        /// <summary>
        /// Option that keeps the TagFLHMI and TagDev tiles. It drops the TagFLVMD and TagFLBURNY
        /// tiles, shows the remaining tiles and hides the option grid.
        /// </summary>
        private void InstallDesktopButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems(new string[]{ TagFLVMD });
            RemoveItems(new string[]{ TagFLBURNY });
            ShowUPIs(true);
            SelectionGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Option that keeps the TagFLVMD tile and drops the TagFLHMI, TagDev and TagFLBURNY tiles.
        /// </summary>
        private void InstallDesktopAccumove_Click(object sender, RoutedEventArgs e)
        {
            RemoveDesktopItems();
            RemoveItems(new string[] { TagFLBURNY });
            ShowUPIs(true);
            SelectionGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Option that keeps the TagFLBURNY tile and drops the TagFLHMI, TagDev and TagFLVMD tiles.
        /// </summary>
        private void InstallDesktopBurny_Click(object sender, RoutedEventArgs e)
        {
            RemoveDesktopItems();
            RemoveItems(new string[] { TagFLVMD });
            ShowUPIs(true);
            SelectionGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Removals are collected in a list during the scan and applied afterward, rather than
        /// changing Children while it is being enumerated.
        /// </summary>
        private void RemoveDesktopItems()
        {
            List<UpdatePackageItem> removeItems = new List<UpdatePackageItem>();
            foreach (var item in WrapPanelPackages.Children)
            {
                if (item is UpdatePackageItem)
                {
                    UpdatePackageItem upi = item as UpdatePackageItem;
                    if (upi.PackageType.Contains(TagFLHMI))
                        removeItems.Add(upi);
                    if (upi.PackageType.Contains(TagDev))
                        removeItems.Add(upi);
                }
            }
            foreach (var item in removeItems)
            {
                this.WrapPanelPackages.Children.Remove(item);
            }
        }

        /// <summary>
        /// Removes every tile whose label contains any of the given tags. Labels contain the tag
        /// because pkgType starts with it.
        /// </summary>
        private void RemoveItems(string[] tags)
        {
            List<UpdatePackageItem> removeItems = new List<UpdatePackageItem>();
            foreach (var item in WrapPanelPackages.Children)
            {
                if (item is UpdatePackageItem)
                {
                    UpdatePackageItem upi = item as UpdatePackageItem;
                    foreach (var tag in tags)
                    {
                        if (upi.PackageType.Contains(tag))
                            removeItems.Add(upi);
                    }
                }
            }
            foreach (var item in removeItems)
            {
                this.WrapPanelPackages.Children.Remove(item);
            }
        }

        /// <summary>
        /// Only tiles change visibility; other children of the panel are left as they are.
        /// </summary>
        private void ShowUPIs(bool show)
        {
            foreach (var item in WrapPanelPackages.Children)
            {
                if (item is UpdatePackageItem)
                {
                    (item as UpdatePackageItem).Visibility = show? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
    }

}
