/*
 * Builds the main window of a Windows Forms operator interface and prepares its startup state. The
 * class holds category-name constants, several hundred control references, and fields for chart
 * lists, status bits, torch buttons and command-line overrides. The parameterless constructor
 * initializes the controls, deserializes the shared torch parts, forces a fresh torch, reads
 * "!err=" and "!wf=" arguments into public fields, and sets the title. A second constructor only
 * initializes the controls and renames the form. Form1_Load then runs a fixed sequence: it creates
 * the clone form, calls the tag, quality-key and control-list setup, applies command-line
 * visibility and initial layout, fills version boxes, and finally links operator metadata.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Resources;
using System.Security.Cryptography;

namespace SyveNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Category names kept as public string constants so other code can refer to the same text;
        /// note that MARKINGGASES contains a space, unlike the others.
        /// </summary>
        public const string CURRENTS = "currents";
        public const string THICKNESSES = "thicknesses";
        public const string MATERIALS = "materials";
        public const string CONSUMABLES = "consumables";
        public const string UNITS = "units";
        public const string QUALITY = "quality";
        public const string MARKINGGASES = "marking gases";
        public const string LANGUAGES = "languages";

        /// <summary>
        /// Control references used across the form; Form1_Load reads several of them directly (the
        /// four torch buttons, pictureBoxLanguageFileLoad, panelTorchTetlemetry and the version
        /// text boxes), so both constructors call InitializeComponent before anything else touches
        /// them.
        /// </summary>
        private TabControl tabControlMain;
        private TabPage tabPageSelect;
        private Button buttonSelect;
        private Button buttonDiagnose;
        private Button buttonSystemOff;
        private Panel panelMaterial;
        private Label labelSelectedMaterial;
        private Panel panel8;
        private PictureBox pictureBoxProcessGrid;
        private Panel panelCurrent;
        private Panel panelThicknesses;
        private Label labelMaterial;
        private Label labelProcess;
        private Label labelSelectedCurrent;
        private Label labelCurrent;
        private Label labelSelectedThickness;
        private Label labelThickness;
        private TabPage tabPageDiagnose;
        private Label labelStatusFlow;
        private Label labelStatusTEmp;
        private Label labelStatusVoltage;
        private Label labelStatusCurrent;
        private Label labelCVPierceTime;
        private Label labelTravelHeight;
        private Label labelcvPierceHeight;
        private Label labelCVProcessHeight;
        private Label labelTravelSpeed;
        private Label labelCVKerf;
        private Label labelThicknessUnits;
        private Label labelCutTravelSpeed;
        private Label labelKerf;
        private Label labelPierceTime;
        private Label labelPierceHeight;
        private Label labelCutHeight;
        private Label labelCutTransferHeight;
        private Label labelCoolFlow;
        private Label labelCoolTemp;
        private Label labelVoltageOutput;
        private Label labelCurrentOuput;
        private Label labelCurrentUnits;
        private TabPage tabPageConfigure;
        private Panel panel3;
        private PictureBox pictureBoxTorchStack;
        private Label label25;
        private Panel panelConsumables;
        private Label labelConsumable;
        private Panel panelUnits;
        /// <summary>
        /// Public, unlike most controls here, so code outside the form can read or change this
        /// label directly.
        /// </summary>
        public Label labelUnit;
        private Label labelUnits;
        private Panel panelStatusBar;
        private Label labelStatus;
        private Label label27;
        private Label labelSwirlRingPN;
        private Label labelRetainingCapPN;
        private Label labelNozzlePN;
        private Label labelShieldCapPN;
        private Button buttonPurge;
        private Label labelOuterCapPN;
        private Button buttonCoolantOn;
        private Button buttonCoolantOff;
        private Button buttonStopProcess;
        private Label labelPurgeTime;
        private Label labelStatusPurgeTime;
        private Button buttonConfigure;
        private Panel panel6;
        private Panel panel4;
        private Label labelPostFlowPressure;
        private Label labelPreFlowPressure;
        private Label labelShieldPressure;
        private Label labelShieldGasType;
        private Label labelPlasmaPressure;
        private Label labelPlasmaGasType;
        private Label labelCVPostFlow;
        private Label labelCVPreFlow;
        private Label labelCVMarkShield;
        private Label labelCVMarkPlasma;
        private Label labelCVCut;
        private Label labelCVGases;
        private Label labelCVPressure;
        private Panel panel12;
        private Label labelApplication;
        private Panel panel11;
        private Label labelOuputPower;
        private Panel panel5;
        private Label labelCoolant;
        private PictureBox pictureBoxCutQuality;
        private Label labelCoreTempMin;
        private Label label16_;
        private Label labelCoreTemp;
        private Label label17_;
        private Label labelCoreTempMax;
        private Label labelDDRMin;
        private Label labelDDR;
        private Label label18_;
        private Label labelDDRMax;
        private Label labelAuxMin;
        private Label label20_;
        private Label labelAux;
        private Label labelAuxMax;
        private Label label19_;
        private Label labelVCCIntMin;
        private Label labelVCCInt;
        private Label label21_;
        private Label labelVCCIntMax;
        private Label label23_;
        private Label label27_;
        private Label label22_;
        private Label label24_;
        private Label label25_;
        private Label label26_;
        private Label labelCVMotion;
        private Panel panel16;
        private Label labelHeightControl;
        private Panel panel17;
        private Label labelChartValues;
        private Label label43;
        private PictureBox pictureBoxLogo;
        private Panel panel9;
        private Button buttonReview;
        private Button buttonView;
        private TabPage tabPageView;
        private TabPage tabPageReview;
        private PictureBox pictureBoxOuterCapPartNumber;
        private Label labelElectrodePN;
        private PictureBox pictureBoxSwirlRingPartNumber;
        private PictureBox pictureBoxElectrodePartNumber;
        private PictureBox pictureBoxNozzlePartNumber;
        private PictureBox pictureBoxRetainingCapPartNumber;
        private PictureBox pictureBoxShieldCapPartNumber;
        private Panel panel2;
        private Label labelEnvironment;
        private Panel panelChannelControl;
        private Label labeMarkingShield;
        private Button buttonMarkingShieldChanelOpen;
        private Label labelMarkingPlasma;
        private Button buttonMarkingPlasmaChanelOpen;
        private Label labelPreflowPostflow;
        private Button buttonPreflowChanelOpen;
        private Label labelShield;
        private Button buttonCuttingShieldChannelOpen;
        private Label labelPlasma;
        private Button buttonCuttingAllChannelClose;
        private Label labelGasChanelControl;
        private Button buttonCuttingPlasmaChannelOpen;
        private Label labelSystemEvents;
        private TextBox ErrorLog;
        private Label labelCommunicationEvents;
        private TextBox textBoxEventLog;
        /// <summary>
        /// Public picture boxes, reachable from outside the form alongside labelUnit.
        /// </summary>
        public PictureBox pictureBoxProcessCut;
        public PictureBox pictureBoxProcessMark;
        private Panel panel13;
        private Label labelMarkingPGasType;
        private Label labelMarkingGasType;
        private Panel panel7;
        private Label labelStatusGasPurge;
        private PictureBox pictureBoxStatusStartProhibited;
        private PictureBox pictureBoxStatusPowerSupply;
        private PictureBox pictureBoxStatusGasController;
        private Label labelStatusPowerSupply;
        private Label labelStatusStart;
        private PictureBox pictureBoxStatusCutLinc;
        private Label labelStatusGasController;
        private Label labelStatusCutLinc;
        private PictureBox pictureBoxStatusPurgeProhibited;
        private Label labelStatusPurge;
        private Panel panel14;
        private TextBox textBoxHmiPalVersion;
        private TextBox textBoxHmiSwVersion;
        private Label labelHMI;
        private Label labelPALVersion;
        private TextBox textBoxGcPalVersion;
        private TextBox textBoxGcSwVersion;
        private TextBox textBoxPsPalVersion;
        private TextBox textBoxPsSwVErsion;
        private TextBox textBoxGcType;
        private TextBox textBoxPsType;
        private Label labelGasController;
        private Label labelPowerSupply;
        private Label labelVersion;
        private TextBox textBoxHMIType;
        private Label labelIDName;
        private PictureBox pictureBoxDevMode;
        private PictureBox pictureBoxSpecialAlert;
        private Panel panelSpecialAlert;
        private PictureBox pictureBoxEdgeStart;
        private Label labelEdgeS;
        private Label labelOuterCap;
        private Label labelShieldCap;
        private Label labelRetainingCap;
        private Label labelNozzle;
        private Label labelElectrode;
        private Label labelSwirlRing;
        private Panel panel18;
        private Label label0_;
        private Label labelSystemFlags;
        private PictureBox pictureBoxB0_ArcStart;
        private PictureBox pictureBoxB0_TransferArc;
        private PictureBox pictureBoxB0_PrePostFlow;
        private PictureBox pictureBoxB0_MarkingPlasma;
        private PictureBox pictureBoxB0_CuttingShield;
        private PictureBox pictureBoxB0_MarkingShied;
        private PictureBox pictureBoxB0_Vent;
        private PictureBox pictureBoxB0_CtpEnbled;
        private PictureBox pictureBoxB0_CTPOut;
        private PictureBox pictureBoxB0_Heartbeat;
        private PictureBox pictureBoxB0_HSFault;
        private PictureBox pictureBoxB0_485Termination;
        private PictureBox pictureBoxB0_PlasmaStart;
        private PictureBox pictureBoxB0_PowerOn;
        private PictureBox pictureBoxB0_CtpIn;
        private Label label100;
        private Label label14_;
        private Label label13_;
        private Label label12_;
        private Label label11_;
        private Label label10_;
        private Label label9_;
        private Label label8_;
        private Label label7_;
        private Label label6_;
        private Label label5_;
        private Label label4_;
        private Label label3_;
        private Label label2_;
        private Label label1_;
        private Label labelMarkingSGasType;
        private PictureBox pictureBoxDevModeWF;
        private Panel panelLanguages;
        private Label labelLanguages;
        private Label labelSelectedLanguage;
        private Label labelMarkTravelSpeed;
        private Label labelCVMark2;
        private Label labelCVCut2;
        private Label labelCVMark;
        private Panel panel19;
        private Label labelMarkPlasmaGasType;
        private Label labelMarkShieldGasType;
        private Label labelCVShield;
        private Label labelCVPalsma;
        private Label labelMarkPostPressure;
        private Label labelMarkPrePressure;
        private Label labelMarkShieldPressure;
        private Label labelMarkPlasmaPressure;
        private Label labelMarkArcVoltage;
        private Label labelMarkHeight;
        private Label labelMarkTransferHeight;
        private Label labelCVArcVoltage;
        private Label labelCVMarkingCurrent;
        private Label labelMarkingCurrent;
        private TabPage tabPageHidden;
        private Label label1009;
        private Label label1008;
        private Label label1007;
        private Label label1006;
        private Label label1005;
        private Label labelStainlessSteel;
        private Label labelMildSteel;
        private Label label1001;
        private Label label1000;
        private Label label22;
        private PictureBox pictureBoxLanguageFileLoad;
        private PictureBox pictureBoxIsoB0_IsolateArcStart;
        private Label label15_;
        private Label labelShieldGas;
        private Label labelPlasmaGas;
        private Label labelImperial;
        private Label labelMetric;
        private PictureBox pictureBoxCoolantAlert;
        private PictureBox pictureBoxPowerAlert;
        private Panel panel23;
        private Panel panel22;
        private Panel panel21;
        private Panel panel20;
        private Label labelStatusMessage;
        private PictureBox pictureBoxPurge0;
        private PictureBox pictureBoxPurge1;
        private PictureBox pictureBoxPurge2;
        private ProgressBar progressBarLongProcess;
        private Label labelAluminum;
        private Panel panelProgressBarBorder;
        private Panel panel10;
        private PictureBox pictureBoxArAlert;
        private PictureBox pictureBoxH17Alert;
        private PictureBox pictureBoxAirAlert;
        private PictureBox pictureBoxN2Alert;
        private PictureBox pictureBoxO2Alert;
        private Label labelPressures;
        private Label labelStatPlasma;
        private Label labelStatShield;
        private Label labelO2;
        private Label labelShieldOut;
        private Label labelN2;
        private Label labelPlasmaOut;
        private Label labelAir;
        private Label labelH17;
        private Label labelAr;
        private Label labelO2Inlet;
        private Label labelAirInlet;
        private Label labelH17Inlet;
        private Label labelArInlet;
        private Label labelN2Inlet;
        private Label labelCancel;
        private Label labelPurgeRequiured;
        private Label labelChartSelectionInvalid;
        private Label labelCheckInletGases;
        private Label labelCutLincUnavailable;
        private Label labelProcessCutting;
        private Label labelProcessMarking;
        private Label labelProcessGrid;
        private Label labelSeverance;
        private Label labelProduction;
        private Label labelQuality;
        private Label labelNone;
        private Label labelCutArcVoltage;
        private PictureBox pictureBoxResetLanguage;
        private TabPage tabPageWMP;
        /// <summary>
        /// ActiveX media player control, which needs its COM component registered on the machine
        /// for the form to initialize.
        /// </summary>
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private TabPage tabPageWarningWMP;
        private PictureBox pictureBoxSeeManual;
        private Button buttonPlayCosumVideo;
        private Label label3;
        private Label label2;
        private Label labelWarningL1;
        private Label label1;
        private PictureBox pictureBoxStatusProcess;
        private TextBox textBoxCutChartRevision;
        private Label labelCutChartRevision;
        private PictureBox pictureBoxRestart;
        private PictureBox pictureBoxOpenCharts;
        private PictureBox pictureBox2;
        private TabPage tabPageBovineGrassNet;
        private Label label8;
        private Button buttonBovineQuit;
        private Button buttonBovineConnect;
        private Label label7;
        private TextBox textBoxIP;
        private Label label6;
        private Button buttonBovineSend;
        private TextBox textBoxBovineCommand;
        private TextBox textBoxBovineTerminal;
        private PictureBox pictureBoxBovineGrassNet;
        private Button buttonBovineLog;
        private Label labelCLNotOperational;
        private Label labelCLInitilizing;
        private Label labelReadyToCut;
        private Label labelPurgeRequired;
        private Label labelOperating;
        private Label labelPurging;
        private Label labelSystemInitilizing;
        private Label labelSystemIdle;
        private Label labelCutLincUnavaliable;
        private PictureBox pictureBox1;
        private Panel panelTE;
        private Button buttonEnableTorch4;
        private Button buttonEnableTorch3;
        private Button buttonEnableTorch2;
        private Button buttonConfigureNext1;
        private Panel panel15;
        private Label label12;
        private PictureBox pictureBoxInvertCTP;
        private Button buttonEnableTorch1;
        private Label labelConsumableLabelOnly;
        private Label label13;
        private PictureBox pictureBoxInvertTAC;
        private Label label15;
        private Label label14;
        private PictureBox pictureBoxArcHold;
        private PictureBox pictureBoxAutoCTP;
        private Panel panelOperatorOverridePlasma;
        private Panel panelOperatorOverrideShield;
        private PictureBox pictureBoxOverrideCharts;
        private Label label4;
        private GroupBox groupBox1;
        private Panel panel24;
        private Label labelArcHoldTTS;
        private PictureBox pictureBoxB0_ApcHeartbeat;
        private TextBox textBoxApcPalVersion;
        private TextBox textBoxApcSwVersion;
        private Label labelAPC;
        private TextBox textBoxApcType;
        private Button buttonSystemOn;
        private Panel panelStatusBarTab;
        private PictureBox pictureBoxOpenStatus;
        private Button buttonIncrementTorchGroup;
        private FinelineKeypad.FLKeypad flKeypad1;
        private PictureBox pictureBoxMultiTorckSyncAll;
        private Panel panelMultiTorckSyncAll;
        private PictureBox pictureBoxReloadCharts;
        private Panel panelSelection;
        private ListView listViewCharts;
        private Button buttonCancelHideSelectList;
        private Label labelSelectPanelHeader;
        private Panel panelConfigSelection;
        private Label labelConfigSelectPanelHeader;
        private Button buttonConfigCancelHideSelectList;
        private ListView listViewConfig;
        private Label labelTorchType4;
        private Label labelTorchType3;
        private Label labelTorchType2;
        private Label labelTorchType1;
        private Label label11;
        private Button buttonPageDown;
        private Button buttonPageUp;
        private Button buttonConfigPageUp;
        private Button buttonConfigPageDown;
        private Panel panelTorchTetlemetry;
        private Label labelTorchAccloX;
        private Label label18;
        private Label label17;
        private Label label16;
        private Label label10;
        private Label label9;
        private Label label5;
        private Label labelTorchTemp;
        private Label label28;
        private Label label26;
        private PictureBox pictureBoxTorchCollision;
        private Label labelTorchGyroZ;
        private Label labelTorchGyroY;
        private Label labelTorchGyroX;
        private Label labelTorchAccloZ;
        private Label labelTorchAccloY;
        private PictureBox pictureBoxUsingAPC;
        private Label labelUsingAPC;

        /// <summary>
        /// Created when the form object is constructed, so it exists before either constructor body
        /// runs.
        /// </summary>
        ISO639p3Model languages = new ISO639p3Model();
 

        private readonly Color ZalberixRed = Color.FromArgb(209, 4, 41);
        private Control PreviousOpCon = null;
        private Control PreviousProcessButton = null;
        /// <summary>
        /// Captures the shared NVM.Instance once, at construction of each form, including the
        /// clone.
        /// </summary>
        private NVM Nvm = NVM.Instance;

        /// <summary>
        /// Public and null until Form1_Load creates it through the clone constructor; it is created
        /// only once per form, because the load checks for null first.
        /// </summary>
        public Form1 formTemp = null;

        /// <summary>
        /// Shared parts instance; the parameterless constructor deserializes it and then replaces
        /// its Torch, and because it is shared the clone form sees the same object.
        /// </summary>
        private FineLineParts.FLTorchParts TorchParts = FineLineParts.FLTorchParts.Instance;
        private FineLineParts.Torch thisTorch = null;

        /// <summary>
        /// Public host reference that starts null; nothing in this class assigns it.
        /// </summary>
        public HostControl Host = null;


        /// <summary>
        /// Scale starts at 1 by 1, and the baseline size fields start at 816 by 639; nothing here
        /// changes either of them.
        /// </summary>
        private SizeF ScreenScale = new SizeF(1, 1);
        public double OriginalWidth = 816;
        public double OriginalHeight = 639;
        /// <summary>
        /// Windows Forms timer, so any Tick handler attached to it runs on the UI thread; it is
        /// neither configured nor started here.
        /// </summary>
        System.Windows.Forms.Timer guiUpdateTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Both stopwatches start stopped and are not started in this code.
        /// </summary>
        Stopwatch sw = new Stopwatch();
        Stopwatch swRefresh_dt = new Stopwatch();

        /// <summary>
        /// Four slots that stay null until Form1_Load fills them with buttonEnableTorch1 through
        /// buttonEnableTorch4, in that order; any use before the load sees null entries.
        /// </summary>
        private Button[] TorchButtons = new Button[4];

        /// <summary>
        /// The popup points and their original copies start with identical values (10, 8) and (386,
        /// 8), so the originals keep the starting positions if the working points are changed.
        /// </summary>
        private Point leftPopup = new Point(10, 8);
        private Point rightPopup = new Point(386, 8);
        private int tableLayoutOffset = 10;
        private Point originalLeftPopup = new Point(10, 8);
        private Point originalRightPopup = new Point(386, 8);

        // Chart Values
        List<String> ChartConsumables = new List<String>();
        /// <summary>
        /// Chart value lists start empty; this code adds nothing to them.
        /// </summary>
        List<String> ChartUnits = new List<String>();
        List<CutTag> ChartThicknesses = new List<CutTag>();
        List<CutTag> ChartCurrents = new List<CutTag>();
        List<String> ChartMaterials = new List<String>();
        List<CutTag> ChartMarkingGases = new List<CutTag>();

        /// <summary>
        /// Starts empty; this code adds no entries.
        /// </summary>
        Dictionary<string, string> MarkingGassesMap = new Dictionary<string, string>();

        int FlashTimer = 0;
        bool FlashRebootRequired = false;

        /// <summary>
        /// Public override values parsed only by the parameterless constructor; they stay 0 and
        /// NONE when no matching argument is given and on the clone form.
        /// </summary>
        public UInt32 ArgIgnoreErrorFlags = 0;
        public IgnoreWorkflow ArgIgnoreWorkFlow = IgnoreWorkflow.NONE;


        // Selection Screen variables
        List<CutTag> cScItems = new List<CutTag>();
        List<Button> cScButtons = new List<Button>();
        /// <summary>
        /// Both bank-0 values start at 0, meaning no bits set, until other code assigns them.
        /// </summary>
        CLClient.BANK_0_BITS bits = 0;
        CLClient.BANK_0_BITS apcBits = 0;

        List<CutTag> QualityKeys = new List<CutTag>();

        /// <summary>
        /// Initial quality key is the single letter "N"; SetupQualityKeys is called in Form1_Load,
        /// but this field is not changed here.
        /// </summary>
        string CurrentQualityKey = "N";

        List<string> langKeys = new List<string>();

        private readonly Color StickWeldColor = Color.FromArgb(75, 146, 219);

        /// <summary>
        /// One flag per torch, four in all, matching the four entries of TorchButtons; all begin
        /// true.
        /// </summary>
        bool[] OneShotTorchAvalibility = new bool[] { true, true, true, true };

        bool IsDialogSuppressed = false;
        int visuaSelectedIndex = 0;
        /// <summary>
        /// Starts true; nothing in this code clears it.
        /// </summary>
        bool GUIProhibitStart = true;

        /// <summary>
        /// Starts false; OperatorMetaDataSetup is the last call made by Form1_Load, but this code
        /// never sets the flag itself.
        /// </summary>
        bool MetaDataSetupComplete = false;

        /// <summary>
        /// No process is attached at startup; the field stays null until other code assigns it.
        /// </summary>
        private Process ChartProcess = null;
        /// <summary>
        /// Container for components that need disposal; starts null and is not assigned in this
        /// code.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// Lightweight constructor used for the clone form: it skips torch-part deserialization,
        /// the torch override and command-line parsing, so the clone keeps ArgIgnoreErrorFlags at 0
        /// and ArgIgnoreWorkFlow at NONE. Name is assigned after InitializeComponent, so it
        /// replaces whatever name that call set.
        /// </summary>
        public Form1(string cloneName)
        {

            InitializeComponent();
            this.Name = cloneName;
        }

        public Form1()
        {
            InitializeComponent();

            // Deserialization comes first, and the Torch is then replaced by a new one named
            // "LC300M", so whatever torch the deserialized data held is discarded on every start
            // of the main form.
            TorchParts.DeSerialize();
            TorchParts.Torch = new FineLineParts.Torch() { Name = "LC300M" };




            // The array includes the executable path as its first element; it is scanned like the
            // others, which is harmless unless the path itself contains one of the prefixes.
            string[] args = Environment.GetCommandLineArgs();

            foreach (string arg in args)
            {
                // Matching uses Contains rather than a prefix test, and the "!err=" test wins when
                // an argument contains both markers. Replace strips every occurrence, so "x!err=5"
                // becomes "x5", which fails to parse. A later argument overrides an earlier one of
                // the same kind.
                if (arg.Contains("!err="))
                {
                    string val = arg.Replace("!err=", "");
                    // TryParse writes 0 into the field when parsing fails, so "!err=12" sets 12
                    // while "!err=abc" resets the flags to 0; the empty block means the result is
                    // otherwise ignored.
                    if (UInt32.TryParse(val, out ArgIgnoreErrorFlags)) { };
                }
                else if (arg.Contains("!wf="))
                {
                    string val = arg.Replace("!wf=", "");
                    UInt32 work = 0;
                    // Unlike the error flags, the workflow value is assigned only on success:
                    // "!wf=3" casts 3 to IgnoreWorkflow, while "!wf=abc" leaves the previous
                    // value, NONE by default, in place.
                    if (UInt32.TryParse(val, out work)) { ArgIgnoreWorkFlow = (IgnoreWorkflow)work; };
                }
            }

            this.Text = TITLE;




        }



        /// <summary>
        /// Load handler that runs a fixed order of setup: clone creation, tag helper, quality keys,
        /// torch-button array, control list, command-line visibility, status message, telemetry
        /// panel, initial sizing, version text, and finally the metadata link. The argument-driven
        /// steps depend on the constructor having already parsed the command line.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Writes the managed thread id and the current synchronization context to the console,
            // so it can be seen which thread and context the load runs on.
            Console.WriteLine("Form1_Load: " + Thread.CurrentThread.ManagedThreadId);
            Console.WriteLine("Form1_Load: " + SynchronizationContext.Current);

            // The clone goes through the string constructor and is never shown here; creating it
            // builds a full second set of controls.
            if (formTemp == null) formTemp = new Form1("Clone");

            // Receives the form itself as the root control.
            TagHelper(this);


            SetupQualityKeys();

            // list of possible torch buttons
            TorchButtons[0] = buttonEnableTorch1;
            TorchButtons[1] = buttonEnableTorch2;
            TorchButtons[2] = buttonEnableTorch3;
            TorchButtons[3] = buttonEnableTorch4;

            CreateControlList();

            // Shown only when the value parsed from "!wf=" includes the ALLOW_LANGUAGE_CREATION
            // flag; with the default NONE, or on the clone form, it stays hidden.
            pictureBoxLanguageFileLoad.Visible = ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.ALLOW_LANGUAGE_CREATION);

            // Passes an empty string as the initial status message.
            labelStatusMessageHandler("");

            // The torch telemetry panel begins hidden at every load.
            panelTorchTetlemetry.Visible = false;

            // Invokes the resize handler directly with null sender and event arguments, so the
            // size-dependent setup is applied once during load; the handler therefore has to
            // tolerate those nulls.
            Form1_SizeChanged(null, null);
            textBoxHMIType.Text = "GHMI";
            // The version shown comes from the version resource of the running executable, read
            // from the assembly's file location.
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
            textBoxHmiSwVersion.Text = fvi.FileVersion;

            // Placed last, after the controls, quality keys, layout and version boxes have all
            // been prepared.
            OperatorMetaDataSetup();  // Actual call to setup the Operator|Metadata link.


        }

    }
}
