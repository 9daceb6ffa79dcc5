/*
 * Holds per-torch state for one group: a fixed table of named links, each tied to a PAL object
 * (FLPS, FLGC, GHMI or APC), an address and a value type, kept both as a list and as a dictionary
 * keyed by a QuickLink built from object and address. It also holds flags, chart records and the
 * gas types captured when a purge callback fires. The public constructor builds the table,
 * registers that purge callback on the Coos instance and then indexes every link. Many read-only
 * properties forward to Coos and its ChartManager, so each read reflects that object's current
 * values. Clone makes a second TorchData that shares the link table, the dictionary and Coos with
 * the source, then copies public writable property values across by reflection.
 */
using System;
using System.Collections.Generic;
using GarraRen;
using ZalteNex;

namespace CLClient
{
    /// <summary>
    /// Implements ICloneable, so Clone returns object and callers cast the result back to
    /// TorchData.
    /// </summary>
    public class TorchData: ICloneable
    {
        /// <summary>
        /// Scratch value: the indexing loop in the public constructor replaces it once per link to
        /// compute that link's key, so afterwards it holds the QuickLink of the last link added.
        /// </summary>
        private QuickLink ql = new QuickLink();
        /// <summary>
        /// Ordered list of every link the public constructor defines; the indexing loop reads each
        /// entry's name, palType and address.
        /// </summary>
        internal List<CutLincVars> links = new List<CutLincVars>();
        /// <summary>
        /// Holds the same CutLincVars objects as links, keyed by the QLKey of a QuickLink made from
        /// each link's palType and address, so a lookup by PAL object and address needs no scan of
        /// the list.
        /// </summary>
        internal Dictionary<uint, CutLincVars> dictQuickLinks = new Dictionary<uint, CutLincVars>();
        /// <summary>
        /// One name per link, in list order; names repeat (PlasmaSetpoint exists for both FLGC and
        /// APC), so this is not a set of unique names.
        /// </summary>
        internal List<string> foundKeys = new List<string>();
        private EnumBusModes busMode = EnumBusModes.CL_BM_NONOP;
        /// <summary>
        /// Assigned once in the public constructor after the links are built; every link receives
        /// the constructor argument directly, so the late assignment does not change them.
        /// </summary>
        public readonly byte group;
        /// <summary>
        /// These four stay NONE until PurgeInProgressActionHandler receives false, so a comparison
        /// made before that runs against NONE cast to int.
        /// </summary>
        internal InputGases PurgedCuttingPlasmaGasType { get; set; } = InputGases.NONE;
        internal InputGases PurgedCuttingShieldGasType { get; set; } = InputGases.NONE;
        internal InputGases PurgedMarkingPlasmaGasType { get; set; } = InputGases.NONE;
        internal InputGases PurgedMarkingShieldGasType { get; set; } = InputGases.NONE;
        /// <summary>
        /// The field initializer runs before any constructor body, which is why the public
        /// constructor can attach PurgeInProgressAction to this instance; Clone later replaces the
        /// clone's fresh instance with the source's.
        /// </summary>
        internal CuttingOfficerOftheSystem Coos { get; set; } = new CuttingOfficerOftheSystem();
        /// <summary>
        /// The copy constructor shares links, dictQuickLinks and foundKeys by reference, so adding
        /// to Links through either object changes both.
        /// </summary>
        public object Clone()
        {
            TorchData clone = new TorchData(this);
            // GetProperties() with no flags returns only public properties, so the internal Coos
            // and the four Purged* gas types are copied here. Coos is shared by reference, with its
            // existing PurgeInProgressAction. FoundRecordAction is not copied.
            clone.Coos = this.Coos;
            // The handler on the shared Coos is still bound to the source, so a later purge
            // callback updates only the source's Purged fields; the clone keeps the values copied
            // here.
            clone.PurgedCuttingPlasmaGasType = this.PurgedCuttingPlasmaGasType;
            clone.PurgedCuttingShieldGasType = this.PurgedCuttingShieldGasType;
            clone.PurgedMarkingPlasmaGasType = this.PurgedMarkingPlasmaGasType;
            clone.PurgedMarkingShieldGasType = this.PurgedMarkingShieldGasType;
            foreach (var prop in typeof(TorchData).GetProperties())
            {
                // Expression-bodied properties such as Links, ReleasedCharts and StartProhibited
                // have no setter and are skipped. PurgeProhibited does have one, so copying it
                // writes into the Coos the clone shares with the source.
                if (!prop.CanWrite)
                    continue;
                // GetValue boxes value types, so bool and TimeSpan values are copied, while any
                // reference-typed value ends up held by both objects.
                prop.SetValue(clone, prop.GetValue(this));
            }
            return clone;
        }

