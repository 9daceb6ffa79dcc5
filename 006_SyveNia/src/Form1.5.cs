/*
 * Handles the operator's picks in the chart and configuration list pickers of the form, and pages
 * those lists up and down. One selection handler serves both lists and reads the first column
 * header of the sending ListView to tell a current, thickness, material, language, units or plasma
 * gas pick apart. Each branch then calls Host.VM.SetAllParameters with the current chart values,
 * changing only the one that was picked. The handler unhooks itself on the first real pick, and
 * the cancel buttons unhook it too, so it must be subscribed again before the next pick is
 * handled. When applying the parameters fails, most branches queue a follow-up that reopens the
 * relevant picker.
 */
using System;
using System.Windows.Forms;
using GarraRen;
using System.Drawing;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Linq;
using System.Threading;
using FineLineParts;

namespace SyveNia
{
    public partial class Form1 : Form
    {
        private void listBoxCharts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender must be a ListView, because s is used without a null check; the cancel
            // handlers show that both listViewCharts and listViewConfig use this handler.
            ListView s = sender as ListView;
            ListView.SelectedListViewItemCollection Slcs = s.SelectedItems;
            // SelectedIndexChanged also fires when a selection is cleared, and those events are
            // ignored and leave the handler attached.
            if (Slcs.Count > 0)
            {
                // Unhooking first means the selection clearing in OperatorUpdateCurrentThickness
                // and any later clicks in this list do not re-enter this handler.
                s.SelectedIndexChanged -= listBoxCharts_SelectedIndexChanged;

                // The header is compared in its translated form, so the comparison also works when
                // the interface shows another language.
                if (s.Columns[0].Text.Equals(ReplaceWithPhrase("Current")))
                {
                    panelSelection.Visible = false;
                    panelSelection.SendToBack();
                    pictureBoxCutQuality.Visible = false;
                    // Column 0 holds the current and column 1 the thickness, passed in that order
                    // as the third and fourth arguments of SetAllParameters.
                    string[] splits = new string[2] { Slcs[0].SubItems[0].Text, Slcs[0].SubItems[1].Text };
                    if(Host.VM.SetAllParameters(Host.VM.ChartConsumableType, Host.VM.ChartMaterialType,splits[0].Trim(), splits[1].Trim(),Host.VM.ChartUnits, Host.VM.ChartMarking, Host.VM.ChartMarkingGases) == false)
                    {
                        MessageBox.Show(string.Format("Selected Chart Error = {0}", Host.VM.ChartError.ToString()));
                        MessageBox.Show(string.Format("{0}  {1} {2} {3} {4} {5} {6}", Host.VM.ChartConsumableType, Host.VM.ChartMaterialType, splits[0].Trim(), splits[1].Trim(), Host.VM.ChartUnits, Host.VM.ChartMarking, Host.VM.ChartMarkingGases));
                    }
                }
                else if (s.Columns[0].Text.Equals(ReplaceWithPhrase("Thickness")))
                {
                    panelSelection.Visible = false;
                    panelSelection.SendToBack();
                    // A thickness row has three columns: thickness, a cut quality text and the
                    // current.
                    string[] splits = new string[3] { Slcs[0].SubItems[0].Text, Slcs[0].SubItems[1].Text, Slcs[0].SubItems[2].Text };
                    // This test is the same as the outer one, so the swap always runs. For
                    // example, the row ("0.25", "Best", "65") becomes {"65", "Best", "0.25"},
                    // which puts the current first and the thickness last.
                    if (s.Columns[0].Text.Equals(ReplaceWithPhrase("Thickness")))
                    {
                        string dummy = splits[2];
                        splits[2] = splits[0];
                        splits[0] = dummy;
                    }

                    // The first quality tag whose text starts with the quality column supplies the
                    // image. If no tag matches, the picture box stays hidden from the earlier
                    // line.
                    CutTag qualityKey = QualityKeys.Find(X=> X.Text.StartsWith(splits[1]) == true);
                    if(qualityKey != null )
                    {
                        pictureBoxCutQuality.Visible = true;
                        pictureBoxCutQuality.BackgroundImage = qualityKey.Image;
                    }

                    // splits[0] is now the current and splits[2] the thickness, which matches the
                    // argument order used in the Current branch.
                    if (Host.VM.SetAllParameters(Host.VM.ChartConsumableType, Host.VM.ChartMaterialType, splits[0].Trim(), splits[2].Trim(), Host.VM.ChartUnits, Host.VM.ChartMarking, Host.VM.ChartMarkingGases) == false)
                    {
                        MessageBox.Show(string.Format("Selected Chart Error = {0}", Host.VM.ChartError.ToString()));
                        MessageBox.Show(string.Format("{0}  {1} {2} {3} {4} {5} {6}", Host.VM.ChartConsumableType, Host.VM.ChartMaterialType, splits[0].Trim(), splits[1].Trim(), Host.VM.ChartUnits, Host.VM.ChartMarking, Host.VM.ChartMarkingGases));
                    }
                }

                else if (ReplaceWithPhrase(s.Columns[0].Text).Equals(ReplaceWithPhrase("Material")))
                {
                    panelSelection.Visible = false;
                    panelSelection.SendToBack();

                    string splitsMat = "";
                    // The displayed material name is turned back into its key form before it is
                    // given to the chart, together with the current and thickness already set.
                    splitsMat = ReplaceWithKey(Slcs[0].SubItems[0].Text.Trim());
                    if (Host.VM.SetAllParameters(Host.VM.ChartConsumableType, splitsMat, Host.VM.ChartCurrent, Host.VM.ChartThickness, Host.VM.ChartUnits, Host.VM.ChartMarking, Host.VM.ChartMarkingGases) == false)
                    {
                        // BeginInvoke runs the reset after this handler returns, so the material
                        // pick completes before the current picker is opened again.
                        this.BeginInvoke((Action)(() =>
                        {

                            OperatorUpdateCurrentThickness();

                        }));
                    }
                }
                else if (ReplaceWithKey(s.Columns[0].Text).Equals("Language"))
                {
                    panelConfigSelection.Visible = false;
                    panelConfigSelection.SendToBack();
                    // The language code changes between ResetVisableLanguage and
                    // SetVisableLanguage, so keep these calls in this order.
                    ResetVisableLanguage();
                    // This keeps the text before the space that precedes '(', so "English (en)"
                    // gives "English". If there is no '(', IndexOf returns -1 and Remove throws.
                    string res = Slcs[0].SubItems[0].Text.Remove(Slcs[0].SubItems[0].Text.IndexOf('(') - 1);
                    labelSelectedLanguage.Text = res; 
                    Nvm.LanguageCode = res;

                    ServiceLog("UI__"+res+"__");
                    SetVisableLanguage();

                    // The parameters are applied again unchanged after the language switch. If
                    // that fails, the select button and the current picker are reopened after this
                    // handler returns.
                    if (Host.VM.SetAllParameters(Host.VM.ChartConsumableType, Host.VM.ChartMaterialType, Host.VM.ChartCurrent, Host.VM.ChartThickness, Host.VM.ChartUnits, Host.VM.ChartMarking, Host.VM.ChartMarkingGases) == false)
                    {
                        this.BeginInvoke((Action)(() =>
                        {
                            buttonSelect_Click(buttonSelect, null);
                            OperatorUpdateCurrentThickness();
                        }));
                    }
                }
                else if (ReplaceWithPhrase(s.Columns[0].Text).Equals(ReplaceWithPhrase("Units")))
                {
                    // Units picks share the path that SetUnitsFromHost also offers to other
                    // callers.
                    SetUnitsFromHost(Slcs[0].SubItems[0].Text.Trim());
                }
                else if (ReplaceWithPhrase(s.Columns[0].Text).Equals(ReplaceWithPhrase("Plasma Gas")))
                {
                    panelConfigSelection.Visible = false;
                    panelConfigSelection.SendToBack();
                    // The two gas columns are joined with a colon; for example, "O2" and "Air"
                    // give "O2:Air".
                    string full = Slcs[0].SubItems[0].Text + ":" + Slcs[0].SubItems[1].Text;
                    if (Host.VM.SetAllParameters(Host.VM.ChartConsumableType, Host.VM.ChartMaterialType, Host.VM.ChartCurrent, Host.VM.ChartThickness, Host.VM.ChartUnits, Host.VM.ChartMarking, full) == false)
                    {
                        // On failure the marking gas picker opens again at once, not through
                        // BeginInvoke.
                        OperatorMarkingGasTypeClick(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the config picker, stores the units in key form and applies them with the other
        /// chart values unchanged.
        /// </summary>
        public void SetUnitsFromHost(string chartUnits)
        {
            panelConfigSelection.Visible = false;
            panelConfigSelection.SendToBack();
            // ChartUnits is set before SetAllParameters, so the new units stay stored even when
            // applying them fails.
            Host.VM.ChartUnits = ReplaceWithKey(chartUnits);
            if (Host.VM.SetAllParameters(Host.VM.ChartConsumableType, Host.VM.ChartMaterialType, Host.VM.ChartCurrent, Host.VM.ChartThickness, ReplaceWithKey(chartUnits), Host.VM.ChartMarking, Host.VM.ChartMarkingGases) == false)
            {


                // The select and current pickers are reopened only after the current event has
                // finished.
                this.BeginInvoke((Action)(() =>
                {
                    buttonSelect_Click(buttonSelect, null);
                    OperatorUpdateCurrentThickness();
                }));
            }
        }

        /// <summary>
        /// Clears the shown current and thickness and every list selection, then opens the current
        /// picker again.
        /// </summary>
        private void OperatorUpdateCurrentThickness()
        {
            labelSelectedCurrent.Text = "";
            labelSelectedThickness.Text = "";
            listViewCharts.SelectedItems.Clear();
            // Each item is also deselected one by one, in addition to clearing SelectedItems.
            foreach (ListViewItem i in listViewCharts.Items)
            {
                i.Selected = false;
            }

            // This runs on the UI thread, often through BeginInvoke, so the form stops responding
            // for 400 ms.
            Thread.Sleep(400);

            OperatorCurrentClick(null, null);
        }

        private void buttonCancelHideSelectList_Click(object sender, EventArgs e)
        {
            // Unhooking here means a cancelled picker handles no picks until it is subscribed
            // again.
            listViewCharts.SelectedIndexChanged -= listBoxCharts_SelectedIndexChanged;

            panelSelection.Visible = false;
            panelSelection.SendToBack();

        }

        private void buttonConfigCancelHideSelectList_Click(object sender, EventArgs e)
        {
            listViewConfig.SelectedIndexChanged -= listBoxCharts_SelectedIndexChanged;

            panelConfigSelection.Visible = false;
            panelConfigSelection.SendToBack();
        }

        /// <summary>
        /// offset counts the rows whose top lies below the top of the client area before the first
        /// row that is cut off at the bottom. With rows 0 to 9 visible, offset 10 and row 10 cut
        /// off, j is 15 and row 14 is scrolled into view. If no row is cut off, nothing scrolls.
        /// </summary>
        private void buttonPageDown_Click(object sender, EventArgs e)
        {
            int i = 0;
            int offset = 0;
            listViewCharts.Focus();
            for (i = 0; i < listViewCharts.Items.Count; i++)
            {
                if (listViewCharts.Items[i].Bounds.Bottom > listViewCharts.ClientRectangle.Bottom)
                {
                    int j = i + (offset / 2);
                    if (j >= listViewCharts.Items.Count)
                        listViewCharts.EnsureVisible(listViewCharts.Items.Count - 1);
                    else
                        listViewCharts.EnsureVisible(j - 1);
                    break;
                }
                else
                {
                    if (listViewCharts.Items[i].Bounds.Top > listViewCharts.ClientRectangle.Top)
                    {
                        offset++;
                    }
                }
            }
        }

        private void buttonPageUp_Click(object sender, EventArgs e)
        {
            int i = 0;
            int offset = 0;
            int j = int.MinValue;
            for (i = 0; i < listViewCharts.Items.Count; i++)
            {
                if (listViewCharts.Items[i].Bounds.Bottom > listViewCharts.ClientRectangle.Bottom)
                {
                    // For example, if row 20 is the first row cut off and offset is 10, then j =
                    // 20 - 10 - 5 - 2 = 3; results below zero are clamped to row 0.
                    j = i - offset - (offset / 2) - 2;
                    if (j < 0)
                        j = 0;
                    break;
                }
                else
                {
                    if (listViewCharts.Items[i].Bounds.Top > listViewCharts.ClientRectangle.Top)
                    {
                        offset++;
                    }
                }
            }
            listViewCharts.Focus();
            // If no row is cut off, the list is already at its end and j is worked out from Count
            // instead; for example, 25 rows with offset 10 give 8.
            if (j < 0)
            {
                j = listViewCharts.Items.Count - offset - (offset / 2) - 2;
            }
            if (j < 0)
                listViewCharts.EnsureVisible(0);
            else
                listViewCharts.EnsureVisible(j);
        }

        /// <summary>
        /// Works the same as buttonPageUp_Click, but on listViewConfig.
        /// </summary>
        private void buttonConfigPageUp_Click(object sender, EventArgs e)
        {
            int i = 0;
            int offset = 0;
            int j = int.MinValue;
            for (i = 0; i < listViewConfig.Items.Count; i++)
            {
                if (listViewConfig.Items[i].Bounds.Bottom > listViewConfig.ClientRectangle.Bottom)
                {
                    j = i - offset - (offset / 2) - 2;
                    if (j < 0)
                        j = 0;
                    break;
                }
                else
                {
                    if (listViewConfig.Items[i].Bounds.Top > listViewConfig.ClientRectangle.Top)
                    {
                        offset++;
                    }
                }
            }
            listViewConfig.Focus();
            if (j < 0)
            {
                j = listViewConfig.Items.Count - offset - (offset / 2) - 2;
            }
            if (j < 0)
                listViewConfig.EnsureVisible(0);
            else
                listViewConfig.EnsureVisible(j);
        }

        /// <summary>
        /// Works the same as buttonPageDown_Click, but on listViewConfig.
        /// </summary>
        private void buttonConfigPageDown_Click(object sender, EventArgs e)
        {
            int i = 0;
            int offset = 0;
            listViewConfig.Focus();
            for (i = 0; i < listViewConfig.Items.Count; i++)
            {
                if (listViewConfig.Items[i].Bounds.Bottom > listViewConfig.ClientRectangle.Bottom)
                {
                    int j = i + (offset / 2);
                    if(j >= listViewConfig.Items.Count)
                        listViewConfig.EnsureVisible(listViewConfig.Items.Count - 1);
                    else
                        listViewConfig.EnsureVisible(j - 1);
                    break;
                }
                else
                {
                    if (listViewConfig.Items[i].Bounds.Top > listViewConfig.ClientRectangle.Top)
                    {
                        offset++;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container only when disposing is true, then lets the
        /// base Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
