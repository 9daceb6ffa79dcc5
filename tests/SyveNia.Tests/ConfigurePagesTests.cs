/*
 * Runs the Configure page's jobs, the Warning and video pages, and Restart by calling Form1's
 * handlers through the shared fixture. The operator's clicks are played by passing the control a
 * click would pass as sender, and list picks by selecting a ListView item. Every test in the "HMI"
 * collection shares one running HMI. For that reason, tests that change units, language, torches,
 * toggles or the chart file put the old state back, by clicking again or in a finally block, so
 * later tests start from it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace SyveNia.Tests
{
    /// <summary>
    /// The Configure page's jobs and the Warning and video pages, through Form1's handlers.
    /// </summary>
    [Collection("HMI")]
    public class ConfigurePagesTests
    {
        readonly RunningHmi hmi;
        public ConfigurePagesTests(RunningHmi hmi) { this.hmi = hmi; }

        /// <summary>
        /// The operator picks a row of a list (the Configure page is open, so its list takes picks).
        /// </summary>
        void Pick(string listView, Func<ListViewItem, bool> row)
        {
            ListView list = hmi.Field<ListView>(listView);
            // First throws when no row matches, which fails the test. Setting Selected raises the
            // list's own selection events, as a click on the row would.
            hmi.Ui(() => list.Items.Cast<ListViewItem>().First(row).Selected = true);
        }

        string Text(string label) { return hmi.Ui(() => hmi.Field<Label>(label).Text); }

        /// <summary>
        /// The Configure button is the sender, as a click on it would pass it.
        /// </summary>
        void OpenConfigure() { hmi.Call("buttonConfig_Click", hmi.Field<Button>("buttonConfigure"), EventArgs.Empty); }

        /// <summary>
        /// New units; the chart's thickness is in the old ones, so the Select page offers the
        /// currents of the other units and the operator picks one.
        /// </summary>
        void SwitchUnits(string units, string current, string thickness)
        {
            OpenConfigure();
            // Closes a Select list left open by an earlier step, so the units list can take the
            // next pick.
            hmi.Call("buttonCancelHideSelectList_Click", null, EventArgs.Empty);
            hmi.Call("OperatorUnitsClick", hmi.Field<Panel>("panelUnits"), EventArgs.Empty);
            Pick("listViewConfig", i => i.Text == units);
            // The chart list fills after the units pick, so this waits for it before picking. The
            // row must match on both the current (first column) and the thickness (second column).
            Assert.True(hmi.Until(() => hmi.Field<Panel>("panelSelection").Visible && hmi.Field<ListView>("listViewCharts").Items.Count > 0));
            Pick("listViewCharts", i => i.Text == current && i.SubItems[1].Text == thickness);
        }

        [Fact]
        public void UnitsSwitchTheShownValues()
        {
            SwitchUnits("Metric", "80", "12");
            // Mild Steel, 80 A, 12 mm: 2000 mm per minute.
            Assert.True(hmi.Until(() => hmi.Field<Label>("labelCutTravelSpeed").Text == "2000 mmpm" && hmi.Field<Label>("labelUnit").Text == "Metric"));
            // Switching back to Imperial at 0.500 in leaves the HMI in the units the other tests
            // expect, with 80 ipm for this row.
            SwitchUnits("Imperial", "80", "0.500");
            Assert.True(hmi.Until(() => hmi.Field<Label>("labelCutTravelSpeed").Text == "80 ipm"));
        }

        [Fact]
        public void LanguagePickedFromThePhraseFileChangesTheTexts()
        {
            OpenConfigure();
            hmi.Call("OperatorLanguageClick", hmi.Field<Panel>("panelLanguages"), EventArgs.Empty);
            // The phrase file offers 12 languages to pick from.
            Assert.Equal(12, hmi.Ui(() => hmi.Field<ListView>("listViewConfig").Items.Count));
            Pick("listViewConfig", i => i.Text == "German (Deutsch)");
            try
            {
                Assert.Equal("German", Text("labelSelectedLanguage"));
                Assert.Equal("Einheiten", Text("labelUnits"));
                Assert.Equal("Sprache", Text("labelLanguages"));
            }
            finally
            {
                // English is restored in finally so a failed check leaves no German labels for
                // later tests. The check after it confirms the restore worked.
                hmi.Ui(() => hmi.Form.UpdateLanguage("English"));
            }
            Assert.Equal("Units", Text("labelUnits"));
        }

        [Fact]
        public void ALanguageFilePickedInTheDialogIsRead()
        {
            string file = Path.Combine(new ISO639p3Model().Path, "Picked.txt");
            // Tab-separated columns with a Key header, so the Units row gives German
            // "Masseinheiten".
            File.WriteAllText(file, "Key\tEnglish\tGerman\nUnits\tUnits\tMasseinheiten\n");
            hmi.Call("pictureBoxLanguageFileLoad_Click", null, EventArgs.Empty);
            // The operator types the file's name into the dialog and presses Open.
            Form dialog = null;
            // The file dialog is found as the first open form that is both modal and visible.
            Assert.True(hmi.Until(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible)) != null));
            hmi.Ui(() =>
            {
                // GetAllControls is private and is called by reflection to reach the dialog's
                // nested controls. The editable combo box (DropDown style) is its file-name field.
                var controls = (IEnumerable<Control>)typeof(Form1).GetMethod("GetAllControls", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(hmi.Form, new object[] { dialog });
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            try
            {
                // The dialog hides once Open accepts the file. Only then is German picked, so the
                // label can come from the new file.
                Assert.True(hmi.Until(() => !dialog.Visible));
                hmi.Ui(() => hmi.Form.UpdateLanguage("German"));
                Assert.Equal("Masseinheiten", Text("labelUnits"));
            }
            finally
            {
                hmi.Ui(() => hmi.Form.UpdateLanguage("English"));
                // Resets the language file and deletes Picked.txt so later language tests read the
                // phrase file alone.
                hmi.Call("pictureBoxResetLanguage_DoubleClick", null, EventArgs.Empty);
                File.Delete(file);
            }
        }

        [Fact]
        public void TorchEnableSetsActiveTorchesAndKeepsThemInTheNvm()
        {
            string file = Path.Combine(Path.GetDirectoryName(new ISO639p3Model().Path), "NVM", "nvm.xml");
            // Reads nvm.xml afresh on every call. The checks therefore show that each click wrote
            // the file, not just that it changed the model.
            Func<bool> saved = () => { using (FileStream s = File.OpenRead(file)) return ((NvmData)new XmlSerializer(typeof(NvmData)).Deserialize(s)).ActiveTorches[0]; };
            Button torch1 = hmi.Field<Button>("buttonEnableTorch1");
            Assert.True(hmi.Host.VM.ActiveTorches[0]);
            // Torch 1 starts enabled; the first click disables it and the second enables it again,
            // leaving the state as found.
            hmi.Call("OperatorEnableTorchClick", torch1, EventArgs.Empty);
            Assert.False(hmi.Host.VM.ActiveTorches[0]);
            Assert.False(saved());
            hmi.Call("OperatorEnableTorchClick", torch1, EventArgs.Empty);
            Assert.True(hmi.Host.VM.ActiveTorches[0]);
            Assert.True(saved());
        }

        [Fact]
        public void TorchGroupSelectionStepsToAnEnabledTorch()
        {
            Button group = hmi.Field<Button>("buttonIncrementTorchGroup");
            Button torch1 = hmi.Field<Button>("buttonEnableTorch1");
            Assert.True(hmi.BusUp());
            // Only group 1 has a gas console here: with its torch off no group can be selected.
            string none = hmi.Ui(() =>
            {
                // Both clicks and the read of the text happen in one Ui call, so the text is the
                // one the increment left, before the GUI tick redraws it.
                hmi.Call("OperatorEnableTorchClick", torch1, EventArgs.Empty);
                hmi.Call("buttonIncrementTorchGroup_Click", group, EventArgs.Empty);
                return group.Text;
            });
            // Torch 1 is enabled again before any assertion, so a failing check does not leave it
            // off.
            hmi.Call("OperatorEnableTorchClick", torch1, EventArgs.Empty);
            // The GUI tick shows the selected group again.
            Assert.True(hmi.Until(() => group.Text == "T1"));
            string first = hmi.Ui(() =>
            {
                hmi.Call("buttonIncrementTorchGroup_Click", group, EventArgs.Empty);
                return group.Text;
            });
            Assert.Equal("T-", none);
            Assert.Equal("T1", first);
            // Group T1 is index 0.
            Assert.Equal(0, hmi.Host.VM.SelectedTorch);
        }

        [Fact]
        public void InvertAndOptionTogglesReachTheModelAndTheGasConsole()
        {
            Assert.True(hmi.BusUp());
            var vm = hmi.Host.VM;
            // Each entry holds the picture box clicked, the gas console field the click writes,
            // and the model flag it flips.
            var toggles = new (string box, string field, Func<bool> value)[]
            {
                ("pictureBoxInvertCTP", "InvertCTP_U32", () => vm.ICTP),
                ("pictureBoxInvertTAC", "InvertTAC_U32", () => vm.ITAC),
                ("pictureBoxArcHold", "ArcHEnable_U32", () => vm.UsingArcHold),
                ("pictureBoxAutoCTP", "AutoCTPEnable_U32", () => vm.UsingAutoCTP),
            };
            foreach (var t in toggles)
            {
                PictureBox box = hmi.Field<PictureBox>(t.box);
                bool before = t.value();
                // Clearing the node log first means only this click's write can match below. For
                // example, a flag that was false must log "= 1".
                hmi.ClearNodeLog();
                hmi.Call("InvertControlClick", box, EventArgs.Empty);
                Assert.Equal(!before, t.value());
                Assert.True(hmi.NodeLogged($"FLGC node 1: write applied: {t.field} = {(before ? 0 : 1)}"), t.field);
                // The second click restores the flag before the next toggle.
                hmi.Call("InvertControlClick", box, EventArgs.Empty);
                Assert.Equal(before, t.value());
            }
        }

        [Fact]
        public void ReloadChartsReadsTheChartFileAgain()
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            // When CommonDocuments comes back empty, MyDocuments is used as the chart folder
            // instead.
            string file = Path.Combine(documents != "" ? documents : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "LEPCC", "LC300M.xml");
            string chart = File.ReadAllText(file);
            // Selects the row whose speed is edited below, so the label starts at 80 ipm.
            hmi.Ui(() => hmi.Host.VM.SetAllParameters(GarraRen.ConsumableTypes.Copper, "Mild Steel", "80", "0.500", "Imperial", false, hmi.Host.VM.ChartMarkingGases));
            Assert.True(hmi.Until(() => hmi.Field<Label>("labelCutTravelSpeed").Text == "80 ipm"));
            try
            {
                // The 0.500 in row of the 80 A consumable, its speed changed on disk.
                File.WriteAllText(file, chart.Replace("TravelSpeed=\"80\" ArcVoltage=\"135\"", "TravelSpeed=\"77\" ArcVoltage=\"135\""));
                hmi.Call("pictureBoxReloadCharts_Click", hmi.Field<PictureBox>("pictureBoxReloadCharts"), EventArgs.Empty);
                Assert.True(hmi.Until(() => hmi.Field<Label>("labelCutTravelSpeed").Text == "77 ipm"));
            }
            finally
            {
                // The original chart is written back and reloaded so later tests see 80 ipm again.
                File.WriteAllText(file, chart);
                hmi.Call("pictureBoxReloadCharts_Click", hmi.Field<PictureBox>("pictureBoxReloadCharts"), EventArgs.Empty);
            }
        }

        [Fact]
        public void ConsumablesStepThroughTheChartsConsumableTypes()
        {
            // Clearing the label means the assertion sees only text the click wrote. One click
            // from empty shows Copper.
            hmi.Ui(() => hmi.Field<Label>("labelConsumable").Text = "");
            hmi.Call("OperatorConsumableClick", hmi.Field<Panel>("panelConsumables"), EventArgs.Empty);
            Assert.Equal("Copper", Text("labelConsumable"));
        }

        [Fact]
        public void TorchStackShowsTheWarningThenPlayHandsTheExtractedVideoToThePlayer()
        {
            TabControl pages = hmi.Field<TabControl>("tabControlMain");
            AxWMPLib.AxWindowsMediaPlayer player = hmi.Field<AxWMPLib.AxWindowsMediaPlayer>("axWindowsMediaPlayer1");
            string video = Path.Combine(Path.GetDirectoryName(new ISO639p3Model().Path), "stack.mp4");
            // Deleting the file and clearing the URL mean a match below can only come from this
            // Play.
            File.Delete(video);
            hmi.Ui(() => player.URL = "");
            hmi.Call("pictureBoxTorchStack_Click", hmi.Field<PictureBox>("pictureBoxTorchStack"), EventArgs.Empty);
            Assert.Equal("tabPageWarningWMP", hmi.Ui(() => pages.SelectedTab.Name));
            hmi.Call("buttonPlayCosumVideo_Click", hmi.Field<Button>("buttonPlayCosumVideo"), EventArgs.Empty);
            Assert.Equal("tabPageWMP", hmi.Ui(() => pages.SelectedTab.Name));
            Assert.True(hmi.Until(() => player.URL == video));
            // The extracted file must hold exactly the bytes of the stack resource.
            Assert.Equal(FlpResource.stack, File.ReadAllBytes(video));
        }

        /// <summary>
        /// Restart lets the single-instance name go and starts the program again with its
        /// arguments; a small program that builds Form1 clicks Restart, and the copy it starts
        /// says so.
        /// </summary>
        [Fact]
        public void RestartStartsTheProgramAgainWithItsArguments()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The probe references SyveNia.exe so it can build Form1 and reach its private Restart
            // handler.
            CompilerParameters p = new CompilerParameters(new[] { Path.Combine(dir, "SyveNia.exe"), "System.Windows.Forms.dll", "System.dll" }, Path.Combine(dir, "restartprobe.exe")) { GenerateExecutable = true };
            CompilerResults r = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(p,
                "class P { static void Main(string[] a) {" +
                " if (System.Environment.GetEnvironmentVariable(\"RESTARTED\") != null) { System.Console.WriteLine(\"restarted \" + string.Join(\" \", a)); return; }" +
                " var f = new SyveNia.Form1(); System.Environment.SetEnvironmentVariable(\"RESTARTED\", \"1\");" +
                " typeof(SyveNia.Form1).GetMethod(\"pictureBoxRestart_Click\", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { null, System.EventArgs.Empty }); } }");
            // Compile errors fail the test here, before anything is run.
            Assert.Empty(r.Errors);
            // The argument "!wf=4" must reach the restarted copy unchanged.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "restartprobe.exe !wf=4") { WorkingDirectory = dir, RedirectStandardOutput = true, UseShellExecute = false };
            using (Process probe = Process.Start(psi))
            {
                Assert.Contains("restarted !wf=4", probe.StandardOutput.ReadToEnd());
            }
        }
    }
}