        // attempt to support selective replace
        public List<CutLincVars> Links => this.links;
        /// <summary>
        /// Links and DictQuickLinks return the live collections, not copies, so changes made by
        /// callers reach every clone sharing them.
        /// </summary>
        public Dictionary<uint, CutLincVars> DictQuickLinks => this.dictQuickLinks;
        public bool FLGCIsFlashing { get; set; } 
        public bool APCIsFlashing { get; set; } 
        public bool PressuresOverridden {get; set;}
        public bool GasOn { get; set; }
        public bool APCOn { get; set; }
        public bool HasAdvPierceData { get; set; }
        public TimeSpan PlasmaOnTimeSpan {get; set;}
        internal Action<ChartCutRecord, ChartMarkRecord, string, string, bool> FoundRecordAction { get; set; }
        /// <summary>
        /// These getters dereference Coos and Coos.ChartManager on each access, so after Clone the
        /// source and the clone report the same values.
        /// </summary>
        public ReleasedCharts ReleasedCharts => Coos.ChartManager.ReleasedCharts;
        public INLET_LED_FLAGS InletOOB => Coos.InletOOBs;
        public bool StartProhibited =>  Coos.StartProhibited;
        /// <summary>
        /// Writes go straight to Coos; this object keeps no value of its own, so setting it on a
        /// clone also changes the source.
        /// </summary>
        public bool PurgeProhibited {get=> Coos.PurgeProhibited; set {Coos.PurgeProhibited = value;}}
        public int PurgeCycles =>  Coos.PurgeCycles;
        /// <summary>
        /// Started with empty ChartHeaders by the public constructor so readers get an object
        /// rather than null; the copy constructor takes the source's records.
        /// </summary>
        public ChartCutRecord CurrentCCR {get; internal set;}
        public ChartMarkRecord CurrentCMR { get; internal set; }
        public string CutThickness {get; internal set;}
        public string MarkThickness {get; internal set;}
        public bool IsMetric {get; internal set;}
        public ulong[] FLPSErrors => Coos.FL3HDErrros;

        public bool ForceCoolerOn => Coos.FCO;
        /// <summary>
        /// Each read builds a new delegate bound to whatever Coos.ChartManager is at that moment,
        /// so a delegate a caller keeps goes on using that ChartManager even if Coos is replaced
        /// later.
        /// </summary>
        public Func<string, string> ToMm => new Func<string, string>(Coos.ChartManager.ToMm);
        public Func<string, string> ToInch => new Func<string, string>(Coos.ChartManager.ToInch);
        public Func<string, string> ToPsi => new Func<string, string>(Coos.ChartManager.ToPSI);
        public Func<string, string> ToBar => new Func<string, string>(Coos.ChartManager.ToBar);

        /// <summary>
        /// Registered on Coos.PurgeInProgressAction by the public constructor; on false it
        /// snapshots the cutting and marking plasma and shield gas types from Coos.ThisWatch,
        /// casting their numeric values to InputGases, and on true it does nothing.
        /// </summary>
        private void PurgeInProgressActionHandler(bool obj)
        {
            if (obj == false)
            {
                PurgedCuttingPlasmaGasType = (InputGases)Coos.ThisWatch.CuttingGasTypes.PlasmaGasType;
                PurgedCuttingShieldGasType = (InputGases)Coos.ThisWatch.CuttingGasTypes.ShieldGasType;
                PurgedMarkingPlasmaGasType = (InputGases)Coos.ThisWatch.MarkingGasTypes.PlasmaGasType;
                PurgedMarkingShieldGasType = (InputGases)Coos.ThisWatch.MarkingGasTypes.ShieldGasType;
                // Each line logs the name directly followed by the stored value, then a colon and
                // the value read again from ThisWatch; the second read comes after the assignment,
                // so the two differ only if ThisWatch changed in between.
                Console.WriteLine($"PurgedCuttingPlasmaGasType" +
                    $"{PurgedCuttingPlasmaGasType}:{((InputGases)Coos.ThisWatch.CuttingGasTypes.PlasmaGasType)}");
                Console.WriteLine($"PurgedCuttingShieldGasType" +
                    $"{PurgedCuttingShieldGasType}:{((InputGases)Coos.ThisWatch.CuttingGasTypes.ShieldGasType)}");
                Console.WriteLine($"PurgedMarkingPlasmaGasType" +
                    $"{PurgedMarkingPlasmaGasType}:{((InputGases)Coos.ThisWatch.MarkingGasTypes.PlasmaGasType)}");
                Console.WriteLine($"PurgedMarkingShieldGasType" +
                    $"{PurgedMarkingShieldGasType}:{((InputGases)Coos.ThisWatch.MarkingGasTypes.ShieldGasType)}");
            }
        }

