/*
 * Connects the host engine to this form. On the first Shown event it initializes the host, builds
 * a display map of marking gases from every chart, loads the language, shows the chart revision
 * and starts a GUI refresh timer. When the host reports a found chart record, FoundRecordHandler
 * brings the call onto the UI thread, and UpdateHmi then queues label writes with BeginInvoke,
 * raising IsDialogSuppressed around each guarded write. Host errors go through ErrorHandler into
 * the error log, ServiceLog and the console. Other helpers snapshot control geometry and fonts,
 * tag picture boxes, and take the lists the host sends.
 */
using CLClient;
using SyveNia.Properties;
using GarraRen;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using System.Runtime.CompilerServices;

namespace SyveNia
{
    using CLClient;
    using System.Globalization;
   
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds QualityKeys from empty, so calling it again gives no duplicates; each entry
        /// pairs a translated caption with a one-letter code, kept in the order N, S, Q, P, O.
        /// </summary>
        void SetupQualityKeys()
        {
            QualityKeys.Clear();
            QualityKeys.Add(new CutTag(ReplaceWithPhrase("None"), 'N'));
            QualityKeys.Add(new CutTag(ReplaceWithPhrase("Severance"), 'S'));
            QualityKeys.Add(new CutTag(ReplaceWithPhrase("Quality"), 'Q'));
            QualityKeys.Add(new CutTag(ReplaceWithPhrase("Production"), 'P'));
            QualityKeys.Add(new CutTag(ReplaceWithPhrase("Optimal"), 'O'));
        }

        void Form1_Shown(object sender, EventArgs e)
        {
            // The whole setup runs only while Host.VM is null, so a later Shown event after
            // initialization adds no second timer handler and rebuilds nothing.
            if (Host.VM == null)
            {
                Host.Initilize(ServiceLog, FoundRecordHandler);

                // Host.VM is read right after Initilize, so Initilize must have populated it;
                // imperial charts come first, followed by metric ones.
                var list = Host.VM.ImperialMarkingCharts.Values.ToList();
                list.AddRange(Host.VM.MetricMarkingCharts.Values.ToList());

                MarkingGassesMap.Clear();
                if (list.Count > 0)
                {
                    foreach (var tagCut in list)
                    {
                        // Only charts with a non-empty gas string are mapped. TryGetValue guards
                        // the Add, because Dictionary.Add throws on a key that is already present.
                        // For the string "A:B" the key is "A:B" and the value is "Plasma Gas:
                        // A|Shield Gas: B", since {2} and {3} hold the two split parts.
                        if (!tagCut.MarkingGases.Equals(string.Empty))
                        {
                            var splits = tagCut.MarkingGases.Split(new char[] { ':' });
                            var plasmaGas = string.Empty;
                            var isGas = MarkingGassesMap.TryGetValue(tagCut.MarkingGases, out plasmaGas);
                            if (!isGas)
                            {
                                var value = string.Format("{0}: {2}|{1}: {3}", "Plasma Gas", "Shield Gas", splits[0], splits[1]);
                                this.MarkingGassesMap.Add(tagCut.MarkingGases, value);
                            }
                        }
                    }
                }

                // Starts from the two default unit names; UnitsHandler can later replace this
                // list.
                ChartUnits.Clear();
                ChartUnits.Add("Imperial");
                ChartUnits.Add("Metric");


                ProcessLangaugeFile();
                labelSelectedLanguage.Text = Nvm.LanguageCode;
                SetVisableLanguage();

                // The format puts the revision first, then the dot, then the code. Revision "5"
                // with code "2" gives "5.2", while code "0" drops both the dot and the code and
                // gives "5".
                textBoxCutChartRevision.Text = string.Format("{0}{2}{1}", Host.VM.ChartRevision, Host.VM.ChartCode.Equals("0") ? "" : Host.VM.ChartCode, Host.VM.ChartCode.Equals("0") ? "" : ".");
                guiUpdateTimer.Tick += T_Tick_UpdateGUI;
                guiUpdateTimer.Interval = 33; // 30fps
                // At 33 ms the tick fires about 30 times a second, and T_Tick_UpdateGUI runs on
                // the UI thread.
                guiUpdateTimer.Start();
            }
        }


