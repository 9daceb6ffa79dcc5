/*
 * A host-side model for four torch groups, each held in a TorchData entry, that talks to network
 * nodes through one AMachineInterface. The constructor attaches preprocess handlers to named
 * links, gives each group's Coos its callbacks, creates the interface, and then binds every link's
 * outbound send to a typed method. A chart selection reaches FoundRecordActionHandler, which
 * builds a ShadowCopy and passes it to SetupAll; SetupAll writes set points into the group's watch
 * log and sends frames to the nodes found in that cut group. Incoming values pass through typed
 * handlers into each group's quick-link dictionary, where the preprocess handlers react to errors,
 * versions, pressures and power state. Most outbound sends are gated on the group's RPR being ON,
 * and every error path ends in ProcessErrorFlags.
 */
using NordaRel;

using CutLincDiscovery;

using ZalteNex;

using TelbeRix;

using GarraRen;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CLClient
{
    public partial class AModel
    {
        /// <summary>
        /// The machine interface created in setupAMI. UnifyFLPS, getNodes, the send methods and
        /// every ami.Send call go through it, so none of them can run until the constructor has
        /// called setupAMI.
        /// </summary>
        internal AMachineInterface ami = null;
        /// <summary>
        /// One timestamp shared by all groups. ReceivedPlasmaState sets it when any group reports
        /// plasma on, and subtracts it from the current time when any group reports plasma off.
        /// </summary>
        internal DateTime PlasmaOnTime = new DateTime();
        /// <summary>
        /// Taken in FoundRecordActionHandler so that record pushes for different groups do not
        /// interleave while they build and apply a ShadowCopy.
        /// </summary>
        internal Object PushRecordAsyncLock = new Object();
        /// <summary>
        /// Optional log sink. Every caller uses ?.Invoke, so leaving it null turns logging off
        /// without errors.
        /// </summary>
        internal Action<string> ServiceLogAction;
        /// <summary>
        /// Raised by FoundNodeActionHandler each time the interface reports a found node; a null
        /// value is skipped.
        /// </summary>
        internal Action<CLDActivateNode> ActivateNode;
        /// <summary>
        /// The last bus mode reported. ModeChanegActionHandler compares each new mode against it,
        /// so the OP request burst fires only on the change into OP.
        /// </summary>
        internal EnumBusModes ClOpMode = EnumBusModes.CL_BM_NONOP;
        /// <summary>
        /// Overwritten by each error path in this class, so it holds only the most recent error,
        /// whichever group it came from.
        /// </summary>
        internal SystemErrorMsg CurrentError { get; set; } = new SystemErrorMsg();
        /// <summary>
        /// The marking state of the last record applied, kept in one field for all groups.
        /// FoundRecordActionHandler compares against it to detect a marking change.
        /// ShieldPresureSetup reads it to decide which shield link receives the H2O pressure.
        /// </summary>
        internal bool localMarking = false;
        /// <summary>
        /// Used only as a key builder through GetKey in ReceivedPowerType. setupData declares a
        /// local with the same name, and that local is the one used there.
        /// </summary>
        private QuickLink ql = new QuickLink();
        /// <summary>
        /// Sets the group loops in the constructor and in ProcessErrorFlags. The torchDataArray and
        /// OverridePlasmaType arrays each hold four entries to match it.
        /// </summary>
        public const int TORCH_GROUP_COUNT = 4;

        /// <summary>
        /// Forwards to the interface's mapping function. Incoming handlers map the object type
        /// through it before building a quick-link key. The send methods compare mapped node types
        /// against the requested one.
        /// </summary>
        Func<PALOBJECTS,PALOBJECTS> UnifyFLPS  => ami.UnifyFLPS;

        internal bool purgeProhibited = false;
        /// <summary>
        /// A one-shot plasma gas override per group. The COOS callback installed in SetupCOOS sets
        /// it. SendGasMuxTypes consumes it and resets the entry to NONE.
        /// </summary>
        internal InputGases[] OverridePlasmaType = new InputGases[] { InputGases.NONE, InputGases.NONE, InputGases.NONE, InputGases.NONE };

        /// <summary>
        /// Configure the front panel selected torch/gas console/power supply. [0 - 3]
        /// </summary>
        public byte SelectedTorch
        {
            // Indexes torchDataArray in UsingAPC and elsewhere, so callers must keep the value in
            // 0–3.
            get => selectedTorch;
            // previousTorch changes only when the value actually differs; writing the same group
            // again leaves it untouched.
            set { if (selectedTorch != value) { previousTorch = selectedTorch; selectedTorch = value; } }
        }

        /// <summary>
        /// Sent as a single byte to node 31 at address 56 each time SetupAll runs on a powered
        /// group. The default is '*'.
        /// </summary>
        public char CutSelectFilter { get; set; } = '*';

        /// <summary>
        /// Access an array of objects that designates 4 distinct torch location identifiers.
        /// </summary>
        public TorchData[] TorchArray => torchDataArray;

        /// <summary>
        /// Works on the currently selected torch only, not on a group passed by the caller.
        /// PurgeCuttingOnly, PurgeMarkingOnly and SetupAPC all read it this way, whatever group
        /// they are handling.
        /// </summary>
        public bool UsingAPC
        {
            get => torchDataArray[SelectedTorch].Coos.ChartManager.UsingAPC;
            // The setter does nothing when the value is unchanged, so repeated writes do not
            // rewrite the links.
            set
            {
                if (torchDataArray[SelectedTorch].Coos.ChartManager.UsingAPC != value)
                {
                    torchDataArray[SelectedTorch].Coos.ChartManager.UsingAPC = value;
                    // Mirrors the flag into GHMI link 67 as a byte: true writes 1, false writes 0.
                    // This link is updated whether or not the group is powered.
                    torchDataArray[SelectedTorch].dictQuickLinks[new QuickLink(PALOBJECTS.GHMI, 67).QLKey].Data = (Byte)(value ? 1 : 0);
                    // The APC and FLGC charge-time links at address 107 are touched only while the
                    // group is powered. When it is off, only the chart flag and the GHMI mirror
                    // change.
                    if (torchDataArray[SelectedTorch].Coos.RPR == PowerSupplyOnStates.ON)
                    {
                        if (value)
                        {
                            // Enabling copies the watch log's ApcAddChargeTime into both the APC
                            // and the FLGC link. Disabling writes 0U to both, so the links keep a
                            // UInt32 in either case.
                            torchDataArray[SelectedTorch].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 107).QLKey].Data = torchDataArray[SelectedTorch].Coos.ThisWatch.ApcAddChargeTime;
                            torchDataArray[SelectedTorch].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 107).QLKey].Data = torchDataArray[SelectedTorch].Coos.ThisWatch.ApcAddChargeTime;
                        }
                        else
                        {
                            torchDataArray[SelectedTorch].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 107).QLKey].Data = 0U;
                            torchDataArray[SelectedTorch].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 107).QLKey].Data = 0U;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any flag set here is skipped by ProcessErrorFlags, even when an error asks for it. With
        /// NONE, every requested action runs.
        /// </summary>
        public ClModelErrorFlags DeveloperIgnoreErrorRequest = ClModelErrorFlags.NONE;
        /// <summary>
        /// Receives each reported error together with its group index. MiErrorActionHandler passes
        /// 255 instead of a group.
        /// </summary>
        public Action<SystemErrorMsg, byte> ModelErrorAction { get; set; }
        /// <summary>
        /// Set from ClModelErrors.Instance in the constructor. Its dictionaries map error codes to
        /// the ClModelErrorFlags that ProcessErrorFlags acts on.
        /// </summary>
        public ClModelErrors ErrorActions { get; }
        /// <summary>
        /// Null until setupAMI copies ami.Request into the backing field.
        /// </summary>
        public Action<PALOBJECTS, UInt16, byte> Request => request;

        private Action<PALOBJECTS, UInt16, byte> request = null;

        /// <summary>
        /// Each TorchData is built with its own index 0–3. Every per-group method indexes this
        /// array directly, so a group value above 3 throws.
        /// </summary>
        private TorchData[] torchDataArray = new TorchData[] { new TorchData(0), new TorchData(1), new TorchData(2), new TorchData(3) };

        /// <summary>
        /// Holds 255 until the first selection change or record push assigns a real group index.
        /// </summary>
        private byte previousTorch = 255;
        private byte selectedTorch = 0;


        /// <summary>
        /// Keeps parameterless construction inside the class; other code must use the internal
        /// constructor, which wires everything.
        /// </summary>
        private  AModel() { }

        /// <summary>
        /// TaskScheduler specification is actually the Dispatching model.
        /// </summary>
        /// <param name="ts">TaskScheduler </param>
        /// <param name="serviceLogAction"> Auxillary service used in some child processing.</param>
        /// <param name="adapter"> Network adapter connections</param>
        internal AModel(TaskScheduler ts = null, Action<String> serviceLogAction = null, string adapter = "CutLinc", PALOBJECTS id = PALOBJECTS.GHMI) 
        {
            // The log sink is stored first because setupAMI passes ServiceHandler, which forwards
            // to it, into the interface.
            ServiceLogAction = serviceLogAction;
            ErrorActions = ClModelErrors.Instance;
            // Preprocess handlers and COOS callbacks are attached before setupAMI. setupAMI
            // creates the interface and sets Registered as its last step.
            setupData();
            SetupCOOS();
            setupAMI(ts, serviceLogAction, adapter, id);
            // Binds each link of each group to the send method that matches the link's declared
            // type. Example: a UInt16 link gets sendU16, which unboxes its object as UInt16. A
            // link whose type is none of the ten listed keeps whatever UpdateNetworkAction it
            // already had.
            for (int i = 0; i < TORCH_GROUP_COUNT; i++)
            {
                foreach (var link in torchDataArray[i].Links)
                {
                    if (link.type == typeof(byte))
                        link.UpdateNetworkAction = sendU8;
                    else if (link.type == typeof(sbyte))
                        link.UpdateNetworkAction = sendS8;
                    else if (link.type == typeof(UInt16))
                        link.UpdateNetworkAction = sendU16;
                    else if (link.type == typeof(Int16))
                        link.UpdateNetworkAction = sendS16;
                    else if (link.type == typeof(UInt32))
                        link.UpdateNetworkAction = sendU32;
                    else if (link.type == typeof(Int32))
                        link.UpdateNetworkAction = sendS32;
                    else if (link.type == typeof(UInt64))
                        link.UpdateNetworkAction = sendU64;
                    else if (link.type == typeof(Int64))
                        link.UpdateNetworkAction = sendS64;
                    else if (link.type == typeof(float))
                        link.UpdateNetworkAction = sendF32;
                    else if (link.type == typeof(double))
                        link.UpdateNetworkAction = sendF64;
                }
            }
        }

        /// <summary>
        /// Attaches the UI list handlers to one group's chart manager. The found-record callback is
        /// wrapped so FoundRecordActionHandler learns which group reported.
        /// </summary>
        public void InitializeCharts(int TorchGroup, 
                                       Action<List<string>> MaterialListHandler, 
                                       Action<List<string>,bool,List<char>> CurrentListHandeler,
                                       Action<List<string>> ThicknessListHandler, 
                                       Action<List<string>> UnitsListHandler,
                                       Action<List<string>> ConsumableTypeListHandler, 
                                       Action<List<string>> MarkingGasListHandler,
                                       Action<ChartCutRecord, ChartMarkRecord, string, string, bool> foundRecordHandler)
        {

            // The caller's record handler is stored on the group itself. FoundRecordActionHandler
            // invokes it only when this group is the selected torch. A TorchGroup outside 0–3
            // throws here, before the switch is reached.
            this.torchDataArray[TorchGroup].FoundRecordAction = foundRecordHandler;
            // The four cases differ only in the group number captured by the lambda and passed as
            // the last argument. Copy both numbers together when changing a case.
            switch (TorchGroup)
            {
                case 0:
                    torchDataArray[TorchGroup].Coos.ChartManager
                      .Initialize(MaterialListHandler,
                                    CurrentListHandeler,
                                    ThicknessListHandler,
                                    UnitsListHandler,
                                    ConsumableTypeListHandler,
                                    MarkingGasListHandler,
                                    (ccr,cmr,cutThickness,markThickness,metric)=> { FoundRecordActionHandler(ccr, cmr, cutThickness, markThickness, metric, 0); },0);
                    // The H2O history is set up after the chart manager is initialized, inside
                    // each case, so it runs only for groups 0–3.
                    torchDataArray[TorchGroup].Coos.SetupH2OHistroy();
                    break;
                case 1:
                    torchDataArray[TorchGroup].Coos.ChartManager
                      .Initialize(MaterialListHandler,
                                    CurrentListHandeler,
                                    ThicknessListHandler,
                                    UnitsListHandler,
                                    ConsumableTypeListHandler,
                                    MarkingGasListHandler,
                                    (ccr, cmr, cutThickness, markThickness, metric) => { FoundRecordActionHandler(ccr, cmr, cutThickness, markThickness, metric, 1); },1);
                    torchDataArray[TorchGroup].Coos.SetupH2OHistroy();
                    break;
                case 2:
                    torchDataArray[TorchGroup].Coos.ChartManager
                      .Initialize(MaterialListHandler,
                                    CurrentListHandeler,
                                    ThicknessListHandler,
                                    UnitsListHandler,
                                    ConsumableTypeListHandler,
                                    MarkingGasListHandler,
                                    (ccr, cmr, cutThickness, markThickness, metric) => { FoundRecordActionHandler(ccr, cmr, cutThickness, markThickness, metric, 2); },2);
                    torchDataArray[TorchGroup].Coos.SetupH2OHistroy();
                    break;
                case 3:
                    torchDataArray[TorchGroup].Coos.ChartManager
                      .Initialize(MaterialListHandler,
                                    CurrentListHandeler,
                                    ThicknessListHandler,
                                    UnitsListHandler,
                                    ConsumableTypeListHandler,
                                    MarkingGasListHandler,
                                    (ccr, cmr, cutThickness, markThickness, metric) => { FoundRecordActionHandler(ccr, cmr, cutThickness, markThickness, metric, 3); },3);
                    torchDataArray[TorchGroup].Coos.SetupH2OHistroy();
                    break;

            }

            // When the chart manager reports custom purge values, three log lines are written, the
            // middle one naming the group.
            if (torchDataArray[TorchGroup].Coos.ChartManager.UsingCustomPx)
            {
                ServiceLogAction?.Invoke("");
                ServiceLogAction?.Invoke($"Torch Group {TorchGroup}, is using modified purge values.");
                ServiceLogAction?.Invoke("");
            }

           


        }

        /// <summary>
        /// Writes the mode into the group's Coos and watch log even when the group is unpowered. It
        /// then sends the mode to every power supply at address 73 and every FLGC at address 96.
        /// </summary>
        public bool SetCuttingMode(CL_CUTTING_MODE mode, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.MaterialProcess = mode;
            torchDataArray[group].Coos.ThisWatch.CutMode = (int)mode;
            // Power supplies are gathered from the FL300, FL170 and FL450 lists, so a group may
            // have several.
            List<byte> lnodes = GetAllPowerSupplies(group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<int>()
                {
                    node = item,
                    address = 73,
                    ilk = ENUM_ILK.CL_TS32_FRAME,
                    data = (int)mode
                };
                // Frames are sent only while RPR is ON. The return value is true if at least one
                // frame went out, and false with no nodes or no power, even though local state has
                // already changed.
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<int>()
                {
                    node = item,
                    address = 96,
                    ilk = ENUM_ILK.CL_TS32_FRAME,
                    data = (int)mode
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the result of SetPlasmaPressure alone; the postflow result is discarded. An
        /// unpowered group returns false and touches nothing.
        /// </summary>
        public bool OverridePlasmaPressure(double pressure, byte group = 0)
        {
            return new Func<double, bool>((p) =>
            {
                bool retVal = true;
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    // Marking the pressures as overridden makes the next FoundRecordActionHandler
                    // call re-apply its record, even when the record is unchanged, instead of
                    // taking the early return.
                    torchDataArray[group].PressuresOverridden = true;
                    // Both set points are range-checked to 0–150 inside the setters. A value of
                    // 160 returns false and leaves the watch log unchanged.
                    retVal = SetPlasmaPressure(p, group);
                    SetPostflowPressure(p, group);
                }
                else retVal = false;
                return retVal;
            }).Invoke(pressure);
        }

        /// <summary>
        /// The lambda takes the group as its own argument, and the final call passes the method's
        /// group through.
        /// </summary>
        public bool OverrideShieldPressure(double pressure, byte group = 0)
        {
            var func = new Func<double, byte, bool>((p, g) =>
            {
                bool retVal = true;
                // Nothing is written while the group is unpowered, and false is returned. When
                // powered, true is returned whatever ShieldPresureSetup reports.
                if (torchDataArray[g].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ServiceLogAction?.Invoke("Push Overrides");
                    torchDataArray[g].PressuresOverridden = true;
                    // The cast unboxes the link's object, so the link must hold a boxed int, as
                    // SetupAll writes it. A value of 1 selects the H2O branch of
                    // ShieldPresureSetup.
                    var h2oSelected = ((int)torchDataArray[g].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 112).QLKey].Data == 1);
                    // Convert.ToUInt16 rounds a double to the nearest integer, with halves going
                    // to even, and throws for values below 0 or above 65535. Example: 40.5 becomes
                    // 40 and 41.5 becomes 42.
                    ShieldPresureSetup(h2oSelected, Convert.ToUInt16(p), g);
                }
                else retVal = false;
                return retVal;
            });
            return func(pressure, (byte)group);
        }

        /// <summary>
        /// Picks one of three routes for shield pressure. Without H2O, the pressure goes to the
        /// FLGC through SetShieldPressure and the APC link 51 is zeroed. With H2O, the FLGC link 52
        /// and APC link 51 divide the pressure according to localMarking.
        /// </summary>
        bool ShieldPresureSetup(bool h2o, ushort pressure, byte group)
        {
            bool retVal = true;
            if (!h2o)
            {
                // Only this branch can return false, through the 0–150 range check or a send gate.
                // The H2O branches write links and return true.
                retVal = SetShieldPressure(pressure, group);
                torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 51).QLKey].Data = (ushort)0;
            }
            else
            {
                // With H2O while marking, the FLGC link carries the pressure and the APC link gets
                // 0. While cutting it is the other way round.
                if (localMarking)
                {
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 52).QLKey].Data = pressure;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 51).QLKey].Data = (ushort)0;
                }
                else
                {
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 52).QLKey].Data = (ushort)0;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 51).QLKey].Data = pressure;
                }
            }
            return retVal;
        }

        /// <summary>
        /// This call will activate the VENT function and an Hydrogen charge before the natural sequence of the machine.
        /// </summary>
        public bool Purge(byte time, byte group = 0)
        {
            bool success = false;
            // Three checks must pass in order: the group has a current cut record, start is not
            // prohibited, and no purge cycles are running. Failing any of them returns false
            // without sending.
            if (torchDataArray[group].CurrentCCR != null)
            {
                if (!torchDataArray[group].StartProhibited)
                {
                    if (torchDataArray[group].Coos.PurgeCycles == 0)
                    {
                        // The time is ORed into the low bits of the purge word. Example: time 20
                        // gives 0x00050014, which privatePurge later splits into upper bits
                        // 0x00050000 and a low word of 20.
                        success = privatePurge(0x00050000U | time, group);
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Runs only while the group's ROO is true, which ReceivedBank0 keeps in step with the
        /// bank-0 gas bit. It returns false on every path, so callers cannot tell from the result
        /// whether a purge started.
        /// </summary>
        internal bool PurgeCuttingOnly(byte time, byte group = 0)
        {
            bool retVal = false;
            if (torchDataArray[group].Coos.ROO)
            {
                // The unboxing cast needs the FLGC link 112 to hold a boxed int. A value of 1
                // takes the H2O route, which uses the caller's time.
                var value = (int)torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 112).QLKey].Data;
                if  (value == 1) {
                    if (!torchDataArray[group].StartProhibited)
                    {
                        if (torchDataArray[group].CurrentCMR != null)
                        {
                            if (torchDataArray[group].Coos.PurgeCycles == 0)
                            {
                                torchDataArray[group].Coos.purgeCutting(time);
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise a purge happens only when the selected torch uses the APC. It uses
                    // the Coos H2O_PURGE value cast to byte and ignores the time argument.
                    if (UsingAPC)
                    {
                        if (!torchDataArray[group].StartProhibited)
                        {
                            if (torchDataArray[group].CurrentCMR != null)
                            {
                                if (torchDataArray[group].Coos.PurgeCycles == 0)
                                {
                                    torchDataArray[group].Coos.purgeCutting((byte)torchDataArray[group].Coos.H2O_PURGE);
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Runs only while ROO is true. It forces a marking purge using the Coos CONST_PURGE_TIME;
        /// the time argument is not read on either path.
        /// </summary>
        internal bool PurgeMarkingOnly(byte time, byte group = 0)
        {
            bool retVal = false;
            if (torchDataArray[group].Coos.ROO)
            {
                // Any skip state other than NO_PURGE_PASSED allows the purge. The skip control is
                // set to FORCE_PURGE just before purgeMarking is called.
                if (torchDataArray[group].Coos.MarkingSkipControl != CuttingOfficerOftheSystem.MarkingPurgeSkipControl.NO_PURGE_PASSED)
                {
                    if (!torchDataArray[group].StartProhibited)
                    {
                        if (torchDataArray[group].CurrentCMR != null)
                        {
                            if (torchDataArray[group].Coos.PurgeCycles == 0)
                            {
                                torchDataArray[group].Coos.MarkingSkipControl = CuttingOfficerOftheSystem.MarkingPurgeSkipControl.FORCE_PURGE;
                                torchDataArray[group].Coos.purgeMarking((byte)torchDataArray[group].Coos.CONST_PURGE_TIME);
                            }
                        }
                    }
                }
                else if(UsingAPC)
                {
                    // Reached only in the NO_PURGE_PASSED state while the selected torch uses the
                    // APC. The purge length then comes from H2O_PURGE.
                    if (!torchDataArray[group].StartProhibited)
                    {
                        if (torchDataArray[group].CurrentCMR != null)
                        {
                            if (torchDataArray[group].Coos.PurgeCycles == 0)
                            {
                                torchDataArray[group].Coos.MarkingSkipControl = CuttingOfficerOftheSystem.MarkingPurgeSkipControl.FORCE_PURGE;
                                torchDataArray[group].Coos.purgeMarking((byte)torchDataArray[group].Coos.H2O_PURGE);
                            }
                        }
                    }
                }
            }
            return retVal;
        }


        /// <summary>
        /// Impacts the VENT behaviour of the system.
        /// </summary>
        /// <returns>true if the purge sequence was triggered.</returns>
        public bool Purge(byte group = 0)
        {
            bool success = false;
            // Checks the group's PurgeProhibited flag, not the StartProhibited flag used by the
            // timed overload. SetRemoteOnOff clears this flag when power is switched on.
            if (torchDataArray[group].CurrentCCR != null)
            {
                if (!torchDataArray[group].PurgeProhibited)
                {
                    // True is returned as soon as ForcePurgeIfOn has been called, whatever that
                    // call does with the group's current state.
                    torchDataArray[group].Coos.ForcePurgeIfOn();
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Prohibits starting a cut. 
        /// This does not affect a machine already in a cut sequence.
        /// </summary>
        public bool ProhibitStart(bool prohibit, byte group= 0)
        {
            // Unlike most senders here, this one does not check RPR. Both frames go to every FLGC
            // and APC node of the group even while it is unpowered.
            bool retVal = false;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            lnodes.AddRange(getNodes(PALOBJECTS.APC, group));
            // Each node gets two frames in a fixed order: the value 97 at address 2, then a signed
            // byte at address 97. The second frame carries 0x00 when prohibiting and 0x5A when
            // allowing.
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<ushort>()
                {
                    node = item,
                    address = 2,
                    ilk = ENUM_ILK.CL_TS8_FRAME,
                    data = (ushort)97
                };
                ami.Send(data);
                var data2 = new AbstractPalData<sbyte>()
                {
                    node = item,
                    address = 97,
                    ilk = ENUM_ILK.CL_TS8_FRAME,
                    data = (sbyte)(prohibit ? 0x00 : 0x5A)
                };
                ami.Send(data2);
                retVal = true;
            }
            // True when at least one FLGC or APC node exists in the group, and false for an empty
            // group.
            return retVal;
        }

        /// <summary>
        /// If an active purge sequence, discontinues the sequence and stops the process by trying to SHUTDOWN Cooling and Plasma Cutting.
        /// </summary>
        /// <returns>true if  active purge sequence is stopped.</returns>
        public bool StopProcess(byte group = 0)
        {
            // Sends the byte 1 to address 73 on every FLGC and APC node while the group is
            // powered. It returns false when the group is unpowered or has no nodes.
            bool retVal = false;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            lnodes.AddRange(getNodes(PALOBJECTS.APC, group));
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<byte>()
                {
                    node = item,
                    address = 73,
                    ilk = ENUM_ILK.CL_TU8_FRAME,
                    data = 1
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// isOn = 2 is ignored entirely and returns false. Any other byte is sent to every power
        /// supply without an RPR check, because this call is what changes RPR.
        /// </summary>
        public bool SetRemoteOnOff(byte isOn, byte group = 0)
        {
            bool retVal = false;
            if (isOn != 2)
            {
                // Switching on (1) also clears the group's PurgeProhibited flag, so the untimed
                // Purge can run again.
                if (isOn == 1)
                {
                    torchDataArray[group].PurgeProhibited = false;
                }
                var lnodes = GetAllPowerSupplies(group);
                foreach (var item in lnodes)
                {
                    var data = new AbstractPalData<byte>()
                    {
                        node = item,
                        address = 51,
                        ilk = ENUM_ILK.CL_TU8_FRAME,
                        data = isOn
                    };
                    ami.Send(data);
                    retVal = true;
                }
                // RPR takes the raw byte as a PowerSupplyOnStates, even when no power supply was
                // found. This gates every later send for the group.
                torchDataArray[group].Coos.RPR = (PowerSupplyOnStates)isOn;
            }
            return retVal;
        }

        public bool EnableIHS(bool enabled, byte group)
        {
            // Sends 1 or 0 as a UInt32 to address 71 on each FLGC and APC node of a powered group.
            // The return is true only if a frame was sent.
            bool retVal = false;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            lnodes.AddRange(getNodes(PALOBJECTS.APC, group));
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<uint>()
                {
                    node = item,
                    address = 71,
                    ilk = ENUM_ILK.CL_TU32_FRAME,
                    data = (uint)(enabled?1:0)
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Handles the FLGC nodes first and the APC nodes second through dispenceAPC. retVal is
        /// never set, so the method returns false.
        /// </summary>
        public bool DisableApcDispense(bool disable, byte group)
        {
            bool retVal = false;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            dispenceAPC(PALOBJECTS.FLGC, lnodes, group, disable);
            lnodes.Clear();
            lnodes = getNodes(PALOBJECTS.APC, group);
            dispenceAPC(PALOBJECTS.APC, lnodes, group, disable);
            return retVal;
        }

        private void dispenceAPC(PALOBJECTS pal, List<byte> nodes, byte group, bool disable )
        {
            
            // The node list only decides how many times the same link is written. With no nodes of
            // that type, link 130 for that object is left alone.
            foreach (var item in nodes)
            {
                // While this group's charge time is zero, this writes 1 whatever disable
                // says. Only a non-zero charge time lets the argument through.
                if (torchDataArray[group].Coos.ThisWatch.ApcAddChargeTime == 0)
                {
                    torchDataArray[group].DictQuickLinks[new QuickLink(pal, 130).QLKey].ToNetwork = 1U;
                }
                else
                {
                    torchDataArray[group].DictQuickLinks[new QuickLink(pal, 130).QLKey].ToNetwork = (UInt32)(disable ? 1 : 0);
                }
            }

           
        }

        /// <summary>
        /// Passes straight through to the interface.
        /// </summary>
        public void Restart() { ami.Restart(); }

        public void Close() { ami.Close(); }

        /// <summary>
        /// Forwards the seven selection values to the group's chart manager. The result is true
        /// only when the manager accepts them.
        /// </summary>
        public bool SetGangOf7(GarraRen.ConsumableTypes conumable,
                               string material,
                               string current,
                               string thickness,
                               string units,
                               bool marking,
                               string markingGases, byte group = 0)
        {
            bool retVal = false;
            if (torchDataArray[group].Coos.ChartManager.SetGangOf7(conumable,
                                                                    material,
                                                                    current,
                                                                    thickness,
                                                                    units,
                                                                    marking,
                                                                    markingGases))
            {
                retVal = true;
            }


            return retVal;
        }

        public bool ChannelTest(FLOW_TEST_CHANNEL_SELECT channel, byte group = 0)
        {
            bool retVal = false;
            // An unpowered group returns false and nothing changes, including StartProhibited.
            if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
            {
                if (channel != FLOW_TEST_CHANNEL_SELECT.FTCS_OFF)
                {
                    // Starting any test channel prohibits cut start for the group. Switching the
                    // test off below does not lift that prohibition.
                    torchDataArray[group].Coos.StartProhibited = true;
                    var lnodes = getNodes(PALOBJECTS.FLGC, group);
                    foreach (var item in lnodes)
                    {
                        // For each FLGC node, the channel number goes to address 98, then 1 goes
                        // to address 99, in that order.
                        var data = new AbstractPalData<int>()
                        {
                            node = item,
                            address = 98,
                            ilk = ENUM_ILK.CL_TU32_FRAME,
                            data = (Int32)channel
                        };
                        if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                        {
                            ami.Send(data);
                            retVal = true;
                        }

                        var data2 = new AbstractPalData<uint>()
                        {
                            node = item,
                            address = 99,
                            ilk = ENUM_ILK.CL_TU32_FRAME,
                            data = 1U
                        };
                        if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                        {
                            ami.Send(data2);
                            retVal = true;
                        }
                    }
                }
                else
                {
                    // FTCS_OFF only writes 0 to address 99 on each FLGC node; address 98 keeps the
                    // last channel sent.
                    var lnodes = getNodes(PALOBJECTS.FLGC, group);

                    foreach (var item in lnodes)
                    {
                        var data = new AbstractPalData<uint>()
                        {
                            node = item,
                            address = 99,
                            ilk = ENUM_ILK.CL_TU32_FRAME,
                            data = 0U
                        };
                        if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                        {
                            ami.Send(data);
                            retVal = true;
                        }
                    }

                }
            }
            return retVal;
        }

        private void setupAMI(TaskScheduler ts, Action<String> serviceLogAction, string adapter, PALOBJECTS id)
        {
            // The id parameter is not passed on; the interface is always created as GHMI with
            // ServiceHandler as its log callback.
            ami = new AMachineInterface(ts, ServiceHandler, adapter, PALOBJECTS.GHMI);
            // The ten registration callbacks are assigned here, and their bodies at the end of the
            // class are empty.
            ami.ProcessByteRegistrations = ProcessByteRegistrations;
            ami.ProcessSByteRegistrations = ProcessSByteRegistrations;
            ami.ProcessUShortRegistrations = ProcessUShortRegistrations;
            ami.ProcessShortRegistrations = ProcessShortRegistrations;
            ami.ProcessUIntRegistrations = ProcessUIntRegistrations;
            ami.ProcessIntRegistrations = ProcessIntRegistrations;
            ami.ProcessULongRegistrations = ProcessULongRegistrations;
            ami.ProcessLongRegistrations = ProcessLongRegistrations;
            ami.ProcessFloatRegistrations = ProcessFloatRegistrations;
            ami.ProcessDoubleRegistrations = ProcessDoubleRegistrations;
            ami.MiErrorAction = MiErrorActionHandler;
            // The public Request property becomes usable only from this point on.
            request = ami.Request;
            ami.ModeChangeAction = ModeChanegActionHandler;
            ami.FoundNodeAction = FoundNodeActionHandler;
            ami.DataInByteAction = ByteInActionHandler;
            ami.DataInSByteAction = SByteInActionHandler;
            ami.DataInUShortAction = UShortInActionHandler;
            ami.DataInShortAction = ShortInActionHandler;
            ami.DataInUIntAction = UIntInActionHandler;
            ami.DataInIntAction = IntInActionHandler;
            ami.DataInULongAction = ULongInActionHandler;
            ami.DataInLongAction = LongInActionHandler;
            ami.DataInFloatAction = FloatInActionHandler;
            ami.DataInDoubleAction = DoubleInActionHandler;
            // Registration is flagged last, after every callback and data handler has been
            // attached.
            ami.Registered = true;
        }

        /// <summary>
        /// For each group, finds links by name or by (object, address) key and attaches the
        /// handlers that react to incoming values. A link that is missing is skipped silently, so
        /// that handler never runs for the group.
        /// </summary>
        private void setupData()
        {
            foreach (var tad in torchDataArray)
            {
                // A name match alone is not enough; the palType must also match. A GHMI_BusMode
                // link with another palType gets no handler.
                var temp = tad.Links.Find(X => X.name.Equals("GHMI_BusMode") && X.palType == PALOBJECTS.GHMI);
                if (temp != null)
                    temp.PreProcessAction = BusModeUpdate;

                temp = tad.Links.Find(X => X.name.Equals("PurgeTime") && X.palType == PALOBJECTS.FLGC);
                if (temp != null)
                    temp.PreProcessAction = ReceivedPurge;

                temp = tad.Links.Find(X => X.name.Equals("DI_Bank0") && X.palType == PALOBJECTS.FLGC);
                if (temp != null)
                    temp.PreProcessAction = ReceivedBank0;

                temp = tad.Links.Find(X => X.name.Equals("IsPlasmaOn") && X.palType == PALOBJECTS.FLGC);
                if (temp != null)
                    temp.PreProcessAction = ReceivedPlasmaState;

                temp = tad.Links.Find(X => X.name.Equals("AirInputPressure") && X.palType == PALOBJECTS.FLPS);
                if (temp != null)
                    temp.PreProcessAction = ReceivedAirInletPSI;

                temp = tad.Links.Find(X => X.name.Equals("ArInputPressure") && X.palType == PALOBJECTS.FLPS);
                if (temp != null)
                    temp.PreProcessAction = ReceivedArgonInletPSI;

                temp = tad.Links.Find(X => X.name.Equals("H17InputPressure") && X.palType == PALOBJECTS.FLPS);
                if (temp != null)
                    temp.PreProcessAction = ReceivedH17InletPSI;

                temp = tad.Links.Find(X => X.name.Equals("N2InputPressure") && X.palType == PALOBJECTS.FLPS);
                if (temp != null)
                    temp.PreProcessAction = ReceivedN2InletPSI;

                temp = tad.Links.Find(X => X.name.Equals("O2InputPressure") && X.palType == PALOBJECTS.FLPS);
                if (temp != null)
                    temp.PreProcessAction = ReceivedO2InletPSI;

                // From here on, links are looked up by QuickLink key rather than by name. This
                // local QuickLink shadows the field of the same name.
                var ql = new QuickLink(PALOBJECTS.FLGC, 49);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedGasConsoleError;
                }
                
                ql = new QuickLink(PALOBJECTS.APC, 49);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedAPCError;
                }
                
                ql = new QuickLink(PALOBJECTS.FLPS, 49);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedPowerSupplyError;
                }
                
                // For each PAL version link, ToHost is seeded with the local version constant
                // before any remote value arrives. The APC version link uses the FLGC constant,
                // which ReceivedApcPalVersion also compares against.
                ql = new QuickLink(PALOBJECTS.FLPS, 1);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedPsPalVersion;
                    tad.dictQuickLinks[ql.QLKey].ToHost = FL300Product.PalVersion_U32;
                }

                ql = new QuickLink(PALOBJECTS.FLGC, 1);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedGcPalVersion;
                    tad.dictQuickLinks[ql.QLKey].ToHost = FLGCProduct.PalVersion_U32;
                }
                
                ql = new QuickLink(PALOBJECTS.APC, 1);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedApcPalVersion;
                    tad.dictQuickLinks[ql.QLKey].ToHost = FLGCProduct.PalVersion_U32;
                }

                ql = new QuickLink(PALOBJECTS.APC, 68);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedAPCPurge;
                    tad.dictQuickLinks[ql.QLKey].ToHost = FLGCProduct.PurgeTime_U32;
                }

                ql = new QuickLink(PALOBJECTS.APC, 72);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedApcBank0;
                }

                // FLPS link 51 carries the remote power state into RPR through
                // ReceivedRemotePowerRequest.
                ql = new QuickLink(PALOBJECTS.FLPS, 51);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedRemotePowerRequest;
                }
                // GHMI links 63–66 all share ReceivedPowerType, which uses the address to pick the
                // group: 63 is group 0 and 66 is group 3.
                if (tad.dictQuickLinks.ContainsKey(ql.GetKey(PALOBJECTS.GHMI, 63))) tad.dictQuickLinks[ql.GetKey(PALOBJECTS.GHMI, 63)].PreProcessAction = ReceivedPowerType;
                if (tad.dictQuickLinks.ContainsKey(ql.GetKey(PALOBJECTS.GHMI, 64))) tad.dictQuickLinks[ql.GetKey(PALOBJECTS.GHMI, 64)].PreProcessAction = ReceivedPowerType;
                if (tad.dictQuickLinks.ContainsKey(ql.GetKey(PALOBJECTS.GHMI, 65))) tad.dictQuickLinks[ql.GetKey(PALOBJECTS.GHMI, 65)].PreProcessAction = ReceivedPowerType;
                if (tad.dictQuickLinks.ContainsKey(ql.GetKey(PALOBJECTS.GHMI, 66))) tad.dictQuickLinks[ql.GetKey(PALOBJECTS.GHMI, 66)].PreProcessAction = ReceivedPowerType;


                ql = new QuickLink(PALOBJECTS.FLGC, 67);
                if (tad.dictQuickLinks.ContainsKey(ql.QLKey))
                {
                    tad.dictQuickLinks[ql.QLKey].PreProcessAction = ReceivedTAC;
                }
            }
        }

        /// <summary>
        /// Applies a cut/mark record pair to a group. It stores the records, builds a ShadowCopy of
        /// set points in PSI, decides whether a gas change prohibits start, and hands the copy to
        /// SetupAll. Errors end in ProcessModelError.
        /// </summary>
        private void FoundRecordActionHandler(ChartCutRecord ccr, ChartMarkRecord cmr, string cutThickness, string markThickness, bool metric, byte group = 0)
        {
            // Stays NO_ERROR when either record is null, so a null pair is ignored without any
            // error being reported.
            MODEL_ERR_TYPES newError = MODEL_ERR_TYPES.ERR_NO_ERROR;
            if (ccr != null && cmr != null)
            {
                // Early exit: the pressures are not overridden, both records equal the stored
                // ones, and the marking state is unchanged. The selected torch's UI callback is
                // then repeated and nothing is resent.
                if (!torchDataArray[group].PressuresOverridden && (torchDataArray[group].CurrentCCR.Equals(ccr) && torchDataArray[group].CurrentCMR.Equals(cmr)) && localMarking == torchDataArray[group].Coos.ChartManager.Marking)
                {
                    if (group == SelectedTorch) torchDataArray[group].FoundRecordAction?.Invoke(ccr, cmr, cutThickness, markThickness, metric);
                    previousTorch = selectedTorch;
                    return;
                }
                // Clearing the override here means a manual plasma or shield override is dropped
                // as soon as any record is applied.
                torchDataArray[group].PressuresOverridden = false;
                // localMarking is one field for all groups, so the group pushed last decides it
                // for ShieldPresureSetup everywhere.
                localMarking = torchDataArray[group].Coos.ChartManager.Marking;
                torchDataArray[group].CurrentCCR = ccr;
                torchDataArray[group].CurrentCMR = cmr;
                torchDataArray[group].CutThickness = cutThickness;
                torchDataArray[group].MarkThickness = markThickness;
                torchDataArray[group].IsMetric = metric;
                UInt32 pd = 0;
                // TryParse leaves pd at 0 for non-numeric text. Example: "150" sets
                // HasAdvPierceData to true, and "abc" or "0" set it to false.
                UInt32.TryParse(ccr.ApcAddChargeTime, out pd);
                torchDataArray[group].HasAdvPierceData = (pd > 0) ? true : false;
                // The UI callback runs before the lock and before the values are applied, and only
                // for the selected torch.
                if (group == SelectedTorch) torchDataArray[group].FoundRecordAction?.Invoke(ccr, cmr, cutThickness, markThickness, metric);

                // Everything inside runs under the lock. Any exception inside the try is caught
                // below and not passed to the caller.
                lock (PushRecordAsyncLock)
                {
                    try
                    {
                        var cmgr = torchDataArray[group].Coos.ChartManager;
                        // Without a selected consumable no setup happens, and
                        // ERR_CHART_CONSUMABLE_VOID is reported after the lock.
                        var crnt = cmgr.SelectedConsumable;
                        if (crnt != null)
                        {
                            var dataStruct = new COOSWatchLog.ShadowCopy();
                            dataStruct.CutMode = (int)(torchDataArray[group].Coos.MaterialProcess);
                            // Enum.Parse throws for a gas name that is not defined in InputGases.
                            // The catch below then prohibits start on all four groups.
                            dataStruct.MarkingGasTypes = new COOSWatchLog.MarkGasTypes()
                            {
                                PlasmaGasType = (int)Enum.Parse(typeof(InputGases), cmr.PlasmaGasType),
                                ShieldGasType = (int)Enum.Parse(typeof(InputGases), cmr.ShieldGasType)
                            };
                            dataStruct.CuttingGasTypes = new COOSWatchLog.CutGasTypes()
                            {
                                PlasmaGasType = (int)Enum.Parse(typeof(InputGases), ccr.PlasmaGasType),
                                ShieldGasType = (int)Enum.Parse(typeof(InputGases), ccr.ShieldGasType)
                            };
                            // The pre/post gas type is fixed at 1 for every record.
                            dataStruct.PrePostGasType = 1;

                            // Marking pressures always come from the marking record, whatever the
                            // mode. Metric values pass through ToPSI and then
                            // Convert.ToUInt16(string), which throws on text such as "12.5".
                            dataStruct.MarkPlasmaPSISetPoint = !metric ? Convert.ToUInt16(cmr.PlasmaPressure) : Convert.ToUInt16(cmgr.ToPSI(cmr.PlasmaPressure));
                            dataStruct.MarkShieldPSISetPoint = !metric ? Convert.ToUInt16(cmr.ShieldPressure) : Convert.ToUInt16(cmgr.ToPSI(cmr.ShieldPressure));

                            // Gas-change rule. An already prohibited group is released only when
                            // SamePurgedGasses matches and it is powered. Otherwise, any
                            // difference in the four gas types from the watch log prohibits start
                            // while the group is powered.
                            if (torchDataArray[group].Coos.StartProhibited)
                            {
                                if (torchDataArray[group].SamePurgedGasses(dataStruct))
                                {
                                    if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                                    {
                                        torchDataArray[group].Coos.StartProhibited = false;
                                    }
                                }
                            }
                            else if (torchDataArray[group].Coos.ThisWatch.CuttingGasTypes.PlasmaGasType != dataStruct.CuttingGasTypes.PlasmaGasType ||
                               torchDataArray[group].Coos.ThisWatch.CuttingGasTypes.ShieldGasType != dataStruct.CuttingGasTypes.ShieldGasType ||
                               torchDataArray[group].Coos.ThisWatch.MarkingGasTypes.PlasmaGasType != dataStruct.MarkingGasTypes.PlasmaGasType ||
                               torchDataArray[group].Coos.ThisWatch.MarkingGasTypes.ShieldGasType != dataStruct.MarkingGasTypes.ShieldGasType)
                            {
                                // The watch log still holds the previous record's gases at this
                                // point, because SetupAll overwrites them later. Example: cutting
                                // plasma changing from 2 to 4 sets StartProhibited on a powered
                                // group.
                                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                                {
                                    torchDataArray[group].Coos.StartProhibited = true;
                                }
                            }

                            // The active plasma, shield, preflow and postflow set points and the
                            // VA/S2DT/S3DT values come from the marking record while marking, and
                            // from the cut record otherwise.
                            if (cmgr.Marking)
                            {
                                dataStruct.PlasmaPSISetPoint = !metric ? Convert.ToUInt16(cmr.PlasmaPressure) : Convert.ToUInt16(cmgr.ToPSI(cmr.PlasmaPressure));
                                dataStruct.ShieldPSISetPoint = !metric ? Convert.ToUInt16(cmr.ShieldPressure) : Convert.ToUInt16(cmgr.ToPSI(cmr.ShieldPressure));
                                dataStruct.PreflowPSISetpoint = !metric ? Convert.ToUInt16(cmr.PreflowPressure) : Convert.ToUInt16(cmgr.ToPSI(cmr.PreflowPressure));
                                dataStruct.PostflowPSISetpoint = !metric ? Convert.ToUInt16(cmr.PostflowPressure) : Convert.ToUInt16(cmgr.ToPSI(cmr.PostflowPressure));
                                dataStruct.VA0 = Convert.ToUInt16(cmr.VA0);
                                dataStruct.VA1 = Convert.ToUInt16(cmr.VA1);
                                dataStruct.VA2 = Convert.ToUInt16(cmr.VA2);
                                dataStruct.VA3 = Convert.ToUInt16(cmr.VA3);
                                dataStruct.VA4 = Convert.ToUInt16(cmr.VA4);
                                dataStruct.S2DT = Convert.ToUInt16(cmr.S2DT);
                                dataStruct.S3DT = Convert.ToUInt16(cmr.S3DT);
                            }
                            else
                            {
                                dataStruct.PlasmaPSISetPoint = !metric ? Convert.ToUInt16(ccr.PlasmaPressure) : Convert.ToUInt16(cmgr.ToPSI(ccr.PlasmaPressure));
                                dataStruct.ShieldPSISetPoint = !metric ? Convert.ToUInt16(ccr.ShieldPressure) : Convert.ToUInt16(cmgr.ToPSI(ccr.ShieldPressure));
                                dataStruct.PreflowPSISetpoint = !metric ? Convert.ToUInt16(ccr.PreflowPressure) : Convert.ToUInt16(cmgr.ToPSI(ccr.PreflowPressure));
                                dataStruct.PostflowPSISetpoint = !metric ? Convert.ToUInt16(ccr.PostflowPressure) : Convert.ToUInt16(cmgr.ToPSI(ccr.PostflowPressure));
                                dataStruct.VA0 = Convert.ToUInt16(ccr.VA0);
                                dataStruct.VA1 = Convert.ToUInt16(ccr.VA1);
                                dataStruct.VA2 = Convert.ToUInt16(ccr.VA2);
                                dataStruct.VA3 = Convert.ToUInt16(ccr.VA3);
                                dataStruct.VA4 = Convert.ToUInt16(ccr.VA4);
                                dataStruct.S2DT = Convert.ToUInt16(ccr.S2DT);
                                dataStruct.S3DT = Convert.ToUInt16(ccr.S3DT);
                            }

                            // These parsers accept only unsigned integers; any failure stores 0,
                            // so bad chart text turns off the matching APC or boost value.
                            if (!UInt32.TryParse(ccr.ApcAddChargeTime, out dataStruct.ApcAddChargeTime)) dataStruct.ApcAddChargeTime = 0;
                            if (!UInt32.TryParse(ccr.ApcAddDispTime, out dataStruct.ApcAddDispTime)) dataStruct.ApcAddDispTime = 0;
                            if (!UInt32.TryParse(ccr.ApcCurtPierceTime, out dataStruct.ApcCurtPierceTime)) dataStruct.ApcCurtPierceTime = 0;
                            if (!UInt32.TryParse(ccr.BoostCurrentSetpoint, out dataStruct.BoostCurrentSetpoint)) dataStruct.BoostCurrentSetpoint = 0;
                            if (!UInt32.TryParse(ccr.BoostCurrentHold, out dataStruct.BoostCurrentHold)) dataStruct.BoostCurrentHold = 0;
                            if (!UInt32.TryParse(ccr.BoostM, out dataStruct.BoostM)) dataStruct.BoostM = 0;
                            if (!UInt32.TryParse(ccr.BoostPlasmaHoldTime, out dataStruct.BoostPlasmaHoldTime)) dataStruct.BoostPlasmaHoldTime = 0;
                            if (!UInt32.TryParse(ccr.BoostShieldHoldTime, out dataStruct.BoostShieldHoldTime)) dataStruct.BoostShieldHoldTime = 0;

                            // Pressures in metric charts are converted by ToPSI before parsing.
                            // UInt16.TryParse rejects a result with decimals, which then becomes
                            // 0.
                            if (!metric)
                            {
                                if (!UInt16.TryParse(ccr.ApcAddDispPress, out dataStruct.ApcAddDispPress)) dataStruct.ApcAddDispPress = 0;
                                if (!UInt16.TryParse(ccr.ApcCurtPiercePress, out dataStruct.ApcCurtPiercePress)) dataStruct.ApcCurtPiercePress = 0;
                                if (!UInt16.TryParse(ccr.BoostPlasmaSetpoint, out dataStruct.BoostPlasmaSetpoint)) dataStruct.BoostPlasmaSetpoint = 0;
                                if (!UInt16.TryParse(ccr.BoostShieldSetpoint, out dataStruct.BoostShieldSetpoint)) dataStruct.BoostShieldSetpoint = 0;
                            }
                            else
                            {
                                String p = cmgr.ToPSI(ccr.ApcAddDispPress);
                                if (!UInt16.TryParse(p, out dataStruct.ApcAddDispPress)) dataStruct.ApcAddDispPress = 0;
                                p = cmgr.ToPSI(ccr.ApcCurtPiercePress);
                                if (!UInt16.TryParse(p, out dataStruct.ApcCurtPiercePress)) dataStruct.ApcCurtPiercePress = 0;
                                p = cmgr.ToPSI(ccr.BoostPlasmaSetpoint);
                                if (!UInt16.TryParse(p, out dataStruct.BoostPlasmaSetpoint)) dataStruct.BoostPlasmaSetpoint = 0;
                                p = cmgr.ToPSI(ccr.BoostShieldSetpoint);
                                if (!UInt16.TryParse(p, out dataStruct.BoostShieldSetpoint)) dataStruct.BoostShieldSetpoint = 0;
                            }

                            // Taken from the cut record even while marking.
                            dataStruct.ShieldGasType = (int)Enum.Parse(typeof(InputGases), ccr.ShieldGasType);
                            // Stays ERR_CHART_RECORD_VOID unless a ClProcess name is found that
                            // contains the consumable's amp rating text.
                            MODEL_ERR_TYPES recordError = MODEL_ERR_TYPES.ERR_CHART_RECORD_VOID;
                            foreach (var item in Enum.GetNames(typeof(ClProcess)))
                            {
                                // This is a substring test in enum declaration order, and the
                                // first match wins. A short rating such as "30" can therefore
                                // match any name that contains "130".
                                if (item.Contains(crnt.ConsumableAmpRaiting))
                                {
                                    dataStruct.PilotCurrentSetpoint = Convert.ToUInt32(crnt.PilotCurrent);
                                    ClProcess proc;
                                    if (Enum.TryParse(item, out proc))
                                    {
                                        if (cmgr.Marking)
                                        {
                                            // A marking record sets the work process to
                                            // CL_PROC_UNASSIGNED and the current to the marking
                                            // current. Cutting uses the matched process and the
                                            // consumable's amp rating.
                                            dataStruct.WorkProcess = (UInt16)ClProcess.CL_PROC_UNASSIGNED;
                                            dataStruct.FinalCurrentSetpoint = Convert.ToUInt32(cmr.Current);
                                        }
                                        else
                                        {
                                            dataStruct.WorkProcess = (UInt16)proc;
                                            dataStruct.FinalCurrentSetpoint = Convert.ToUInt32(crnt.ConsumableAmpRaiting);
                                        }
                                        // N2 is the default inlet. The others are switched on from
                                        // the gas codes in the four gas fields: 2 for O2, 4 for
                                        // Air, 3 for H17 and 5 for Ar. Example: cutting shield 4
                                        // with marking plasma 2 turns on both Air and O2.
                                        torchDataArray[group].Coos.UsingN2Inlet = true;
                                        torchDataArray[group].Coos.UsingO2Inlet = false;
                                        torchDataArray[group].Coos.UsingAirInlet = false;
                                        torchDataArray[group].Coos.UsingH17Inlet = false;
                                        torchDataArray[group].Coos.UsingArInlet = false;
                                        torchDataArray[group].Coos.UsingArInlet = false;
                                        if ((dataStruct.CuttingGasTypes.PlasmaGasType == 2) ||
                                            (dataStruct.CuttingGasTypes.ShieldGasType == 2) ||
                                            (dataStruct.MarkingGasTypes.PlasmaGasType == 2) ||
                                            (dataStruct.MarkingGasTypes.ShieldGasType == 2))
                                        {
                                            torchDataArray[group].Coos.UsingO2Inlet = true;
                                        }
                                        if ((dataStruct.CuttingGasTypes.PlasmaGasType == 4) ||
                                            (dataStruct.CuttingGasTypes.ShieldGasType == 4) ||
                                            (dataStruct.MarkingGasTypes.PlasmaGasType == 4) ||
                                            (dataStruct.MarkingGasTypes.ShieldGasType == 4))
                                        {
                                            torchDataArray[group].Coos.UsingAirInlet = true;
                                        }
                                        if ((dataStruct.CuttingGasTypes.PlasmaGasType == 3) ||
                                            (dataStruct.CuttingGasTypes.ShieldGasType == 3) ||
                                            (dataStruct.MarkingGasTypes.PlasmaGasType == 3) ||
                                            (dataStruct.MarkingGasTypes.ShieldGasType == 3))
                                        {
                                            torchDataArray[group].Coos.UsingH17Inlet = true;
                                        }
                                        if ((dataStruct.CuttingGasTypes.PlasmaGasType == 5) ||
                                            (dataStruct.CuttingGasTypes.ShieldGasType == 5) ||
                                            (dataStruct.MarkingGasTypes.PlasmaGasType == 5) ||
                                            (dataStruct.MarkingGasTypes.ShieldGasType == 5))
                                        {
                                            torchDataArray[group].Coos.UsingArInlet = true;
                                        }

                                        // The SetupAll result is not checked. It reports its own
                                        // failures through ProcessModelError, and recordError
                                        // becomes NO_ERROR anyway.
                                        SetupAll(dataStruct, group);
                                        recordError = MODEL_ERR_TYPES.ERR_NO_ERROR;
                                        break;
                                    }
                                }
                            }
                            newError = recordError;
                        }
                        else
                        {
                            newError = MODEL_ERR_TYPES.ERR_CHART_CONSUMABLE_VOID;
                        }

                    }
                    catch (Exception e)
                    {
                        // Any failure while building or applying the copy prohibits start on every
                        // group, not only the one being set up.
                        foreach (var item in torchDataArray)
                        {
                            item.Coos.StartProhibited = true;
                        }
                        CurrentError = new SystemErrorMsg()
                        {
                            Id = (UInt64)MODEL_ERR_TYPES.ERR_FRAMEWORK_ERROR,
                            Name = MODEL_ERR_TYPES.ERR_FRAMEWORK_ERROR.ToString(),
                            Info = e.ToString(),
                            Src = "CLModel",
                            Module = torchDataArray[group].Coos.ChartManager.ToString(),
                            obj = e.StackTrace
                        };

                        ProcessModelError(CurrentError, group);
                    }
                }
                // Runs after any record applied past the early exit, whether or not an error
                // occurred.
                previousTorch = selectedTorch;
            }
            if (newError != MODEL_ERR_TYPES.ERR_NO_ERROR)
            {
                // The Info line lists the chart manager's current selection: units, lock,
                // consumable, material, thickness, current and marking gases.
                CurrentError = new SystemErrorMsg()
                {
                    Id = (UInt64)newError,
                    Name = (newError).ToString(),
                    Info = string.Format("{0} {1} {2} {3} {4} {5} {6}\n",
                                            torchDataArray[group].Coos.ChartManager.Units,
                                            torchDataArray[group].Coos.ChartManager.ChartLocked,
                                            torchDataArray[group].Coos.ChartManager.ConsumableType,
                                            torchDataArray[group].Coos.ChartManager.MaterialType,
                                            torchDataArray[group].Coos.ChartManager.Thickness,
                                            torchDataArray[group].Coos.ChartManager.Current,
                                            torchDataArray[group].Coos.ChartManager.MarkingGases),
                    Src = "CLModel",
                    Module = torchDataArray[group].Coos.ChartManager.ToString(),
                    obj = ""
                };
                ProcessModelError(CurrentError, group);
            }
        }

        /// <summary>
        /// Treats the power-supply error as a 64-bit mask. Data of any type other than UInt64 is
        /// read as 0 and reported as no error.
        /// </summary>
        private bool ReceivedPowerSupplyError(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            UInt64 errors = (ulong)(type == typeof(UInt64) ? Convert.ToUInt64(data) : 0);
            // The mask is stored in slot 0 of this group's FL3HDErrros array.
            torchDataArray[group].Coos.FL3HDErrros[0] = errors;
            // CurrentError holds the whole mask here. Only the no-error path below passes a
            // message to ProcessModelError.
            CurrentError = new SystemErrorMsg() {
                Id = errors,
                Name = "FL300HD_ERROR_CODES",
                Info = "", Src = PALOBJECTS.FLPS.ToString(),
                Module = ToString(),
                obj = "Cut Group:" + group
            };

            if (errors == 0)
            {
                SystemErrorMsg sem  = new SystemErrorMsg() {
                                            Id= 0,
                                            Name = FL300HD_ERROR_CODES.NONE.ToString(),
                                            Info = "",
                                            Src = PALOBJECTS.FLPS.ToString(),
                                            Module = ToString(),
                                            obj = $"Cut Group:{group}" };
            
                ProcessModelError(sem, group);
            }
            else
            {
                // j walks every bit from bit 0 to bit 63; shifting past bit 63 gives 0 and ends
                // the loop. Example: a mask of 0x5 handles bits 0x1 and 0x4 separately.
                for (ulong j = 0x00000001; j != 0x00; j <<= 1)
                {
                    if ((errors & j) == j)
                    {
                        // A set bit is acted on only if it is both defined in FL300HD_ERROR_CODES
                        // and listed in Fl3hdErrors. Otherwise PostUnknownError receives the whole
                        // mask, not just the single bit.
                        if (Enum.IsDefined(typeof(FL300HD_ERROR_CODES), j))
                        {
                            if (ErrorActions.Fl3hdErrors.Keys.Contains((FL300HD_ERROR_CODES)j))
                            {
                                // The callback is read into a local once, so it is checked for
                                // null and called on the same delegate. The message carries the
                                // single bit as its Id.
                                var f = ModelErrorAction;
                                if (f != null)
                                {
                                    SystemErrorMsg sem = new SystemErrorMsg()
                                    {
                                        Id = j,
                                        Name = Enum.GetName(typeof(FL300HD_ERROR_CODES), j),
                                        Info = "",
                                        Src = PALOBJECTS.FLPS.ToString(),
                                        Module = ToString(),
                                        obj = $"Cut Group:{group}"
                                    };

                                    f(sem, group);
                                }
                                // The flags for this bit are applied even when no ModelErrorAction
                                // is attached.
                                ProcessErrorFlags(ErrorActions.Fl3hdErrors[(FL300HD_ERROR_CODES)j], group);
                            }
                            else
                            {
                                PostUnknownError(errors, group);
                            }
                        }
                        else
                        {
                            PostUnknownError(errors, group);
                        }
                    }
                }
            }
    

            // Handlers here return true whatever they found.
            return true;
        }

        /// <summary>
        /// Compares the APC's reported PAL version with the local FLGC constant. Data of any type
        /// other than UInt32 becomes 0, which reports a mismatch.
        /// </summary>
        private bool ReceivedApcPalVersion(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            UInt32 ver = (uint)(type == typeof(UInt32) ? Convert.ToUInt32(data) : 0);
            if (!FLGCProduct.PalVersion_U32.Equals(ver))
            {
                // GetBytes is little-endian on common hosts, so printing indexes 3..0 shows the
                // most significant byte first. Example: 0x01020304 prints as 1.2.3.4.
                var l = BitConverter.GetBytes(FLGCProduct.PalVersion_U32);
                var r = BitConverter.GetBytes(ver);
                CurrentError = new SystemErrorMsg()
                {
                    Id = (ulong)MODEL_ERR_TYPES.ERR_PAL_VER_MISMACH,
                    Name = Enum.GetName(typeof(MODEL_ERR_TYPES), MODEL_ERR_TYPES.ERR_PAL_VER_MISMACH),
                    Info = string.Format("Local: {0}.{1}.{2}.{3}  Remote: {4}.{5}.{6}.{7}", l[3], l[2], l[1], l[0], r[3], r[2], r[1], r[0]),
                    Src = PALOBJECTS.APC.ToString(),
                    Module = ToString(),
                    obj = "Cut Group:" + group
                };
                // The mismatch flags are applied first, then ProcessModelError stores the Id into
                // GHMI link 49 and notifies the host.
                ProcessErrorFlags(ErrorActions.ModelErrors[MODEL_ERR_TYPES.ERR_PAL_VER_MISMACH], group);
                ProcessModelError(CurrentError, group);
            }
            return true;
        }

        /// <summary>
        /// Same comparison as for the APC, but labelled as coming from the FLGC node.
        /// </summary>
        private bool ReceivedGcPalVersion(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            UInt32 ver = (uint)(type == typeof(UInt32) ? Convert.ToUInt32(data) : 0);
            if (!FLGCProduct.PalVersion_U32.Equals(ver))
            {
                var l = BitConverter.GetBytes(FLGCProduct.PalVersion_U32);
                var r = BitConverter.GetBytes(ver);
                CurrentError = new SystemErrorMsg()
                {
                    Id = (ulong)MODEL_ERR_TYPES.ERR_PAL_VER_MISMACH,
                    Name = Enum.GetName(typeof(MODEL_ERR_TYPES), MODEL_ERR_TYPES.ERR_PAL_VER_MISMACH),
                    Info = string.Format("Local: {0}.{1}.{2}.{3}  Remote: {4}.{5}.{6}.{7}", l[3], l[2], l[1], l[0], r[3], r[2], r[1], r[0]),
                    Src = PALOBJECTS.FLGC.ToString(),
                    Module = ToString(),
                    obj = "Cut Group:" + group
                };
                ProcessErrorFlags(ErrorActions.ModelErrors[MODEL_ERR_TYPES.ERR_PAL_VER_MISMACH], group);
                ProcessModelError(CurrentError, group);
            }
            return true;
        }

        /// <summary>
        /// Checks the power supply's version against the FL300 constant, not the FLGC one used for
        /// the gas console and APC.
        /// </summary>
        private bool ReceivedPsPalVersion(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            UInt32 ver = (uint)(type == typeof(UInt32) ? Convert.ToUInt32(data) : 0);
            if (!FL300Product.PalVersion_U32.Equals(ver))
            {
                var l = BitConverter.GetBytes(FL300Product.PalVersion_U32);
                var r = BitConverter.GetBytes(ver);
                CurrentError = new SystemErrorMsg()
                {
                    Id = (ulong)MODEL_ERR_TYPES.ERR_PAL_VER_MISMACH,
                    Name = Enum.GetName(typeof(MODEL_ERR_TYPES), MODEL_ERR_TYPES.ERR_PAL_VER_MISMACH),
                    Info = string.Format("Local: {0}.{1}.{2}.{3}  Remote: {4}.{5}.{6}.{7}", l[3], l[2], l[1], l[0], r[3], r[2], r[1], r[0]),
                    Src = PALOBJECTS.FLPS.ToString(),
                    Module = ToString(),
                    obj = "Cut Group:" + group

                };
                ProcessErrorFlags(ErrorActions.ModelErrors[MODEL_ERR_TYPES.ERR_PAL_VER_MISMACH], group);
                ProcessModelError(CurrentError, group);
            }
            return true;
        }


        /// <summary>
        /// Mirrors the remote power state into RPR, which gates nearly every send for the group.
        /// Data of any type other than a byte is read as 0.
        /// </summary>
        private bool ReceivedRemotePowerRequest(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            var re = (type == typeof(byte) ? Convert.ToByte(data) : (byte)0);
            torchDataArray[group].Coos.RPR = (PowerSupplyOnStates)re;
            // Writes the group number to the console each time a power state arrives.
            Console.WriteLine("Group = " + group);

            return true;
        }

        private bool ReceivedTAC(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            UInt32 tac = (uint)(type == typeof(UInt32) ? Convert.ToUInt32(data) : 0);
            return true;
        }

        /// <summary>
        /// Each inlet handler stores a byte pressure into the group's Coos; data of any type other
        /// than a byte stores 0. The four handlers below follow the same rule.
        /// </summary>
        private bool ReceivedO2InletPSI(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            var tar = (type == typeof(byte) ? Convert.ToByte(data) : (byte)0);
            torchDataArray[group].Coos.O2InletPressure = tar;
            return true;
        }


        private bool ReceivedN2InletPSI(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            var tar = (type == typeof(byte) ? Convert.ToByte(data) : (byte)0);
            torchDataArray[group].Coos.N2InletPressure = tar;
            return true;
        }

        private bool ReceivedH17InletPSI(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            var tar = (type == typeof(byte) ? Convert.ToByte(data) : (byte)0);
            torchDataArray[group].Coos.H17InletPressure = tar;
            return true;
        }

        private bool ReceivedArgonInletPSI(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            var tar = (type == typeof(byte) ? Convert.ToByte(data) : (byte)0);
            torchDataArray[group].Coos.ArInletPressure = tar;
            return true;
        }

        private bool ReceivedAirInletPSI(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            var tar = (type == typeof(byte) ? Convert.ToByte(data) : (byte)0);
            torchDataArray[group].Coos.AirInletPressure = tar;
            return true;
        }

        /// <summary>
        /// Only codes defined in FLGC_ERROR_CODES rebuild CurrentError here. Codes that are not
        /// defined go to PostUnknownError, which sets CurrentError itself.
        /// </summary>
        private bool ReceivedAPCError(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            UInt64 error = (ulong)(type == typeof(UInt64) ? Convert.ToUInt64(data) : 0);
            if (Enum.IsDefined(typeof(FLGC_ERROR_CODES), error))
            {
                CurrentError = new SystemErrorMsg()
                {
                    Id = error,
                    Name = Enum.GetName(typeof(FLGC_ERROR_CODES), error),
                    Info = "",
                    Src = PALOBJECTS.APC.ToString(),
                    Module = ToString(),
                    obj = "Cut Group:" + group
                };
                // A defined code that has no FlgcErrors entry is still treated as unknown, and no
                // flags are applied.
                if (ErrorActions.FlgcErrors.Keys.Contains((FLGC_ERROR_CODES)error))
                {
                    ProcessErrorFlags(ErrorActions.FlgcErrors[(FLGC_ERROR_CODES)error], group);
                }
                else
                {
                    PostUnknownError(error, group);
                }
                 
            }
            else
            {
                PostUnknownError(error, group);
            }
            // Code 0x100E is processed like any other code but is not forwarded to
            // ModelErrorAction.
            if (error != 0x100E)
            {
                ModelErrorAction?.Invoke(CurrentError, group);
            }
            return true;
        }

        /// <summary>
        /// Same rules as ReceivedAPCError, except that messages are labelled as coming from the
        /// FLGC node.
        /// </summary>
        private bool ReceivedGasConsoleError(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            UInt64 error = (ulong)(type == typeof(UInt64) ? Convert.ToUInt64(data) : 0);
            if (Enum.IsDefined(typeof(FLGC_ERROR_CODES), error))
            {
                CurrentError = new SystemErrorMsg()
                {
                    Id = error,
                    Name = Enum.GetName(typeof(FLGC_ERROR_CODES), error),
                    Info = "",
                    Src = PALOBJECTS.FLGC.ToString(),
                    Module = ToString(),
                    obj = "Cut Group:" + group
                };
                if (ErrorActions.FlgcErrors.Keys.Contains((FLGC_ERROR_CODES)error))
                {
                    ProcessErrorFlags(ErrorActions.FlgcErrors[(FLGC_ERROR_CODES)error], group);
                }
                else
                {
                    PostUnknownError(error, group);
                }
                   
            }
            else
            {
                PostUnknownError(error, group);
            }

            if (error != 0x100E)
            {
                ModelErrorAction?.Invoke(CurrentError, group);
            }

            return true;
        }

        /// <summary>
        /// A nonzero value records the start time. Zero stores the elapsed time for this group.
        /// Example: on at time t and off five seconds later gives a span of 00:00:05.
        /// </summary>
        private bool ReceivedPlasmaState(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            var can = (UInt32)(type == typeof(UInt32) ? Convert.ToUInt32(data) : 0);
            if (can == 0)
            {
                // PlasmaOnTime is shared, so the span is measured from whichever group last
                // reported plasma on.
                torchDataArray[group].PlasmaOnTimeSpan = DateTime.Now - PlasmaOnTime;
            }
            else
            {
                PlasmaOnTime = DateTime.Now;
            }
            return true;
        }

        /// <summary>
        /// Each bank-0 report refreshes FLGCIsFlashing, which is true while the Coos FlashCounter
        /// is below 500. Bit 1 (mask 0x2) drives APCOn: 0x3 sets it and 0x1 clears it.
        /// </summary>
        private bool ReceivedApcBank0(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            var can = (UInt32)(type == typeof(UInt32) ? Convert.ToUInt32(data) : 0);
            var f = torchDataArray[group].Coos.FlashCounter;
            torchDataArray[group].FLGCIsFlashing = ((f < 500) ? true : false);
            if ((can & 0x00000002)==2)
            {
                if (!torchDataArray[group].APCOn)
                {
                    torchDataArray[group].APCOn = true;
                }
            }
            else
            {
                if (torchDataArray[group].APCOn)
                {
                    torchDataArray[group].APCOn = false;
                }
            }

            return true;
        }

        /// <summary>
        /// The same bit 1 test drives GasOn. ROO is copied from GasOn only when GasOn changes, and
        /// ROO gates PurgeCuttingOnly and PurgeMarkingOnly.
        /// </summary>
        private bool ReceivedBank0(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            var can = (UInt32)(type == typeof(UInt32) ? Convert.ToUInt32(data) : 0);
            var f = torchDataArray[group].Coos.FlashCounter;
            torchDataArray[group].FLGCIsFlashing = ((f < 500) ? true : false);
            if ((can & 0x00000002) == 2)
            {
                if (!torchDataArray[group].GasOn)
                {
                    torchDataArray[group].GasOn = true;
                    torchDataArray[group].Coos.ROO = torchDataArray[group].GasOn;
                }
            }
            else
            {
                if (torchDataArray[group].GasOn)
                {
                    torchDataArray[group].GasOn = false;
                    torchDataArray[group].Coos.ROO = torchDataArray[group].GasOn;
                }
            }
            return true;
        }

        private bool ReceivedPurge(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            // Data of any type other than UInt32 stores 0. ProcessErrorFlags calls this with 0 to
            // clear a group's purge.
            torchDataArray[group].Coos.Purge = (type == typeof(UInt32) ? Convert.ToUInt32(data) : 0);
            return true;
        }

        private bool ReceivedAPCPurge(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            // The cast unboxes directly, so the data must be a boxed uint; any other boxed type
            // throws.
            if (((uint)data == 0) ) { 
                // When the APC reports 0 while more than one purge cycle remains, the vent timer
                // delay is set to the Coos H20_VD value.
                if (TorchArray[group].Coos.PurgeCycles > 1)
                {
                    TorchArray[group].Coos.VentTimerDelay = TorchArray[group].Coos.H20_VD;
                }
            }
            return true;
        }

        /// <summary>
        /// Only FL450, FL300 and FL170 set a maximum current of 450, 300 or 170. Any other type
        /// leaves MaxCurrent as it was.
        /// </summary>
        private void setMaxCurrent(byte group, PALOBJECTS pal)
        {
            switch (pal)
            {
                case PALOBJECTS.FL450:
                    TorchArray[group].Coos.ChartManager.MaxCurrent = 450;
                    break;
                case PALOBJECTS.FL300:
                    TorchArray[group].Coos.ChartManager.MaxCurrent = 300;
                    break;
                case PALOBJECTS.FL170:
                    TorchArray[group].Coos.ChartManager.MaxCurrent = 170; ;
                    break;

            }
        }

        private bool ReceivedPowerType(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            // The address picks the group (63→0, 64→1, 65→2, 66→3), but the value is always read
            // from group 0's dictionary, and the group parameter is not used. Example: address 64
            // holding FL300 sets group 1's MaxCurrent to 300.
            if (arg1.Contains("PowerType") && ( arg2 == 63)) setMaxCurrent(0,(PALOBJECTS)(byte)TorchArray[0].DictQuickLinks[ql.GetKey(PALOBJECTS.GHMI,63)].Data);
            if (arg1.Contains("PowerType") && (arg2 == 64)) setMaxCurrent(1, (PALOBJECTS)(byte)TorchArray[0].DictQuickLinks[ql.GetKey(PALOBJECTS.GHMI, 64)].Data);
            if (arg1.Contains("PowerType") && (arg2 == 65)) setMaxCurrent(2, (PALOBJECTS)(byte)TorchArray[0].DictQuickLinks[ql.GetKey(PALOBJECTS.GHMI, 65)].Data);
            if (arg1.Contains("PowerType") && (arg2 == 66)) setMaxCurrent(3, (PALOBJECTS)(byte)TorchArray[0].DictQuickLinks[ql.GetKey(PALOBJECTS.GHMI, 66)].Data);
            return true;
        }

        private bool BusModeUpdate(string arg1, UInt16 arg2, Type type, byte group, object data)
        {
            // Only an sbyte value is converted; any other type is treated as mode 0 before
            // ModeChanegActionHandler runs.
            EnumBusModes cur = (EnumBusModes)((type == typeof(sbyte)) ? Convert.ToSByte(data) : 0);
            ModeChanegActionHandler(cur);
            return true;
        }

        private void sendU8(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
           // Looks in the found nodes of this cut group for the first node whose mapped object
           // type equals pal. No match means nothing is sent. The cast unboxes, so obj must be a
           // boxed Byte; the nine send methods below follow the same pattern with their own types.
           var check = ami.FoundCG.Groups[group].Find(X => (UnifyFLPS((PALOBJECTS)X.Object) == pal) && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (Byte)obj);
            }
        }

        private void sendS8(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
            var check = ami.FoundCG.Groups[group].Find(X => UnifyFLPS((PALOBJECTS)X.Object) == pal && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (SByte)obj);
            }
        }

        private void sendU16(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
            var check = ami.FoundCG.Groups[group].Find(X => UnifyFLPS((PALOBJECTS)X.Object) == pal && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (UInt16)obj);
            }
        }

        private void sendS16(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
            var check = ami.FoundCG.Groups[group].Find(X => UnifyFLPS((PALOBJECTS)X.Object) == pal && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (Int16)obj);
            }
        }

        private void sendU32(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
            var check = ami.FoundCG.Groups[group].Find(X => UnifyFLPS((PALOBJECTS)X.Object) == pal && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (UInt32)obj);
            }
        }

        private void sendS32(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
            var check = ami.FoundCG.Groups[group].Find(X => UnifyFLPS((PALOBJECTS)X.Object) == pal && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (Int32)obj);
            }
        }

        private void sendU64(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
            var check = ami.FoundCG.Groups[group].Find(X => UnifyFLPS((PALOBJECTS)X.Object) == pal && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (UInt64)obj);
            }
        }

        private void sendS64(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
            var check = ami.FoundCG.Groups[group].Find(X => UnifyFLPS((PALOBJECTS)X.Object) == pal && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (Int64)obj);
            }
        }

        private void sendF32(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
            var check = ami.FoundCG.Groups[group].Find(X => UnifyFLPS((PALOBJECTS)X.Object) == pal && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (float)obj);
            }
        }

        private void sendF64(string s, UInt16 addr, Type t, object obj, PALOBJECTS pal, byte group)
        {
            var check = ami.FoundCG.Groups[group].Find(X => UnifyFLPS((PALOBJECTS)X.Object) == pal && X.CutGroup == group);
            if (check != null)
            {
                check.UpdateField(addr, (double)obj);
            }
        }

        /// <summary>
        /// Each flag is checked separately, in the order STOP_CUT, PROHIBIT_CUT, STOP_PURGE,
        /// PROHIBIT_PURGE, SYSTEM_OFF. A combined value runs every matching step. A flag also set
        /// in DeveloperIgnoreErrorRequest is skipped.
        /// </summary>
        private void ProcessErrorFlags(ClModelErrorFlags flags, byte group = 0)
        {
            if (flags.HasFlag(ClModelErrorFlags.STOP_CUT)&& !DeveloperIgnoreErrorRequest.HasFlag(ClModelErrorFlags.STOP_CUT))
            {
                Console.WriteLine("ClModel Error Action: " + ClModelErrorFlags.STOP_CUT.ToString());
                // EngageStart is cleared on the host side before the stop frames go out to the
                // FLGC and APC nodes.
                torchDataArray[group].Links.Find(X => X.name.Equals("EngageStart")).ToHost = 0;
                Stop(group);
            }
            if (flags.HasFlag(ClModelErrorFlags.PROHIBIT_CUT) && !DeveloperIgnoreErrorRequest.HasFlag(ClModelErrorFlags.PROHIBIT_CUT))
            {
                Console.WriteLine("ClModel Error Action: " + ClModelErrorFlags.PROHIBIT_CUT.ToString());
                // The local flag is set before the prohibit frames are sent, so
                // FoundRecordActionHandler sees the prohibition even if no node exists.
                torchDataArray[group].Coos.StartProhibited = true;
                ProhibitStart(true, group);
            }
            if (flags.HasFlag(ClModelErrorFlags.STOP_PURGE) && !DeveloperIgnoreErrorRequest.HasFlag(ClModelErrorFlags.STOP_PURGE))
            {
                Console.WriteLine("ClModel Error Action: " + ClModelErrorFlags.STOP_PURGE.ToString());
                // Stopping a purge sets Purge to CONST_AUTOPURGE_STOP, sends the stop, prohibits
                // start, and turns the coolant pump off.
                torchDataArray[group].Coos.Purge = CuttingOfficerOftheSystem.CONST_AUTOPURGE_STOP;
                StopProcess(group);
                torchDataArray[group].Coos.StartProhibited = true;

                torchDataArray[group].Links.Find(X => X.name.Equals("ForceCoolerOn")).ToHost = false;
                SetCoolantPump(0, group);
            }
            // PROHIBIT_PURGE only writes a console line.
            if (flags.HasFlag(ClModelErrorFlags.PROHIBIT_PURGE) && !DeveloperIgnoreErrorRequest.HasFlag(ClModelErrorFlags.PROHIBIT_PURGE))
            {
                Console.WriteLine("ClModel Error Action: " + ClModelErrorFlags.PROHIBIT_PURGE.ToString());
            }
            if (flags.HasFlag(ClModelErrorFlags.SYSTEM_OFF) && !DeveloperIgnoreErrorRequest.HasFlag(ClModelErrorFlags.SYSTEM_OFF))
            {
                // SYSTEM_OFF acts on all four groups, whatever group was passed in.
                for (byte i = 0; i < TORCH_GROUP_COUNT; i++)
                {
                    // A group with purge cycles running first gets UInt32.MaxValue. ReceivedPurge
                    // then writes 0 straight after, so both values reach Coos.Purge in that order.
                    if (torchDataArray[i].Coos.PurgeCycles != 0) {
                        torchDataArray[i].Coos.Purge = UInt32.MaxValue;
                    }
                    ReceivedPurge("", 0, typeof(uint), i, 0x00000000U);
                    Console.WriteLine("ClModel Error Action: " + ClModelErrorFlags.SYSTEM_OFF.ToString());

                    // The coolant pump is switched off before SetRemoteOnOff(0). SetCoolantPump
                    // sends only while RPR is ON, and the power-off call below changes RPR.
                    SetCoolantPump(0, i);
                    torchDataArray[i].Links.Find(X => X.name.Equals("ForceCoolerOn")).ToHost = false;
                    torchDataArray[i].Links.Find(X => X.name.Equals("RemotePowerRequest")).ToHost = 0;
                    SetRemoteOnOff(0, i);
                }
            }
        }

        /// <summary>
        /// Stores the marking shield set point in the watch log, rounded by ConvertToU16. The
        /// return is true when the group is powered and has at least one FLGC node.
        /// </summary>
        private bool SetMarkingShieldPressure(double pressure, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.MarkShieldPSISetPoint = ConvertToU16(pressure, 1, 1);
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 56,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = ConvertToU16(pressure, 1, 1)
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Unlike the plasma, shield and postflow setters, this one has no 0–150 check. A negative
        /// or very large value makes ConvertToU16 throw, and NaN stores 0xFFFF.
        /// </summary>
        private bool SetPreflowPressure(double pressure, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.PreflowPSISetpoint = ConvertToU16(pressure, 1, 1);
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 53,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = ConvertToU16(pressure, 1, 1)
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Accepts 0–150 inclusive. Values are rounded to one decimal and then to an integer.
        /// Example: 42.6 is stored and sent as 43, while 150.4 returns false and nothing is stored.
        /// </summary>
        private bool SetPlasmaPressure(double pressure, byte group = 0)
        {
            bool retVal = false;
            if (pressure >= 0 && pressure <= 150)
            {
                torchDataArray[group].Coos.ThisWatch.PlasmaPSISetPoint = ConvertToU16(pressure, 1, 1);
                var lnodes = getNodes(PALOBJECTS.FLGC, group);
                foreach (var item in lnodes)
                {
                    var data = new AbstractPalData<UInt16>()
                    {
                        node = item,
                        address = 51,
                        ilk = ENUM_ILK.CL_TU16_FRAME,
                        data = ConvertToU16(pressure, 1, 1)
                    };
                    if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                    {
                        ami.Send(data);
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same range and rounding as the plasma setter, sent to address 52 on each FLGC node.
        /// </summary>
        private bool SetShieldPressure(double pressure, byte group = 0)
        {
            bool retVal = false;
            if (pressure >= 0 && pressure <= 150)
            {
                torchDataArray[group].Coos.ThisWatch.ShieldPSISetPoint = ConvertToU16(pressure, 1, 1);
                var lnodes = getNodes(PALOBJECTS.FLGC, group);
                foreach (var item in lnodes)
                {
                    var data = new AbstractPalData<UInt16>()
                    {
                        node = item,
                        address = 52,
                        ilk = ENUM_ILK.CL_TU16_FRAME,
                        data = ConvertToU16(pressure, 1, 1)
                    };
                    if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                    {
                        ami.Send(data);
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same range and rounding as the plasma setter, sent to address 54.
        /// </summary>
        private bool SetPostflowPressure(double pressure, byte group = 0)
        {
            bool retVal = false;
            if (pressure >= 0 && pressure <= 150)
            {
                torchDataArray[group].Coos.ThisWatch.PostflowPSISetpoint = ConvertToU16(pressure, 1, 1);
                var lnodes = getNodes(PALOBJECTS.FLGC, group);
                foreach (var item in lnodes)
                {
                    var data = new AbstractPalData<UInt16>()
                    {
                        node = item,
                        address = 54,
                        ilk = ENUM_ILK.CL_TU16_FRAME,
                        data = ConvertToU16(pressure, 1, 1)
                    };
                    if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                    {
                        ami.Send(data);
                        retVal = true;
                    }
                }
            }
            return retVal;

        }

        private List<byte> getNodes(PALOBJECTS obj, byte group = 0)
        {
            // No found-node data gives an empty list, so callers simply send nothing.
            if (ami.FoundCG == null || ami.FoundCG.SortedList == null) return new List<byte>();
            // Compares the raw object byte without UnifyFLPS. Each call returns a new list, so
            // callers can AddRange onto it.
            return ami.FoundCG.SortedList.Where(X => (X.Object == (byte)obj) && (X.CutGroup == group)).Select(Y => Y.Node).ToList();
        }

        /// <summary>
        /// Scales and rounds to the given number of decimals, then converts. NaN gives
        /// UInt32.MaxValue, and Convert throws for negative results. Example: 130 with multiplier
        /// 1000 gives 130000.
        /// </summary>
        private UInt32 ConvertDoubleToU32(double input, UInt16 multiplier, Int32 sigfigs)
        {
            if (!Double.IsNaN(input))
            {
                return Convert.ToUInt32(Math.Round(input * multiplier, sigfigs));
            }
            return UInt32.MaxValue;
        }

        /// <summary>
        /// NaN gives 0xFFFF. Otherwise Convert.ToUInt16 rounds halves to even and throws outside
        /// 0–65535.
        /// </summary>
        private UInt16 ConvertToU16(double input, UInt16 multiplier, Int32 sigfigs)
        {
            if (!Double.IsNaN(input))
            {
                var u16 =  Convert.ToUInt16(Math.Round(input * multiplier, sigfigs));
                return u16;
            }
            return 0xFFFF;
        }

        /// <summary>
        /// The list is ordered FL300, then FL170, then FL450, and senders address the nodes in that
        /// order.
        /// </summary>
        private List<byte> GetAllPowerSupplies(byte group = 0)
        {
            List<byte> lnodes = new List<byte>();
            lnodes.AddRange(getNodes(PALOBJECTS.FL300, group));
            lnodes.AddRange(getNodes(PALOBJECTS.FL170, group));
            lnodes.AddRange(getNodes(PALOBJECTS.FL450, group));
            return lnodes;
        }

        /// <summary>
        /// Takes the APC values from the copy, decides whether dispensing is disabled, and writes
        /// the APC and FLGC links while the group is powered.
        /// </summary>
        private void SetupAPC(COOSWatchLog.ShadowCopy dataStruct, byte group)
        {
            // Reports an error and throws when H2O shield is chosen but the selected torch does
            // not use the APC. SetupAll catches the throw and reports a second error,
            // ERR_INVALID_CHART_FORMAT.
            if (!UsingAPC && (dataStruct.CuttingGasTypes.ShieldGasType == (int)InputGases.H2O))
            {
                Exception e = new Exception("Invalid Selection: H20 selected without APC.");
                CurrentError = new SystemErrorMsg()
                {
                    Id = (UInt64)MODEL_ERR_TYPES.ERR_INVALID_SHIELD_SELECTION,
                    Name = MODEL_ERR_TYPES.ERR_INVALID_SHIELD_SELECTION.ToString(),
                    Info = e.ToString(),
                    Src = "CLModel",
                    Module = torchDataArray[group].Coos.ChartManager.ToString(),
                    obj = dataStruct
                };

                ProcessModelError(CurrentError, group);
                throw e;
            }

            ClProcess newWorkProcess = (ClProcess)dataStruct.WorkProcess;

            // A work process of 0 zeroes all five APC values in the watch log, whatever the chart
            // holds.
            torchDataArray[group].Coos.ThisWatch.ApcAddChargeTime = ((int)newWorkProcess == 0) ? 0 : dataStruct.ApcAddChargeTime;
            torchDataArray[group].Coos.ThisWatch.ApcAddDispPress = ((int)newWorkProcess == 0) ? (ushort)0 : dataStruct.ApcAddDispPress;
            torchDataArray[group].Coos.ThisWatch.ApcAddDispTime = ((int)newWorkProcess == 0) ? (uint)0 : dataStruct.ApcAddDispTime;
            torchDataArray[group].Coos.ThisWatch.ApcCurtPiercePress = ((int)newWorkProcess == 0) ? (ushort)0 : dataStruct.ApcCurtPiercePress;
            torchDataArray[group].Coos.ThisWatch.ApcCurtPierceTime = ((int)newWorkProcess == 0) ? (uint)0 : dataStruct.ApcCurtPierceTime;

            // A charge time of 0 disables dispensing; dispenceAPC also forces link 130 to 1 in
            // that case.
            if (torchDataArray[group].Coos.ThisWatch.ApcAddChargeTime == 0 )
            {
                DisableApcDispense(true, group);
            }
            else
            {
                DisableApcDispense(false, group);
            }

            // Starts as zeros and is filled only inside the APC loop. With no APC nodes, the FLGC
            // links below receive zeros.
            UInt32[] bufferArr = new UInt32[5];

            if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
            {
                var lnodes = getNodes(PALOBJECTS.APC, group);
                foreach (var item in lnodes)
                {
                    // With the APC not in use, every APC parameter link is written as 0.
                    if (UsingAPC)
                    {
                        bufferArr[0] = torchDataArray[group].Coos.ThisWatch.ApcAddChargeTime;
                        bufferArr[1] = torchDataArray[group].Coos.ThisWatch.ApcAddDispTime;
                        bufferArr[2] = torchDataArray[group].Coos.ThisWatch.ApcAddDispPress;
                        bufferArr[3] = torchDataArray[group].Coos.ThisWatch.ApcCurtPiercePress;
                        bufferArr[4] = torchDataArray[group].Coos.ThisWatch.ApcCurtPierceTime;
                    }
                    else
                    {
                        bufferArr[0] = 0;
                        bufferArr[1] = 0;
                        bufferArr[2] = 0;
                        bufferArr[3] = 0;
                        bufferArr[4] = 0;
                    }

                    // Links 107–111 receive charge time, dispense time, dispense pressure, curtain
                    // pressure and curtain time. Both pressures are narrowed to UInt16.
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 107).QLKey].Data = bufferArr[0];
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 109).QLKey].Data = bufferArr[1];
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 108).QLKey].Data = (UInt16)bufferArr[2];
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 110).QLKey].Data = (UInt16)bufferArr[3];
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 111).QLKey].Data = bufferArr[4];

                    // APC link 52 and links 74–80 are always zeroed for each APC node.
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 52).QLKey].Data = (UInt16)0;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 74).QLKey].Data =  (UInt16)0;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 75).QLKey].Data =  (UInt16)0;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 76).QLKey].Data =  (UInt16)0;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 77).QLKey].Data =  (UInt16)0;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 78).QLKey].Data =  (UInt16)0;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 79).QLKey].Data =  (UInt16)0;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 80).QLKey].Data =  (UInt16)0;
                }

                // The FLGC links 107–111 get the same values as the APC links, once per FLGC node.
                lnodes = getNodes(PALOBJECTS.FLGC, group);
                foreach (var item in lnodes)
                {
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 107).QLKey].Data = bufferArr[0];
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 109).QLKey].Data = bufferArr[1];
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 108).QLKey].Data = (UInt16)bufferArr[2];
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 110).QLKey].Data = (UInt16)bufferArr[3];
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 111).QLKey].Data = bufferArr[4];
                }
            }
        }

        private void SetupBoost(COOSWatchLog.ShadowCopy dataStruct,
                                byte group)
        {
            // Assign Boost Parameters
            ClProcess newWorkProcess = (ClProcess)dataStruct.WorkProcess;

            // Each boost value becomes 0 when the chart holds the all-ones value for its width, or
            // when the work process is 0. Example: BoostM 0xFFFFFFFF is stored as 0.
            torchDataArray[group].Coos.ThisWatch.BoostCurrentHold = ((dataStruct.BoostCurrentHold != 0xFFFFFFFF) && !((int)newWorkProcess == 0))
                ? dataStruct.BoostCurrentHold
                : 0;
            torchDataArray[group].Coos.ThisWatch.BoostCurrentSetpoint = ((dataStruct.BoostCurrentSetpoint != 0xFFFFFFFF) && !((int)newWorkProcess == 0))
                ? dataStruct.BoostCurrentSetpoint
                : 0;
            torchDataArray[group].Coos.ThisWatch.BoostM = ((dataStruct.BoostM != 0xFFFFFFFF) && !((int)newWorkProcess == 0))
                ? dataStruct.BoostM
                : 0;
            torchDataArray[group].Coos.ThisWatch.BoostPlasmaHoldTime = ((dataStruct.BoostPlasmaHoldTime != 0xFFFFFFFF) && !((int)newWorkProcess == 0))
                ? dataStruct.BoostPlasmaHoldTime
                : 0;
            torchDataArray[group].Coos.ThisWatch.BoostPlasmaSetpoint = ((dataStruct.BoostPlasmaSetpoint != 0xFFFF) && !((int)newWorkProcess == 0))
                ? dataStruct.BoostPlasmaSetpoint
                : (ushort)0;
            torchDataArray[group].Coos.ThisWatch.BoostShieldHoldTime = ((dataStruct.BoostShieldHoldTime != 0xFFFFFFFF) && !((int)newWorkProcess == 0))
                ? dataStruct.BoostShieldHoldTime
                : 0;
            torchDataArray[group].Coos.ThisWatch.BoostShieldSetpoint = ((dataStruct.BoostShieldSetpoint != 0xFFFF) && !((int)newWorkProcess == 0))
                ? dataStruct.BoostShieldSetpoint
                : (ushort)0;

            // The boost links on the FLGC are written only for powered groups, though the watch
            // log above is always updated.
            if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
            {
                var lnodes = getNodes(PALOBJECTS.FLGC, group);
                foreach (var item in lnodes)
                {
                    {
                        torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 101).QLKey].Data = torchDataArray[group].Coos.ThisWatch.BoostCurrentHold;
                        torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 100).QLKey].Data = torchDataArray[group].Coos.ThisWatch.BoostCurrentSetpoint;
                        torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 102).QLKey].Data = torchDataArray[group].Coos.ThisWatch.BoostM;
                        torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 106).QLKey].Data = torchDataArray[group].Coos.ThisWatch.BoostPlasmaHoldTime;
                        torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 105).QLKey].Data = torchDataArray[group].Coos.ThisWatch.BoostPlasmaSetpoint;
                        torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 104).QLKey].Data = torchDataArray[group].Coos.ThisWatch.BoostShieldHoldTime;
                        torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 103).QLKey].Data = torchDataArray[group].Coos.ThisWatch.BoostShieldSetpoint;
                    }
                }
            }
        }

        /// <summary>
        /// Applies a ShadowCopy to a group. It sends the chart selection to node 31, then sets
        /// boost, mode, gases, pressures, APC, valve values, currents and finally the work process.
        /// Any exception returns false and is reported as ERR_INVALID_CHART_FORMAT.
        /// </summary>
        private bool SetupAll(COOSWatchLog.ShadowCopy dataStruct, byte group = 0)
        {
            bool retVal = true;
            try
            {
                // A copy equal to a freshly constructed one counts as no chart, and throws into
                // the catch below.
                COOSWatchLog.ShadowCopy nullStruct = new COOSWatchLog.ShadowCopy();
                if (nullStruct.Equals(dataStruct))
                {
                    throw new Exception("Invalid: Null Chart selected, therefore passed into SetupAll.");
                }

                // With two or more characters, the first two form the high and low bytes. Example:
                // "AB" gives 0x4142, and a single character is sent as it is.
                UInt16 revision = torchDataArray[group].Coos.ChartManager.Revision.Length > 1
                    ?(UInt16)(torchDataArray[group].Coos.ChartManager.Revision[0] << 8 | torchDataArray[group].Coos.ChartManager.Revision[1])
                    :(UInt16)(torchDataArray[group].Coos.ChartManager.Revision[0]);
                // The chart description frames all go to node 31 and only while the group is
                // powered. Everything after this block runs either way.
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    // Send the Chart Revision.
                    ami.Send(new AbstractPalData<UInt16>
                    {
                        ilk = ENUM_ILK.CL_TU16_FRAME,
                        address = 52,
                        node = 31,
                        data = revision
                    });
                    byte udata;
                    // The chart code is sent only when it parses as a byte; otherwise address 53
                    // is skipped.
                    if (byte.TryParse(torchDataArray[group].Coos.ChartManager.Code, out udata))
                    {
                        ami.Send(new AbstractPalData<byte>
                        {
                            ilk = ENUM_ILK.CL_TU8_FRAME,
                            address = 53,
                            node = 31,
                            data = udata
                        });
                    }

                    // Units, material and marking gases are each sent as the byte of their first
                    // character.
                    ami.Send(new AbstractPalData<byte>
                    {
                        ilk = ENUM_ILK.CL_TU8_FRAME,
                        address = 54,
                        node = 31,
                        data = (byte)torchDataArray[group].Coos.ChartManager.Units[0]
                    });

                    ami.Send(new AbstractPalData<byte>
                    {
                        ilk = ENUM_ILK.CL_TU8_FRAME,
                        address = 56,
                        node = 31,
                        data = (byte)CutSelectFilter
                    });

                    ami.Send(new AbstractPalData<byte>
                    {
                        ilk = ENUM_ILK.CL_TU8_FRAME,
                        address = 62,
                        node = 31,
                        data = (byte)(torchDataArray[group].Coos.ChartManager.ChartLocked ? 1 : 0)
                    });

                    ami.Send(new AbstractPalData<byte>
                    {
                        ilk = ENUM_ILK.CL_TU8_FRAME,
                        address = 57,
                        node = 31,
                        data = (byte)torchDataArray[group].Coos.ChartManager.ConsumableType
                    });

                    ami.Send(new AbstractPalData<byte>
                    {
                        ilk = ENUM_ILK.CL_TU8_FRAME,
                        address = 58,
                        node = 31,
                        data = (byte)(torchDataArray[group].Coos.ChartManager.Marking ? 1 : 0)
                    });

                    ami.Send(new AbstractPalData<byte>
                    {
                        ilk = ENUM_ILK.CL_TU8_FRAME,
                        address = 59,
                        node = 31,
                        data = (byte)torchDataArray[group].Coos.ChartManager.MaterialType[0]
                    });

                    // The current is sent only when it parses as a whole unsigned number.
                    UInt32 udint = 0;
                    if (UInt32.TryParse(torchDataArray[group].Coos.ChartManager.Current, out udint))
                    {
                        ami.Send(new AbstractPalData<UInt32>
                        {
                            ilk = ENUM_ILK.CL_TU8_FRAME,
                            address = 61,
                            node = 31,
                            data = udint
                        });
                    }

                    double daouble = 0;
                    String thick = torchDataArray[group].Coos.ChartManager.Thickness;
                    // Text longer than six characters is cut to its first seven. Example:
                    // "0.123456789" is sent as 0.12345.
                    if (thick.Length > 6) thick = thick.Remove(7);
                    if (double.TryParse(thick, out daouble))
                    {
                        ami.Send(new AbstractPalData<double>
                        {
                            ilk = ENUM_ILK.CL_TF64_FRAME,
                            address = 60,
                            node = 31,
                            data = daouble
                        });
                    }

                    ami.Send(new AbstractPalData<byte>
                    {
                        ilk = ENUM_ILK.CL_TU8_FRAME,
                        address = 69,
                        node = 31,
                        data = (byte)torchDataArray[group].Coos.ChartManager.MarkingGases[0]
                    });
                }

                // Boost goes first, then the cut mode, which sends its own frames.
                SetupBoost(dataStruct, group);
                SetCuttingMode((CL_CUTTING_MODE)dataStruct.CutMode, group);
                // These four setters update only the watch log. The gas types reach the power
                // supplies later through SendGasMuxTypes.
                SetMarkingPlasmaGas((InputGases)dataStruct.MarkingGasTypes.PlasmaGasType, group);
                SetMarkingShieldGas((InputGases)dataStruct.MarkingGasTypes.ShieldGasType, group);
                SetPlasmaGas((InputGases)dataStruct.CuttingGasTypes.PlasmaGasType, group);
                SetShieldGas((InputGases)dataStruct.CuttingGasTypes.ShieldGasType, group);
                SetPrePostGas((InputGases)dataStruct.PrePostGasType, group);

                SetMarkingPlasmaPressure(dataStruct.MarkPlasmaPSISetPoint, group);
                SetMarkingShieldPressure(dataStruct.MarkShieldPSISetPoint, group);
                UInt16 plasmaPress;
                UInt16 shieldPress;
                UInt16 postflowPress;
                // An unassigned work process takes the marking plasma and shield set points.
                // Postflow comes from the copy in both cases.
                if (dataStruct.WorkProcess == (int)ClProcess.CL_PROC_UNASSIGNED)
                {
                    plasmaPress = dataStruct.MarkPlasmaPSISetPoint;
                    shieldPress = dataStruct.MarkShieldPSISetPoint;
                    postflowPress = dataStruct.PostflowPSISetpoint;
                }
                else
                {
                    plasmaPress = dataStruct.PlasmaPSISetPoint;
                    shieldPress = dataStruct.ShieldPSISetPoint;
                    postflowPress = dataStruct.PostflowPSISetpoint;
                }
                SetPreflowPressure(dataStruct.PreflowPSISetpoint, group);
                SetPlasmaPressure(plasmaPress, group);

                torchDataArray[group].Coos.ThisWatch.ShieldGasType = dataStruct.ShieldGasType;

                // Runs after the plasma set points. A throw from its H2O check skips every later
                // step, including the shield pressure and currents.
                SetupAPC(dataStruct, group);
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    // The H2O link flag is 1 only for an H2O cutting shield with a nonzero work
                    // process. The cast to int keeps the boxed type that OverrideShieldPressure
                    // unboxes.
                    int h2o = ((dataStruct.CuttingGasTypes.ShieldGasType == (int)InputGases.H2O) ? (((dataStruct.WorkProcess == 0) ? 0 : 1)) : 0);
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.FLGC, 112).QLKey].Data = h2o;
                    torchDataArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.APC, 112).QLKey].Data = h2o;
                    // Unlike h2o above, this ignores the work process, so ShieldPresureSetup takes
                    // the H2O route for any H2O cutting shield.
                    bool hydrogen = dataStruct.CuttingGasTypes.ShieldGasType == (int)InputGases.H2O;
                    
                    ShieldPresureSetup(hydrogen, shieldPress, group);
                }
                else
                {
                    // An unpowered group only stores the shield set point; the send inside is
                    // gated off.
                    SetShieldPressure(shieldPress, group);
                }

                SetPostflowPressure(postflowPress, group);
                SetVA0(dataStruct.VA0, group);
                SetVA1(dataStruct.VA1, group);
                SetVA2(dataStruct.VA2, group);
                SetVA3(dataStruct.VA3, group);
                SetVA4(dataStruct.VA4, group);
                SetS2dt(dataStruct.S2DT, group);
                SetS3dt(dataStruct.S3DT, group);

                // The currents are set before the work process, which is the last frame sent.
                SetPilotCurrent(dataStruct.PilotCurrentSetpoint, group);
                SetCurrent(dataStruct.FinalCurrentSetpoint, group);
                SetWorkProcess((ClProcess)dataStruct.WorkProcess, group);
            }
            catch (Exception e)
            {
                retVal = false;
                CurrentError = new SystemErrorMsg()
                {
                    Id = (UInt64)MODEL_ERR_TYPES.ERR_INVALID_CHART_FORMAT,
                    Name = MODEL_ERR_TYPES.ERR_INVALID_CHART_FORMAT.ToString(),
                    Info = e.ToString(),
                    Src = "CLModel",
                    Module = torchDataArray[group].Coos.ChartManager.ToString(),
                    obj = dataStruct
                };
                ProcessModelError(CurrentError, group);
            }
            return retVal;
        }

        /// <summary>
        /// The two words differ only in bit 24, which is set to engage. Each APC node of a powered
        /// group gets the word at address 129.
        /// </summary>
        private bool EngageVent(bool engage, byte group = 0)
        {
            bool retVal = false;
            var lnodes = getNodes(PALOBJECTS.APC, group);
            UInt32 processBuffer = (UInt32)((engage) ? 0x01000100 : 0x00000100);
            if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
            {

                foreach (var item in lnodes)
                {
                    var data = new AbstractPalData<UInt32>()
                    {
                        node = item,
                        address = 129,
                        ilk = ENUM_ILK.CL_TU32_FRAME,
                        data = processBuffer
                    };
                    if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                    {
                        ami.Send(data);
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Needs both power and a passing CoolantPreTest, otherwise nothing changes. FCO is true
        /// only for 1, yet any byte is sent as it is.
        /// </summary>
        internal bool SetCoolantPump(byte isEnabled, byte group = 0)
        {
            bool retVal = false;
            var lnodes = GetAllPowerSupplies(group);
            if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
            {
                if (torchDataArray[group].Coos.CoolantPreTest())
                {
                    torchDataArray[group].Coos.FCO = ((isEnabled == 1) ? true : false);
                    foreach (var item in lnodes)
                    {
                        var data = new AbstractPalData<byte>()
                        {
                            node = item,
                            address = 72,
                            ilk = ENUM_ILK.CL_TS32_FRAME,
                            data = isEnabled
                        };
                        if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                        {
                            ami.Send(data);
                            retVal = true;
                        }
                        // The FLPS link 72 mirrors the requested state once per power supply.
                        torchDataArray[group].DictQuickLinks[new QuickLink(PALOBJECTS.FLPS, 72).QLKey].ToNetwork = isEnabled;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Like the other gas setters below, this writes only the watch log and returns false.
        /// </summary>
        internal bool SetMarkingPlasmaGas(InputGases gasType, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.MarkingGasTypes.PlasmaGasType = (UInt16)gasType;

            return retVal;
        }

        internal bool SetMarkingShieldGas(InputGases gasType, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.MarkingGasTypes.ShieldGasType = (UInt16)gasType;
            return retVal;
        }

        internal bool SetShieldGas(InputGases gasType, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.CuttingGasTypes.ShieldGasType = (int)gasType;
            return retVal;
        }

        internal bool SetPlasmaGas(InputGases gasType, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.CuttingGasTypes.PlasmaGasType = (int)gasType;
            return retVal;
        }

        internal bool SetPrePostGas(InputGases gasType, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.PrePostGasType = (UInt16)gasType;
            return retVal;
        }

        /// <summary>
        /// Stores the marking plasma set point in the watch log. Returns true when the group is
        /// powered and has an FLGC node.
        /// </summary>
        internal bool SetMarkingPlasmaPressure(double pressure, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.MarkPlasmaPSISetPoint = ConvertToU16(pressure, 1, 1);
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 55,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = ConvertToU16(pressure, 1, 1)
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    retVal = true;
                }
            }
            return retVal;

        }

        /// <summary>
        /// The watch log is updated even for an unpowered group. VA0–VA4 go to addresses 74–78,
        /// S2DT to 79 and S3DT to 80, using the same pattern below.
        /// </summary>
        internal bool SetVA0(UInt16 value, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.VA0 = value;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 74,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = value
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        internal bool SetVA1(UInt16 value, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.VA1 = value;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 75,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = value
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        internal bool SetVA2(UInt16 value, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.VA2 = value;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 76,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = value
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        internal bool SetVA3(UInt16 value, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.VA3 = value;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 77,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = value
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        internal bool SetVA4(UInt16 value, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.VA4 = value;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 78,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = value
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        internal bool SetS2dt(UInt16 value, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.S2DT = value;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 79,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = value
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        internal bool SetS3dt(UInt16 value, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.S3DT = value;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 80,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = value
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Stores the process in the watch log and sends it to address 69 on each FLGC node of a
        /// powered group.
        /// </summary>
        internal bool SetWorkProcess(ClProcess process, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.WorkProcess = (UInt16)process;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt16>()
                {
                    node = item,
                    address = 69,
                    ilk = ENUM_ILK.CL_TU16_FRAME,
                    data = (UInt16)process
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// The watch log keeps whole amps, while the frame carries the value times 1000. Example:
        /// 130.0 stores 130 and sends 130000 to address 64.
        /// </summary>
        internal bool SetCurrent(double current,byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.FinalCurrentSetpoint = ConvertDoubleToU32(current, 1, 1);
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt32>()
                {
                    node = item,
                    address = 64,
                    ilk = ENUM_ILK.CL_TU32_FRAME,
                    data = ConvertDoubleToU32(current, 1000, 1)
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same scaling as SetCurrent, sent to address 65.
        /// </summary>
        internal bool SetPilotCurrent(double current, byte group = 0)
        {
            bool retVal = false;
            torchDataArray[group].Coos.ThisWatch.PilotCurrentSetpoint = ConvertDoubleToU32(current, 1,1);
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt32>()
                {
                    node = item,
                    address = 65,
                    ilk = ENUM_ILK.CL_TU32_FRAME,
                    data = ConvertDoubleToU32(current, 1000, 1)
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Writes 1 to address 66 on the group's FLGC nodes only, while the group is powered.
        /// </summary>
        internal bool Start(byte group = 0)
        {
            bool retVal = false;

            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt32>()
                {
                    node = item,
                    address = 66,
                    ilk = ENUM_ILK.CL_TU32_FRAME,
                    data = 0x00000001
                };
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Writes 0 to address 66 on both FLGC and APC nodes.
        /// </summary>
        internal bool Stop(byte group = 0)
        {
            bool retVal = false;
            var lnodes = getNodes(PALOBJECTS.FLGC, group);
            lnodes.AddRange(getNodes(PALOBJECTS.APC, group));
            foreach (var item in lnodes)
            {
                var data = new AbstractPalData<UInt32>()
                {
                    node = item,
                    address = 66,
                    ilk = ENUM_ILK.CL_TU32_FRAME,
                    data = 0x00000000
                };
                // Stop is suppressed for a group that is not powered. A prohibited start does not
                // suppress it: a cut started before the prohibit still has to stop.
                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(data);
                    retVal = true;
                }
            }
            
            return retVal;
        }

        internal byte GetCurrentGroupCount()
        {
            int retVal = 0;
            // Counts the cut groups with at least one found node. Example: nodes only in groups 0
            // and 2 give 2.
            retVal += ami.FoundCG.Groups[0].Count > 0 ? 1 : 0;
            retVal += ami.FoundCG.Groups[1].Count > 0 ? 1 : 0;
            retVal += ami.FoundCG.Groups[2].Count > 0 ? 1 : 0;
            retVal += ami.FoundCG.Groups[3].Count > 0 ? 1 : 0;
            return Convert.ToByte(retVal);
        }

        internal void ServiceHandler(string obj)
        {
            ServiceLogAction?.Invoke(obj);
        }

        internal void SetupCOOS()
        {
            // Each group's Coos receives six callbacks bound to its own index: setup, purge,
            // plasma override, shield gas, coolant pump and vent. Copy the index into all six when
            // changing a line.
            torchDataArray[0].Coos.ConfigureIOC((COOSWatchLog.ShadowCopy dataStruct) => { return SetupAll(dataStruct, 0); },
                                        (purgeVal) => { return privatePurge(purgeVal, 0); },
                                        (x) => { OverridePlasmaType[0] = x; return true; },
                                        (x) => { return SetShieldGas(x, 0); },
                                        (x) => { return SetCoolantPump(x, 0); },
                                        (x) => { return EngageVent(x, 0); });
            torchDataArray[1].Coos.ConfigureIOC((COOSWatchLog.ShadowCopy dataStruct) => { return SetupAll(dataStruct, 1); },
                            (purgeVal) => { return privatePurge(purgeVal, 1); },
                            (x) => { OverridePlasmaType[1] = x; return true; },
                            (x) => { return SetShieldGas(x, 1); },
                            (x) => { return SetCoolantPump(x, 1); },
                            (x) => { return EngageVent(x, 1); });
            torchDataArray[2].Coos.ConfigureIOC((COOSWatchLog.ShadowCopy dataStruct) => { return SetupAll(dataStruct, 2); },
                            (purgeVal) => { return privatePurge(purgeVal, 2); },
                            (x) => { OverridePlasmaType[2] = x; return true; },
                            (x) => { return SetShieldGas(x, 2); },
                            (x) => { return SetCoolantPump(x, 2); },
                            (x) => { return EngageVent(x, 2); });
            torchDataArray[3].Coos.ConfigureIOC((COOSWatchLog.ShadowCopy dataStruct) => { return SetupAll(dataStruct, 3); },
                            (purgeVal) => { return privatePurge(purgeVal, 3); },
                            (x) => { OverridePlasmaType[3] = x; return true; },
                            (x) => { return SetShieldGas(x, 3); },
                            (x) => { return SetCoolantPump(x, 3); },
                            (x) => { return EngageVent(x, 3); });
            // Errors raised by a Coos go through CoosErrorAction with the group number.
            torchDataArray[0].Coos.ErrorAction = (SystemErrorMsg obj, ClModelErrorFlags flags) => { CoosErrorAction(obj, flags, 0); };
            torchDataArray[1].Coos.ErrorAction = (SystemErrorMsg obj, ClModelErrorFlags flags) => { CoosErrorAction(obj, flags, 1); };
            torchDataArray[2].Coos.ErrorAction = (SystemErrorMsg obj, ClModelErrorFlags flags) => { CoosErrorAction(obj, flags, 2); };
            torchDataArray[3].Coos.ErrorAction = (SystemErrorMsg obj, ClModelErrorFlags flags) => { CoosErrorAction(obj, flags, 3); };
            // A Coos start prohibition goes back through ProhibitStart for the same group.
            torchDataArray[0].Coos.ProhibitStartAction = (bool prohibit) => { return ProhibitStart(prohibit, 0); };
            torchDataArray[1].Coos.ProhibitStartAction = (bool prohibit) => { return ProhibitStart(prohibit, 1); };
            torchDataArray[2].Coos.ProhibitStartAction = (bool prohibit) => { return ProhibitStart(prohibit, 2); };
            torchDataArray[3].Coos.ProhibitStartAction = (bool prohibit) => { return ProhibitStart(prohibit, 3); };
        }

        internal void CoosErrorAction(SystemErrorMsg obj, ClModelErrorFlags flags, byte group = 0)
        {
            Console.WriteLine("COOS Error Action: " + flags);
            // Flags are applied before CurrentError is replaced and the host is notified.
            ProcessErrorFlags(flags,group);
            CurrentError = obj;
            ModelErrorAction?.Invoke(obj, group);
        }

        private void PostUnknownError(UInt64 obj, byte group = 0)
        {
            // The raw code goes into Info as decimal text, and the message is labelled with the
            // source "AModel".
            SystemErrorMsg unknown = new SystemErrorMsg()
            {
                Id = (UInt64)MODEL_ERR_TYPES.ERR_CLNODE_UNKNOWN_ERROR,
                Name = Enum.GetName(typeof(MODEL_ERR_TYPES), MODEL_ERR_TYPES.ERR_CLNODE_UNKNOWN_ERROR),
                Info = Convert.ToString(obj),
                Src = "AModel",
                Module = ToString(),
                obj = "Cut Group:" + group
            };
            CurrentError = unknown;
            ProcessModelError(CurrentError, group);
        }

        private bool privatePurge(UInt32 purgeVal, byte group = 0)
        {
            bool retVal = false;

            // The gas types are sent first, which also uses up any pending plasma override for the
            // group.
            SendGasMuxTypes(group);
            List<byte> lnodes;
            // The upper bits select the purge type and the low word carries the time. Example:
            // 0x00050014 gives a low word of 20.
            var upper = purgeVal & (uint)PurgingTypes.ALL_PURGE_TYPES;
            var lower = (ushort)(purgeVal & 0x0000FFFF);

            // Steps through bits 16 to 31, 16 positions in all, and logs each position whose
            // masked value is defined in PurgingTypes.
            for (uint i = 0x00010000; i != 0; i <<= 1)
            {
                if (Enum.IsDefined(typeof(PurgingTypes), (int)(i & upper)))
                {
                    ServiceLogAction?.Invoke($"Purging: {i:X} for {lower}");
                    
                }
            }


            if ((purgeVal & (uint)PurgingTypes.VENT_SPOT) == (uint)PurgingTypes.VENT_SPOT)
            {
                // The spot-vent bits are stripped. The APC gets 0x00010000 plus the Coos
                // H2O_PURGE, and the FLGC gets 0x00010000 plus the caller's low word.
                purgeVal &= 0x0000FFFF;
                uint hydrogenPurge = 0x00010000;

                lnodes = getNodes(PALOBJECTS.APC, group);
        
                foreach (var item in lnodes)
                {
                   
                    var data = new AbstractPalData<UInt32>()
                    {
                        node = item,
                        address = 68,
                        ilk = ENUM_ILK.CL_TU32_FRAME,
                        data = hydrogenPurge + (uint)torchDataArray[group].Coos.H2O_PURGE
                    };
                    if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                    {
                        ami.Send(data);
                    }
                }

                lnodes = getNodes(PALOBJECTS.FLGC, group);
                foreach (var item in lnodes)
                {
                    var data = new AbstractPalData<UInt32>()
                    {
                        node = item,
                        address = 68,
                        ilk = ENUM_ILK.CL_TU32_FRAME,
                        data = hydrogenPurge + purgeVal
                    };
                    if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                    {
                        ami.Send(data);
                    }
                }
                // This branch returns true even with no nodes or no power.
                retVal = true;
            }
            else
            {
                lnodes = getNodes(PALOBJECTS.FLGC, group);
                foreach (var item in lnodes)
                {
                    var data = new AbstractPalData<UInt32>()
                    {
                        node = item,
                        address = 68,
                        ilk = ENUM_ILK.CL_TU32_FRAME,
                        data = purgeVal
                    };
                    if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                    {
                        ami.Send(data);
                        retVal = true;
                    }
                    // True once any FLGC node exists, whether or not the group was powered for the
                    // send.
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Sends five gas fields to each power supply at addresses 54–58, but only while the group
        /// is powered.
        /// </summary>
        private void SendGasMuxTypes(byte group = 0)
        {
            Int32 plasmaGasType = 0;

            var lnodes = GetAllPowerSupplies(group);
            foreach (var item in lnodes)
            {
                // The override is used up on the first power supply. Later power supplies in the
                // same call get the watch-log plasma type, and an unpowered group still uses the
                // override up.
                if (OverridePlasmaType[group] != InputGases.NONE)
                {
                    plasmaGasType = (int)OverridePlasmaType[group];
                    OverridePlasmaType[group] = InputGases.NONE;
                }
                else
                {
                    plasmaGasType = torchDataArray[group].Coos.ThisWatch.CuttingGasTypes.PlasmaGasType;
                }

                var dataA = new AbstractPalData<Int32>()
                {
                    node = item,
                    address = 54,
                    ilk = ENUM_ILK.CL_TS32_FRAME,
                    data = plasmaGasType
                };

                // An H2O cutting shield is sent as NONE.
                var dataB = new AbstractPalData<Int32>()
                {
                    node = item,
                    address = 55,
                    ilk = ENUM_ILK.CL_TS32_FRAME,
                    data = (torchDataArray[group].Coos.ThisWatch.CuttingGasTypes.ShieldGasType == (int)InputGases.H2O) ? (int)InputGases.NONE : torchDataArray[group].Coos.ThisWatch.CuttingGasTypes.ShieldGasType
                };

                var dataC = new AbstractPalData<Int32>()
                {
                    node = item,
                    address = 58,
                    ilk = ENUM_ILK.CL_TS32_FRAME,
                    data = torchDataArray[group].Coos.ThisWatch.PrePostGasType
                };

                var dataD = new AbstractPalData<Int32>()
                {
                    node = item,
                    address = 56,
                    ilk = ENUM_ILK.CL_TS32_FRAME,
                    data = torchDataArray[group].Coos.ThisWatch.MarkingGasTypes.PlasmaGasType
                };

                var dataE = new AbstractPalData<Int32>()
                {
                    node = item,
                    address = 57,
                    ilk = ENUM_ILK.CL_TS32_FRAME,
                    data = torchDataArray[group].Coos.ThisWatch.MarkingGasTypes.ShieldGasType
                };

                if (torchDataArray[group].Coos.RPR == PowerSupplyOnStates.ON)
                {
                    ami.Send(dataA);
                    ami.Send(dataB);
                    ami.Send(dataC);
                    ami.Send(dataD);
                    ami.Send(dataE);
                }
            }
        }

        private bool ChangeShieldGas0(InputGases gasType)
        {
            bool retVal = false;
            return retVal;
        }

        private bool ChangePlasmaGas0(InputGases gasType)
        {
            bool retVal = false;
            return retVal;
        }

        private bool PurgeGasChannel0(UInt32 purgeVal)
        {
            bool retVal = false;
            return retVal;
        }
        /// <summary>
        /// The error's Id is used as an MI_ERR_TYPES key, and its flags act on the selected torch.
        /// The host is told with group 255.
        /// </summary>
        private void MiErrorActionHandler(SystemErrorMsg obj)
        {
            CurrentError = obj;
            ProcessErrorFlags(ErrorActions.MIErrors[(MI_ERR_TYPES)obj.Id], SelectedTorch);
            ModelErrorAction?.Invoke(obj,255);
        }

        /// <summary>
        /// Stores the error Id in the group's GHMI link 49, applies the flags mapped to that Id,
        /// then notifies the host. The Id must be a key in ModelErrors.
        /// </summary>
        private void ProcessModelError(SystemErrorMsg obj, byte group)
        {
            CurrentError = obj;
            TorchArray[group].dictQuickLinks[new QuickLink(PALOBJECTS.GHMI, 49).QLKey].Data = obj.Id;
            ProcessErrorFlags(ErrorActions.ModelErrors[(MODEL_ERR_TYPES)obj.Id], group);
            ModelErrorAction?.Invoke(obj, group);
        }

        /// <summary>
        /// Each incoming handler maps the object type through UnifyFLPS, builds the key from the
        /// mapped type and the address, and writes ToHost only if the group has that link.
        /// Unmatched data is dropped, and the nine handlers below follow the same rule.
        /// </summary>
        private void DoubleInActionHandler(AbstractPalData<double> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }
        private void FloatInActionHandler(AbstractPalData<float> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }
        private void LongInActionHandler(AbstractPalData<long> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }
        private void ULongInActionHandler(AbstractPalData<UInt64> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }
        private void IntInActionHandler(AbstractPalData<Int32> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }
        private void UIntInActionHandler(AbstractPalData<UInt32> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }
        private void ShortInActionHandler(AbstractPalData<Int16> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }
        private void UShortInActionHandler(AbstractPalData<UInt16> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }
        private void SByteInActionHandler(AbstractPalData<SByte> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }
        private void ByteInActionHandler(AbstractPalData<Byte> data, byte group, PALOBJECTS pal)
        {
            pal = UnifyFLPS(pal);
            QuickLink q = new QuickLink(pal, data.address);
            if (torchDataArray[group].dictQuickLinks.ContainsKey(q.QLKey))
            {
                torchDataArray[group].dictQuickLinks[q.QLKey].ToHost = data.data;
            }
        }

        private void FoundNodeActionHandler(CLDActivateNode obj)
        {
            ActivateNode?.Invoke(obj);
        }

        /// <summary>
        /// Records the bus mode reported for this node. On entering OP every group is asked for its
        /// values.
        /// </summary>
        private void ModeChanegActionHandler(EnumBusModes mode)
        {
            // ClOpMode is set before OnOpRequest runs, so a repeated OP report arriving meanwhile
            // does not count as a new change into OP.
            if (mode == EnumBusModes.CL_BM_OP && ClOpMode != EnumBusModes.CL_BM_OP)
            {
                ClOpMode = mode;
                OnOpRequest();
            }
            // Modes other than OP are simply recorded.
            ClOpMode = mode;
        }

        /// <summary>
        /// Requests a fixed set of addresses from the FLGC, FL300 and APC of each of the four
        /// groups, including addresses 1 and 3 from each. The replies arrive later through the
        /// incoming handlers.
        /// </summary>
        private void OnOpRequest()
        {
            for (byte i = 0; i < 4; i++)
            {
                ami.Request(PALOBJECTS.FLGC, 3, i);
                ami.Request(PALOBJECTS.FL300, 3, i);
                ami.Request(PALOBJECTS.APC, 3, i);
                ami.Request(PALOBJECTS.FLGC, 1, i);
                ami.Request(PALOBJECTS.FL300, 1, i);
                ami.Request(PALOBJECTS.APC, 1, i);
                ami.Request(PALOBJECTS.FLGC, 61, i);
                ami.Request(PALOBJECTS.FLGC, 62, i);
                ami.Request(PALOBJECTS.FLGC, 57, i);
                ami.Request(PALOBJECTS.FLGC, 58, i);
                ami.Request(PALOBJECTS.FLGC, 90, i);
                ami.Request(PALOBJECTS.FLGC, 92, i);
                ami.Request(PALOBJECTS.FLGC, 91, i);
                ami.Request(PALOBJECTS.FLGC, 87, i);
                ami.Request(PALOBJECTS.FLGC, 89, i);
                ami.Request(PALOBJECTS.FLGC, 88, i);
                ami.Request(PALOBJECTS.FLGC, 84, i);
                ami.Request(PALOBJECTS.FLGC, 86, i);
                ami.Request(PALOBJECTS.FLGC, 85, i);
                ami.Request(PALOBJECTS.FLGC, 81, i);
                ami.Request(PALOBJECTS.FLGC, 83, i);
                ami.Request(PALOBJECTS.FLGC, 82, i);
                ami.Request(PALOBJECTS.FLGC, 97, i);
                ami.Request(PALOBJECTS.FLGC, 116, i);
                ami.Request(PALOBJECTS.FLGC, 117, i);
                ami.Request(PALOBJECTS.FLGC, 113, i);
                ami.Request(PALOBJECTS.FLGC, 115, i);
                ami.Request(PALOBJECTS.FLGC, 114, i);
                ami.Request(PALOBJECTS.FL300, 62, i);
                ami.Request(PALOBJECTS.FL300, 63, i);
                ami.Request(PALOBJECTS.FL300, 61, i);
                ami.Request(PALOBJECTS.FL300, 59, i);
                ami.Request(PALOBJECTS.FL300, 60, i);
                ami.Request(PALOBJECTS.FL300, 51, i);
                ami.Request(PALOBJECTS.FL300, 70, i);
                ami.Request(PALOBJECTS.FL300, 71, i);
                ami.Request(PALOBJECTS.FL300, 72, i);
                ami.Request(PALOBJECTS.FL300, 69, i);
                ami.Request(PALOBJECTS.FL300, 74, i);
                ami.Request(PALOBJECTS.FL300, 53, i);
                ami.Request(PALOBJECTS.FL300, 52, i);
                ami.Request(PALOBJECTS.APC, 107, i);
                ami.Request(PALOBJECTS.APC, 108, i);
                ami.Request(PALOBJECTS.APC, 109, i);
                ami.Request(PALOBJECTS.APC, 110, i);
                ami.Request(PALOBJECTS.APC, 111, i);
            }
        }
        /// <summary>
        /// Empty; setupAMI still assigns this one and the nine below to the interface.
        /// </summary>
        private void ProcessDoubleRegistrations()
        {

        }

        private void ProcessFloatRegistrations()
        {

        }

        private void ProcessLongRegistrations()
        {

        }

   
        private void ProcessULongRegistrations()
        {

        }

        private void ProcessIntRegistrations()
        {

        }

        private void ProcessUIntRegistrations()
        {

        }

        private void ProcessShortRegistrations()
        {

        }

        private void ProcessUShortRegistrations()
        {

        }

        private void ProcessSByteRegistrations()
        {

        }

        private void ProcessByteRegistrations()
        {

        }
    }
}
