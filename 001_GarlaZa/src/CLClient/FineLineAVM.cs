/*
 * Exposes the plant-network model to an HMI screen. The constructor builds the model and FLDO on
 * one adapter, and nearly every member then resolves through whichever torch group the model has
 * selected at the moment of the call. Chart members read the selected group's CutChartManager and
 * released charts, and flatten consumable blocks into numbered ChartKeys rows. Commands forward to
 * the model with the selected group as target, and status members fetch a device field by object
 * and address from the group's quick-link dictionary and cast its Data. Model errors pass through
 * ModelErrorActionHandler, which tracks the first error since the last clear and the latest one
 * before handing each message on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarraRen;

using TelbeRix;

namespace CLClient
{
    /// <summary>
    /// One chart row as the HMIs list it: material and amp rating of its consumable, thickness and
    /// quality of the row, and for marking rows the gases as "plasma:shield".
    /// </summary>
    public class ChartKeys
    {
        /// <summary>
        /// All five start empty, so a row with nothing filled in still yields strings rather than
        /// null.
        /// </summary>
        public string Material { get; set; } = "";
        public string Current { get; set; } = "";
        public string Thickness { get; set; } = "";
        public string Quality { get; set; } = "";
        /// <summary>
        /// Holds PlasmaGasType, a colon and ShieldGasType, e.g. "N2:N2" or "Ar:Air" for the LC300M
        /// marking rows; cut rows leave it empty.
        /// </summary>
        public string MarkingGases { get; set; } = "";
    }

    /// <summary>
    /// The view-model every HMI creates. It builds the AModel, which joins the plant network
    /// through the named adapter as the HMI node, and FLDO. Each member passes through to the
    /// model, to the selected torch group's TorchData, to its CuttingOfficerOftheSystem or to that
    /// officer's ChartManager. Status members read the values the group's nodes reported.
    /// </summary>
    public class FineLineAVM
    {
        /// <summary>
        /// Built once in the constructor and closed by Close; every pass-through member below
        /// depends on it.
        /// </summary>
        private AModel model = null;
        private FLDO fldo = null;
        /// <summary>
        /// One slot per torch group; ActiveTorches hands out this same array, so a caller writing
        /// to it changes what later readers see.
        /// </summary>
        private bool[] activeTorches = new bool[AModel.TORCH_GROUP_COUNT];

        public Action<string> ServiceLogHandler { get; set; }
        public Action<SystemErrorMsg> ModelActionError { get; set; }
        /// <summary>
        /// FirstKnownError keeps the first non-event error since the last Id 0 message;
        /// LastKnownError keeps the newest one and is not reset by Id 0.
        /// </summary>
        public SystemErrorMsg FirstKnownError { get; private set; } = new SystemErrorMsg();
        public SystemErrorMsg LastKnownError { get; private set; } = new SystemErrorMsg();
        public bool IsChartValid { get; set; }

        /// <summary>
        /// The model is built and its error callback set before FLDO receives this instance, so
        /// every model-backed member can already be read once FLDO holds it. Both use the same
        /// adapter name.
        /// </summary>
        public FineLineAVM(Action<string> serviceLog, string adapterName)
        {
            ServiceLogHandler = serviceLog;
            model = new AModel(null, serviceLog, adapterName);
            model.ModelErrorAction = ModelErrorActionHandler;
            fldo = new FLDO(this, adapterName);
        }

        /// <summary>
        /// Evaluated on each access, so changing SelectedTorch redirects Torch, Coos, ChartManager
        /// and every Link lookup to the new group at once.
        /// </summary>
        private TorchData Torch => model.TorchArray[model.SelectedTorch];
        private CuttingOfficerOftheSystem Coos => Torch.Coos;
        private CutChartManager ChartManager => Coos.ChartManager;

        /// <summary>
        /// The selected group's link for a device field.
        /// </summary>
        private CutLincVars Link(PALOBJECTS pal, UInt16 address)
        {
            // Every device-field member funnels through here; the key is built from the object and
            // address exactly as QuickLink forms QLKey.
            return Torch.DictQuickLinks[new QuickLink(pal, address).QLKey];
        }

        /// <summary>
        /// An error with Id 0 tells that the errors have cleared. Events (EVT_) are passed on but
        /// not kept as errors.
        /// </summary>
        private void ModelErrorActionHandler(SystemErrorMsg msg, byte group)
        {
            // Id 0 resets only FirstKnownError; LastKnownError still shows the last real error.
            if (msg.Id == 0)
            {
                FirstKnownError = new SystemErrorMsg();
            }
            else if (!msg.Name.StartsWith("EVT_"))
            {
                // Only the first error after a clear lands here; later ones update LastKnownError
                // alone. E.g. errors A then B give First A and Last B; after an Id 0 message,
                // error C gives First C and Last C.
                if (FirstKnownError.Id == 0)
                {
                    FirstKnownError = msg;
                }
                LastKnownError = msg;
            }
            // Every message, including Id 0 and EVT_ events, reaches the subscriber; the group
            // argument is not forwarded.
            ModelActionError?.Invoke(msg);
        }

        public string labelStatusMessageHandler()
        {
            // Comes from the model's own CurrentError, not from the FirstKnownError and
            // LastKnownError kept here.
            return model.CurrentError.Name;
        }

        public void Close()
        {
            model.Close();
        }

        #region Charts
        /// <summary>
        /// Initialises the charts of all torch groups. Only the selected group's found records
        /// reach foundRecordHandler.
        /// </summary>
        public void InitializeCharts(Action<List<string>> markingGasesHandler,
                                     Action<ChartCutRecord, ChartMarkRecord, string, string, bool> foundRecordHandler)
        {
            // Empty lambdas fill the list handlers this overload does not need, so the model never
            // gets a null handler from it.
            InitializeCharts((l) => { }, (l, b, c) => { }, (l) => { }, (l) => { }, (l) => { }, markingGasesHandler, foundRecordHandler);
        }

        public void InitializeCharts(Action<List<string>> materialListHandler,
                                     Action<List<string>, bool, List<char>> currentListHandler,
                                     Action<List<string>> thicknessListHandler,
                                     Action<List<string>> unitsListHandler,
                                     Action<List<string>> consumableTypeListHandler,
                                     Action<List<string>> markingGasesHandler,
                                     Action<ChartCutRecord, ChartMarkRecord, string, string, bool> foundRecordHandler)
        {
            // The same handler set goes to every group index from 0 to TORCH_GROUP_COUNT - 1, not
            // only to the selected one.
            for (int i = 0; i < AModel.TORCH_GROUP_COUNT; i++)
            {
                model.InitializeCharts(i, materialListHandler, currentListHandler, thicknessListHandler, unitsListHandler,
                                       consumableTypeListHandler, markingGasesHandler, foundRecordHandler);
            }
        }

        public bool SetAllParameters(ConsumableTypes consumable, string material, string current, string thickness, string units, bool marking, string markingGases)
        {
            // All seven settings go to the selected group in one call; the bool is whatever the
            // model returns.
            return model.SetGangOf7(consumable, material, current, thickness, units, marking, markingGases, model.SelectedTorch);
        }

        public void ReloadCharts()
        {
            // Every group re-reads its chart collection, not only the selected one.
            foreach (var torch in model.TorchArray)
            {
                torch.Coos.ChartManager.DeserializeCollection();
            }
            // The selected group's current settings are read back and passed in again, so the
            // selection is reapplied against the freshly loaded charts; the result is discarded.
            SetAllParameters(ChartConsumableType, ChartMaterialType, ChartCurrent, ChartThickness, ChartUnits, ChartMarking, ChartMarkingGases);
        }

        /// <summary>
        /// Follows the selected group, so GetCharts lists that group's released charts.
        /// </summary>
        public ReleasedCharts LoadedCharts => Torch.ReleasedCharts;

        /// <summary>
        /// Cut rows of the selected consumable type in the selected units.
        /// </summary>
        public Dictionary<int, ChartKeys> SelectedCharts => GetCharts(ChartUnits, "cut", ChartConsumableType.ToString());
        /// <summary>
        /// A null consumable type skips the type filter, so the marking rows of every consumable
        /// are listed.
        /// </summary>
        public Dictionary<int, ChartKeys> ImperialMarkingCharts => GetCharts("imperial", "mark", null);
        public Dictionary<int, ChartKeys> MetricMarkingCharts => GetCharts("metric", "mark", null);

        private Dictionary<int, ChartKeys> GetCharts(string units, string process, string consumableType)
        {
            // Keys run 0, 1, 2 and on across all matched blocks in chart order and are rebuilt on
            // every call, so a key is only a position in this one listing. E.g. imperial copper
            // cut rows of the LC300M chart give keys 0 and 1 for 80 A mild steel, 2 and 3 for 140
            // A, and 4 for stainless steel.
            Dictionary<int, ChartKeys> charts = new Dictionary<int, ChartKeys>();
            int key = 0;
            foreach (Consumable cn in LoadedCharts.Charts)
            {
                // Compared case-sensitively with Equals against the consumable's stored type text.
                if (consumableType != null && !cn.ConsumableType.Equals(consumableType))
                    continue;
                foreach (ChartUnitGroup cug in cn.UnitBlocks)
                {
                    // Both units and process must appear in the lower-cased UnitsClass, so
                    // "Imperial Cut" matches units "imperial" with process "cut". Units is lowered
                    // too, but process is not, so it has to be given in lower case as the
                    // properties above do.
                    if (cug.UnitsClass.ToLower().Contains(units.ToLower()) && cug.UnitsClass.ToLower().Contains(process))
                    {
                        foreach (ChartHeaders ch in cug.Records)
                        {
                            // Quality keeps only its first character, e.g. "Production" gives "P",
                            // and an empty quality stays empty.
                            charts.Add(key++, new ChartKeys()
                            {
                                Material = cn.Material,
                                Current = cn.ConsumableAmpRaiting,
                                Thickness = ch.Thickness,
                                Quality = ch.Quality.Length > 0 ? ch.Quality.Substring(0, 1) : "",
                                MarkingGases = process.Equals("mark") ? ch.PlasmaGasType + ":" + ch.ShieldGasType : ""
                            });
                        }
                    }
                }
            }
            return charts;
        }

        /// <summary>
        /// These read the selected group's chart manager on every access, so they change with
        /// SelectedTorch.
        /// </summary>
        public ConsumableTypes ChartConsumableType => ChartManager.ConsumableType;
        public string ChartMaterialType => ChartManager.MaterialType;
        public string ChartCurrent => ChartManager.Current;
        public string ChartThickness => ChartManager.Thickness;
        /// <summary>
        /// Setting units or marking writes straight to the selected group's chart manager;
        /// SelectedCharts and IsImperial follow the new units at once.
        /// </summary>
        public string ChartUnits { get => ChartManager.Units; set => ChartManager.Units = value; }
        public bool ChartMarking { get => ChartManager.Marking; set => ChartManager.Marking = value; }
        public string ChartMarkingGases => ChartManager.MarkingGases;
        public bool ChartChartLocked { get => ChartManager.ChartLocked; set => ChartManager.ChartLocked = value; }
        public string ChartRevision => ChartManager.Revision;
        public string ChartCode => ChartManager.Code;
        public uint ChartMaximumCurrent => ChartManager.MaxCurrent;
        public CutChartManager.CCErrors ChartError => ChartManager.Error;
        /// <summary>
        /// Case is ignored and anything without "metric" counts as imperial, e.g. "Metric Cut"
        /// gives false and "Imperial" gives true.
        /// </summary>
        public bool IsImperial => !ChartUnits.ToLower().Contains("metric");

        public void SetInvalidProcessChartError(CutChartManager.CCErrors error)
        {
            // Writes the error into the selected group's chart manager, where ChartError then
            // reads it back.
            ChartManager.Error = error;
        }

        public string ToPsi(string bar) => ChartManager.ToPSI(bar);
        public string ToBar(string psi) => ChartManager.ToBar(psi);

        /// <summary>
        /// Under metric charts the pressure is taken as bar and converted; otherwise it is PSI
        /// already. A conversion that gives no number returns 0.
        /// </summary>
        public double TryBarToPsi(double pressure)
        {
            // Starts as the input, so under imperial charts the value comes back unchanged.
            double psi = pressure;
            if (!IsImperial)
            {
                // Converted through text because the chart manager converts strings; e.g. a metric
                // 5.7 goes in as "5.7".
                double.TryParse(ToPsi(pressure.ToString()), out psi);
            }
            return psi;
        }
        #endregion

        #region Commands
        /// <summary>
        /// ON asks the group's power supplies to switch on, as Request does. The supply's own
        /// report then moves PlasmaSystemOn to ON.
        /// </summary>
        public bool SetRemoteOnOff(PowerSupplyOnStates state, byte group)
        {
            // Any state other than ON is passed through unchanged as its byte value.
            return model.SetRemoteOnOff((byte)((state == PowerSupplyOnStates.ON) ? PowerSupplyOnStates.Request : state), group);
        }

        public bool Purge()
        {
            // Purges only the selected group.
            return model.Purge(group: model.SelectedTorch);
        }

        /// <summary>
        /// Group 255 stands for the selected group.
        /// </summary>
        public bool ChannelTest(FLOW_TEST_CHANNEL_SELECT channel, byte group)
        {
            return model.ChannelTest(channel, (group == 255) ? model.SelectedTorch : group);
        }

        public bool OverridePlasmaPSI(double psi)
        {
            // The overrides, like DisableApcDispense, target the selected group only; the psi
            // value is passed on as given.
            return model.OverridePlasmaPressure(psi, model.SelectedTorch);
        }

        public bool OverrideShieldPSI(double psi)
        {
            return model.OverrideShieldPressure(psi, model.SelectedTorch);
        }

        public bool DisableApcDispense(bool disable)
        {
            return model.DisableApcDispense(disable, model.SelectedTorch);
        }

        /// <summary>
        /// A value is taken as validated while the selected group has the named link and the bus is
        /// operational.
        /// </summary>
        public bool IsValidated(string name)
        {
            // Checked on every call, so a value stops counting as validated as soon as the bus
            // leaves CL_BM_OP.
            return Torch.Links.Exists(X => X.name.Equals(name)) && model.ClOpMode == ZalteNex.EnumBusModes.CL_BM_OP;
        }
        #endregion

        #region Selection
        /// <summary>
        /// Stored in the model, so the selection is shared by everything that uses this model.
        /// </summary>
        public byte SelectedTorch { get => model.SelectedTorch; set => model.SelectedTorch = value; }
        public bool[] ActiveTorches => activeTorches;

        /// <summary>
        /// A torch group is available once a gas console has been found in it.
        /// </summary>
        public bool[] TorchAvalibility
        {
            get
            {
                // A fresh array on every read, checked for every group regardless of the
                // selection.
                bool[] available = new bool[AModel.TORCH_GROUP_COUNT];
                for (int i = 0; i < available.Length; i++)
                {
                    available[i] = model.ami.FoundCG.Groups[i].Exists(X => X.Object == (byte)PALOBJECTS.FLGC);
                }
                return available;
            }
        }

        /// <summary>
        /// The power supply type the server recorded for the group (GHMI 63 to 66).
        /// </summary>
        public string GetTorchType(int group)
        {
            // Always read from group 0's links, where each group's type sits at GHMI address 63
            // plus the group, e.g. group 2 reads 65; the stored byte is shown by its PALOBJECTS
            // name.
            return ((PALOBJECTS)(byte)model.TorchArray[0].DictQuickLinks[new QuickLink(PALOBJECTS.GHMI, (UInt16)(63 + group)).QLKey].Data).ToString();
        }

        /// <summary>
        /// Same field as GetTorchType(0), returned as the enum value.
        /// </summary>
        public PALOBJECTS CutGroup0PowerSupplyType => (PALOBJECTS)(byte)model.TorchArray[0].DictQuickLinks[new QuickLink(PALOBJECTS.GHMI, 63).QLKey].Data;

        /// <summary>
        /// The getter reads the officer's MaterialProcess, while the setter asks the model to set
        /// the selected group's mode.
        /// </summary>
        public CL_CUTTING_MODE CuttingMode { get => Coos.MaterialProcess; set => model.SetCuttingMode(value, model.SelectedTorch); }
        public bool UsingAPC { get => model.UsingAPC; set => model.UsingAPC = value; }
        /// <summary>
        /// These FLGC flags are stored as 1U or 0U and read back as nonzero; setting writes the
        /// link Data directly rather than sending a model command.
        /// </summary>
        public bool UsingArcHold { get => (uint)Link(PALOBJECTS.FLGC, 113).Data != 0; set => Link(PALOBJECTS.FLGC, 113).Data = value ? 1U : 0U; }
        public uint ArcHoldTTS { get => (uint)Link(PALOBJECTS.FLGC, 114).Data; set => Link(PALOBJECTS.FLGC, 114).Data = value; }
        public bool UsingAutoCTP { get => (uint)Link(PALOBJECTS.FLGC, 115).Data != 0; set => Link(PALOBJECTS.FLGC, 115).Data = value ? 1U : 0U; }
        public bool ICTP { get => (uint)Link(PALOBJECTS.FLGC, 116).Data != 0; set => Link(PALOBJECTS.FLGC, 116).Data = value ? 1U : 0U; }
        public bool ITAC { get => (uint)Link(PALOBJECTS.FLGC, 117).Data != 0; set => Link(PALOBJECTS.FLGC, 117).Data = value ? 1U : 0U; }
        public bool HasAdvPierceData => Torch.HasAdvPierceData;
        /// <summary>
        /// The getter reads the group's flag, while the setter sends 1 or 0 to the model as a
        /// coolant pump command.
        /// </summary>
        public bool ForceCoolerOn { get => Torch.ForceCoolerOn; set => model.SetCoolantPump((byte)(value ? 1 : 0), model.SelectedTorch); }
        /// <summary>
        /// Read from the group's TorchData but written to its officer.
        /// </summary>
        public bool StartProhibited { get => Torch.StartProhibited; set => Coos.StartProhibited = value; }
        public bool PurgeProhibited => Torch.PurgeProhibited;
        #endregion

        #region Status
        /// <summary>
        /// Numeric text of the bus mode byte, not its enum name.
        /// </summary>
        public string BusMode => ((byte)model.ClOpMode).ToString();
        public PowerSupplyOnStates PlasmaSystemOn => Coos.RPR;
        public bool GasOn => Torch.GasOn;
        public bool APCOn => Torch.APCOn;
        /// <summary>
        /// Any nonzero byte at FLGC 93 counts as on.
        /// </summary>
        public bool IsPlasmaOn => (byte)Link(PALOBJECTS.FLGC, 93).Data != 0;
        /// <summary>
        /// True while the plasma is on or any purge cycles remain, e.g. plasma off with 2 purge
        /// cycles still counts as active.
        /// </summary>
        public bool ProcessActive => IsPlasmaOn || PurgeCycles != 0;
        public int PurgeCycles => Torch.PurgeCycles;
        public uint PurgeTime => (uint)Link(PALOBJECTS.FLGC, 68).Data;
        public INLET_LED_FLAGS InletOOBs => Torch.InletOOB;
        /// <summary>
        /// The FLGC field is narrowed to UInt16 before it becomes a ClProcess.
        /// </summary>
        public ClProcess CutProcess => (ClProcess)(UInt16)Link(PALOBJECTS.FLGC, 69).Data;
        public uint Bank0 => (uint)Link(PALOBJECTS.FLGC, 72).Data;
        public uint ApcBank0 => (uint)Link(PALOBJECTS.APC, 72).Data;
        public uint TAC => (uint)Link(PALOBJECTS.FLGC, 67).Data;
        /// <summary>
        /// The gas console and the power supply both keep this word at address 49 on their own
        /// object.
        /// </summary>
        public ulong AppErrorGC => (ulong)Link(PALOBJECTS.FLGC, 49).Data;
        public ulong AppErrorPS => (ulong)Link(PALOBJECTS.FLPS, 49).Data;

        /// <summary>
        /// Setting clears the alert here only; it is not sent back to the network.
        /// </summary>
        public ulong NodeUpdateAlert { get => (ulong)model.TorchArray[0].DictQuickLinks[new QuickLink(PALOBJECTS.GHMI, 51).QLKey].Data; set => model.TorchArray[0].DictQuickLinks[new QuickLink(PALOBJECTS.GHMI, 51).QLKey].ToHost = value; }

        /// <summary>
        /// Raw values with no scaling applied here.
        /// </summary>
        public uint CurrentActual => (uint)Link(PALOBJECTS.FLPS, 52).Data;
        public uint ArcVoltageActual => (uint)Link(PALOBJECTS.FLPS, 53).Data;
        public uint mCurrentSetpoint => (uint)Link(PALOBJECTS.FLGC, 64).Data;
        public byte N2Inlet => (byte)Link(PALOBJECTS.FLPS, 59).Data;
        public byte O2Inlet => (byte)Link(PALOBJECTS.FLPS, 60).Data;
        public byte H17Inlet => (byte)Link(PALOBJECTS.FLPS, 61).Data;
        public byte AirInlet => (byte)Link(PALOBJECTS.FLPS, 62).Data;
        public byte ArgonInlet => (byte)Link(PALOBJECTS.FLPS, 63).Data;
        public UInt16 PlasmaPres => (UInt16)Link(PALOBJECTS.FLGC, 57).Data;
        public UInt16 ShieldPres => (UInt16)Link(PALOBJECTS.FLGC, 58).Data;
        public byte CoolantFlow => (byte)Link(PALOBJECTS.FLPS, 70).Data;
        /// <summary>
        /// Read as sbyte, so this field is signed, unlike the other coolant and inlet readings.
        /// </summary>
        public sbyte CoolantTemp => (sbyte)Link(PALOBJECTS.FLPS, 71).Data;

        /// <summary>
        /// -1 when the power supply reports a coolant fault, 1 while the cooler is forced on, else 0.
        /// </summary>
        public int CoolantState => !Coos.CoolantPreTest() ? -1 : (Torch.ForceCoolerOn ? 1 : 0);

        /// <summary>
        /// Each reading has Min and Max siblings at the next two FLGC addresses, e.g. 81, 82 and 83
        /// for the internal voltage.
        /// </summary>
        public uint InternalVoltageGC => (uint)Link(PALOBJECTS.FLGC, 81).Data;
        public uint InternalVoltageGCMin => (uint)Link(PALOBJECTS.FLGC, 82).Data;
        public uint InternalVoltageGCMax => (uint)Link(PALOBJECTS.FLGC, 83).Data;
        public uint DDRVoltage => (uint)Link(PALOBJECTS.FLGC, 84).Data;
        public uint DDRVoltageMin => (uint)Link(PALOBJECTS.FLGC, 85).Data;
        public uint DDRVoltageMax => (uint)Link(PALOBJECTS.FLGC, 86).Data;
        public uint AuxVoltage => (uint)Link(PALOBJECTS.FLGC, 87).Data;
        public uint AuxVoltageMin => (uint)Link(PALOBJECTS.FLGC, 88).Data;
        public uint AuxVoltageMax => (uint)Link(PALOBJECTS.FLGC, 89).Data;
        public uint CoreTemp => (uint)Link(PALOBJECTS.FLGC, 90).Data;
        public uint CoreTempMin => (uint)Link(PALOBJECTS.FLGC, 91).Data;
        public uint CoreTempMax => (uint)Link(PALOBJECTS.FLGC, 92).Data;

        /// <summary>
        /// Signed readings at FLGC 119 to 125 are cast to int; TorchCollision at 126 is a nonzero
        /// test.
        /// </summary>
        public int TorchAccloX => (int)Link(PALOBJECTS.FLGC, 119).Data;
        public int TorchAccloY => (int)Link(PALOBJECTS.FLGC, 120).Data;
        public int TorchAccloZ => (int)Link(PALOBJECTS.FLGC, 121).Data;
        public int TorchGyroX => (int)Link(PALOBJECTS.FLGC, 122).Data;
        public int TorchGyroY => (int)Link(PALOBJECTS.FLGC, 123).Data;
        public int TorchGyroZ => (int)Link(PALOBJECTS.FLGC, 124).Data;
        public int TorchTemp => (int)Link(PALOBJECTS.FLGC, 125).Data;
        public bool TorchCollision => (uint)Link(PALOBJECTS.FLGC, 126).Data != 0;

        /// <summary>
        /// The GHMI version comes from group 0 like the other GHMI fields, while the device
        /// versions follow the selected group. PAL versions sit at address 1, application versions
        /// at 3.
        /// </summary>
        public string GHMIPalVersion => PalVersion(model.TorchArray[0].DictQuickLinks[new QuickLink(PALOBJECTS.GHMI, 1).QLKey]);
        public string FLGCPalVersion => PalVersion(Link(PALOBJECTS.FLGC, 1));
        public string FL3HDPalVersion => PalVersion(Link(PALOBJECTS.FLPS, 1));
        public string APCPalVersion => PalVersion(Link(PALOBJECTS.APC, 1));
        public string FLGCAppVersion => AppVersion(Link(PALOBJECTS.FLGC, 3));
        public string FL3HDAppVersion => AppVersion(Link(PALOBJECTS.FLPS, 3));
        public string APCAppVersion => AppVersion(Link(PALOBJECTS.APC, 3));

        /// <summary>
        /// The 32-bit PAL version, most significant byte first, e.g. 0x03170A18 gives "3.23.10.24".
        /// </summary>
        private string PalVersion(CutLincVars link)
        {
            // BitConverter gives the bytes in machine order, so on a little-endian host b[3] is
            // the top byte.
            var b = BitConverter.GetBytes((uint)link.Data);
            return $"{b[3]}.{b[2]}.{b[1]}.{b[0]}";
        }

        /// <summary>
        /// The 64-bit application version as four 16-bit words, most significant first, e.g.
        /// 0x0001000200030004 gives "1.2.3.4". No node reporting gives "0.0.0.0".
        /// </summary>
        private string AppVersion(CutLincVars link)
        {
            ulong v = (ulong)link.Data;
            // Each shift and mask keeps one 16-bit word, e.g. (v >> 48) & 0xFFFF takes the top
            // word.
            return $"{(v >> 48) & 0xFFFF}.{(v >> 32) & 0xFFFF}.{(v >> 16) & 0xFFFF}.{v & 0xFFFF}";
        }
        #endregion
    }
}
