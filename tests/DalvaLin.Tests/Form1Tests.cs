/*
 * Drives the running DalvaLin window through its named controls and checks what the chart, status
 * and message boxes show. Ui runs a function against the form and returns its value. Shown
 * performs an action and returns the text of any message box it brings up. Node sends a command to
 * the simulated nodes, whose log WaitNode searches from a mark. The app is a fixture shared across
 * the collection, so each test that changes a setting, the power or the server puts it back in a
 * finally block.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalvaLin.Tests
{
    [Collection("DalvaLin")]
    public class Form1Tests
    {
        readonly RunningDalvaLin app;
        public Form1Tests(RunningDalvaLin app) { this.app = app; }

        /// <summary>
        /// Text reads any control's Text by name, and State reads a check box's three-way state.
        /// </summary>
        string Text(string box) => app.Ui(() => app.Find<Control>(box).Text);
        CheckState State(string box) => app.Ui(() => app.Find<CheckBox>(box).CheckState);

        /// <summary>
        /// Returns null when the selection brings up no message box, and otherwise the box's text,
        /// as in the chart error test.
        /// </summary>
        string Select(string list, string item) => app.Shown(() => app.Find<ListBox>(list).SelectedItem = item);

        [Fact]
        public void ChartListFillsWithMaterialAmpsAndThicknessOfEachImperialCutRecord()
        {
            // Each Imperial Cut record appears as "material | amps | thickness", in chart order.
            Assert.Equal(new[] { "Mild Steel | 80 | 0.250", "Mild Steel | 80 | 0.500", "Mild Steel | 140 | 0.500", "Mild Steel | 140 | 0.750", "Stainless Steel | 80 | 0.250" },
                app.Ui(() => app.Find<ListBox>("ListBoxCharts").Items.Cast<string>().ToArray()));
        }

        [Fact]
        public void ChoosingAnEntryShowsItsCutParametersAndWithMarkingItsMarkParameters()
        {
            // Selecting another entry first makes sure the 80, 0.250 selection is a change even if
            // that entry was already selected.
            Assert.Null(Select("ListBoxCharts", "Mild Steel | 140 | 0.750"));
            Assert.Null(Select("ListBoxCharts", "Mild Steel | 80 | 0.250"));
            // Each text box name is paired with the expected value at the same position.
            Assert.Equal(new[] { "O2", "Air", "82", "150", "0.080", "0.150", "300" }, new[] { "TextBoxCuttingPlasmaGasType", "TextBoxCuttingShieldGasType",
                "TextBoxCuttingPalsmaPressure", "TextBoxCuttingTravelSpeed", "TextBoxKerf", "TextBoxCuttingTransferHeight", "TextBoxPierceTime" }.Select(Text));

            // Marking is turned on inside try/finally so the shared app always goes back to
            // cut-only selection, whatever the asserts do.
            app.Ui(() => app.Find<CheckBox>("CheckBoxMarking").Checked = true);
            try
            {
                Assert.Null(Select("ListBoxMarkingGases", "N2:N2"));
                Assert.Null(Select("ListBoxMarkingGases", "Ar:Air"));
                Assert.Equal(new[] { "Ar", "Air", "35", "15" }, new[] { "TextBoxMarkingPlasmaGasType", "TextBoxMarkingShieldGasType", "TextBoxMarkingPlasmaPressure", "TextBoxMarkingCurrent" }.Select(Text));
                // The chart text boxes update later than the selection, so they are polled rather
                // than read once.
                RunningDalvaLin.Wait(() => Text("TextBoxChartMarkingGases") == "Ar:Air" && Text("TextBoxChartMaterial") == "Mild Steel" && Text("TextBoxChartCurrent") == "80");
            }
            finally
            {
                app.Ui(() => app.Find<CheckBox>("CheckBoxMarking").Checked = false);
            }
        }

        [Fact]
        public void ASelectionTheChartCannotSatisfyShowsItsErrorInTheMessageBox()
        {
            // Entry 0 is "Mild Steel | 80 | 0.250", so the entry chosen is always the one not
            // selected now, and the selection changes.
            string other = app.Ui(() => app.Find<ListBox>("ListBoxCharts").SelectedIndex) == 0 ? "Mild Steel | 80 | 0.500" : "Mild Steel | 80 | 0.250";
            // In Metric units the chosen entry's Imperial thickness is not found, so the message
            // box reports FAILED_TO_FIND_THICKNESS; units go back to Imperial afterwards.
            app.Ui(() => app.VM.ChartUnits = "Metric");
            try
            {
                Assert.Equal("Selected Chart Accepted = FAILED_TO_FIND_THICKNESS", Select("ListBoxCharts", other));
            }
            finally
            {
                app.Ui(() => app.VM.ChartUnits = "Imperial");
            }
        }

        [Fact]
        public void SystemOnAndOffSwitchThePowerRequestAndTheStatusBoxesFollow()
        {
            // All five inlets are set to 125, below the 145 PSI limit that prohibits starts and
            // switches the system off.
            foreach (string inlet in new[] { "N2", "O2", "Air", "H17", "Ar" })
                app.Node($"write 2 2 {inlet}InputPressure 125");
            int mark = app.NodeMark;
            app.Click("ButtonSystemOn");
            app.WaitNode(mark, "FL300 node 2: write applied: RemotePowerRequest_U8 = 1");
            // While the request is pending, the System On box is indeterminate and its button is
            // light blue.
            RunningDalvaLin.Wait(() => State("CheckBoxSystemOn") == CheckState.Indeterminate && app.Ui(() => app.Find<Button>("ButtonSystemOn").BackColor) == Color.LightBlue);

            // The power supply answering 2 makes both the System On and power supply boxes
            // checked.
            app.Node("write 2 2 RemotePowerRequest 2");
            RunningDalvaLin.Wait(() => State("CheckBoxSystemOn") == CheckState.Checked && State("CheckBoxPowerSupplyStatus") == CheckState.Checked);

            mark = app.NodeMark;
            app.Click("ButtonSystemOff");
            app.WaitNode(mark, "FL300 node 2: write applied: RemotePowerRequest_U8 = 0");
            RunningDalvaLin.Wait(() => State("CheckBoxSystemOn") == CheckState.Unchecked && State("CheckBoxPowerSupplyStatus") == CheckState.Unchecked);
        }

        [Fact]
        public void PurgeRunsWhenNoPurgeIsCounting()
        {
            app.PowerOn();
            try
            {
                // The purge starts only once ready-to-cut shows, and PowerOff in finally leaves
                // the app unpowered for the next test.
                RunningDalvaLin.Wait(() => State("CheckBoxReadyToCutStatus") == CheckState.Checked);
                int mark = app.NodeMark;
                app.Click("ButtonManualPurge");
                // Matching only the prefix accepts any PurgeTime value.
                app.WaitNode(mark, "FLGC node 1: write applied: PurgeTime_U32 = ");
                RunningDalvaLin.Wait(() => Text("TextBoxPurgeCycles") != "0" && State("CheckBoxReadyToCutStatus") == CheckState.Unchecked);
                // Ready-to-cut clears while the cycles count down and returns when the count
                // reaches 0; the longer limit covers the whole purge.
                RunningDalvaLin.Wait(() => Text("TextBoxPurgeCycles") == "0" && State("CheckBoxReadyToCutStatus") == CheckState.Checked, 60);
            }
            finally
            {
                app.PowerOff();
            }
        }

        [Fact]
        public void AfterTheServerRestartsTheHmiJoinsTheBusAgain()
        {
            app.StopServer();
            try
            {
                // With the server stopped, bus mode drops to "0" and the CutLinc box clears; the
                // server is started again even if this wait fails.
                RunningDalvaLin.Wait(() => app.VM.BusMode == "0" && State("CheckBoxCutLincStatus") == CheckState.Unchecked, 30, "the HMI to see the server gone");
            }
            finally
            {
                app.StartServer();
            }
            // The HMI must rejoin by itself and reach bus mode "3", OP, with no further action
            // from the test.
            RunningDalvaLin.Wait(() => app.VM.BusMode == "3" && State("CheckBoxCutLincStatus") == CheckState.Checked, 60, "the bus to reach OP again");
        }

        [Fact]
        public void StatusAreaRefreshesFromTheNodes()
        {
            Assert.Equal(CheckState.Checked, State("CheckBoxCutLincStatus"));
            app.Node("write 1 1 PurgeTime 7");
            // A PurgeTime of 7 written on node 1 shows in its box while the cycle count stays at
            // 0.
            RunningDalvaLin.Wait(() => Text("TextBoxPurgeTime") == "7" && Text("TextBoxPurgeCycles") == "0");
            app.Node("write 1 1 DI_Bank0 0");
            RunningDalvaLin.Wait(() => State("CheckBoxGasControllerStatus") == CheckState.Unchecked);
            app.Node("write 1 1 DI_Bank0 2");
            // DI_Bank0 set to 2 leaves the gas controller and ready-to-purge boxes indeterminate,
            // not checked.
            RunningDalvaLin.Wait(() => State("CheckBoxGasControllerStatus") == CheckState.Indeterminate && State("CheckBoxReadyToPurgeStatus") == CheckState.Indeterminate);
        }
    }
}
