using Microsoft.VisualBasic.CompilerServices;

namespace DalvaLin;

[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
public partial class Form1 : global::System.Windows.Forms.Form
{
	private global::CLClient.FineLineAVM flavm;

	private global::GarraRen.ReleasedCharts charts;

	private string[] del;

	private global::System.ComponentModel.IContainer components;

	internal global::System.Windows.Forms.Timer TimerUIUpdate;

	internal global::System.Windows.Forms.CheckBox CheckBoxCutLincStatus;

	internal global::System.Windows.Forms.CheckBox CheckBoxGasControllerStatus;

	internal global::System.Windows.Forms.CheckBox CheckBoxPowerSupplyStatus;

	internal global::System.Windows.Forms.CheckBox CheckBoxReadyToPurgeStatus;

	internal global::System.Windows.Forms.CheckBox CheckBoxReadyToCutStatus;

	internal global::System.Windows.Forms.Button ButtonSystemOn;

	internal global::System.Windows.Forms.Button ButtonSystemOff;

	internal global::System.Windows.Forms.CheckBox CheckBoxSystemOn;

	internal global::System.Windows.Forms.TextBox TextBoxPurgeCycles;

	internal global::System.Windows.Forms.Label Label1;

	internal global::System.Windows.Forms.Label Label2;

	internal global::System.Windows.Forms.TextBox TextBoxPurgeTime;

	internal global::System.Windows.Forms.Button ButtonManualPurge;

	internal global::System.Windows.Forms.ListBox ListBoxCharts;

	internal global::System.Windows.Forms.TextBox TextBoxChartMaterial;

	internal global::System.Windows.Forms.TextBox TextBoxChartCurrent;

	internal global::System.Windows.Forms.TextBox TextBoxChartThickness;

	internal global::System.Windows.Forms.Label Label4;

	internal global::System.Windows.Forms.Label Label5;

	internal global::System.Windows.Forms.Label Label6;

	internal global::System.Windows.Forms.CheckBox CheckBoxMarking;

	internal global::System.Windows.Forms.ListBox ListBoxMarkingGases;

	internal global::System.Windows.Forms.CheckBox CheckBoxChartMarking;

	internal global::System.Windows.Forms.Label Label3;

	internal global::System.Windows.Forms.TextBox TextBoxChartMarkingGases;

	internal global::System.Windows.Forms.Label Label7;

	internal global::System.Windows.Forms.Label Label8;

	internal global::System.Windows.Forms.Panel Panel1;

	internal global::System.Windows.Forms.Panel Panel2;

	internal global::System.Windows.Forms.Label Label9;

	internal global::System.Windows.Forms.Panel Panel3;

	internal global::System.Windows.Forms.Panel Panel4;

	internal global::System.Windows.Forms.Label Label10;

	internal global::System.Windows.Forms.Label Label11;

	internal global::System.Windows.Forms.Label Label12;

	internal global::System.Windows.Forms.Panel Panel5;

	internal global::System.Windows.Forms.Label Label13;

	internal global::System.Windows.Forms.Label Label14;

	internal global::System.Windows.Forms.Label Label16;

	internal global::System.Windows.Forms.Label Label15;

	internal global::System.Windows.Forms.Label Label17;

	internal global::System.Windows.Forms.Label Label18;

	internal global::System.Windows.Forms.Label Label19;

	internal global::System.Windows.Forms.Label Label21;

	internal global::System.Windows.Forms.Label Label20;

	internal global::System.Windows.Forms.Label Label22;

	internal global::System.Windows.Forms.Label Label23;

	internal global::System.Windows.Forms.Label Label24;

	internal global::System.Windows.Forms.Label Label25;

	internal global::System.Windows.Forms.Label Label27;

	internal global::System.Windows.Forms.Label Label26;

	internal global::System.Windows.Forms.Label Label28;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingCurrent;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingArcVoltage;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingArcVoltage;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingProcessHeight;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingProcessHeight;

	internal global::System.Windows.Forms.TextBox TextBoxPierceTime;

	internal global::System.Windows.Forms.TextBox TextBoxPierceHeight;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingTransferHeight;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingTransferHeight;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingTravelSpeed;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingTravelSpeed;

	internal global::System.Windows.Forms.TextBox TextBoxKerf;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingPostflowPressure;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingPostflowPressure;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingPreflowPressure;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingPreflowPressure;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingShieldPressure;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingShieldPressure;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingPlasmaPressure;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingPalsmaPressure;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingShieldGasType;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingShieldGasType;

	internal global::System.Windows.Forms.TextBox TextBoxMarkingPlasmaGasType;

	internal global::System.Windows.Forms.TextBox TextBoxCuttingPlasmaGasType;

	internal global::System.Windows.Forms.Label Label30;

	internal global::System.Windows.Forms.Label Label29;

	internal global::System.Windows.Forms.CheckBox CheckBoxEdgeStart;

	internal global::System.Windows.Forms.Label Label31;

	[global::System.Diagnostics.DebuggerNonUserCode]
	protected override void Dispose(bool disposing)
	{
		try
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
		}
		finally
		{
			base.Dispose(disposing);
		}
	}

	[global::System.Diagnostics.DebuggerStepThrough]
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		TimerUIUpdate = new global::System.Windows.Forms.Timer(components);
		CheckBoxCutLincStatus = new global::System.Windows.Forms.CheckBox();
		CheckBoxGasControllerStatus = new global::System.Windows.Forms.CheckBox();
		CheckBoxPowerSupplyStatus = new global::System.Windows.Forms.CheckBox();
		CheckBoxReadyToPurgeStatus = new global::System.Windows.Forms.CheckBox();
		CheckBoxReadyToCutStatus = new global::System.Windows.Forms.CheckBox();
		ButtonSystemOn = new global::System.Windows.Forms.Button();
		ButtonSystemOff = new global::System.Windows.Forms.Button();
		CheckBoxSystemOn = new global::System.Windows.Forms.CheckBox();
		TextBoxPurgeCycles = new global::System.Windows.Forms.TextBox();
		Label1 = new global::System.Windows.Forms.Label();
		Label2 = new global::System.Windows.Forms.Label();
		TextBoxPurgeTime = new global::System.Windows.Forms.TextBox();
		ButtonManualPurge = new global::System.Windows.Forms.Button();
		ListBoxCharts = new global::System.Windows.Forms.ListBox();
		TextBoxChartMaterial = new global::System.Windows.Forms.TextBox();
		TextBoxChartCurrent = new global::System.Windows.Forms.TextBox();
		TextBoxChartThickness = new global::System.Windows.Forms.TextBox();
		Label4 = new global::System.Windows.Forms.Label();
		Label5 = new global::System.Windows.Forms.Label();
		Label6 = new global::System.Windows.Forms.Label();
		Label3 = new global::System.Windows.Forms.Label();
		TextBoxChartMarkingGases = new global::System.Windows.Forms.TextBox();
		CheckBoxChartMarking = new global::System.Windows.Forms.CheckBox();
		CheckBoxMarking = new global::System.Windows.Forms.CheckBox();
		ListBoxMarkingGases = new global::System.Windows.Forms.ListBox();
		Label7 = new global::System.Windows.Forms.Label();
		Label8 = new global::System.Windows.Forms.Label();
		Panel1 = new global::System.Windows.Forms.Panel();
		Panel2 = new global::System.Windows.Forms.Panel();
		Label9 = new global::System.Windows.Forms.Label();
		Panel3 = new global::System.Windows.Forms.Panel();
		Panel4 = new global::System.Windows.Forms.Panel();
		Label10 = new global::System.Windows.Forms.Label();
		Label11 = new global::System.Windows.Forms.Label();
		Label12 = new global::System.Windows.Forms.Label();
		Panel5 = new global::System.Windows.Forms.Panel();
		Label31 = new global::System.Windows.Forms.Label();
		CheckBoxEdgeStart = new global::System.Windows.Forms.CheckBox();
		TextBoxMarkingCurrent = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingArcVoltage = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingArcVoltage = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingProcessHeight = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingProcessHeight = new global::System.Windows.Forms.TextBox();
		TextBoxPierceTime = new global::System.Windows.Forms.TextBox();
		TextBoxPierceHeight = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingTransferHeight = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingTransferHeight = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingTravelSpeed = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingTravelSpeed = new global::System.Windows.Forms.TextBox();
		TextBoxKerf = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingPostflowPressure = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingPostflowPressure = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingPreflowPressure = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingPreflowPressure = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingShieldPressure = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingShieldPressure = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingPlasmaPressure = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingPalsmaPressure = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingShieldGasType = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingShieldGasType = new global::System.Windows.Forms.TextBox();
		TextBoxMarkingPlasmaGasType = new global::System.Windows.Forms.TextBox();
		TextBoxCuttingPlasmaGasType = new global::System.Windows.Forms.TextBox();
		Label30 = new global::System.Windows.Forms.Label();
		Label29 = new global::System.Windows.Forms.Label();
		Label28 = new global::System.Windows.Forms.Label();
		Label27 = new global::System.Windows.Forms.Label();
		Label26 = new global::System.Windows.Forms.Label();
		Label25 = new global::System.Windows.Forms.Label();
		Label24 = new global::System.Windows.Forms.Label();
		Label23 = new global::System.Windows.Forms.Label();
		Label22 = new global::System.Windows.Forms.Label();
		Label21 = new global::System.Windows.Forms.Label();
		Label20 = new global::System.Windows.Forms.Label();
		Label15 = new global::System.Windows.Forms.Label();
		Label17 = new global::System.Windows.Forms.Label();
		Label18 = new global::System.Windows.Forms.Label();
		Label19 = new global::System.Windows.Forms.Label();
		Label16 = new global::System.Windows.Forms.Label();
		Label14 = new global::System.Windows.Forms.Label();
		Label13 = new global::System.Windows.Forms.Label();
		Panel2.SuspendLayout();
		Panel3.SuspendLayout();
		Panel4.SuspendLayout();
		Panel5.SuspendLayout();
		SuspendLayout();
		TimerUIUpdate.Tick += new global::System.EventHandler(TimerUIUpdate_Tick);
		CheckBoxCutLincStatus.AutoSize = true;
		CheckBoxCutLincStatus.Location = new global::System.Drawing.Point(30, 36);
		CheckBoxCutLincStatus.Name = "CheckBoxCutLincStatus";
		CheckBoxCutLincStatus.Size = new global::System.Drawing.Size(109, 17);
		CheckBoxCutLincStatus.TabIndex = 0;
		CheckBoxCutLincStatus.Text = "CutLinc Status";
		CheckBoxCutLincStatus.ThreeState = true;
		CheckBoxCutLincStatus.UseVisualStyleBackColor = true;
		CheckBoxGasControllerStatus.AutoSize = true;
		CheckBoxGasControllerStatus.Location = new global::System.Drawing.Point(30, 63);
		CheckBoxGasControllerStatus.Name = "CheckBoxGasControllerStatus";
		CheckBoxGasControllerStatus.Size = new global::System.Drawing.Size(106, 17);
		CheckBoxGasControllerStatus.TabIndex = 1;
		CheckBoxGasControllerStatus.Text = "Gas Controller";
		CheckBoxGasControllerStatus.ThreeState = true;
		CheckBoxGasControllerStatus.UseVisualStyleBackColor = true;
		CheckBoxPowerSupplyStatus.AutoSize = true;
		CheckBoxPowerSupplyStatus.Location = new global::System.Drawing.Point(30, 90);
		CheckBoxPowerSupplyStatus.Name = "CheckBoxPowerSupplyStatus";
		CheckBoxPowerSupplyStatus.Size = new global::System.Drawing.Size(103, 17);
		CheckBoxPowerSupplyStatus.TabIndex = 2;
		CheckBoxPowerSupplyStatus.Text = "Power Supply";
		CheckBoxPowerSupplyStatus.ThreeState = true;
		CheckBoxPowerSupplyStatus.UseVisualStyleBackColor = true;
		CheckBoxReadyToPurgeStatus.AutoSize = true;
		CheckBoxReadyToPurgeStatus.Location = new global::System.Drawing.Point(30, 117);
		CheckBoxReadyToPurgeStatus.Name = "CheckBoxReadyToPurgeStatus";
		CheckBoxReadyToPurgeStatus.Size = new global::System.Drawing.Size(118, 17);
		CheckBoxReadyToPurgeStatus.TabIndex = 3;
		CheckBoxReadyToPurgeStatus.Text = "Ready To Purge";
		CheckBoxReadyToPurgeStatus.ThreeState = true;
		CheckBoxReadyToPurgeStatus.UseVisualStyleBackColor = true;
		CheckBoxReadyToCutStatus.AutoSize = true;
		CheckBoxReadyToCutStatus.Location = new global::System.Drawing.Point(30, 144);
		CheckBoxReadyToCutStatus.Name = "CheckBoxReadyToCutStatus";
		CheckBoxReadyToCutStatus.Size = new global::System.Drawing.Size(104, 17);
		CheckBoxReadyToCutStatus.TabIndex = 4;
		CheckBoxReadyToCutStatus.Text = "Ready To Cut";
		CheckBoxReadyToCutStatus.ThreeState = true;
		CheckBoxReadyToCutStatus.UseVisualStyleBackColor = true;
		ButtonSystemOn.BackColor = global::System.Drawing.Color.Transparent;
		ButtonSystemOn.ForeColor = global::System.Drawing.Color.Black;
		ButtonSystemOn.Location = new global::System.Drawing.Point(183, 27);
		ButtonSystemOn.Name = "ButtonSystemOn";
		ButtonSystemOn.Size = new global::System.Drawing.Size(65, 38);
		ButtonSystemOn.TabIndex = 5;
		ButtonSystemOn.Text = "Sytem ON";
		ButtonSystemOn.UseVisualStyleBackColor = false;
		ButtonSystemOn.Click += new global::System.EventHandler(ButtonSystemOn_Click);
		ButtonSystemOff.ForeColor = global::System.Drawing.Color.Black;
		ButtonSystemOff.Location = new global::System.Drawing.Point(254, 27);
		ButtonSystemOff.Name = "ButtonSystemOff";
		ButtonSystemOff.Size = new global::System.Drawing.Size(71, 38);
		ButtonSystemOff.TabIndex = 6;
		ButtonSystemOff.Text = "System OFF";
		ButtonSystemOff.UseVisualStyleBackColor = true;
		ButtonSystemOff.Click += new global::System.EventHandler(ButtonSystemOff_Click);
		CheckBoxSystemOn.AutoSize = true;
		CheckBoxSystemOn.CheckAlign = global::System.Drawing.ContentAlignment.MiddleRight;
		CheckBoxSystemOn.Location = new global::System.Drawing.Point(76, 39);
		CheckBoxSystemOn.Name = "CheckBoxSystemOn";
		CheckBoxSystemOn.Size = new global::System.Drawing.Size(86, 17);
		CheckBoxSystemOn.TabIndex = 7;
		CheckBoxSystemOn.Text = "System On";
		CheckBoxSystemOn.ThreeState = true;
		CheckBoxSystemOn.UseVisualStyleBackColor = true;
		TextBoxPurgeCycles.ForeColor = global::System.Drawing.Color.Black;
		TextBoxPurgeCycles.Location = new global::System.Drawing.Point(93, 28);
		TextBoxPurgeCycles.Name = "TextBoxPurgeCycles";
		TextBoxPurgeCycles.Size = new global::System.Drawing.Size(69, 20);
		TextBoxPurgeCycles.TabIndex = 8;
		Label1.AutoSize = true;
		Label1.Location = new global::System.Drawing.Point(7, 31);
		Label1.Name = "Label1";
		Label1.Size = new global::System.Drawing.Size(81, 13);
		Label1.TabIndex = 9;
		Label1.Text = "Purge Cycles";
		Label2.AutoSize = true;
		Label2.Location = new global::System.Drawing.Point(12, 57);
		Label2.Name = "Label2";
		Label2.Size = new global::System.Drawing.Size(71, 13);
		Label2.TabIndex = 10;
		Label2.Text = "Purge Time";
		TextBoxPurgeTime.ForeColor = global::System.Drawing.Color.Black;
		TextBoxPurgeTime.Location = new global::System.Drawing.Point(93, 54);
		TextBoxPurgeTime.Name = "TextBoxPurgeTime";
		TextBoxPurgeTime.Size = new global::System.Drawing.Size(69, 20);
		TextBoxPurgeTime.TabIndex = 11;
		ButtonManualPurge.ForeColor = global::System.Drawing.Color.Black;
		ButtonManualPurge.Location = new global::System.Drawing.Point(183, 28);
		ButtonManualPurge.Name = "ButtonManualPurge";
		ButtonManualPurge.Size = new global::System.Drawing.Size(142, 28);
		ButtonManualPurge.TabIndex = 12;
		ButtonManualPurge.Text = "Purge";
		ButtonManualPurge.UseVisualStyleBackColor = true;
		ButtonManualPurge.Click += new global::System.EventHandler(ButtonManualPurge_Click);
		ListBoxCharts.BackColor = global::System.Drawing.SystemColors.Window;
		ListBoxCharts.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
		ListBoxCharts.Font = new global::System.Drawing.Font("Courier New", 9.75f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		ListBoxCharts.ForeColor = global::System.Drawing.Color.Black;
		ListBoxCharts.FormattingEnabled = true;
		ListBoxCharts.ItemHeight = 16;
		ListBoxCharts.Location = new global::System.Drawing.Point(426, 184);
		ListBoxCharts.Name = "ListBoxCharts";
		ListBoxCharts.Size = new global::System.Drawing.Size(507, 480);
		ListBoxCharts.TabIndex = 13;
		ListBoxCharts.SelectedIndexChanged += new global::System.EventHandler(ListBoxCharts_SelectedIndexChanged);
		TextBoxChartMaterial.BackColor = global::System.Drawing.SystemColors.Control;
		TextBoxChartMaterial.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		TextBoxChartMaterial.ForeColor = global::System.Drawing.Color.Black;
		TextBoxChartMaterial.Location = new global::System.Drawing.Point(244, 19);
		TextBoxChartMaterial.Name = "TextBoxChartMaterial";
		TextBoxChartMaterial.Size = new global::System.Drawing.Size(157, 20);
		TextBoxChartMaterial.TabIndex = 14;
		TextBoxChartCurrent.BackColor = global::System.Drawing.SystemColors.Control;
		TextBoxChartCurrent.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		TextBoxChartCurrent.ForeColor = global::System.Drawing.Color.Black;
		TextBoxChartCurrent.Location = new global::System.Drawing.Point(244, 45);
		TextBoxChartCurrent.Name = "TextBoxChartCurrent";
		TextBoxChartCurrent.Size = new global::System.Drawing.Size(157, 20);
		TextBoxChartCurrent.TabIndex = 15;
		TextBoxChartThickness.BackColor = global::System.Drawing.SystemColors.Control;
		TextBoxChartThickness.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		TextBoxChartThickness.ForeColor = global::System.Drawing.Color.Black;
		TextBoxChartThickness.Location = new global::System.Drawing.Point(244, 71);
		TextBoxChartThickness.Name = "TextBoxChartThickness";
		TextBoxChartThickness.Size = new global::System.Drawing.Size(157, 20);
		TextBoxChartThickness.TabIndex = 16;
		Label4.AutoSize = true;
		Label4.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		Label4.ForeColor = global::System.Drawing.SystemColors.Control;
		Label4.Location = new global::System.Drawing.Point(186, 23);
		Label4.Name = "Label4";
		Label4.Size = new global::System.Drawing.Size(52, 13);
		Label4.TabIndex = 18;
		Label4.Text = "Material";
		Label5.AutoSize = true;
		Label5.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		Label5.ForeColor = global::System.Drawing.SystemColors.Control;
		Label5.Location = new global::System.Drawing.Point(190, 49);
		Label5.Name = "Label5";
		Label5.Size = new global::System.Drawing.Size(48, 13);
		Label5.TabIndex = 19;
		Label5.Text = "Current";
		Label6.AutoSize = true;
		Label6.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		Label6.ForeColor = global::System.Drawing.SystemColors.Control;
		Label6.Location = new global::System.Drawing.Point(173, 75);
		Label6.Name = "Label6";
		Label6.Size = new global::System.Drawing.Size(65, 13);
		Label6.TabIndex = 20;
		Label6.Text = "Thickness";
		Label3.AutoSize = true;
		Label3.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		Label3.ForeColor = global::System.Drawing.SystemColors.Control;
		Label3.Location = new global::System.Drawing.Point(164, 132);
		Label3.Name = "Label3";
		Label3.Size = new global::System.Drawing.Size(74, 13);
		Label3.TabIndex = 24;
		Label3.Text = "Mark Gases";
		TextBoxChartMarkingGases.BackColor = global::System.Drawing.SystemColors.Control;
		TextBoxChartMarkingGases.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		TextBoxChartMarkingGases.ForeColor = global::System.Drawing.Color.Black;
		TextBoxChartMarkingGases.Location = new global::System.Drawing.Point(244, 128);
		TextBoxChartMarkingGases.Name = "TextBoxChartMarkingGases";
		TextBoxChartMarkingGases.Size = new global::System.Drawing.Size(157, 20);
		TextBoxChartMarkingGases.TabIndex = 23;
		CheckBoxChartMarking.AutoSize = true;
		CheckBoxChartMarking.BackColor = global::System.Drawing.Color.Black;
		CheckBoxChartMarking.CheckAlign = global::System.Drawing.ContentAlignment.MiddleRight;
		CheckBoxChartMarking.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		CheckBoxChartMarking.ForeColor = global::System.Drawing.SystemColors.Control;
		CheckBoxChartMarking.Location = new global::System.Drawing.Point(186, 101);
		CheckBoxChartMarking.Name = "CheckBoxChartMarking";
		CheckBoxChartMarking.Size = new global::System.Drawing.Size(71, 17);
		CheckBoxChartMarking.TabIndex = 22;
		CheckBoxChartMarking.Text = "Marking";
		CheckBoxChartMarking.UseVisualStyleBackColor = false;
		CheckBoxMarking.AutoSize = true;
		CheckBoxMarking.BackColor = global::System.Drawing.Color.Transparent;
		CheckBoxMarking.ForeColor = global::System.Drawing.SystemColors.Control;
		CheckBoxMarking.Location = new global::System.Drawing.Point(426, 35);
		CheckBoxMarking.Name = "CheckBoxMarking";
		CheckBoxMarking.Size = new global::System.Drawing.Size(71, 17);
		CheckBoxMarking.TabIndex = 21;
		CheckBoxMarking.Text = "Marking";
		CheckBoxMarking.UseVisualStyleBackColor = false;
		CheckBoxMarking.CheckedChanged += new global::System.EventHandler(CheckBoxMarking_CheckedChanged);
		ListBoxMarkingGases.BackColor = global::System.Drawing.SystemColors.Window;
		ListBoxMarkingGases.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
		ListBoxMarkingGases.Font = new global::System.Drawing.Font("Courier New", 9.75f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		ListBoxMarkingGases.ForeColor = global::System.Drawing.Color.Black;
		ListBoxMarkingGases.FormattingEnabled = true;
		ListBoxMarkingGases.ItemHeight = 16;
		ListBoxMarkingGases.Location = new global::System.Drawing.Point(426, 87);
		ListBoxMarkingGases.Name = "ListBoxMarkingGases";
		ListBoxMarkingGases.Size = new global::System.Drawing.Size(247, 64);
		ListBoxMarkingGases.TabIndex = 22;
		ListBoxMarkingGases.SelectedIndexChanged += new global::System.EventHandler(ListBoxMarkingGases_SelectedIndexChanged);
		Label7.AutoSize = true;
		Label7.ForeColor = global::System.Drawing.Color.SteelBlue;
		Label7.Location = new global::System.Drawing.Point(423, 19);
		Label7.Name = "Label7";
		Label7.Size = new global::System.Drawing.Size(109, 13);
		Label7.TabIndex = 25;
		Label7.Text = "Process Selection";
		Label8.AutoSize = true;
		Label8.ForeColor = global::System.Drawing.Color.SteelBlue;
		Label8.Location = new global::System.Drawing.Point(10, 10);
		Label8.Name = "Label8";
		Label8.Size = new global::System.Drawing.Size(87, 13);
		Label8.TabIndex = 26;
		Label8.Text = "System Status";
		Panel1.BackColor = global::System.Drawing.Color.SteelBlue;
		Panel1.ForeColor = global::System.Drawing.Color.DimGray;
		Panel1.Location = new global::System.Drawing.Point(432, 12);
		Panel1.Name = "Panel1";
		Panel1.Size = new global::System.Drawing.Size(2, 875);
		Panel1.TabIndex = 27;
		Panel2.BackColor = global::System.Drawing.Color.Transparent;
		Panel2.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
		Panel2.Controls.Add(Label9);
		Panel2.Controls.Add(ButtonSystemOff);
		Panel2.Controls.Add(ButtonSystemOn);
		Panel2.Controls.Add(CheckBoxSystemOn);
		Panel2.ForeColor = global::System.Drawing.Color.DimGray;
		Panel2.Location = new global::System.Drawing.Point(260, 48);
		Panel2.Name = "Panel2";
		Panel2.Size = new global::System.Drawing.Size(344, 80);
		Panel2.TabIndex = 28;
		Label9.AutoSize = true;
		Label9.ForeColor = global::System.Drawing.Color.SteelBlue;
		Label9.Location = new global::System.Drawing.Point(182, 6);
		Label9.Name = "Label9";
		Label9.Size = new global::System.Drawing.Size(90, 13);
		Label9.TabIndex = 29;
		Label9.Text = "Power (Active)";
		Panel3.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
		Panel3.Controls.Add(CheckBoxGasControllerStatus);
		Panel3.Controls.Add(CheckBoxCutLincStatus);
		Panel3.Controls.Add(CheckBoxPowerSupplyStatus);
		Panel3.Controls.Add(CheckBoxReadyToPurgeStatus);
		Panel3.Controls.Add(Label8);
		Panel3.Controls.Add(CheckBoxReadyToCutStatus);
		Panel3.Location = new global::System.Drawing.Point(21, 48);
		Panel3.Name = "Panel3";
		Panel3.Size = new global::System.Drawing.Size(232, 168);
		Panel3.TabIndex = 29;
		Panel4.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
		Panel4.Controls.Add(Label10);
		Panel4.Controls.Add(TextBoxPurgeCycles);
		Panel4.Controls.Add(Label1);
		Panel4.Controls.Add(Label2);
		Panel4.Controls.Add(TextBoxPurgeTime);
		Panel4.Controls.Add(ButtonManualPurge);
		Panel4.Location = new global::System.Drawing.Point(260, 134);
		Panel4.Name = "Panel4";
		Panel4.Size = new global::System.Drawing.Size(344, 82);
		Panel4.TabIndex = 30;
		Label10.AutoSize = true;
		Label10.ForeColor = global::System.Drawing.Color.SteelBlue;
		Label10.Location = new global::System.Drawing.Point(184, 8);
		Label10.Name = "Label10";
		Label10.Size = new global::System.Drawing.Size(93, 13);
		Label10.TabIndex = 30;
		Label10.Text = "Purge (Manual)";
		Label11.AutoSize = true;
		Label11.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 14.25f, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Underline, global::System.Drawing.GraphicsUnit.Point, 0);
		Label11.ForeColor = global::System.Drawing.Color.SteelBlue;
		Label11.Location = new global::System.Drawing.Point(240, 9);
		Label11.Name = "Label11";
		Label11.Size = new global::System.Drawing.Size(183, 24);
		Label11.TabIndex = 27;
		Label11.Text = "Monitor and Status";
		Label12.AutoSize = true;
		Label12.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 14.25f, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Underline, global::System.Drawing.GraphicsUnit.Point, 0);
		Label12.ForeColor = global::System.Drawing.Color.SteelBlue;
		Label12.Location = new global::System.Drawing.Point(443, 9);
		Label12.Name = "Label12";
		Label12.Size = new global::System.Drawing.Size(219, 24);
		Label12.TabIndex = 31;
		Label12.Text = "Command and Control";
		Panel5.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
		Panel5.Controls.Add(Label31);
		Panel5.Controls.Add(Label7);
		Panel5.Controls.Add(CheckBoxMarking);
		Panel5.Controls.Add(CheckBoxEdgeStart);
		Panel5.Controls.Add(TextBoxMarkingCurrent);
		Panel5.Controls.Add(Label3);
		Panel5.Controls.Add(TextBoxMarkingArcVoltage);
		Panel5.Controls.Add(Label4);
		Panel5.Controls.Add(TextBoxCuttingArcVoltage);
		Panel5.Controls.Add(Label5);
		Panel5.Controls.Add(TextBoxMarkingProcessHeight);
		Panel5.Controls.Add(TextBoxChartMarkingGases);
		Panel5.Controls.Add(TextBoxCuttingProcessHeight);
		Panel5.Controls.Add(Label6);
		Panel5.Controls.Add(TextBoxPierceTime);
		Panel5.Controls.Add(TextBoxChartThickness);
		Panel5.Controls.Add(TextBoxPierceHeight);
		Panel5.Controls.Add(CheckBoxChartMarking);
		Panel5.Controls.Add(ListBoxCharts);
		Panel5.Controls.Add(TextBoxChartCurrent);
		Panel5.Controls.Add(TextBoxChartMaterial);
		Panel5.Controls.Add(TextBoxMarkingTransferHeight);
		Panel5.Controls.Add(ListBoxMarkingGases);
		Panel5.Controls.Add(TextBoxCuttingTransferHeight);
		Panel5.Controls.Add(TextBoxMarkingTravelSpeed);
		Panel5.Controls.Add(TextBoxCuttingTravelSpeed);
		Panel5.Controls.Add(TextBoxKerf);
		Panel5.Controls.Add(TextBoxMarkingPostflowPressure);
		Panel5.Controls.Add(TextBoxCuttingPostflowPressure);
		Panel5.Controls.Add(TextBoxMarkingPreflowPressure);
		Panel5.Controls.Add(TextBoxCuttingPreflowPressure);
		Panel5.Controls.Add(TextBoxMarkingShieldPressure);
		Panel5.Controls.Add(TextBoxCuttingShieldPressure);
		Panel5.Controls.Add(TextBoxMarkingPlasmaPressure);
		Panel5.Controls.Add(TextBoxCuttingPalsmaPressure);
		Panel5.Controls.Add(TextBoxMarkingShieldGasType);
		Panel5.Controls.Add(TextBoxCuttingShieldGasType);
		Panel5.Controls.Add(TextBoxMarkingPlasmaGasType);
		Panel5.Controls.Add(TextBoxCuttingPlasmaGasType);
		Panel5.Controls.Add(Label30);
		Panel5.Controls.Add(Label29);
		Panel5.Controls.Add(Label28);
		Panel5.Controls.Add(Label27);
		Panel5.Controls.Add(Label26);
		Panel5.Controls.Add(Label25);
		Panel5.Controls.Add(Label24);
		Panel5.Controls.Add(Label23);
		Panel5.Controls.Add(Label22);
		Panel5.Controls.Add(Label21);
		Panel5.Controls.Add(Label20);
		Panel5.Controls.Add(Label15);
		Panel5.Controls.Add(Label17);
		Panel5.Controls.Add(Label18);
		Panel5.Controls.Add(Label19);
		Panel5.Controls.Add(Label16);
		Panel5.Controls.Add(Label14);
		Panel5.Controls.Add(Label13);
		Panel5.Location = new global::System.Drawing.Point(21, 222);
		Panel5.Name = "Panel5";
		Panel5.Size = new global::System.Drawing.Size(949, 676);
		Panel5.TabIndex = 32;
		Label31.AutoSize = true;
		Label31.ForeColor = global::System.Drawing.Color.SteelBlue;
		Label31.Location = new global::System.Drawing.Point(423, 168);
		Label31.Name = "Label31";
		Label31.Size = new global::System.Drawing.Size(154, 13);
		Label31.TabIndex = 82;
		Label31.Text = "Avaliable Cutting Records";
		CheckBoxEdgeStart.AutoSize = true;
		CheckBoxEdgeStart.Location = new global::System.Drawing.Point(186, 404);
		CheckBoxEdgeStart.Name = "CheckBoxEdgeStart";
		CheckBoxEdgeStart.Size = new global::System.Drawing.Size(15, 14);
		CheckBoxEdgeStart.TabIndex = 81;
		CheckBoxEdgeStart.UseVisualStyleBackColor = true;
		TextBoxMarkingCurrent.Location = new global::System.Drawing.Point(301, 641);
		TextBoxMarkingCurrent.Name = "TextBoxMarkingCurrent";
		TextBoxMarkingCurrent.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingCurrent.TabIndex = 80;
		TextBoxMarkingArcVoltage.Location = new global::System.Drawing.Point(301, 611);
		TextBoxMarkingArcVoltage.Name = "TextBoxMarkingArcVoltage";
		TextBoxMarkingArcVoltage.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingArcVoltage.TabIndex = 78;
		TextBoxCuttingArcVoltage.Location = new global::System.Drawing.Point(186, 611);
		TextBoxCuttingArcVoltage.Name = "TextBoxCuttingArcVoltage";
		TextBoxCuttingArcVoltage.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingArcVoltage.TabIndex = 77;
		TextBoxMarkingProcessHeight.Location = new global::System.Drawing.Point(301, 581);
		TextBoxMarkingProcessHeight.Name = "TextBoxMarkingProcessHeight";
		TextBoxMarkingProcessHeight.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingProcessHeight.TabIndex = 76;
		TextBoxCuttingProcessHeight.Location = new global::System.Drawing.Point(186, 581);
		TextBoxCuttingProcessHeight.Name = "TextBoxCuttingProcessHeight";
		TextBoxCuttingProcessHeight.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingProcessHeight.TabIndex = 75;
		TextBoxPierceTime.Location = new global::System.Drawing.Point(186, 551);
		TextBoxPierceTime.Name = "TextBoxPierceTime";
		TextBoxPierceTime.Size = new global::System.Drawing.Size(100, 20);
		TextBoxPierceTime.TabIndex = 73;
		TextBoxPierceHeight.Location = new global::System.Drawing.Point(186, 521);
		TextBoxPierceHeight.Name = "TextBoxPierceHeight";
		TextBoxPierceHeight.Size = new global::System.Drawing.Size(100, 20);
		TextBoxPierceHeight.TabIndex = 71;
		TextBoxMarkingTransferHeight.Location = new global::System.Drawing.Point(301, 491);
		TextBoxMarkingTransferHeight.Name = "TextBoxMarkingTransferHeight";
		TextBoxMarkingTransferHeight.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingTransferHeight.TabIndex = 70;
		TextBoxCuttingTransferHeight.Location = new global::System.Drawing.Point(186, 491);
		TextBoxCuttingTransferHeight.Name = "TextBoxCuttingTransferHeight";
		TextBoxCuttingTransferHeight.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingTransferHeight.TabIndex = 69;
		TextBoxMarkingTravelSpeed.Location = new global::System.Drawing.Point(301, 461);
		TextBoxMarkingTravelSpeed.Name = "TextBoxMarkingTravelSpeed";
		TextBoxMarkingTravelSpeed.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingTravelSpeed.TabIndex = 68;
		TextBoxCuttingTravelSpeed.Location = new global::System.Drawing.Point(186, 461);
		TextBoxCuttingTravelSpeed.Name = "TextBoxCuttingTravelSpeed";
		TextBoxCuttingTravelSpeed.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingTravelSpeed.TabIndex = 67;
		TextBoxKerf.Location = new global::System.Drawing.Point(186, 431);
		TextBoxKerf.Name = "TextBoxKerf";
		TextBoxKerf.Size = new global::System.Drawing.Size(100, 20);
		TextBoxKerf.TabIndex = 65;
		TextBoxMarkingPostflowPressure.Location = new global::System.Drawing.Point(301, 371);
		TextBoxMarkingPostflowPressure.Name = "TextBoxMarkingPostflowPressure";
		TextBoxMarkingPostflowPressure.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingPostflowPressure.TabIndex = 62;
		TextBoxCuttingPostflowPressure.Location = new global::System.Drawing.Point(186, 371);
		TextBoxCuttingPostflowPressure.Name = "TextBoxCuttingPostflowPressure";
		TextBoxCuttingPostflowPressure.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingPostflowPressure.TabIndex = 61;
		TextBoxMarkingPreflowPressure.Location = new global::System.Drawing.Point(301, 341);
		TextBoxMarkingPreflowPressure.Name = "TextBoxMarkingPreflowPressure";
		TextBoxMarkingPreflowPressure.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingPreflowPressure.TabIndex = 60;
		TextBoxCuttingPreflowPressure.Location = new global::System.Drawing.Point(186, 341);
		TextBoxCuttingPreflowPressure.Name = "TextBoxCuttingPreflowPressure";
		TextBoxCuttingPreflowPressure.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingPreflowPressure.TabIndex = 59;
		TextBoxMarkingShieldPressure.Location = new global::System.Drawing.Point(301, 311);
		TextBoxMarkingShieldPressure.Name = "TextBoxMarkingShieldPressure";
		TextBoxMarkingShieldPressure.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingShieldPressure.TabIndex = 58;
		TextBoxCuttingShieldPressure.Location = new global::System.Drawing.Point(186, 311);
		TextBoxCuttingShieldPressure.Name = "TextBoxCuttingShieldPressure";
		TextBoxCuttingShieldPressure.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingShieldPressure.TabIndex = 57;
		TextBoxMarkingPlasmaPressure.Location = new global::System.Drawing.Point(301, 281);
		TextBoxMarkingPlasmaPressure.Name = "TextBoxMarkingPlasmaPressure";
		TextBoxMarkingPlasmaPressure.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingPlasmaPressure.TabIndex = 56;
		TextBoxCuttingPalsmaPressure.Location = new global::System.Drawing.Point(186, 281);
		TextBoxCuttingPalsmaPressure.Name = "TextBoxCuttingPalsmaPressure";
		TextBoxCuttingPalsmaPressure.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingPalsmaPressure.TabIndex = 55;
		TextBoxMarkingShieldGasType.Location = new global::System.Drawing.Point(301, 251);
		TextBoxMarkingShieldGasType.Name = "TextBoxMarkingShieldGasType";
		TextBoxMarkingShieldGasType.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingShieldGasType.TabIndex = 54;
		TextBoxCuttingShieldGasType.Location = new global::System.Drawing.Point(186, 251);
		TextBoxCuttingShieldGasType.Name = "TextBoxCuttingShieldGasType";
		TextBoxCuttingShieldGasType.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingShieldGasType.TabIndex = 53;
		TextBoxMarkingPlasmaGasType.Location = new global::System.Drawing.Point(301, 221);
		TextBoxMarkingPlasmaGasType.Name = "TextBoxMarkingPlasmaGasType";
		TextBoxMarkingPlasmaGasType.Size = new global::System.Drawing.Size(100, 20);
		TextBoxMarkingPlasmaGasType.TabIndex = 52;
		TextBoxCuttingPlasmaGasType.Location = new global::System.Drawing.Point(186, 221);
		TextBoxCuttingPlasmaGasType.Name = "TextBoxCuttingPlasmaGasType";
		TextBoxCuttingPlasmaGasType.Size = new global::System.Drawing.Size(100, 20);
		TextBoxCuttingPlasmaGasType.TabIndex = 51;
		Label30.AutoSize = true;
		Label30.Location = new global::System.Drawing.Point(349, 197);
		Label30.Name = "Label30";
		Label30.Size = new global::System.Drawing.Size(52, 13);
		Label30.TabIndex = 50;
		Label30.Text = "Marking";
		Label29.AutoSize = true;
		Label29.Location = new global::System.Drawing.Point(239, 197);
		Label29.Name = "Label29";
		Label29.Size = new global::System.Drawing.Size(47, 13);
		Label29.TabIndex = 49;
		Label29.Text = "Cutting";
		Label28.AutoSize = true;
		Label28.Location = new global::System.Drawing.Point(32, 641);
		Label28.Name = "Label28";
		Label28.Size = new global::System.Drawing.Size(97, 13);
		Label28.TabIndex = 48;
		Label28.Text = "Marking Current";
		Label27.AutoSize = true;
		Label27.Location = new global::System.Drawing.Point(56, 611);
		Label27.Name = "Label27";
		Label27.Size = new global::System.Drawing.Size(73, 13);
		Label27.TabIndex = 47;
		Label27.Text = "Arc Voltage";
		Label26.AutoSize = true;
		Label26.Location = new global::System.Drawing.Point(36, 581);
		Label26.Name = "Label26";
		Label26.Size = new global::System.Drawing.Size(93, 13);
		Label26.TabIndex = 46;
		Label26.Text = "Process Height";
		Label25.AutoSize = true;
		Label25.Location = new global::System.Drawing.Point(28, 551);
		Label25.Name = "Label25";
		Label25.Size = new global::System.Drawing.Size(101, 13);
		Label25.TabIndex = 45;
		Label25.Text = "Pierce Time (ms)";
		Label24.AutoSize = true;
		Label24.Location = new global::System.Drawing.Point(45, 521);
		Label24.Name = "Label24";
		Label24.Size = new global::System.Drawing.Size(84, 13);
		Label24.TabIndex = 44;
		Label24.Text = "Pierce Height";
		Label23.AutoSize = true;
		Label23.Location = new global::System.Drawing.Point(34, 491);
		Label23.Name = "Label23";
		Label23.Size = new global::System.Drawing.Size(95, 13);
		Label23.TabIndex = 43;
		Label23.Text = "Transfer Height";
		Label22.AutoSize = true;
		Label22.Location = new global::System.Drawing.Point(46, 461);
		Label22.Name = "Label22";
		Label22.Size = new global::System.Drawing.Size(83, 13);
		Label22.TabIndex = 42;
		Label22.Text = "Travel Speed";
		Label21.AutoSize = true;
		Label21.Location = new global::System.Drawing.Point(99, 431);
		Label21.Name = "Label21";
		Label21.Size = new global::System.Drawing.Size(30, 13);
		Label21.TabIndex = 41;
		Label21.Text = "Kerf";
		Label20.AutoSize = true;
		Label20.Location = new global::System.Drawing.Point(62, 401);
		Label20.Name = "Label20";
		Label20.Size = new global::System.Drawing.Size(67, 13);
		Label20.TabIndex = 40;
		Label20.Text = "Edge Start";
		Label15.AutoSize = true;
		Label15.Location = new global::System.Drawing.Point(14, 371);
		Label15.Name = "Label15";
		Label15.Size = new global::System.Drawing.Size(115, 13);
		Label15.TabIndex = 39;
		Label15.Text = "Post-Flow Pressure";
		Label17.AutoSize = true;
		Label17.Location = new global::System.Drawing.Point(20, 341);
		Label17.Name = "Label17";
		Label17.Size = new global::System.Drawing.Size(109, 13);
		Label17.TabIndex = 38;
		Label17.Text = "Pre-Flow Pressure";
		Label18.AutoSize = true;
		Label18.Location = new global::System.Drawing.Point(34, 311);
		Label18.Name = "Label18";
		Label18.Size = new global::System.Drawing.Size(95, 13);
		Label18.TabIndex = 37;
		Label18.Text = "Shield Pressure";
		Label19.AutoSize = true;
		Label19.Location = new global::System.Drawing.Point(29, 281);
		Label19.Name = "Label19";
		Label19.Size = new global::System.Drawing.Size(100, 13);
		Label19.TabIndex = 36;
		Label19.Text = "Plasma Pressure";
		Label16.AutoSize = true;
		Label16.Location = new global::System.Drawing.Point(29, 251);
		Label16.Name = "Label16";
		Label16.Size = new global::System.Drawing.Size(100, 13);
		Label16.TabIndex = 33;
		Label16.Text = "Shield Gas Type";
		Label14.AutoSize = true;
		Label14.Location = new global::System.Drawing.Point(24, 221);
		Label14.Name = "Label14";
		Label14.Size = new global::System.Drawing.Size(105, 13);
		Label14.TabIndex = 32;
		Label14.Text = "Plasma Gas Type";
		Label13.AutoSize = true;
		Label13.ForeColor = global::System.Drawing.Color.SteelBlue;
		Label13.Location = new global::System.Drawing.Point(423, 71);
		Label13.Name = "Label13";
		Label13.Size = new global::System.Drawing.Size(147, 13);
		Label13.TabIndex = 31;
		Label13.Text = "Avaliable Marking Gases";
		AutoScaleDimensions = new global::System.Drawing.SizeF(7f, 13f);
		AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		BackColor = global::System.Drawing.Color.Black;
		base.ClientSize = new global::System.Drawing.Size(979, 911);
		base.Controls.Add(Panel1);
		base.Controls.Add(Panel5);
		base.Controls.Add(Label12);
		base.Controls.Add(Label11);
		base.Controls.Add(Panel4);
		base.Controls.Add(Panel3);
		base.Controls.Add(Panel2);
		Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		ForeColor = global::System.Drawing.Color.Silver;
		FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
		base.Name = "Form1";
		StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "VB FineLine Example";
		Panel2.ResumeLayout(false);
		Panel2.PerformLayout();
		Panel3.ResumeLayout(false);
		Panel3.PerformLayout();
		Panel4.ResumeLayout(false);
		Panel4.PerformLayout();
		Panel5.ResumeLayout(false);
		Panel5.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
