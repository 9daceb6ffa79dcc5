/*
 * Builds a Windows Forms front end around a FineLineAVM instance. Form1_Load creates the instance,
 * registers chart callbacks and fills the chart list with imperial cut records. A 33 ms timer then
 * polls the instance's state into the status check boxes and chart text boxes. Button clicks and
 * list selections write back through SetRemoteOnOff, Purge and SetAllParameters. The found-record
 * callback is marshalled onto the UI thread before it fills the parameter boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CLClient;
using GarraRen;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace DalvaLin;

public partial class Form1 : Form
{
	/// <summary>
	/// Its signature matches UpDateUIChartParameters so Invoke can call that method; arguments
	/// travel boxed in an object array, so any writes to the ref parameters stay in that array.
	/// </summary>
	private delegate void DoUpDateUIChartParametersDelegate(ref ChartCutRecord ccr, ref ChartMarkRecord cmr, ref string cth, ref string mth, ref bool isMetric);

	public Form1()
	{
		base.Load += Form1_Load;
		// The " | " separator is used both to build chart list entries and to split them again on
		// selection, so the two stay in step.
		del = new string[1] { " | " };
		InitializeComponent();
	}

	/// <summary>
	/// The instance must exist before the timer starts, because every tick reads its properties.
	/// </summary>
	private void Form1_Load(object sender, EventArgs e)
	{
		flavm = new FineLineAVM(ServiceLog, "CutLinc");
		checked
		{
			// The seven handlers are registered here, so any callback, including the found-record
			// one, can reach the form from this call on.
			flavm.InitializeCharts(HostMaterialHandler, HostCutCurrentsHandler, HostAcceptableThickenssesHandler, HostUnitsHandler, HostConsumableTypeHandler, HostMarkingGasesHandler, HostFoundRecordHandler);
			charts = flavm.LoadedCharts;
			string text = "";
			foreach (Consumable item in charts.Charts)
			{
				// Each entry reads "material | amp rating | thickness", for example "Mild Steel |
				// 80 | 0.25", which ListBoxCharts_SelectedIndexChanged later splits back into
				// three fields.
				text = item.Material + del[0] + item.ConsumableAmpRaiting + del[0];
				foreach (ChartUnitGroup unitBlock in item.UnitBlocks)
				{
					// A unit group is listed only if its class contains both "imperial" and "cut",
					// ignoring case; a group with either word missing is skipped.
					if (!unitBlock.UnitsClass.ToLower().Contains("imperial") || !unitBlock.UnitsClass.ToLower().Contains("cut"))
					{
						continue;
					}
					foreach (ChartHeaders record in unitBlock.Records)
					{
						ListBoxCharts.Items.Add(text + record.Thickness);
					}
				}
			}
		}
		// 33 ms gives roughly 30 polls per second.
		TimerUIUpdate.Interval = 33;
		TimerUIUpdate.Start();
	}

	private void UpDateUIChartParameters(ref ChartCutRecord ccr, ref ChartMarkRecord cmr, ref string cth, ref string mth, ref bool isMetric)
	{
		TextBoxCuttingPlasmaGasType.Text = ccr.PlasmaGasType;
		TextBoxCuttingShieldGasType.Text = ccr.ShieldGasType;
		TextBoxCuttingPalsmaPressure.Text = ccr.PlasmaPressure;
		TextBoxCuttingShieldPressure.Text = ccr.ShieldPressure;
		TextBoxCuttingPreflowPressure.Text = ccr.PreflowPressure;
		TextBoxCuttingPostflowPressure.Text = ccr.PostflowPressure;
		// EdgeStart arrives as text, so the check box is set only when that text equals "true" in
		// any letter case.
		if (ccr.EdgeStart.ToLower().Equals("true"))
		{
			CheckBoxEdgeStart.Checked = true;
		}
		else
		{
			CheckBoxEdgeStart.Checked = false;
		}
		TextBoxKerf.Text = ccr.Kerf;
		TextBoxCuttingTravelSpeed.Text = ccr.TravelSpeed;
		// Transfer heights come from the separate cth and mth arguments rather than from the
		// records.
		TextBoxCuttingTransferHeight.Text = cth;
		TextBoxPierceHeight.Text = ccr.PierceHeight;
		TextBoxPierceTime.Text = ccr.PierceTime;
		TextBoxCuttingProcessHeight.Text = ccr.CuttingHeight;
		TextBoxCuttingArcVoltage.Text = ccr.ArcVoltage;
		TextBoxMarkingPlasmaGasType.Text = cmr.PlasmaGasType;
		TextBoxMarkingShieldGasType.Text = cmr.ShieldGasType;
		TextBoxMarkingPlasmaPressure.Text = cmr.PlasmaPressure;
		TextBoxMarkingShieldPressure.Text = cmr.ShieldPressure;
		TextBoxMarkingPreflowPressure.Text = cmr.PreflowPressure;
		TextBoxMarkingPostflowPressure.Text = cmr.PostflowPressure;
		TextBoxMarkingTravelSpeed.Text = cmr.TravelSpeed;
		TextBoxMarkingTransferHeight.Text = mth;
		TextBoxMarkingProcessHeight.Text = cmr.MarkingHeight;
		TextBoxMarkingArcVoltage.Text = cmr.ArcVoltage;
		TextBoxMarkingCurrent.Text = cmr.Current;
	}

	private void HostFoundRecordHandler(ChartCutRecord ccr, ChartMarkRecord cmr, string cth, string mth, bool isMetric)
	{
		if (InvokeRequired)
		{
			// Invoke blocks until the UI thread has run the update.
			Invoke(new DoUpDateUIChartParametersDelegate(UpDateUIChartParameters), new object[5] { ccr, cmr, cth, mth, isMetric });
		}
		else
		{
			UpDateUIChartParameters(ref ccr, ref cmr, ref cth, ref mth, ref isMetric);
		}
	}

	private void HostMarkingGasesHandler(List<string> obj)
	{
		// Clearing first replaces the list instead of appending to it, so repeated callbacks do
		// not pile up duplicate gases.
		ListBoxMarkingGases.Items.Clear();
		ListBoxMarkingGases.Items.AddRange(obj.ToArray());
	}

	private void HostConsumableTypeHandler(List<string> obj)
	{
	}

	private void HostUnitsHandler(List<string> obj)
	{
	}

	private void HostAcceptableThickenssesHandler(List<string> obj)
	{
	}

	private void HostCutCurrentsHandler(List<string> arg1, bool arg2, List<char> arg3)
	{
	}

	private void HostMaterialHandler(List<string> obj)
	{
	}

	private void ServiceLog(string obj)
	{
		// Log lines go to standard output only.
		Console.WriteLine(obj);
	}

	private void TimerUIUpdate_Tick(object sender, EventArgs e)
	{
		TextBoxChartMaterial.Text = flavm.ChartMaterialType;
		TextBoxChartCurrent.Text = flavm.ChartCurrent;
		TextBoxChartThickness.Text = flavm.ChartThickness;
		CheckBoxChartMarking.Checked = flavm.ChartMarking;
		// Setting CheckBoxMarking raises CheckedChanged, which writes the same value back to
		// ChartMarking; the comparison avoids that round trip on ticks where nothing changed.
		if (CheckBoxChartMarking.Checked != CheckBoxMarking.Checked)
		{
			CheckBoxMarking.Checked = CheckBoxChartMarking.Checked;
		}
		TextBoxChartMarkingGases.Text = flavm.ChartMarkingGases;
		// BusMode is compared as text: "3" shows checked, "2" indeterminate, and any other value
		// unchecked.
		if (flavm.BusMode.Equals("3"))
		{
			CheckBoxCutLincStatus.CheckState = CheckState.Checked;
		}
		else if (flavm.BusMode.Equals("2"))
		{
			CheckBoxCutLincStatus.CheckState = CheckState.Indeterminate;
		}
		else
		{
			CheckBoxCutLincStatus.CheckState = CheckState.Unchecked;
		}
		// Checked only when gas is on and the supply is ON; gas on in any other power
		// state shows indeterminate.
		if (flavm.GasOn)
		{
			if (flavm.PlasmaSystemOn == PowerSupplyOnStates.ON)
			{
				CheckBoxGasControllerStatus.CheckState = CheckState.Checked;
			}
			else
			{
				CheckBoxGasControllerStatus.CheckState = CheckState.Indeterminate;
			}
		}
		else
		{
			CheckBoxGasControllerStatus.CheckState = CheckState.Unchecked;
		}
		if (flavm.PlasmaSystemOn == PowerSupplyOnStates.ON)
		{
			CheckBoxPowerSupplyStatus.CheckState = CheckState.Checked;
		}
		else
		{
			CheckBoxPowerSupplyStatus.CheckState = CheckState.Unchecked;
		}
		if (flavm.PurgeProhibited)
		{
			// CheckBoxSystemOn still holds the previous tick's state here, since it is updated
			// further down. Its Checked property is true for both Checked and Indeterminate
			// states, so a pending Request counts as on.
			if (CheckBoxSystemOn.Checked)
			{
				CheckBoxReadyToPurgeStatus.CheckState = CheckState.Unchecked;
			}
			else
			{
				CheckBoxReadyToPurgeStatus.CheckState = CheckState.Indeterminate;
			}
		}
		else if (CheckBoxSystemOn.Checked)
		{
			CheckBoxReadyToPurgeStatus.CheckState = CheckState.Checked;
		}
		else
		{
			CheckBoxReadyToPurgeStatus.CheckState = CheckState.Indeterminate;
		}
		if (flavm.StartProhibited)
		{
			if (CheckBoxSystemOn.Checked)
			{
				CheckBoxReadyToCutStatus.CheckState = CheckState.Unchecked;
			}
			else
			{
				CheckBoxReadyToCutStatus.CheckState = CheckState.Indeterminate;
			}
		}
		else if (CheckBoxSystemOn.Checked)
		{
			CheckBoxReadyToCutStatus.CheckState = CheckState.Checked;
		}
		else
		{
			CheckBoxReadyToCutStatus.CheckState = CheckState.Indeterminate;
		}
		// A PlasmaSystemOn value other than these three leaves the check box and button colour as
		// they were.
		if (flavm.PlasmaSystemOn == PowerSupplyOnStates.OFF)
		{
			CheckBoxSystemOn.CheckState = CheckState.Unchecked;
			ButtonSystemOn.BackColor = Color.Transparent;
		}
		else if (flavm.PlasmaSystemOn == PowerSupplyOnStates.ON)
		{
			CheckBoxSystemOn.CheckState = CheckState.Checked;
			ButtonSystemOn.BackColor = Color.Green;
		}
		else if (flavm.PlasmaSystemOn == PowerSupplyOnStates.Request)
		{
			CheckBoxSystemOn.CheckState = CheckState.Indeterminate;
			ButtonSystemOn.BackColor = Color.LightBlue;
		}
		TextBoxPurgeTime.Text = Conversions.ToString(flavm.PurgeTime);
		TextBoxPurgeCycles.Text = Conversions.ToString(flavm.PurgeCycles);
		bool enabled = false;
		// While purge cycles remain (for example PurgeCycles = 3), chart and gas selection is
		// disabled and the purge button shows green; at 0 selection is re-enabled.
		if (flavm.PurgeCycles == 0)
		{
			enabled = true;
		}
		ListBoxCharts.Enabled = enabled;
		ListBoxMarkingGases.Enabled = enabled;
		CheckBoxMarking.Enabled = enabled;
		if (flavm.PurgeCycles != 0)
		{
			ButtonManualPurge.BackColor = Color.Green;
		}
		else
		{
			ButtonManualPurge.BackColor = Color.Transparent;
		}
	}

	private void ButtonSystemOn_Click(object sender, EventArgs e)
	{
		// The button sends Request rather than ON; the tick shows light blue until the supply
		// reports ON.
		flavm.SetRemoteOnOff(PowerSupplyOnStates.Request, 0);
	}

	private void ButtonSystemOff_Click(object sender, EventArgs e)
	{
		flavm.SetRemoteOnOff(PowerSupplyOnStates.OFF, 0);
	}

	private void ButtonManualPurge_Click(object sender, EventArgs e)
	{
		// A purge starts only when no cycles are pending, so clicks during a purge do nothing.
		if (Convert.ToInt16(flavm.PurgeCycles) == 0)
		{
			flavm.Purge();
		}
	}

	private void CheckBoxMarking_CheckedChanged(object sender, EventArgs e)
	{
		bool isOn = CheckBoxMarking.Checked;
		flavm.ChartMarking = isOn;
	}

	private void ListBoxMarkingGases_SelectedIndexChanged(object sender, EventArgs e)
	{
		int selectedIndex = ListBoxMarkingGases.SelectedIndex;
		// SelectedIndex is -1 when nothing is selected, for example after HostMarkingGasesHandler
		// clears the list.
		if (selectedIndex < 0)
		{
			return;
		}
		string itemText = ListBoxMarkingGases.GetItemText(ListBoxMarkingGases.Items[selectedIndex]);
		// Only the marking gas changes; every other setting is passed back unchanged from the
		// current chart.
		flavm.SetAllParameters(flavm.ChartConsumableType, flavm.ChartMaterialType, flavm.ChartCurrent, flavm.ChartThickness, flavm.ChartUnits, flavm.ChartMarking, itemText);
		if (flavm.ChartError != 0)
		{
			MessageBox.Show($"Selected Chart Accepted = {flavm.ChartError.ToString()}");
		}
	}

	private void ListBoxCharts_SelectedIndexChanged(object sender, EventArgs e)
	{
		int selectedIndex = ListBoxCharts.SelectedIndex;
		string itemText = ListBoxCharts.GetItemText(ListBoxCharts.Items[selectedIndex]);
		// Splitting "Mild Steel | 80 | 0.25" yields material, current and thickness in positions 0
		// to 2. This assumes the material text itself contains no " | ".
		string[] chartParts = itemText.Split(del, StringSplitOptions.RemoveEmptyEntries);
		flavm.SetAllParameters(flavm.ChartConsumableType, chartParts[0], chartParts[1], chartParts[2], flavm.ChartUnits, flavm.ChartMarking, flavm.ChartMarkingGases);
		// A nonzero ChartError is reported to the user.
		if (flavm.ChartError != 0)
		{
			MessageBox.Show($"Selected Chart Accepted = {flavm.ChartError.ToString()}");
		}
	}
}