        void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If Host was never created, closing the form skips the cleanup.
            Host?.CleanUpMemeory();
        }
        /// <summary>
        /// For each control found under the form, this appends to OriginalControlList a new
        /// unparented control that holds only its location, size and a copy of its font. Labels and
        /// buttons also keep their ImageList. The copies are appended in the same order in which
        /// ActiveControlList is walked.
        /// </summary>
        void CreateControlList()
        {
            List<string> items = new List<string>();
            ActiveControlList.AddRange(GetAllControls(this));
            foreach (Control r in ActiveControlList)
            {
                if (r is Label)
                {
                    Label lbl = new Label();
                    lbl.Location = r.Location;
                    lbl.Size = r.Size;
                    // Building a new Font gives each snapshot its own Font object instead of
                    // sharing the live control's reference.
                    lbl.Font = new Font(r.Font, r.Font.Style);
                    lbl.ImageList = ((Label)r).ImageList;

                    OriginalControlList.Add(lbl);
                }
                else if (r is System.Windows.Forms.Button)
                {
                    System.Windows.Forms.Button btn = new System.Windows.Forms.Button();
                    btn.Location = r.Location;
                    btn.Size = r.Size;
                    btn.Font = new Font(r.Font, r.Font.Style);
                    btn.ImageList = ((System.Windows.Forms.Button)r).ImageList;

                    OriginalControlList.Add(btn);
                }
                else if (r is GroupBox)
                {
                    Control btn = new Control();
                    btn.Location = r.Location;
                    btn.Size = r.Size;
                    btn.Font = new Font(r.Font, r.Font.Style);

                    OriginalControlList.Add(btn);
                }
                else
                {
                    Control btn = new Control();
                    btn.Location = r.Location;
                    btn.Size = r.Size;
                    btn.Font = new Font(r.Font, r.Font.Style);
                    OriginalControlList.Add(btn);
                }

            }
        }
        /// <summary>
        /// Recursive and lazy: the descendants of each child come before the direct children. For a
        /// form holding panel P that holds label L, the order is L, then P. AddRange in
        /// CreateControlList materializes the sequence.
        /// </summary>
        IEnumerable<Control> GetAllControls(Control c)
        {
            var childControls = c.Controls.Cast<Control>();
            return childControls.SelectMany(ctrl => GetAllControls(ctrl)).Concat(childControls);
        }
        /// <summary>
        /// Sets Tag to false on every PictureBox nested under root. The walk does not descend into
        /// a PictureBox's own children.
        /// </summary>
        public void TagHelper(Control root)
        {
            foreach (Control control in root.Controls)
            {
                if (control is PictureBox)
                    control.Tag = false;
                else if (control.Controls != null)
                    TagHelper(control);
            }
        }

        /// <summary>
        /// Clears both ChartMarkingGases and MarkingGassesMap but refills only the map. Entries
        /// without ':' are skipped, and a repeated entry is stored once. Beyond the first two
        /// parts, anything is ignored, so "A:B:C" maps to "Plasma Gas: A|Shield Gas: B".
        /// </summary>
        void MarkingGasesHandler(List<string> obj)
        {
            ChartMarkingGases.Clear();
            MarkingGassesMap.Clear();
            if (obj.Count > 0)
            {
                foreach (var g in obj)
                {
                    if (g.Contains(':'))
                    {
                        var split = g.Split(new char[] { ':' });

                        var plasmaGas = string.Empty;
                        var isGas = MarkingGassesMap.TryGetValue(g, out plasmaGas);
                        if (!isGas)
                        {
                            var value = string.Format("{0}: {2}|{1}: {3}", "Plasma Gas", "Shield Gas", split[0], split[1]);
                            this.MarkingGassesMap.Add(g, value);
                        }
                    }
                }
            }
        }
        void FoundRecordHandler(ChartCutRecord cutData, ChartMarkRecord markData, string CutTransferHeight, string MarkTransferHeight, bool isMetric)
        {
            // IsChartValid is true only when both records are non-null, and it is set before the
            // thread check. When it is false, nothing else happens.
            Host.VM.IsChartValid = cutData != null && markData != null ? true : false;
            if (Host.VM.IsChartValid)
            {
                // Invoke runs the same method again, synchronously, on the UI thread. The
                // re-entered call takes the else branch and sets IsChartValid a second time.
                if (InvokeRequired)
                {
                    Invoke(new Action(async () =>
                    {
                        FoundRecordHandler(cutData, markData, CutTransferHeight, MarkTransferHeight, isMetric);
                    }));
                }
                else
                {
                    UpdateHmi(cutData, markData, CutTransferHeight, MarkTransferHeight, isMetric);
                    // The error callback is attached on the first valid record and only when none
                    // is set.
                    if (Host.VM.ModelActionError == null) Host.VM.ModelActionError = ErrorHandler;

                    // If ChartCurrent fails to parse as a uint, neither branch runs and the host
                    // is not updated. With a maximum of 200, a current of "260" queues the select
                    // click and thickness update to run after this handler returns, while "130"
                    // forwards the records to UpdateHostData.
                    if (uint.TryParse(Host.VM.ChartCurrent, out uint chartCurrent))
                    {
                        if (Host.VM.ChartMaximumCurrent < chartCurrent)
                        {
                            BeginInvoke(new Action(() => {
                                buttonSelect_Click(buttonSelect, null);
                                OperatorUpdateCurrentThickness();
                            }));
                        }
                        else
                            Host?.UpdateHostData(cutData, markData, CutTransferHeight, MarkTransferHeight, isMetric, Host.VM);
                    }
                }
            }

        }
        /// <summary>
        /// Builds four text rows plus a blank line: the UTC timestamp (invariant culture), the
        /// source with "in" and the object when one is present, "Id:Name", and ActionsTaken in
        /// uppercase hexadecimal after "0X".
        /// </summary>
        private void ErrorHandler(SystemErrorMsg msg)
        {
            string err = msg.obj == null ? " " : msg.obj.ToString();
            string timestamp = DateTime.UtcNow.ToString("M/dd/y HH:mm:ss.fff tt", System.Globalization.CultureInfo.InvariantCulture);
            string src = msg.Src;

            List<string> details = new List<string>();
            details.Add($">Event at {timestamp}{Environment.NewLine}");
            if (msg.obj == null)
                details.Add($" {src}{Environment.NewLine}");
            else
                details.Add($" {src} in {msg.obj}{Environment.NewLine}");

            details.Add($" {msg.Id}:{msg.Name}{Environment.NewLine}");
            details.Add(" ()=>0X" + msg.ActionsTaken.ToString("X"));
            details.Add($"{Environment.NewLine}");

            // All output is posted to the ErrorLog control's thread, so ErrorHandler can be called
            // from any thread.
            ErrorLog.BeginInvoke(new Action(() =>
            {
                var flag = true;
                // Messages whose name contains ERR_CHART_ skip the error log box and ServiceLog
                // but are still written to the console.
                if (msg.Name.Contains("ERR_CHART_"))
                {
                    flag = false;
                }
                foreach (var row in details)
                {
                    if (flag)
                    {
                        ErrorLog.AppendText(row);
                        ServiceLog(row.Replace(Environment.NewLine, ""));
                        ErrorLog.ScrollToCaret();
                    }
                    Console.Write(row);
                }
                // For id 526 from the "Reboot" source, this closes the VM and then sleeps for 5
                // seconds on the UI thread, so the form does not respond until the restart handler
                // runs.
                if (msg.Id == 526 && msg.Src.Equals("Reboot"))
                {
                    Host.VM.Close();
                    Thread.Sleep(5000); //wait 5 seconds
                    pictureBoxRestart_Click(null, null);
                }
            }));
        }

        void UnitsHandler(List<string> obj)
        {
            // Stores the given list instance itself rather than a copy.
            ChartUnits = obj;
        }
        /// <summary>
        /// The host hands over the consumable types of the charts that the Consumables panel steps
        /// through.
        /// </summary>
        internal void ConsumableTypesHandler(List<string> obj)
        {
            // As in UnitsHandler, the list reference is kept as is.
            ChartConsumables = obj;
        }
        void ServiceLog(string obj)
        {
            // Uses local time with a 12-hour "hh" clock and no AM/PM marker.
            var logMsg = DateTime.Now.ToString("hh:mm:ss.fff") + " :: " + obj + " " + Environment.NewLine;
            try
            {
                // BeginInvoke throws when the text box has no window handle yet or has been
                // disposed. The empty catch drops the message in that case.
                textBoxEventLog?.BeginInvoke((Action)(() => { textBoxEventLog?.AppendText(logMsg); }));
            }
            catch
            {

            }
        }

        private void UpdateHmi(ChartCutRecord obj, ChartMarkRecord mobj, string TransferHeight, string MarkTransferHeight, bool isMetric)
        {
            // Each field in this first group is queued only when the label text differs from the
            // VM value, and IsDialogSuppressed is true for the duration of the write.
            if (!labelConsumable.Text.Equals(Host.VM.ChartConsumableType))
                labelConsumable.BeginInvoke((Action)(() =>
                {
                    IsDialogSuppressed = true;
                    labelConsumable.Text = ReplaceWithPhrase(Host.VM.ChartConsumableType.ToString());
                    IsDialogSuppressed = false;
                }));

            if (!labelUnits.Text.Equals(Host.VM.ChartUnits))
                labelUnits.BeginInvoke((Action)(() =>
                {
                    IsDialogSuppressed = true;
                    labelUnit.Text = ReplaceWithPhrase(Host.VM.ChartUnits);
                    IsDialogSuppressed = false;
                }));

            if (!labelMarkingGasType.Text.Equals(Host.VM.ChartMarkingGases))
                labelMarkingGasType.BeginInvoke((Action)(() =>
                {
                    IsDialogSuppressed = true;
                    // For "A:B", the plasma label gets "Plasma Gas: A" and the shield label gets
                    // "Shield Gas: B", each with its English caption swapped for the translated
                    // phrase.
                    string[] split = Host.VM.ChartMarkingGases.Split(new char[] { ':' });
                    string[] splits = new string[2] { "Plasma Gas: " + split[0], "Shield Gas: " + split[1] };
                    var plasma = splits[0].Replace("Plasma Gas", ReplaceWithPhrase("Plasma Gas"));
                    var shield = splits[1].Replace("Shield Gas", ReplaceWithPhrase("Shield Gas"));
                    labelMarkingPGasType.Text = plasma;
                    labelMarkingSGasType.Text = shield;
                    IsDialogSuppressed = false;
                }));

            string result = "";

            // The material name is translated before the comparison, so it is checked against the
            // text the label actually shows.
            result = ReplaceWithPhrase(Host.VM.ChartMaterialType);

            if (!labelSelectedMaterial.Text.Equals(result))
                labelSelectedMaterial.BeginInvoke((Action)(() =>
                {
                    IsDialogSuppressed = true;
                    labelSelectedMaterial.Text = result;
                    IsDialogSuppressed = false;
                }));

            if (!labelSelectedThickness.Text.Equals(Host.VM.ChartThickness))
                labelSelectedThickness.BeginInvoke((Action)(() =>
                {
                    IsDialogSuppressed = true;
                    labelSelectedThickness.Text = Host.VM.ChartThickness;
                    IsDialogSuppressed = false;
                }));

            if (!labelSelectedCurrent.Text.Equals(Host.VM.ChartCurrent))
                labelSelectedCurrent.BeginInvoke((Action)(() =>
                {
                    IsDialogSuppressed = true;
                    labelSelectedCurrent.Text = Host.VM.ChartCurrent;
                    IsDialogSuppressed = false;
                }));

            // Marking takes precedence over the cut mode. Each indicator is recoloured only when
            // it is not already ZalberixRed.
            if (Host.VM.ChartMarking)
            {
                if (!pictureBoxProcessMark.BackColor.Equals(ZalberixRed))
                {
                    SetRadioButtonColors(pictureBoxProcessMark, ref PreviousProcessButton);
                }
            }
            else
            {
                // Any cutting mode other than CUTTING lights the grid indicator.
                if (Host.VM.CuttingMode == CL_CUTTING_MODE.CUTTING)
                {
                    if (!pictureBoxProcessCut.BackColor.Equals(ZalberixRed))
                    {
                        SetRadioButtonColors(pictureBoxProcessCut, ref PreviousProcessButton);
                    }
                }
                else
                {
                    if (!pictureBoxProcessGrid.BackColor.Equals(ZalberixRed))
                    {
                        SetRadioButtonColors(pictureBoxProcessGrid, ref PreviousProcessButton);
                    }
                }

            }


            // From here on, every value is rewritten on each call without comparison. Unit
            // suffixes follow isMetric: mmpm or ipm, mm or in, bar or PSI. Pierce time is always
            // shown in ms.
            labelCutTravelSpeed.BeginInvoke((Action)(() => labelCutTravelSpeed.Text = $"{obj.TravelSpeed} {(isMetric ? "mmpm" : "ipm")}"));
            labelCutArcVoltage.BeginInvoke((Action)(() => labelCutArcVoltage.Text = $"{obj.ArcVoltage} {"V"}"));
            labelMarkArcVoltage.BeginInvoke((Action)(() => labelMarkArcVoltage.Text = $"{mobj.ArcVoltage} {"V"}"));
            labelCutHeight.BeginInvoke((Action)(() => labelCutHeight.Text = $"{obj.CuttingHeight} {(isMetric ? "mm" : "in")}"));
            labelKerf.BeginInvoke((Action)(() => labelKerf.Text = $"{obj.Kerf} {(isMetric ? "mm" : "in")}"));
            labelPierceHeight.BeginInvoke((Action)(() => labelPierceHeight.Text = $"{obj.PierceHeight} {(isMetric ? "mm" : "in")}"));
            labelPierceTime.BeginInvoke((Action)(() => labelPierceTime.Text = $"{obj.PierceTime} {"ms"}"));



            labelPlasmaPressure.BeginInvoke((Action)(() => labelPlasmaPressure.Text = $"{obj.PlasmaPressure} {(isMetric ? "bar" : "PSI")}"));
            labelPlasmaGasType.BeginInvoke((Action)(() => labelPlasmaGasType.Text = obj.PlasmaGasType));
            labelShieldPressure.BeginInvoke((Action)(() => labelShieldPressure.Text = $"{obj.ShieldPressure} {(isMetric ? "bar" : "PSI")}"));
            labelShieldGasType.BeginInvoke((Action)(() => labelShieldGasType.Text = obj.ShieldGasType));
            labelPostFlowPressure.BeginInvoke((Action)(() => labelPostFlowPressure.Text = $"{obj.PostflowPressure} {(isMetric ? "bar" : "PSI")}"));
            labelPreFlowPressure.BeginInvoke((Action)(() => labelPreFlowPressure.Text = $"{obj.PreflowPressure} {(isMetric ? "bar" : "PSI")}"));


            labelCutTransferHeight.BeginInvoke((Action)(() => labelCutTransferHeight.Text = $"{TransferHeight} {(isMetric ? "mm" : "in")}"));
            labelMarkTransferHeight.BeginInvoke((Action)(() => labelMarkTransferHeight.Text = $"{MarkTransferHeight} {(isMetric ? "mm" : "in")}"));
            // Only the exact lowercase string "true" shows the green LED; any other value,
            // including "True", shows red.
            pictureBoxEdgeStart.BeginInvoke((Action)(() => pictureBoxEdgeStart.BackgroundImage = obj.EdgeStart == "true" ? FlpResource.greenled : FlpResource.redled));

            // Queued after the earlier arc-voltage write, so it runs last and writes the same
            // "value V" text.
            labelCutArcVoltage.BeginInvoke((Action)(() => labelCutArcVoltage.Text = obj.ArcVoltage+" V"));
            labelMarkPlasmaGasType.BeginInvoke((Action)(() => labelMarkPlasmaGasType.Text = mobj.PlasmaGasType));
            labelMarkShieldGasType.BeginInvoke((Action)(() => labelMarkShieldGasType.Text = mobj.ShieldGasType));
            labelMarkPlasmaPressure.BeginInvoke((Action)(() => labelMarkPlasmaPressure.Text = $"{mobj.PlasmaPressure} {(isMetric ? "bar" : "PSI")}"));
            labelMarkShieldPressure.BeginInvoke((Action)(() => labelMarkShieldPressure.Text = $"{mobj.ShieldPressure} {(isMetric ? "bar" : "PSI")}"));
            labelMarkPrePressure.BeginInvoke((Action)(() => labelMarkPrePressure.Text = $"{mobj.PreflowPressure} {(isMetric ? "bar" : "PSI")}"));
            labelMarkPostPressure.BeginInvoke((Action)(() => labelMarkPostPressure.Text = $"{mobj.PostflowPressure} {(isMetric ? "bar" : "PSI")}"));

            labelMarkTravelSpeed.BeginInvoke((Action)(() => labelMarkTravelSpeed.Text = $"{mobj.TravelSpeed} {(isMetric ? "mmpm" : "ipm")}"));
            labelMarkHeight.BeginInvoke((Action)(() => labelMarkHeight.Text = $"{mobj.MarkingHeight} {(isMetric ? "mm" : "in")}"));
            labelMarkArcVoltage.BeginInvoke((Action)(() => labelMarkArcVoltage.Text = mobj.ArcVoltage +" V"));
            labelMarkingCurrent.BeginInvoke((Action)(() => labelMarkingCurrent.Text = mobj.Current +" Amps"));


            // Pressure label colours are reset to WhiteSmoke on every update, queued after all the
            // text writes.
            labelPlasmaPressure.BeginInvoke((Action)(() =>
            {
                labelPlasmaPressure.ForeColor = Color.WhiteSmoke;
            }));
            labelPlasmaPressure.BeginInvoke((Action)(() =>
            {
                labelShieldPressure.ForeColor = Color.WhiteSmoke;
            }));

        }

        /// <summary>
        /// Can be called from any thread: it posts a write that makes the status label visible and
        /// sets its text.
        /// </summary>
        void labelStatusMessageHandler(string s)
        {

            labelStatusMessage.BeginInvoke((Action)(() =>
            {
                labelStatusMessage.Visible = true;
                labelStatusMessage.Text = s;
            }));
        }
    }
}