        /// <summary>
        /// True as soon as any one of the four stored gas types differs from the matching
        /// shadow-copy field, compared as ints; for example a stored cutting plasma of NONE against
        /// a shadow value naming another gas gives true.
        /// </summary>
        internal bool DifferentPurgedGasses(COOSWatchLog.ShadowCopy sc)
        {
            if ((int)PurgedCuttingPlasmaGasType != sc.CuttingGasTypes.PlasmaGasType ||
                (int)PurgedCuttingShieldGasType != sc.CuttingGasTypes.ShieldGasType ||
                (int)PurgedMarkingPlasmaGasType != sc.MarkingGasTypes.PlasmaGasType ||
                (int)PurgedMarkingShieldGasType != sc.MarkingGasTypes.ShieldGasType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Exact negation of DifferentPurgedGasses: the same four comparisons, returning true only
        /// when all four match.
        /// </summary>
        internal bool SamePurgedGasses(COOSWatchLog.ShadowCopy sc)
        {
            if ((int)PurgedCuttingPlasmaGasType != sc.CuttingGasTypes.PlasmaGasType ||
                (int)PurgedCuttingShieldGasType != sc.CuttingGasTypes.ShieldGasType ||
                (int)PurgedMarkingPlasmaGasType != sc.MarkingGasTypes.PlasmaGasType ||
                (int)PurgedMarkingShieldGasType != sc.MarkingGasTypes.ShieldGasType)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the full link table for this group, then indexes it; every link gets the same
        /// group value.
        /// </summary>
        public TorchData(byte group)
        {
            CurrentCCR = new ChartCutRecord(new ChartHeaders());
            CurrentCMR = new ChartMarkRecord(new ChartHeaders());
            // The handler is bound to this instance, so any object that later shares this Coos, as
            // clones do, triggers it on this object rather than on itself.
            Coos.PurgeInProgressAction = new Action<bool>(PurgeInProgressActionHandler);
            // Walks every PALOBJECTS value but adds the common set only for FLPS, FLGC, GHMI and
            // APC, twelve links each, each name prefixed with the enum name; for example FLGC
            // yields FLGC_AppVersion at address 3, typed ulong.
            foreach (TelbeRix.PALOBJECTS pals in Enum.GetValues(typeof(TelbeRix.PALOBJECTS)))
            {
                if (pals == TelbeRix.PALOBJECTS.FLPS || pals == TelbeRix.PALOBJECTS.FLGC || pals == TelbeRix.PALOBJECTS.GHMI || pals == TelbeRix.PALOBJECTS.APC)
                {
                    links.Add(new CutLincVars($"{pals.ToString()}_DevicePalID", pals, 0, typeof(byte), group));
                    links.Add(new CutLincVars($"{pals.ToString()}_PalVersion", pals, 1, typeof(uint), group));
                    links.Add(new CutLincVars($"{pals.ToString()}_AppVersion", pals, 3, typeof(ulong), group));

                    links.Add(new CutLincVars($"{pals.ToString()}_UpdateVersion", pals, 4, typeof(ulong), group));
                    links.Add(new CutLincVars($"{pals.ToString()}_UpdateStatus", pals, 5, typeof(byte), group));

                    links.Add(new CutLincVars($"{pals.ToString()}_BusMode", pals, 27, typeof(sbyte), group));
                    links.Add(new CutLincVars($"{pals.ToString()}_Node", pals, 28, typeof(sbyte), group));
                    links.Add(new CutLincVars($"{pals.ToString()}_CurGroup", pals, 29, typeof(sbyte), group));
                    links.Add(new CutLincVars($"{pals.ToString()}_CurrentBusError", pals, 31, typeof(uint), group));
                    links.Add(new CutLincVars($"{pals.ToString()}_RtBaudRateMB", pals, 33, typeof(uint), group));
                    links.Add(new CutLincVars($"{pals.ToString()}_DisconnectCount", pals, 34, typeof(byte), group));
                    links.Add(new CutLincVars($"{pals.ToString()}_AppError", pals, 49, typeof(ulong), group));
                }
            }
            this.group = group;

            // Device-specific links follow, in a fixed order that also becomes the order of Links
            // and foundKeys.
            links.Add(new CutLincVars("RemotePowerRequest", TelbeRix.PALOBJECTS.FLPS, 51, typeof(byte), group));
            links.Add(new CutLincVars("CurrentActualValue", TelbeRix.PALOBJECTS.FLPS, 52, typeof(uint), group));
            links.Add(new CutLincVars("ArcVoltageActualValue", TelbeRix.PALOBJECTS.FLPS, 53, typeof(uint), group));
            links.Add(new CutLincVars("PlasmaGasType", TelbeRix.PALOBJECTS.FLPS, 54, typeof(int), group));
            links.Add(new CutLincVars("ShieldGasType", TelbeRix.PALOBJECTS.FLPS, 55, typeof(int), group));
            links.Add(new CutLincVars("MarkPlasmaType", TelbeRix.PALOBJECTS.FLPS, 56, typeof(int), group));
            links.Add(new CutLincVars("MarkShieldType", TelbeRix.PALOBJECTS.FLPS, 57, typeof(int), group));
            links.Add(new CutLincVars("PrePostType", TelbeRix.PALOBJECTS.FLPS, 58, typeof(int), group));
            links.Add(new CutLincVars("N2InputPressure", TelbeRix.PALOBJECTS.FLPS, 59, typeof(byte), group));
            links.Add(new CutLincVars("O2InputPressure", TelbeRix.PALOBJECTS.FLPS, 60, typeof(byte), group));
            links.Add(new CutLincVars("H17InputPressure", TelbeRix.PALOBJECTS.FLPS, 61, typeof(byte), group));
            links.Add(new CutLincVars("AirInputPressure", TelbeRix.PALOBJECTS.FLPS, 62, typeof(byte), group));
            links.Add(new CutLincVars("ArInputPressure", TelbeRix.PALOBJECTS.FLPS, 63, typeof(byte), group));

            links.Add(new CutLincVars("Reserved6InputPressure", TelbeRix.PALOBJECTS.FLPS, 64, typeof(byte), group));
            links.Add(new CutLincVars("Reserved7InputPressure", TelbeRix.PALOBJECTS.FLPS, 65, typeof(byte), group));
            links.Add(new CutLincVars("Reserved8InputPressure", TelbeRix.PALOBJECTS.FLPS, 66, typeof(byte), group));
            links.Add(new CutLincVars("Reserved9InputPressure", TelbeRix.PALOBJECTS.FLPS, 67, typeof(byte), group));
            links.Add(new CutLincVars("Reserved10InputPressure", TelbeRix.PALOBJECTS.FLPS, 68, typeof(byte), group));

            links.Add(new CutLincVars("OutputOn", TelbeRix.PALOBJECTS.FLPS, 69, typeof(byte), group));
            links.Add(new CutLincVars("CoolantFlowRate", TelbeRix.PALOBJECTS.FLPS, 70, typeof(byte), group));
            links.Add(new CutLincVars("CoolantTemperature", TelbeRix.PALOBJECTS.FLPS, 71, typeof(sbyte), group));
            links.Add(new CutLincVars("ForceCoolerOn", TelbeRix.PALOBJECTS.FLPS, 72, typeof(byte), group));

            links.Add(new CutLincVars("CuttingMode", TelbeRix.PALOBJECTS.FLPS, 73, typeof(int), group));

            links.Add(new CutLincVars("CanHeartbeatDisable", TelbeRix.PALOBJECTS.FLPS, 74, typeof(UInt16), group));

            // The FLGC block begins here; its addresses start at 51, above those the common loop
            // uses for the same object.
            links.Add(new CutLincVars("PlasmaSetpoint", TelbeRix.PALOBJECTS.FLGC, 51, typeof(UInt16), group));
            links.Add(new CutLincVars("ShieldSetpoint", TelbeRix.PALOBJECTS.FLGC, 52, typeof(UInt16), group));
            links.Add(new CutLincVars("PreflowSetPoint", TelbeRix.PALOBJECTS.FLGC, 53, typeof(UInt16), group));
            links.Add(new CutLincVars("PostflowSetpoint", TelbeRix.PALOBJECTS.FLGC, 54, typeof(UInt16), group));
            links.Add(new CutLincVars("MarkPlasmaSetPoint", TelbeRix.PALOBJECTS.FLGC, 55, typeof(UInt16), group));
            links.Add(new CutLincVars("MarkShieldSetPoint", TelbeRix.PALOBJECTS.FLGC, 56, typeof(UInt16), group));

            links.Add(new CutLincVars("PlasmaActual", TelbeRix.PALOBJECTS.FLGC, 57, typeof(UInt16), group));
            links.Add(new CutLincVars("ShieldActual", TelbeRix.PALOBJECTS.FLGC, 58, typeof(UInt16), group));
            links.Add(new CutLincVars("obsoletePreflowActual", TelbeRix.PALOBJECTS.FLGC, 59, typeof(UInt16), group));
            links.Add(new CutLincVars("obsoletePostflowActual", TelbeRix.PALOBJECTS.FLGC, 60, typeof(UInt16), group));
            links.Add(new CutLincVars("MarkPlasmaActual", TelbeRix.PALOBJECTS.FLGC, 61, typeof(UInt16), group));
            links.Add(new CutLincVars("MarkShieldActual", TelbeRix.PALOBJECTS.FLGC, 62, typeof(UInt16), group));
            links.Add(new CutLincVars("obsoleteMuxValve", TelbeRix.PALOBJECTS.FLGC, 63, typeof(byte), group));
            links.Add(new CutLincVars("CurrentSetpoint", TelbeRix.PALOBJECTS.FLGC, 64, typeof(uint), group));
            links.Add(new CutLincVars("PilotCurrentSetpoint", TelbeRix.PALOBJECTS.FLGC, 65, typeof(uint), group));
            links.Add(new CutLincVars("EngageStart", TelbeRix.PALOBJECTS.FLGC, 66, typeof(uint), group));
            links.Add(new CutLincVars("TAC", TelbeRix.PALOBJECTS.FLGC, 67, typeof(uint), group));
            links.Add(new CutLincVars("PurgeTime", TelbeRix.PALOBJECTS.FLGC, 68, typeof(uint), group));
            links.Add(new CutLincVars("Process", TelbeRix.PALOBJECTS.FLGC, 69, typeof(UInt16), group));
            links.Add(new CutLincVars("obsoleteExecutionState", TelbeRix.PALOBJECTS.FLGC, 70, typeof(byte), group));
            links.Add(new CutLincVars("IHS_Enable", TelbeRix.PALOBJECTS.FLGC, 71, typeof(uint), group));
            links.Add(new CutLincVars("DI_Bank0", TelbeRix.PALOBJECTS.FLGC, 72, typeof(uint), group));

            links.Add(new CutLincVars("Stop", TelbeRix.PALOBJECTS.FLGC, 73, typeof(byte), group));

            links.Add(new CutLincVars("VA1", TelbeRix.PALOBJECTS.FLGC, 75, typeof(UInt16), group));
            links.Add(new CutLincVars("VA2", TelbeRix.PALOBJECTS.FLGC, 76, typeof(UInt16), group));
            links.Add(new CutLincVars("VA3", TelbeRix.PALOBJECTS.FLGC, 77, typeof(UInt16), group));
            links.Add(new CutLincVars("VA4", TelbeRix.PALOBJECTS.FLGC, 78, typeof(UInt16), group));

            links.Add(new CutLincVars("S2DT", TelbeRix.PALOBJECTS.FLGC, 79, typeof(UInt16), group));
            links.Add(new CutLincVars("S3DT", TelbeRix.PALOBJECTS.FLGC, 80, typeof(UInt16), group));

            links.Add(new CutLincVars("Vcc_Int", TelbeRix.PALOBJECTS.FLGC, 81, typeof(uint), group));
            links.Add(new CutLincVars("Vcc_IntMin", TelbeRix.PALOBJECTS.FLGC, 82, typeof(uint), group));
            links.Add(new CutLincVars("Vcc_IntMax", TelbeRix.PALOBJECTS.FLGC, 83, typeof(uint), group));
            links.Add(new CutLincVars("Vcc_Ddr", TelbeRix.PALOBJECTS.FLGC, 84, typeof(uint), group));
            links.Add(new CutLincVars("Vcc_DdrMin", TelbeRix.PALOBJECTS.FLGC, 85, typeof(uint), group));
            links.Add(new CutLincVars("Vcc_DdrMax", TelbeRix.PALOBJECTS.FLGC, 86, typeof(uint), group));
            links.Add(new CutLincVars("Vcc_Aux", TelbeRix.PALOBJECTS.FLGC, 87, typeof(uint), group));
            links.Add(new CutLincVars("Vcc_AuxMin", TelbeRix.PALOBJECTS.FLGC, 88, typeof(uint), group));
            links.Add(new CutLincVars("Vcc_AuxMax", TelbeRix.PALOBJECTS.FLGC, 89, typeof(uint), group));
            links.Add(new CutLincVars("CoreTemp", TelbeRix.PALOBJECTS.FLGC, 90, typeof(uint), group));
            links.Add(new CutLincVars("CoreTemp_Min", TelbeRix.PALOBJECTS.FLGC, 91, typeof(uint), group));
            links.Add(new CutLincVars("CoreTemp_Max", TelbeRix.PALOBJECTS.FLGC, 92, typeof(uint), group));

            links.Add(new CutLincVars("IsPlasmaOn", TelbeRix.PALOBJECTS.FLGC, 93, typeof(byte), group));
            links.Add(new CutLincVars("ActualArcCurrent ", TelbeRix.PALOBJECTS.FLGC, 94, typeof(uint), group));
            links.Add(new CutLincVars("AcutalArcVoltage", TelbeRix.PALOBJECTS.FLGC, 95, typeof(uint), group));

            // CuttingMode is also defined for FLPS at 73; the two share a name but differ in PAL
            // object and address.
            links.Add(new CutLincVars("CuttingMode", TelbeRix.PALOBJECTS.FLGC, 96, typeof(int), group));
            links.Add(new CutLincVars("StartProhibited", TelbeRix.PALOBJECTS.FLGC, 97, typeof(sbyte), group));
            links.Add(new CutLincVars("TestChannelSelect", TelbeRix.PALOBJECTS.FLGC, 98, typeof(int), group));
            links.Add(new CutLincVars("TestChannelRegEngage", TelbeRix.PALOBJECTS.FLGC, 99, typeof(uint), group));
            links.Add(new CutLincVars("ShieldType", TelbeRix.PALOBJECTS.FLGC, 112, typeof(int), group));
            // Address 2 lies between FLGC_PalVersion at 1 and FLGC_AppVersion at 3 from the common
            // loop, so it does not overlap them.
            links.Add(new CutLincVars("StartProhibited_V", TelbeRix.PALOBJECTS.FLGC, 2, typeof(UInt16), group));

            // new vars Tue Oct 11, 2022

            links.Add(new CutLincVars("BoostCurrentSetpoint", TelbeRix.PALOBJECTS.FLGC, 100, typeof(uint), group));
            links.Add(new CutLincVars("BoostCurrentHold", TelbeRix.PALOBJECTS.FLGC, 101, typeof(uint), group));
            links.Add(new CutLincVars("BoostM", TelbeRix.PALOBJECTS.FLGC, 102, typeof(uint), group));
            links.Add(new CutLincVars("BoostShieldSetpoint", TelbeRix.PALOBJECTS.FLGC, 103, typeof(UInt16), group));
            links.Add(new CutLincVars("BoostShieldHoldTime", TelbeRix.PALOBJECTS.FLGC, 104, typeof(uint), group));
            // Second BoostShieldHoldTime, at 105 and typed UInt16; a search of Links or foundKeys
            // by name meets the entry at 104 first.
            links.Add(new CutLincVars("BoostShieldHoldTime", TelbeRix.PALOBJECTS.FLGC, 105, typeof(UInt16), group));
            links.Add(new CutLincVars("BoostPlasmaHoldTime", TelbeRix.PALOBJECTS.FLGC, 106, typeof(uint), group));
            links.Add(new CutLincVars("ArcHEnable", TelbeRix.PALOBJECTS.FLGC, 113, typeof(uint), group));
            links.Add(new CutLincVars("ArcHoldTimeToStart", TelbeRix.PALOBJECTS.FLGC, 114, typeof(uint), group));
            links.Add(new CutLincVars("AutoCTPEnable", TelbeRix.PALOBJECTS.FLGC, 115, typeof(uint), group));
            links.Add(new CutLincVars("InvertCTP", TelbeRix.PALOBJECTS.FLGC, 116, typeof(uint), group));
            links.Add(new CutLincVars("InvertTAC", TelbeRix.PALOBJECTS.FLGC, 117, typeof(uint), group));
            links.Add(new CutLincVars("StopCut", TelbeRix.PALOBJECTS.FLGC, 118, typeof(uint), group));
            links.Add(new CutLincVars("TorchAccloX", TelbeRix.PALOBJECTS.FLGC, 119, typeof(Int32), group));
            links.Add(new CutLincVars("TorchAccloY", TelbeRix.PALOBJECTS.FLGC, 120, typeof(Int32), group));
            links.Add(new CutLincVars("TorchAccloZ", TelbeRix.PALOBJECTS.FLGC, 121, typeof(Int32), group));
            links.Add(new CutLincVars("TorchGyroX", TelbeRix.PALOBJECTS.FLGC, 122, typeof(Int32), group));
            links.Add(new CutLincVars("TorchGyroY", TelbeRix.PALOBJECTS.FLGC, 123, typeof(Int32), group));
            links.Add(new CutLincVars("TorchGyroZ", TelbeRix.PALOBJECTS.FLGC, 124, typeof(Int32), group));
            links.Add(new CutLincVars("TorchTemp", TelbeRix.PALOBJECTS.FLGC, 125, typeof(Int32), group));
            links.Add(new CutLincVars("TorchCollision", TelbeRix.PALOBJECTS.FLGC, 126, typeof(uint), group));

            // RUNTIME ADJUSTABLE NON-INTERLOCK FLGC ADDITIONAL CHAMBER SETUP
            links.Add(new CutLincVars("FLGCAddChargeTime",TelbeRix.PALOBJECTS.FLGC,107,typeof(uint),group));
            links.Add(new CutLincVars("FLGCAddDispPress",TelbeRix.PALOBJECTS.FLGC,108,typeof(UInt16),group));
            links.Add(new CutLincVars("FLGCAddDispTime",TelbeRix.PALOBJECTS.FLGC,109,typeof(uint),group));
            links.Add(new CutLincVars("FLGCCurtPiercePress",TelbeRix.PALOBJECTS.FLGC,110,typeof(UInt16),group));
            links.Add(new CutLincVars("FLGCCurtPierceTime",TelbeRix.PALOBJECTS.FLGC,111,typeof(uint),group));
            // This link, its APC twin and the GHMI PowerType, Flavm and UsingAPC links are the
            // ones that pass a sixth argument to CutLincVars.
            links.Add(new CutLincVars("APCEnableDispense",TelbeRix.PALOBJECTS.FLGC,130,typeof(uint),group, TelbeRix.FLGCProduct.APCDisableDispense_U32));

            // ADDITIONAL CHAMBER SETUP HMI COMM (RO)
            links.Add(new CutLincVars("PlasmaSetpoint",TelbeRix.PALOBJECTS.APC,51,typeof(UInt16),group));
            links.Add(new CutLincVars("ApcAddChargeTime",TelbeRix.PALOBJECTS.APC,107,typeof(uint),group));
            links.Add(new CutLincVars("ApcAddDispPress",TelbeRix.PALOBJECTS.APC,108,typeof(UInt16),group));
            links.Add(new CutLincVars("ApcAddDispTime",TelbeRix.PALOBJECTS.APC,109,typeof(uint),group));
            links.Add(new CutLincVars("ApcCurtPiercePress",TelbeRix.PALOBJECTS.APC,110,typeof(UInt16),group));
            links.Add(new CutLincVars("ApcCurtPierceTime",TelbeRix.PALOBJECTS.APC,111,typeof(uint),group));

            // APC PAGE
            links.Add(new CutLincVars("Apc_Bank0",TelbeRix.PALOBJECTS.APC,72,typeof(uint),group));
            links.Add(new CutLincVars("ApcShieldType",TelbeRix.PALOBJECTS.APC,112,typeof(int),group));
            links.Add(new CutLincVars("ApcPurgeTime",TelbeRix.PALOBJECTS.APC,68,typeof(uint),group));
            links.Add(new CutLincVars("ApcSsieldSetpoint",TelbeRix.PALOBJECTS.APC,52,typeof(UInt16),group));
            links.Add(new CutLincVars("ApcVA0",TelbeRix.PALOBJECTS.APC,74,typeof(UInt16),group));
            links.Add(new CutLincVars("ApcVA1",TelbeRix.PALOBJECTS.APC,75,typeof(UInt16),group));
            links.Add(new CutLincVars("APCVA2",TelbeRix.PALOBJECTS.APC,76,typeof(UInt16),group));
            links.Add(new CutLincVars("APCVA3",TelbeRix.PALOBJECTS.APC,77,typeof(UInt16),group));
            links.Add(new CutLincVars("ApcVA4",TelbeRix.PALOBJECTS.APC,78,typeof(UInt16),group));
            links.Add(new CutLincVars("ApcS2DT",TelbeRix.PALOBJECTS.APC,79,typeof(UInt16),group));
            links.Add(new CutLincVars("ApcS3DT",TelbeRix.PALOBJECTS.APC,80,typeof(UInt16),group));
            // Same name and address as the FLGC entry above, only the PAL object differs.
            links.Add(new CutLincVars("APCEnableDispense",TelbeRix.PALOBJECTS.APC,130,typeof(uint),group, TelbeRix.FLGCProduct.APCDisableDispense_U32));

            // GHMI/CHARTS HMI
            links.Add(new CutLincVars("NodeUpdateAlert",TelbeRix.PALOBJECTS.GHMI,51,typeof(ulong),group));
            links.Add(new CutLincVars("LoadedChartsVersion",TelbeRix.PALOBJECTS.GHMI,52,typeof(UInt16),group));
            links.Add(new CutLincVars("LoadedChartsCode",TelbeRix.PALOBJECTS.GHMI,53,typeof(byte),group));
            // HMI Charts Control
            links.Add(new CutLincVars("SelectedUnits",TelbeRix.PALOBJECTS.GHMI,54,typeof(byte),group));
            links.Add(new CutLincVars("SelectedTorch",TelbeRix.PALOBJECTS.GHMI,55,typeof(byte),group));
            links.Add(new CutLincVars("SelectedFilter",TelbeRix.PALOBJECTS.GHMI,56,typeof(byte),group));
            links.Add(new CutLincVars("SelectedConsumable",TelbeRix.PALOBJECTS.GHMI,57,typeof(byte),group));
            links.Add(new CutLincVars("SelectedProcess",TelbeRix.PALOBJECTS.GHMI,58,typeof(byte),group));
            links.Add(new CutLincVars("SelectedMaterial",TelbeRix.PALOBJECTS.GHMI,59,typeof(byte),group));
            links.Add(new CutLincVars("SelectedThickness",TelbeRix.PALOBJECTS.GHMI,60,typeof(double),group));

            links.Add(new CutLincVars("SelectedCurrent",TelbeRix.PALOBJECTS.GHMI,61,typeof(uint),group));
            links.Add(new CutLincVars("SelectedLock",TelbeRix.PALOBJECTS.GHMI,62,typeof(byte),group));
            // HMI Supply Power Toggles
            links.Add(new CutLincVars("PowerTypeCG0",TelbeRix.PALOBJECTS.GHMI,63,typeof(byte),group,TelbeRix.GHMIProduct.PowerTypeCG0_U8));
            links.Add(new CutLincVars("PowerTypeCG1",TelbeRix.PALOBJECTS.GHMI,64,typeof(byte),group,TelbeRix.GHMIProduct.PowerTypeCG1_U8));
            links.Add(new CutLincVars("PowerTypeCG2",TelbeRix.PALOBJECTS.GHMI,65,typeof(byte),group,TelbeRix.GHMIProduct.PowerTypeCG2_U8));
            links.Add(new CutLincVars("PowerTypeCG3",TelbeRix.PALOBJECTS.GHMI,66,typeof(byte),group,TelbeRix.GHMIProduct.PowerTypeCG3_U8));

            // CUTTING DATA RECORD (Tue May 31, 2022)
            //Flavm
            links.Add(new CutLincVars("Flavm",TelbeRix.PALOBJECTS.GHMI,68,typeof(Int32),group,TelbeRix.GHMIProduct.Flavm_S32));
            // UsingAPC at 67 is added after Flavm at 68, so list order here does not follow
            // address order.
            links.Add(new CutLincVars("UsingAPC",TelbeRix.PALOBJECTS.GHMI,67,typeof(byte),group,TelbeRix.GHMIProduct.UsingAPC_U8));


            // REVIEW LINKS AGAINST QUICKLINKS

            foreach(var link in links)
            {
                // Runs after every Add above, so foundKeys and the dictionary cover all links
                // built here; anything added to Links later gets no key.
                foundKeys.Add(link.name);
                ql = new QuickLink(link.palType, link.address);
                // If two links yield the same QLKey, this throws ArgumentException and the
                // constructor fails partway.
                dictQuickLinks.Add(ql.QLKey, link);
            }
        }

        /// <summary>
        /// Used by Clone; it builds no links and attaches no purge handler, and its Coos is the
        /// fresh instance from the field initializer until Clone assigns the source's.
        /// </summary>
        internal TorchData(TorchData td)
        {
            this.group = td.group;
            // The references are copied, not the collections, so the clone and the source share
            // one link table, dictionary and name list.
            this.links = td.links;
            this.dictQuickLinks = td.dictQuickLinks;
            this.foundKeys = td.foundKeys;
            this.busMode = td.busMode;

            // The chart records are taken from the source here; Clone's reflection loop then
            // assigns them again along with the other writable properties.
            CurrentCCR = td.CurrentCCR;
            CurrentCMR = td.CurrentCMR;
        }
    }
}
