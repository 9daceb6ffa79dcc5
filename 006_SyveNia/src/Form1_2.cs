/*
 * Handles the operator screen of a form that drives a plasma system through Host.VM: tab buttons,
 * chart pickers, power, coolant, purge, gas channel tests and process selection. The chart and
 * config pickers share one pattern: clear a ListView, fill it from Host.VM chart data, place and
 * show its panel, highlight the current value, then reattach listBoxCharts_SelectedIndexChanged.
 * The handler is detached by LocatePanelSelection or LocateConfigPanelSelection before an item is
 * selected in code. Host callbacks arrive through HmiUpdateFromHost and SetProcessFromHost and are
 * marshalled onto the UI thread. Power changes run SetRemoteOnOff on worker threads and post UI
 * updates back with BeginInvoke. Process changes end in UpdateHMISettings, which writes the
 * nonvolatile settings.
 */
using CLClient;
using System;
using System.Collections.Generic;
using System.Threading;
using Timer = System.Threading.Timer;
using static System.Windows.Forms.AxHost;
using System.Reflection;
using GarraRen;
using System.Linq;
using AxWMPLib;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using static System.Net.Mime.MediaTypeNames;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Runtime.Remoting.Messaging;
using System.Xml.Serialization;


namespace SyveNia
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the Select tab. The tab key is the button name without its first six characters,
        /// so a control named "buttonSelect" passes "Select". The status bar collapses unless the
        /// IGONRE_STATUS_AUTO_MINIMIZE flag is set, and the pressed button becomes the highlighted
        /// one in the PreviousOpCon group. Focus moves to the chart list when it is showing, so
        /// keyboard navigation goes to the list at once.
        /// </summary>
        private void buttonSelect_Click(object sender, EventArgs e)
        {
            tabGeneralSelect(((Button)sender).Name.Remove(0, 6));
            if(!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
            {
                StatusBarMinimize();
            }
            SetRadioButtonColors((Control)sender, ref PreviousOpCon);
            if (listViewCharts.Visible) listViewCharts.Focus();
        }

        /// <summary>
        /// Builds a two-column picker of plasma and shield gas pairs for marking and shows it in
        /// the config selection panel. The current pair, Host.VM.ChartMarkingGases, comes up
        /// highlighted.
        /// </summary>
        private void OperatorMarkingGasTypeClick(object sender, EventArgs e)
        {
            listViewConfig.Clear();
            listViewConfig.MultiSelect = false;
            Dictionary<int, ChartKeys> markingGasCharts;
            // The chart set is metric when ChartUnits contains "metric" in any letter case. Any
            // other units value falls back to the imperial marking charts.
            if (Host.VM.ChartUnits.ToLower().Contains("metric")) { markingGasCharts = Host.VM.MetricMarkingCharts; }
            else { markingGasCharts = Host.VM.ImperialMarkingCharts; }

            listViewConfig.Columns.Add(ReplaceWithPhrase("Plasma Gas"), -1, HorizontalAlignment.Left);
            listViewConfig.Columns.Add(ReplaceWithPhrase("Shield Gas"), -1, HorizontalAlignment.Left);
            // SetHeight gives each row a height of 50 pixels.
            SetHeight(listViewConfig, 50);                                                                // listView Height sizing
            List<ListViewItem> listViewItems = new List<ListViewItem>();
            int selectedIndex = -1;
            // visuaSelectedIndex stays 0 unless a row matches the current value below.
            visuaSelectedIndex = 0;
            foreach (KeyValuePair<int, ChartKeys> kvp in markingGasCharts)
            {
                // MarkingGases is stored as "plasma:shield". Entries that do not split into
                // exactly two parts are left out of the list.
                string[] gases = kvp.Value.MarkingGases.Split(':');
                if (gases.Length == 2)
                {
                    ListViewItem lvi = new ListViewItem(gases[0], 0);
                    lvi.SubItems.Add(gases[1]);
                    lvi.BackColor = Color.FromArgb(255, 20, 20, 20);
                    // Several charts can share one gas pair, so a pair is added only once. Because
                    // of this, row indexes are positions among the unique pairs, not chart keys.
                    if (listViewItems.Find(X => X.Text.Equals(lvi.Text) && X.SubItems[1].Text.Equals(lvi.SubItems[1].Text)) == null)
                    {
                        listViewItems.Add(lvi);
                        // The whole "plasma:shield" string must equal the current marking gases
                        // for its row to become the selected one.
                        if (Host.VM.ChartMarkingGases == kvp.Value.MarkingGases)
                        {
                            selectedIndex = listViewItems.Count - 1;
                            visuaSelectedIndex = selectedIndex;
                        }
                    }
                }

            }
            listViewConfig.Items.AddRange(listViewItems.ToArray());   // Add all items simultaneously - much faster than adding items one-by-one

            // This places the panel and also detaches the selection handler. Setting Selected
            // below then does not reach listBoxCharts_SelectedIndexChanged as if the operator had
            // picked a row.
            LocateConfigPanelSelection(true);
            labelConfigSelectPanelHeader.Text = labelMarkingGasType.Text;
            panelConfigSelection.Visible = true;
            panelConfigSelection.BringToFront();
            // Auto-sizing is done after the items are added, so the widths fit the actual text.
            // With no rows, the widths fit only the header.
            listViewConfig.Columns[0].Width = -2;   // Auto-resize column
            listViewConfig.Columns[1].Width = -2;   // Auto-resize column
            if (selectedIndex >= 0)                            // Index exists?
            {
                listViewConfig.Focus();
                listViewConfig.Items[selectedIndex].Selected = true;   // Highlight the item
                listViewConfig.EnsureVisible(selectedIndex);           // Scroll to the selected item
            }
            // Each opening removes the handler once and adds it once, so it stays subscribed a
            // single time and does not pile up on repeated opens.
            listViewConfig.SelectedIndexChanged += listBoxCharts_SelectedIndexChanged;

        }

        /// <summary>
        /// Mirrors a chart selection made on the host into the labels and the process indicator.
        /// The work is sent to the UI thread with Invoke, so the caller waits until the labels are
        /// updated. gases is expected as "plasma:shield". Index 1 of its split is read, so a value
        /// with no ':' cannot fill the shield label.
        /// </summary>
        public void HmiUpdateFromHost(string consumbable, string material, string current, string thickness, string units, bool process, string gases)
        {
            tabControlMain.Invoke(new MethodInvoker(() =>
            {
                labelConsumable.Text = consumbable;
                labelUnit.Text = units;
                labelSelectedMaterial.Text = material;
                labelSelectedCurrent.Text = current;
                labelSelectedThickness.Text = thickness;
                var splitGases = gases.Split(':');
                labelMarkingPGasType.Text = ReplaceWithPhrase("Plasma Gas") + ": " + splitGases[0];
                labelMarkingSGasType.Text = ReplaceWithPhrase("Shield Gas") + ": " + splitGases[1];

                // Marking takes priority over the cutting mode when the process button is picked.
                // GRID maps to the grid button, and every other cutting mode maps to the cut
                // button.
                if (Host.VM.ChartMarking)
                {
                    labelProcess.Text = ReplaceWithPhrase("Process");
                    SetRadioButtonColors(pictureBoxProcessMark, ref PreviousProcessButton);
                }
                else
                {
                    if (Host.VM.CuttingMode == CL_CUTTING_MODE.GRID)
                    {
                        labelProcess.Text = ReplaceWithPhrase("Process");
                        SetRadioButtonColors(pictureBoxProcessGrid, ref PreviousProcessButton);
                    }
                    else
                    {
                        labelProcess.Text = ReplaceWithPhrase("Process");
                        SetRadioButtonColors(pictureBoxProcessCut, ref PreviousProcessButton);
                    }
                }
                // Persists the settings after the host-driven update.
                UpdateHMISettings();



            }));

        }
        /// <summary>
        /// Raises IsDialogSuppressed for roughly one second after a host update. A background
        /// thread sleeps so the UI is not blocked, then clears the flag on the UI thread through
        /// Invoke.
        /// </summary>
        public void HmiUpdateFromHost(string updatedData, string updateType)
        {
            IsDialogSuppressed = true;
            Button btn = new Button();
            btn.Text = updatedData;
            new Thread(() =>
            {
                Thread.Sleep(1000);
                this.Invoke(new MethodInvoker(() =>
                {
                    IsDialogSuppressed = false;
                }));
            }).Start();

        }

        public void HmiUpdateSettingFromHost(string updatedData, string updateType)
        {
            Button btn = new Button();
            btn.Text = updatedData;
        }

        /// <summary>
        /// Positions the chart selection panel and detaches the selection handler so the caller can
        /// preselect a row quietly. right puts the panel against the right edge of panelMaterial.
        /// Otherwise its right edge meets panelThicknesses; with panelThicknesses at X=600 and a
        /// panel 250 wide, the panel lands at X=350. Y is kept.
        /// </summary>
        private void LocatePanelSelection(bool right)
        {
            listViewCharts.SelectedIndexChanged -= listBoxCharts_SelectedIndexChanged;
            if (right) { panelSelection.Location = new Point(panelMaterial.Location.X + panelMaterial.Size.Width, panelSelection.Location.Y); }
            else { panelSelection.Location = new Point(panelThicknesses.Location.X - panelSelection.Size.Width, panelSelection.Location.Y); }
        }

        /// <summary>
        /// Config panel counterpart of LocatePanelSelection for listViewConfig. The right placement
        /// adds panelLanguages' width to panelUnits' X. The left placement ends the panel at
        /// panelLanguages' left edge.
        /// </summary>
        private void LocateConfigPanelSelection(bool right)
        {
            listViewConfig.SelectedIndexChanged -= listBoxCharts_SelectedIndexChanged;
            if (right) { panelConfigSelection.Location = new Point(panelUnits.Location.X + panelLanguages.Size.Width, panelConfigSelection.Location.Y); }
            else { panelConfigSelection.Location = new Point(panelLanguages.Location.X - panelConfigSelection.Size.Width, panelConfigSelection.Location.Y); }
        }

        /// <summary>
        /// Shows a one-column picker with the translated "Imperial" and "Metric". The row whose key
        /// matches the current ChartUnits is highlighted.
        /// </summary>
        private void OperatorUnitsClick(object sender, EventArgs e)
        {
            listViewConfig.Clear();
            listViewConfig.MultiSelect = false;

            listViewConfig.Columns.Add(ReplaceWithPhrase("Units"), -1, HorizontalAlignment.Left);
            SetHeight(listViewConfig, 50);                                                                // listView Height sizing
            List<ListViewItem> listViewItems = new List<ListViewItem>();
            int selectedIndex = -1;
            visuaSelectedIndex = 0;

            for (int i = 0; i < 2; i++)
            {
                string[] units = new string[] { "Imperial", "Metric" };
                ListViewItem lvi = new ListViewItem(ReplaceWithPhrase(units[i]), 0);
                lvi.BackColor = Color.FromArgb(255, 20, 20, 20);
                listViewItems.Add(lvi);
                // ReplaceWithKey turns the displayed units back into a key. The key is compared
                // with "Imperial" or "Metric" ignoring case, and at most one of the two rows can
                // match.
                var kvp = ReplaceWithKey(Host.VM.ChartUnits);
                if (kvp.ToLower().Equals(units[i].ToLower()))
                {
                    selectedIndex = listViewItems.Count - 1;
                    visuaSelectedIndex = selectedIndex;
                }
            }
            listViewConfig.Items.AddRange(listViewItems.ToArray());   // Add all items simultaneously - much faster than adding items one-by-one

            LocateConfigPanelSelection(true);
            // The units picker shows no header text.
            labelConfigSelectPanelHeader.Text = "";
            panelConfigSelection.Visible = true;
            panelConfigSelection.BringToFront();
            listViewConfig.Columns[0].Width = -2;   // Auto-resize column
            if (selectedIndex >= 0)                            // Index exists?
            {
                listViewConfig.Focus();
                listViewConfig.Items[selectedIndex].Selected = true;   // Highlight the item
                listViewConfig.EnsureVisible(selectedIndex);           // Scroll to the selected item
            }
            listViewConfig.SelectedIndexChanged += listBoxCharts_SelectedIndexChanged;
        }

        /// <summary>
        /// Steps the consumable label to the next entry in ChartConsumables, wrapping at the end.
        /// FindIndex looks for the first entry that contains the label text. When none does, it
        /// returns -1, and the increment turns that into 0, so the list restarts at the first
        /// entry. With three entries and the label at index 2, idx becomes 3 and then wraps to 0.
        /// </summary>
        private void OperatorConsumableClick(object sender, EventArgs e)
        {
            int idx = ChartConsumables.FindIndex(x => x.Contains(labelConsumable.Text));
            idx++;
            if(idx >= ChartConsumables.Count) { idx = 0; }
            labelConsumable.Text = ChartConsumables[idx];
            return;
        }

        /// <summary>
        /// Lists the distinct materials of Host.VM.SelectedCharts and highlights the current
        /// ChartMaterialType. The panel header shows the translated consumable type.
        /// </summary>
        private void OperatorMaterialClick(object sender, EventArgs e)
        {
            listViewCharts.Clear();
            listViewCharts.MultiSelect = false;

            listViewCharts.Columns.Add(ReplaceWithPhrase("Material"), -1, HorizontalAlignment.Left);
            SetHeight(listViewCharts, 50);                                                                // listView Height sizing
            List<ListViewItem> listViewItems = new List<ListViewItem>();
            int selectedIndex = -1;
            visuaSelectedIndex = 0;
            foreach (KeyValuePair<int, ChartKeys> kvp in Host.VM.SelectedCharts)
            {
                // Compares translated names, so two chart materials that translate to the same
                // phrase show as one row.
                if (listViewItems.Find(x => ReplaceWithPhrase(x.Text).Equals(ReplaceWithPhrase(kvp.Value.Material))) == null)
                {
                    ListViewItem lvi = new ListViewItem(ReplaceWithPhrase(kvp.Value.Material), 0);
                    // Without UsingAPC, materials containing "H2O" are skipped with continue. Such
                    // a material is then never added and never marked as selected.
                    if (!Host.VM.UsingAPC)
                    {
                        if (kvp.Value.Material.Contains("H2O"))
                        {
                            continue;
                        }
                    }
                    lvi.BackColor = Color.FromArgb(255, 20, 20, 20);

                    if (listViewItems.Find(X => X.Text.Equals(lvi.Text)) == null)
                    {
                        listViewItems.Add(lvi);
                    }

                    // The selected row is matched on the untranslated material. It points at the
                    // last row added, and is reached only for materials not already listed.
                    if (Host.VM.ChartMaterialType == kvp.Value.Material)
                    {
                        selectedIndex = listViewItems.Count - 1;
                        visuaSelectedIndex = selectedIndex;
                    }
                }
            }
            listViewCharts.Items.AddRange(listViewItems.ToArray());   // Add all items simultaneously - much faster than adding items one-by-one

            LocatePanelSelection(true);
            labelSelectPanelHeader.Text = ReplaceWithPhrase(Host.VM.ChartConsumableType.ToString());
            panelSelection.Visible = true;
            panelSelection.BringToFront();
            listViewCharts.Columns[0].Width = -2;   // Auto-resize column
            if (selectedIndex >= 0)                            // Index exists?
            {
                listViewCharts.Focus();
                listViewCharts.Items[selectedIndex].Selected = true;       // Highlight the item
                listViewCharts.EnsureVisible(selectedIndex);               // Scroll to the selected item
            }
            listViewCharts.SelectedIndexChanged += listBoxCharts_SelectedIndexChanged;
        }

        /// <summary>
        /// Lists thickness, quality and current for charts of the current material, in ascending
        /// numeric thickness order. CurrentQualityKey "N" means no quality filter. Any other key
        /// keeps only charts of that quality. ListViewCharts_ColumnClick calls this again to
        /// rebuild the list after the key changes.
        /// </summary>
        private void OperatorThicknessClick(object sender, EventArgs e)
        {
            listViewCharts.Clear();
            listViewCharts.MultiSelect = false;

            IEnumerable<KeyValuePair<int, ChartKeys>> selectedCharts = Host.VM.SelectedCharts.Where(X => X.Value.Material.Equals(Host.VM.ChartMaterialType));
            if (!CurrentQualityKey.Equals("N")) { selectedCharts = Host.VM.SelectedCharts.Where(X => X.Value.Material.Equals(Host.VM.ChartMaterialType) && X.Value.Quality.Equals(CurrentQualityKey)); }
            // Gauge thicknesses such as "10 Ga" are sorted by the number before the space, here
            // 10. Other values are converted whole, so every Thickness must convert to a double
            // for the sort to succeed.
            IOrderedEnumerable<KeyValuePair<int, ChartKeys>> processCharts = selectedCharts.OrderBy(X => Convert.ToDouble(X.Value.Thickness.Contains("Ga") ? X.Value.Thickness.Split(' ')[0] : X.Value.Thickness));

            listViewCharts.Columns.Add(ReplaceWithPhrase("Thickness"), -1, HorizontalAlignment.Left);
            // The quality column header is the key padded with one space on each side, for example
            // " N ". ListViewCharts_ColumnClick trims and reads it back.
            listViewCharts.Columns.Add(ReplaceWithPhrase(" " + CurrentQualityKey + " "), -1, HorizontalAlignment.Left);
            listViewCharts.Columns.Add(ReplaceWithPhrase("Current"), -1, HorizontalAlignment.Left);
            SetHeight(listViewCharts, 50);                                                                // listView Height sizing
            List<ListViewItem> listViewItems = new List<ListViewItem>();
            int selectedIndex = -1;
            visuaSelectedIndex = 0;
            foreach (KeyValuePair<int, ChartKeys> kvp in processCharts)
            {
                int current = 0;
                // Only charts whose Current parses as an int, and is no higher than
                // ChartMaximumCurrent, are listed. With a maximum of 200, a 260 chart is hidden.
                if (int.TryParse(kvp.Value.Current, out current))
                {
                    if (current <= Host.VM.ChartMaximumCurrent)
                    {
                        ListViewItem lvi = new ListViewItem(kvp.Value.Thickness, 0);
                        lvi.BackColor = Color.FromArgb(255, 20, 20, 20);

                        lvi.SubItems.Add(kvp.Value.Quality);
                        lvi.SubItems.Add(kvp.Value.Current);
                        listViewItems.Add(lvi);

                        // A row becomes selected only when both current and thickness match the
                        // active chart, since one thickness can appear at several currents.
                        if (Host.VM.ChartCurrent == kvp.Value.Current && Host.VM.ChartThickness == kvp.Value.Thickness)
                        {
                            selectedIndex = listViewItems.Count - 1;
                            visuaSelectedIndex = selectedIndex;
                        }
                    }
                }
            }
            // With no rows the panel is not moved or shown. The handler is left as it was, because
            // LocatePanelSelection, which detaches it, is not called.
            if (listViewItems.Count > 0)
            {
                listViewCharts.Items.AddRange(listViewItems.ToArray());   // Add all items simultaneously - much faster than adding items one-by-one

                LocatePanelSelection(false);
                labelSelectPanelHeader.Text = ReplaceWithPhrase(Host.VM.ChartMaterialType);
                panelSelection.Visible = true;
                panelSelection.BringToFront();
                listViewCharts.Columns[0].Width = -2;   // Auto-resize column
                listViewCharts.Columns[1].Width = -2;   // Auto-resize column
                listViewCharts.Columns[2].Width = -2;   // Auto-resize column
                if (selectedIndex >= 0)                            // Index exists?
                {
                    listViewCharts.Focus();
                    listViewCharts.Items[selectedIndex].Selected = true;   // Highlight the item
                    listViewCharts.EnsureVisible(selectedIndex);           // Scroll to the selected item
                }
                listViewCharts.SelectedIndexChanged += listBoxCharts_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Clicking the quality column of the thickness view cycles the filter N → Q → P → O → S →
        /// N and redraws the list. The three-column check and the translated "Thickness" and
        /// "Current" header check keep this to that view. The current and material lists have other
        /// layouts and are ignored.
        /// </summary>
        private void ListViewCharts_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == 1 && listViewCharts.Columns.Count == 3)
            {
                if (listViewCharts.Columns[0].Text.Equals(ReplaceWithPhrase("Thickness")) && listViewCharts.Columns[2].Text.Equals(ReplaceWithPhrase("Current")))
                {
                    string qkey = listViewCharts.Columns[e.Column].Text.Trim();
                    if (qkey.Equals("N")) listViewCharts.Columns[e.Column].Text = " Q ";
                    else if (qkey.Equals("Q")) listViewCharts.Columns[e.Column].Text = " P ";
                    else if (qkey.Equals("P")) listViewCharts.Columns[e.Column].Text = " O ";
                    else if (qkey.Equals("O")) listViewCharts.Columns[e.Column].Text = " S ";
                    else listViewCharts.Columns[e.Column].Text = " N ";
                    CurrentQualityKey = listViewCharts.Columns[e.Column].Text.Trim();
                    OperatorThicknessClick(null, null);
                }
            }
        }

        /// <summary>
        /// A ListView takes its row height from its small image list. An image list of 1-pixel-wide
        /// images of the given height sets how tall the rows are without drawing visible icons.
        /// </summary>
        private void SetHeight(ListView listView, int height)
        {
            ImageList imgList = new ImageList();
            imgList.ImageSize = new Size(1, height);
            listView.SmallImageList = imgList;
        }

        /// <summary>
        /// Same flow as OperatorThicknessClick, but with current first and thickness second. It
        /// applies no quality filter and keeps the charts in their stored order, not sorted.
        /// </summary>
        private void OperatorCurrentClick(object sender, EventArgs e)
        {
            listViewCharts.Clear();
            listViewCharts.MultiSelect = false;

            IEnumerable<KeyValuePair<int, ChartKeys>> selectedCharts = Host.VM.SelectedCharts.Where(X => X.Value.Material.Equals(Host.VM.ChartMaterialType));
            listViewCharts.Columns.Add(ReplaceWithPhrase("Current"), -1, HorizontalAlignment.Left);
            listViewCharts.Columns.Add(ReplaceWithPhrase("Thickness"), -1, HorizontalAlignment.Left);
            SetHeight(listViewCharts, 50);                                                                // listView Height sizing
            List<ListViewItem> listViewItems = new List<ListViewItem>();
            int selectedIndex = -1;
            visuaSelectedIndex = 0;
            foreach (KeyValuePair<int, ChartKeys> kvp in selectedCharts)
            {
                int current = 0;
                if (int.TryParse(kvp.Value.Current, out current))
                {
                    // Charts over ChartMaximumCurrent or with a non-numeric current are hidden,
                    // matching the thickness list.
                    if (current <= Host.VM.ChartMaximumCurrent)
                    {
                        ListViewItem lvi = new ListViewItem(kvp.Value.Current, 0);
                        lvi.BackColor = Color.FromArgb(255, 20, 20, 20);

                        lvi.SubItems.Add(kvp.Value.Thickness);
                        listViewItems.Add(lvi);
                        if (Host.VM.ChartCurrent == kvp.Value.Current && Host.VM.ChartThickness == kvp.Value.Thickness)
                        {
                            selectedIndex = listViewItems.Count - 1;
                            visuaSelectedIndex = selectedIndex;
                        }
                    }
                }
            }

            // An empty result leaves the previous panel state as it was.
            if (listViewItems.Count > 0)
            {
                listViewCharts.Items.AddRange(listViewItems.ToArray());   // Add all items simultaneously - much faster than adding items one-by-one

                LocatePanelSelection(false);
                labelSelectPanelHeader.Text = ReplaceWithPhrase(Host.VM.ChartMaterialType);
                panelSelection.Visible = true;
                panelSelection.BringToFront();
                listViewCharts.Columns[0].Width = -2;   // Auto-resize column
                listViewCharts.Columns[1].Width = -2;   // Auto-resize column
                if (selectedIndex >= 0)                            // Index exists?
                {
                    listViewCharts.Focus();
                    listViewCharts.Items[selectedIndex].Selected = true;   // Highlight the item
                    listViewCharts.EnsureVisible(selectedIndex);           // Scroll to the selected item
                }
                listViewCharts.SelectedIndexChanged += listBoxCharts_SelectedIndexChanged;
            }
        }

        private void OperatorPlasmaGasClick(object sender, EventArgs e)
        {
            MessageBox.Show("OperatorPlasmaGasClick");

        }
        /// <summary>
        /// Power button handler. ChangeSystemPowerState decides whether this switches on or off.
        /// </summary>
        public void buttonSystemOn_Click(object sender, EventArgs e)
        {
            ChangeSystemPowerState();
        }

        /// <summary>
        /// Works as a toggle. ON switches every torch off, OFF powers on the active
        /// torches, and any other state does nothing.
        /// </summary>
        public void ChangeSystemPowerState()
        {
            // The ON branch reuses the Off button handler so both paths send the same OFF
            // commands.
            switch (Host.VM.PlasmaSystemOn)
            {
                case PowerSupplyOnStates.ON:
                    buttonSystemOff_Click(buttonSystemOff, new EventArgs());
                    break;
                case PowerSupplyOnStates.OFF:
                    // Only Tag is set to false here. The On button is turned green once a torch
                    // actually powers on.
                    pictureBoxStatusPowerSupply.Tag = false;
                    // Torch commands run on a worker thread so the UI stays responsive while
                    // SetRemoteOnOff is waiting. UI changes are posted back with BeginInvoke.
                    new Thread(() =>
                    {
                        // Torch indexes 0 to 3 are checked, so ActiveTorches must hold at least
                        // four entries. Inactive torches are skipped.
                        for (int i = 0; i <= 3; i++)
                        {
                            if (Host.VM.ActiveTorches[i] == true)
                            {
                                if (Host.VM.SetRemoteOnOff(PowerSupplyOnStates.ON, (byte)i))
                                {
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        buttonSystemOn.BackColor = Color.Green;
                                    }));

                                }
                                else
                                {

                                    // A torch that fails to turn on is sent OFF, then an
                                    // ERR_SYSTEM_NOT_READY error is reported. Other torches in the
                                    // loop are still tried, so one failure does not stop the rest.
                                    Host.VM.SetRemoteOnOff(PowerSupplyOnStates.OFF, (byte)i);

                                    ErrorHandler(new SystemErrorMsg
                                    {
                                        Id = 1ul,
                                        Name = GUI_ERRORS.ERR_SYSTEM_NOT_READY.ToString(),
                                        Info = "System On-Ready can not be performed.",
                                        Src = "HMI",
                                        Module = buttonSystemOn.Name.ToString(),
                                        obj = "Result = System Off"
                                    });
                                    this.BeginInvoke(new Action(() =>
                                        {

                                            // The status bar is expanded so the error shows,
                                            // unless IGNORE_STATUS_AUTO_MAXIMIZE is set.
                                            if(!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGNORE_STATUS_AUTO_MAXIMIZE))
                                            {
                                                StatusBarMaximize();
                                            }
                                        }));
                                }
                            }
                        }
                    }).Start();
                    break;
            }
        }

        /// <summary>
        /// Sends OFF to all four torch indexes, active or not, on a worker thread. Nothing waits
        /// for the results.
        /// </summary>
        public void buttonSystemOff_Click(object sender, EventArgs e)
        {
            new Thread(() =>
            {
                for (int i = 0; i <= 3; i++)
                {
                    Host.VM.SetRemoteOnOff(PowerSupplyOnStates.OFF, (byte)i);
                }
            }).Start();
        }

        /// <summary>
        /// Forcing the cooler on needs a power state at or above ON in enum order. A request made
        /// while off is ignored.
        /// </summary>
        private void buttonCoolantOn_Click(object sender, EventArgs e)
        {
            if (!Host.VM.ForceCoolerOn && Host.VM.PlasmaSystemOn >= PowerSupplyOnStates.ON)
            {
                Host.VM.ForceCoolerOn = true;
            }
        }

        /// <summary>
        /// Clears the forced cooler state. Nothing happens when it is not set.
        /// </summary>
        private void buttonCoolantOff_Click(object sender, EventArgs e)
        {
            if (Host.VM.ForceCoolerOn)
            {
                Host.VM.ForceCoolerOn = false;
            }
        }

        public void buttonPurge_Click(object sender, EventArgs e)
        {
            // Purge is requested only in the ON state.
            if (Host.VM.PlasmaSystemOn == PowerSupplyOnStates.ON)
            {
                if (!Host.VM.Purge())
                {
                }
            }
        }

        /// <summary>
        /// Toggles the status bar. It counts as collapsed when its height equals 25 scaled by
        /// ScreenScale.Height and cut to an int; at a scale of 1.5 that is 37. Any other height
        /// collapses it.
        /// </summary>
        private void panelStatusBar_Click(object sender, EventArgs e)
        {
            if (panelStatusBar.Size.Height == (int)(25 * ScreenScale.Height))
            {
                StatusBarMaximize();
            }
            else
            {
                StatusBarMinimize();
            }
        }
        /// <summary>
        /// Same tab switch as buttonSelect_Click for the Diagnose tab. No list is focused
        /// afterwards.
        /// </summary>
        private void buttonDiagnose_Click(object sender, EventArgs e)
        {
            tabGeneralSelect(((Button)sender).Name.Remove(0, 6));
            if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
            {
                StatusBarMinimize();
            }
            SetRadioButtonColors((Control)sender, ref PreviousOpCon);
        }
        /// <summary>
        /// Same tab switch as buttonSelect_Click. On the config tab the config list gets focus when
        /// it is showing.
        /// </summary>
        private void buttonConfig_Click(object sender, EventArgs e)
        {
            tabGeneralSelect(((Button)sender).Name.Remove(0, 6));
            if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
            {
                StatusBarMinimize();
            }
            SetRadioButtonColors((Control)sender, ref PreviousOpCon);
            if (listViewConfig.Visible) listViewConfig.Focus();
        }
        /// <summary>
        /// Same tab switch as buttonSelect_Click for the Review tab.
        /// </summary>
        private void buttonReview_Click(object sender, EventArgs e)
        {
            tabGeneralSelect(((Button)sender).Name.Remove(0, 6));
            if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
            {
                StatusBarMinimize();
            }
            SetRadioButtonColors((Control)sender, ref PreviousOpCon);
        }
        /// <summary>
        /// Same tab switch as buttonSelect_Click for the View tab.
        /// </summary>
        private void buttonView_Click(object sender, EventArgs e)
        {
            tabGeneralSelect(((Button)sender).Name.Remove(0, 6));
            if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
            {
                StatusBarMinimize();
            }
            SetRadioButtonColors((Control)sender, ref PreviousOpCon);
        }

        private void buttonGasChannelOpen_Click(object sender, EventArgs e)
        {
            // Gas channels can be opened only in the ON state.
            if (Host.VM.PlasmaSystemOn == PowerSupplyOnStates.ON)
            {
                // The channel comes from substrings of the button name, so new buttons need one of
                // the checked words in their names.
                string name = ((Button)sender).Name;
                bool open = name.Contains("Open") == true;
                if (open)
                {
                    if (name.Contains("CuttingPlasma"))
                    {
                        Host.VM.ChannelTest(FLOW_TEST_CHANNEL_SELECT.PLASMA, 255);
                    }
                    else if (name.Contains("CuttingShield"))
                    {
                        Host.VM.ChannelTest(FLOW_TEST_CHANNEL_SELECT.SHIELD, 255);
                    }
                    else if (name.Contains("Preflow"))
                    {
                        Host.VM.ChannelTest(FLOW_TEST_CHANNEL_SELECT.PREFLOW, 255);
                    }
                    else if (name.Contains("Postflow"))
                    {
                        Host.VM.ChannelTest(FLOW_TEST_CHANNEL_SELECT.POSTFLOW, 255);
                    }
                    else if (name.Contains("MarkingPlasma"))
                    {
                        Host.VM.ChannelTest(FLOW_TEST_CHANNEL_SELECT.MARKPLASMA, 255);
                    }
                    else if (name.Contains("MarkingShield"))
                    {
                        Host.VM.ChannelTest(FLOW_TEST_CHANNEL_SELECT.MARKSHIELD, 255);
                    }
                    else
                    {
                        Host.VM.ChannelTest(FLOW_TEST_CHANNEL_SELECT.NONE, 255);
                        open = false;
                    }
                    // Once a channel is open, the five open buttons are disabled, so another
                    // channel cannot be started until buttonGasChannelClose_Click re-enables them.
                    if (open)
                    {

                        buttonCuttingPlasmaChannelOpen.Enabled = false;
                        buttonCuttingShieldChannelOpen.Enabled = false;
                        buttonPreflowChanelOpen.Enabled = false;
                        buttonMarkingPlasmaChanelOpen.Enabled = false;
                        buttonMarkingShieldChanelOpen.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables all five channel open buttons at once. The close handler uses it to
        /// unlock them after a channel test.
        /// </summary>
        private void ChanelSelectAvaliability(bool enabled)
        {
            buttonCuttingPlasmaChannelOpen.Enabled = enabled;
            buttonCuttingShieldChannelOpen.Enabled = enabled;
            buttonPreflowChanelOpen.Enabled = enabled;
            buttonMarkingPlasmaChanelOpen.Enabled = enabled;
            buttonMarkingShieldChanelOpen.Enabled = enabled;
        }

        /// <summary>
        /// Stops a channel test, only in the ON state and only for a button whose name lacks
        /// "Open". The stop is sent only when at least one open button is disabled, which is the
        /// state buttonGasChannelOpen_Click leaves after opening a channel.
        /// </summary>
        private void buttonGasChannelClose_Click(object sender, EventArgs e)
        {
            if (Host.VM.PlasmaSystemOn == PowerSupplyOnStates.ON)
            {
                string name = ((Button)sender).Name;
                bool open = name.Contains("Open") == true;
                if (!open)
                {
                    if (!((buttonCuttingPlasmaChannelOpen.Enabled
                    && buttonCuttingShieldChannelOpen.Enabled
                    && buttonPreflowChanelOpen.Enabled
                    && buttonMarkingPlasmaChanelOpen.Enabled)
                    && buttonMarkingShieldChanelOpen.Enabled))
                    {
                        Host.VM.ChannelTest(FLOW_TEST_CHANNEL_SELECT.NONE, 255);
                        ChanelSelectAvaliability(true);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the host process code to the matching handler: 0 cut, 1 mark, 2 grid. Other values
        /// are ignored. These are the same codes the handlers store in Nvm.Process. The picture box
        /// is passed as sender so the process radio colours follow the host.
        /// </summary>
        public void SetProcessFromHost(int mode)
        {
            if (mode == 0)
            {
                ProcessCutClicked(pictureBoxProcessCut, null);
            }
            else if (mode == 1)
            {
                ProcessMarkClicked(pictureBoxProcessMark, null);
            }
            else if (mode == 2)
            {
                ProcessGridClicked(pictureBoxProcessGrid, null);
            }
        }
        private void ProcessCutClicked(object sender, EventArgs e)
        {
            labelProcess.Text = ReplaceWithPhrase("Process");
            // Leaving grid vents falls back to CUTTING. Any other cutting mode
            // is kept as it is.
            if (Host.VM.CuttingMode == CL_CUTTING_MODE.GRID)
            {
                Host.VM.CuttingMode = CL_CUTTING_MODE.CUTTING;
            }
            // The mode is settled before the host is told, so UpdateForCutting sees cutting with
            // marking off.
            Host.VM.ChartMarking = false;
            SetRadioButtonColors((Control)sender, ref PreviousProcessButton);
            Nvm.Process = 0;
            Host?.UpdateForCutting();
            // Writes the new Nvm.Process to nonvolatile storage.
            UpdateHMISettings();
        }
        /// <summary>
        /// Marking keeps a non-grid cutting mode as it is and only flags ChartMarking. A grid mode
        /// is reset to CUTTING first, so the stored cutting mode never stays GRID while marking.
        /// </summary>
        private void ProcessMarkClicked(object sender, EventArgs e)
        {
            labelProcess.Text = ReplaceWithPhrase("Process");
            if (Host.VM.CuttingMode == CL_CUTTING_MODE.GRID)
            {
                Host.VM.CuttingMode = CL_CUTTING_MODE.CUTTING;
            }
            Host.VM.ChartMarking = true;
            SetRadioButtonColors((Control)sender, ref PreviousProcessButton);
            Nvm.Process = 1;
            Host?.UpdateForMarking();
            UpdateHMISettings();
        }
        /// <summary>
        /// Grid always forces GRID mode with marking off. It reuses UpdateForCutting, and it is
        /// told apart from cut only by CuttingMode and Nvm.Process = 2.
        /// </summary>
        private void ProcessGridClicked(object sender, EventArgs e)
        {
            labelProcess.Text = ReplaceWithPhrase("Process");
            Host.VM.CuttingMode = CL_CUTTING_MODE.GRID;
            Host.VM.ChartMarking = false;
            SetRadioButtonColors((Control)sender, ref PreviousProcessButton);
            Nvm.Process = 2;
            Host?.UpdateForCutting();
            UpdateHMISettings();
        }

        /// <summary>
        /// Acknowledges the reboot-required alert. While FlashRebootRequired is false, clicks do
        /// nothing. Otherwise the flag is cleared, the indicator turns green, the alert panel hides
        /// and the status bar collapses.
        /// </summary>
        private void pictureBoxSpecialAlert_Click(object sender, EventArgs e)
        {
            if (FlashRebootRequired)
            {
                FlashRebootRequired = false;
                pictureBoxSpecialAlert.BackColor = Color.Green;
                panelSpecialAlert.Visible = false;
                StatusBarMinimize();
            }
        }

        /// <summary>
        /// Gives the status bar and its tab the same colour so they read as one indicator.
        /// </summary>
        private void SetMasterStatus(Color c)
        {
            panelStatusBar.BackColor = c;
            panelStatusBarTab.BackColor = c;
        }
        /// <summary>
        /// Persists the current settings. The process handlers and host updates call this last,
        /// after every value has been changed.
        /// </summary>
        public void UpdateHMISettings()
        {
            Nvm.WriteNVM();
        }
    }
}
