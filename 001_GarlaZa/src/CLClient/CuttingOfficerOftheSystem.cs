/*
 * Supervises gas supply and purging from two System.Timers timers. A 25 ms watch tick low-pass
 * filters five inlet pressure readings and reports any in-use inlet outside
 * MIN_INLET_PRESSURE..MAX_INLET_PRESSURE through ErrorAction; once power has gone from Request to
 * ON, the same tick waits for ROO and then finishes power-on. Power-on compares the ON and OFF
 * shadow copies in the watch log and calls AutoPurge, which runs a purgeState machine on a 1 s
 * timer. The timer acts on odd states, a Purge write of zero time moves even waiting states on,
 * and a watchdog resets any step that runs too long. Hardware actions go through the predicates
 * given to ConfigureIOC, and SetupH2OHistroy must run before any purge because both history arrays
 * start null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace CLClient
{
    /// <summary>
    /// The constructor arms the watch timer itself, so pressure checking begins about five seconds
    /// after construction even if ConfigureIOC has not been called yet; every hook is invoked with
    /// ?. so a missing one is skipped rather than throwing.
    /// </summary>
    internal class CuttingOfficerOftheSystem
    {

        /// <summary>
        /// Holds SCatON, the setup now in force, and SCatOFF, the setup recorded when power last
        /// went off; what AutoPurge purges depends on how the two differ, and several paths reset
        /// SCatOFF to a fresh ShadowCopy so the next comparison sees a change.
        /// </summary>
        private COOSWatchLog theWatchLog;

        /// <summary>
        /// Shared ClModelErrors instance whose tables map each error type to the flags sent with it
        /// through ErrorAction.
        /// </summary>
        private ClModelErrors errorFlags;
        /// <summary>
        /// Source of every purge time and of the Marking and UsingAPC switches; the constructor
        /// replaces the null default, and the purge-time properties below read through it on each
        /// access.
        /// </summary>
        public GarraRen.CutChartManager ChartManager { get; set; } = null;
        /// <summary>
        /// Raised with false each time a purge timer is started, from both EngagePurgeTimer and
        /// AutoPurge.
        /// </summary>
        public Action<bool> PurgeInProgressAction { get; set; } = null;
        /// <summary>
        /// Told the new StartProhibited value, only when it actually changes; its bool result is
        /// ignored.
        /// </summary>
        public Func<bool, bool> ProhibitStartAction { get; set; } = null;
        public string CoosPlatformPath { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
        /// <summary>
        /// Purge-timer ticks, one per second, between starting a purge step and switching the
        /// coolant pump on. From 3 the countdown reaches 0 over the next three ticks and the pump
        /// is switched on by the fourth, provided purgeState is then 4 or 6.
        /// </summary>
        static internal readonly short COOLANT_ON_DELAY = 3;
        /// <summary>
        /// A Purge write of all ones aborts the sequence: purgeState returns to 0 and starting
        /// stays prohibited.
        /// </summary>
        static internal readonly UInt32 CONST_AUTOPURGE_STOP = 0xFFFFFFFF;

        /// <summary>
        /// Chart values read live on every access: CONST_PURGE_TIME for cut and mark steps,
        /// CLEAN_PURGE for the clean step, CLEAR_H20_PURGE when a water setup overrides a step
        /// time, and H20_VD as the vent delay.
        /// </summary>
        public short CONST_PURGE_TIME { get => ChartManager.LPX; }
        public short CLEAN_PURGE { get => ChartManager.NPX; }
        public short H2O_PURGE { get => ChartManager.WPX; }
        public short H20_VD { get => ChartManager.H2OVDON; }
        public short CLEAR_H20_PURGE { get => ChartManager.CPX; }
        /// <summary>
        /// Longest of four chart purge times, used to size the watchdog. The first nonzero result
        /// is cached in gpt and never recomputed, so later chart changes are not seen; while all
        /// four are zero it returns 30. Example: 20, 40, 15, 60 sort to 15, 20, 40, 60, reverse,
        /// and give 60, so a step trips the watchdog once PurgeWDT exceeds 60 + 60 / 3 = 80.
        /// </summary>
        public short GreatestPurgeTime
        { get
            {
                if (gpt == 0)
                {
                    List<short> l = new();
                    l.Add(CONST_PURGE_TIME);
                    l.Add(CLEAN_PURGE);
                    l.Add(H2O_PURGE);
                    l.Add(CLEAR_H20_PURGE);
                    l.Sort();
                    l.Reverse();
                    gpt = l[0];
                }
                return gpt == 0 ? (short)30 : gpt;
            }
        }

        /// <summary>
        /// Same chart value as CLEAN_PURGE; used as the length of the N2 clearing step.
        /// </summary>
        public short CONST_PURGE_TIME_N2_WALL { get => ChartManager.NPX; }
        /// <summary>
        /// Bits for the inlets found out of range at the latest check; refreshed on each checking
        /// tick.
        /// </summary>
        public INLET_LED_FLAGS InletOOBs { get { return inletOOBs; } }

        /// <summary>
        /// Receives both problems and status events; events such as system on or awaiting ROO are
        /// sent with ClModelErrorFlags.NONE.
        /// </summary>
        public System.Action<SystemErrorMsg, ClModelErrorFlags> ErrorAction 
        {
            get;
            set;
        }

        /// <summary>
        /// Milliseconds since the previous read. Reading restarts the stopwatch, so two readers
        /// would split the interval between them; the first read returns 0 because sw is not
        /// running until then. The private setter stops and clears it without restarting.
        /// </summary>
        internal long FlashCounter
        {
            get
            {
                long z = sw.ElapsedMilliseconds;
                sw.Stop();
                sw.Reset();
                sw.Start();
                return z;
            }
            private set
            {
                sw.Stop();
                sw.Reset();
            }
        }

        /// <summary>
        /// Last power state accepted by RPR; pressure checks, FL300 scans and AutoPurge act only
        /// while it is ON.
        /// </summary>
        private PowerSupplyOnStates rpr = PowerSupplyOnStates.OFF;
        private bool roo = false;
        /// <summary>
        /// Backing field of StartProhibited, written only through that property so changes reach
        /// ProhibitStartAction.
        /// </summary>
        private bool sp = false;
        /// <summary>
        /// Backing field of PurgeProhibited; the pressure check also sets it whenever an in-use
        /// inlet is out of range. While true, the Purge setter stops after its zero-time coolant
        /// shutdown and ForcePurgeIfOn does nothing.
        /// </summary>
        private bool pp = false;
        private bool fco = false;
        /// <summary>
        /// Last raw value written to Purge.
        /// </summary>
        private UInt32 purgeTime = 0;

        internal short ConstPurgeTime => CONST_PURGE_TIME;
        internal InputGases AutoPurgeCut => autoPurgeCut;
        internal InputGases AutoPurgeMark => autoPurgeMark;
        /// <summary>
        /// Purge passes still relevant for the current purgeState: 0 when idle; 2 or 3 in states
        /// 1-2, 3 only with a mark gas set and FORCE_PURGE pending; 1 or 2 in states 3-4, 2 when a
        /// mark gas is set; 1 from 5 through 18; -1 at 19 or above. RPR treats any nonzero count as
        /// an unfinished sequence at power off. Example: purgeState 3 with autoPurgeMark N2 gives
        /// 2.
        /// </summary>
        internal int PurgeCycles
        {
            get
            {
                int z = -1;
                if (purgeState == 0)
                    z = 0;
                else if (purgeState < 3)
                {
                    z = (int)autoPurgeMark == 0 ? 2 : MarkingSkipControl == MarkingPurgeSkipControl.FORCE_PURGE ? 3 : 2;
                }
                else if (purgeState < 5)
                    z = (int)autoPurgeMark == 0 ? 1 : 2;
                else if (purgeState <= 7)
                    z = 1;
                else if (purgeState < 19)
                    z = 1;
                return z;
            }
        }

        CL_CUTTING_MODE cmp = CL_CUTTING_MODE.CUTTING;
        /// <summary>
        /// Set when power moves from Request to ON; each watch tick then calls finilizePowerOn
        /// until ROO is seen, which clears it.
        /// </summary>
        bool holdForROO = false;
        /// <summary>
        /// Keeps the awaiting-ROO event to one post per power-on; cleared when power goes ON again.
        /// </summary>
        bool PostedROOEvt = false;
        INLET_LED_FLAGS inletOOBs = INLET_LED_FLAGS.NONE;


        /// <summary>
        /// Bounds for the filtered inlet readings: an in-use reading above MAX or below MIN is out
        /// of range. MAX is also what unused or unpowered inlets are fed, which keeps their filters
        /// inside the band.
        /// </summary>
        internal readonly byte MAX_INLET_PRESSURE = 145;
        internal readonly byte MIN_INLET_PRESSURE = 105;
        /// <summary>
        /// Cache for GreatestPurgeTime; 0 means not computed yet.
        /// </summary>
        short gpt = 0;
        /// <summary>
        /// Plasma gas to purge for the cutting and marking processes; NONE makes the matching purge
        /// step skip itself. The watchdog clears both when it ends a sequence.
        /// </summary>
        private InputGases autoPurgeCut = InputGases.NONE;
        private InputGases autoPurgeMark = InputGases.NONE;
        /// <summary>
        /// Builds five inlet filters of length 5 and a one-shot 25 ms watch timer that replaces the
        /// one made by the initializer of t. ManOfTheWatch restarts the timer after every tick, so
        /// ticks never overlap.
        /// </summary>
        internal CuttingOfficerOftheSystem()
        {
            ChartManager = new GarraRen.CutChartManager();
            errorFlags = ClModelErrors.Instance;
            theWatchLog = new();
            N2InletFilter = new CLFilters(MAX_INLET_PRESSURE) { FilterLen = 5 };
            O2InletFilter = new CLFilters(MAX_INLET_PRESSURE) { FilterLen = 5 };
            AirInletFilter = new CLFilters(MAX_INLET_PRESSURE) { FilterLen = 5 };
            ArInletFilter = new CLFilters(MAX_INLET_PRESSURE) { FilterLen = 5 };
            H17InletFilter = new CLFilters(MAX_INLET_PRESSURE) { FilterLen = 5 };
            t = new()
            {
                Interval = 25,
                AutoReset = false,
            };
            t.Elapsed += ManOfTheWatch;
            // The constructor returns at once; the 5 s delayed first start runs on its own task.
            new Task(() => 
            {
                Thread.Sleep(5000);
                t.Start();
            }).Start();
        }

        /// <summary>
        /// Seeds the newest-first two-entry histories that SetupVent and the time overrides index
        /// into. A material type containing "h2o" in any case seeds both gas entries with H2O,
        /// otherwise with Air; a marking chart seeds the process history with {false, true},
        /// otherwise {false, false}.
        /// </summary>
        internal void SetupH2OHistroy()
        {
            if (ChartManager.Marking)
            {
                PreviousProcessPurgeHistroy = new bool[2] { false, true };
            }else
            {
                PreviousProcessPurgeHistroy = new bool[2];
            }
            if (ChartManager.MaterialType.ToLower().Contains("h2o"))
            {
                PlasmaGasHistory = new InputGases[] { InputGases.H2O, InputGases.H2O };
            }
            else
            {
                PlasmaGasHistory = new InputGases[] { InputGases.Air, InputGases.Air };
            }
        }




        /// <summary>
        /// Purge sequence step. A step that sends a gas command moves to the next even value, and a
        /// Purge write of zero time moves it on by one. Typical auto run: 1, 2 (N2 clear), 3, 4
        /// (first process), 5, 6 (second process), 7, end. Clean run: 9, 10, 11, end. Manual runs
        /// enter at 13 or 17.
        /// </summary>
        private ushort purgeState = 0;
        /// <summary>
        /// Stepped by one on every PurgeMarking call before it is tested, and set to NO_SET at
        /// power-on. Example: from NO_SET a first call on a cutting chart gives SKIPPED and the
        /// mark step is skipped; setting FORCE_PURGE before the call gives NO_PURGE_PASSED, which
        /// lets the step run only when the chart is marking.
        /// </summary>
        internal MarkingPurgeSkipControl MarkingSkipControl
        {
            get;
            set;
        } = MarkingPurgeSkipControl.NO_SET;
        /// <summary>
        /// Values are incremented arithmetically and compared with &lt; and &gt;, so their order
        /// and FORCE_PURGE sitting one below NO_PURGE_PASSED matter.
        /// </summary>
        internal enum MarkingPurgeSkipControl : uint
        {
            NO_SET = 0,
            SKIPPED,
            SKIP_COMPLETE,
            FORCE_PURGE = 0xFFFF_FFFE,
            /// <summary>
            /// One past FORCE_PURGE: a forced marking step that ran while the chart was not marking.
            /// </summary>
            NO_PURGE_PASSED = 0xFFFF_FFFF
        };

        /// <summary>
        /// Four 64-bit FL300 error words written from outside; scanned by ProcessFL300Errors and
        /// CoolantPreTest.
        /// </summary>
        internal UInt64[] FL3HDErrros
        {
            get;
            set;
        } = new UInt64[4];

        /// <summary>
        /// Created anew for each sequence; ticks once a second into PurgeTimerElapsed.
        /// </summary>
        private Timer PurgeTimer = null;
        /// <summary>
        /// Length of the step about to start; reloaded from the chart before most steps and sent in
        /// the low 16 bits of the gas-channel command.
        /// </summary>
        private short PurgeTime = 24;
        private short CoolantPurgeTimer = 0;
        /// <summary>
        /// Coolant countdown in purge ticks; -1 means idle, 0 means switch the pump on at this
        /// tick.
        /// </summary>
        private short CoolantPurgeDelay = -1;
        /// <summary>
        /// Purge ticks since the current step started. Ends of sequences set it to short.MaxValue -
        /// 1, so the next tick's increment lands on MaxValue without wrapping, which exceeds the
        /// watchdog limit for any greatest purge time below 24000.
        /// </summary>
        private short PurgeWDT = 0;
        /// <summary>
        /// Watch ticks left before checks begin after power-on; reloaded to 1000 / 25 = 40 on every
        /// tick while power is not ON.
        /// </summary>
        private short InletDelayCounter = 0;

        /// <summary>
        /// Hardware hooks set by ConfigureIOC; PurgeGasChannel takes a command in the high 16 bits
        /// and a time in the low 16, the same packing the Purge setter decodes.
        /// </summary>
        private Predicate<COOSWatchLog.ShadowCopy> SetupAll = null;
        private Predicate<UInt32> PurgeGasChannel = null;
        private Predicate<InputGases> ChangePlasmaGas = null;
        private Predicate<InputGases> ChangeShieldGas = null;
        private Predicate<byte> CoolantPumpActivate = null;
        private Predicate<bool> EngageVent = null;
        /// <summary>
        /// Which inlets are in use; an unused inlet is never flagged and its filter is fed
        /// MAX_INLET_PRESSURE.
        /// </summary>
        internal bool UsingN2Inlet { get; set; } = false;
        internal bool UsingO2Inlet { get; set; } = false;
        internal bool UsingAirInlet { get; set; } = false;
        internal bool UsingH17Inlet { get; set; } = false;
        internal bool UsingArInlet { get; set; } = false;

        /// <summary>
        /// One rolling low-pass filter per inlet, each fed once per watch tick.
        /// </summary>
        private CLFilters N2InletFilter = null;
        private CLFilters O2InletFilter = null;
        private CLFilters AirInletFilter = null;
        private CLFilters ArInletFilter = null;
        private CLFilters H17InletFilter = null;
        /// <summary>
        /// Filtered readings from the latest watch tick; these, not the raw properties below, are
        /// range-checked.
        /// </summary>
        private byte n2InletPressure = 0;
        private byte o2InletPressure = 0;
        private byte airInletPressure = 0;
        private byte h17InletPressure = 0;
        private byte arInletPressure = 0;
        /// <summary>
        /// Raw readings written from outside and sampled into the filters on each watch tick.
        /// </summary>
        internal byte N2InletPressure
        {
            get;
            set;
        } = 0;
        internal byte O2InletPressure
        {
            get;
            set;
        } = 0;
        internal byte AirInletPressure
        {
            get;
            set;
        } = 0;
        internal byte H17InletPressure
        {
            get;
            set;
        } = 0;
        internal byte ArInletPressure
        {
            get;
            set;
        } = 0;

        /// <summary>
        /// Filtered readings as they stood at the last recorded change.
        /// </summary>
        private byte _n2InletPressure = 0;
        private byte _o2InletPressure = 0;
        private byte _airInletPressure = 0;
        private byte _h17InletPressure = 0;
        private byte _arInletPressure = 0;
        internal Timer t = new Timer();
        internal Stopwatch sw = new Stopwatch();
        /// <summary>
        /// Purge ticks until the vent is engaged; -1 means none pending. SetupVent and water
        /// cutting steps load it from the chart's vent delay.
        /// </summary>
        internal int VentTimerDelay = -1;
        /// <summary>
        /// Purge ticks until the vent is released; -1 means idle. Starting at 54 and never reset
        /// between runs, it releases the vent on the 55th purge tick even if none was engaged.
        /// </summary>
        internal int VentOnTimer = 54;

        /// <summary>
        /// Runs on each watch tick. All five filters are fed every tick so their histories stay
        /// current; an unused inlet, or any inlet while power is not ON, is fed MAX_INLET_PRESSURE.
        /// Range checks run only once InletDelayCounter drops below zero, and it is then held at 0
        /// so every later tick checks.
        /// </summary>
        private void WatchInletPressures()
        {
            if (rpr != PowerSupplyOnStates.ON)
                InletDelayCounter = (short)(1000 / t.Interval);
            InletDelayCounter--;
            // Each filtered value is truncated to a byte before the range checks.
            n2InletPressure = (UsingN2Inlet && rpr == PowerSupplyOnStates.ON) ? (byte)N2InletFilter.Q13P3_RollingLPF(N2InletPressure) : (byte)N2InletFilter.Q13P3_RollingLPF(MAX_INLET_PRESSURE);
            o2InletPressure = (UsingO2Inlet && rpr == PowerSupplyOnStates.ON) ? (byte)O2InletFilter.Q13P3_RollingLPF(O2InletPressure) : (byte)O2InletFilter.Q13P3_RollingLPF(MAX_INLET_PRESSURE);
            airInletPressure = (UsingAirInlet && rpr == PowerSupplyOnStates.ON) ? (byte)AirInletFilter.Q13P3_RollingLPF(AirInletPressure) : (byte)AirInletFilter.Q13P3_RollingLPF(MAX_INLET_PRESSURE);
            arInletPressure = (UsingArInlet && rpr == PowerSupplyOnStates.ON) ? (byte)ArInletFilter.Q13P3_RollingLPF(ArInletPressure) : (byte)ArInletFilter.Q13P3_RollingLPF(MAX_INLET_PRESSURE);
            h17InletPressure = (UsingH17Inlet && rpr == PowerSupplyOnStates.ON) ? (byte)H17InletFilter.Q13P3_RollingLPF(H17InletPressure) : (byte)H17InletFilter.Q13P3_RollingLPF(MAX_INLET_PRESSURE);
            INLET_LED_FLAGS inlets = INLET_LED_FLAGS.NONE;
            // Example: while off the counter was reloaded to 40 and decremented to 39 on the last
            // off tick, so it drops below zero on the 40th tick after power-on, about one second.
            if (InletDelayCounter < 0)
            {
                InletDelayCounter = 0;
                // Becomes the new pp, so it is true when any in-use inlet is out of range on this
                // tick.
                bool hold = false;
                if (n2InletPressure > MAX_INLET_PRESSURE && UsingN2Inlet)
                {
                    inlets |= INLET_LED_FLAGS.BIT_N2;
                    hold = true;
                    // pp still holds the previous check's result, so each message is posted only
                    // on the first tick of an out-of-range episode, or not at all while
                    // PurgeProhibited is held true; a repeat needs every inlet back in range for
                    // one check first.
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 517,
                            Name = MODEL_ERR_TYPES.ERR_N2_PRES_HIGH.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_N2_PRES_HIGH]);
                    }
                }
                else if (n2InletPressure < MIN_INLET_PRESSURE && UsingN2Inlet)
                {
                    inlets |= INLET_LED_FLAGS.BIT_N2;
                    hold = true;
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 512,
                            Name = MODEL_ERR_TYPES.ERR_N2_PRES_LOW.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_N2_PRES_LOW]);
                    }
                }

                // Each inlet is checked on its own, so several bits and messages can be raised on
                // one tick.
                if (o2InletPressure > MAX_INLET_PRESSURE && UsingO2Inlet)
                {
                    inlets |= INLET_LED_FLAGS.BIT_O2;
                    hold = true;
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 518,
                            Name = MODEL_ERR_TYPES.ERR_O2_PRES_HIGH.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_O2_PRES_HIGH]);
                    }
                }
                else if (o2InletPressure < MIN_INLET_PRESSURE && UsingO2Inlet)
                {
                    inlets |= INLET_LED_FLAGS.BIT_O2;
                    hold = true;
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 513,
                            Name = MODEL_ERR_TYPES.ERR_O2_PRES_LOW.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_O2_PRES_LOW]);
                    }
                }

                if (airInletPressure > MAX_INLET_PRESSURE && UsingAirInlet)
                {

                    inlets |= INLET_LED_FLAGS.BIT_AIR;
                    hold = true;
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 519,
                            Name = MODEL_ERR_TYPES.ERR_AIR_PRES_HIGH.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_AIR_PRES_HIGH]);
                    }
                }
                else if (airInletPressure < MIN_INLET_PRESSURE && UsingAirInlet)
                {
                    inlets |= INLET_LED_FLAGS.BIT_AIR;
                    hold = true;
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 514,
                            Name = MODEL_ERR_TYPES.ERR_AIR_PRES_LOW.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_AIR_PRES_LOW]);
                    }
                }

                if (h17InletPressure > MAX_INLET_PRESSURE && UsingH17Inlet)
                {
                    inlets |= INLET_LED_FLAGS.BIT_H17;
                    hold = true;
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 521,
                            Name = MODEL_ERR_TYPES.ERR_H17_PRES_HIGH.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_H17_PRES_HIGH]);
                    }
                }
                else if (h17InletPressure < MIN_INLET_PRESSURE && UsingH17Inlet)
                {
                    inlets |= INLET_LED_FLAGS.BIT_H17;
                    hold = true;
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 516,
                            Name = MODEL_ERR_TYPES.ERR_H17_PRES_LOW.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_H17_PRES_LOW]);
                    }
                }

                if (arInletPressure > MAX_INLET_PRESSURE && UsingArInlet)
                {
                    inlets |= INLET_LED_FLAGS.BIT_AR;
                    hold = true;
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 520,
                            Name = MODEL_ERR_TYPES.ERR_ARGON_PRES_HIGH.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_ARGON_PRES_HIGH]);
                    }
                }
                else if (arInletPressure < MIN_INLET_PRESSURE && UsingArInlet)
                {
                    inlets |= INLET_LED_FLAGS.BIT_AR;
                    hold = true;
                    if (!pp)
                    {
                        ErrorAction?.Invoke(new SystemErrorMsg
                        {
                            Id = 515,
                            Name = MODEL_ERR_TYPES.ERR_ARGON_PRES_LOW.ToString(),
                            Info = MIN_INLET_PRESSURE.ToString(),
                            Src = "CLModel",
                            Module = ChartManager.ToString(),
                            obj = ""
                        }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_ARGON_PRES_LOW]);
                    }
                }
                // Published even when empty, so InletOOBs clears once every inlet is back in
                // range.
                inletOOBs = inlets;
                pp = hold;
                // Being out of range prohibits starting, but recovery does not lift it;
                // StartProhibited is set false only in the Purge setter, as a sequence completes.
                if (pp)
                {
                    StartProhibited = true;
                }
                // Update record on change
                if (!(n2InletPressure == _n2InletPressure
                    && o2InletPressure == _o2InletPressure
                    && airInletPressure == _airInletPressure
                    && arInletPressure == _arInletPressure)
                    || !(h17InletPressure == _h17InletPressure))
                {
                    _n2InletPressure = n2InletPressure;
                    _o2InletPressure = o2InletPressure;
                    _airInletPressure = airInletPressure;
                    _arInletPressure = arInletPressure;
                    _h17InletPressure = h17InletPressure;
                }


            }

        }
        /// <summary>
        /// Called from every watch tick while holdForROO is set. Until ROO is true it only posts
        /// the awaiting event, once; when ROO arrives it clears the hold so the rest runs once,
        /// posts system on and, if the coolant pre-test passes, applies the current setup through
        /// SetupAll and starts a purge. A failing pre-test starts no purge.
        /// </summary>
        private void finilizePowerOn()
        {
            if (ROO)
            {
                holdForROO = false;
                ErrorAction?.Invoke(new SystemErrorMsg
                {
                    Id = 128,
                    Name = MODEL_ERR_TYPES.EVT_SYSTEM_ON.ToString(),
                    Info = "System is On",
                    Src = "CLModel",
                    Module = ""
                }, ClModelErrorFlags.NONE);
                if (CoolantPreTest())
                {
                    SetupAll?.Invoke(theWatchLog.SCatON);
                    // A setup that differs from the one recorded at power off calls for a
                    // gas-change purge, guarded by inlet pressure.
                    if (!theWatchLog.SCatON.Equals(theWatchLog.SCatOFF))
                    {
                        if (!pp)
                        {


                            // Waits 1 s off the watch thread, during which about 40 watch ticks
                            // update the filters; unused inlets pass the check because they are
                            // fed MAX.
                            new Task(() =>
                            {
                                bool hold = false;
                                Thread.Sleep(1000);
                                for (int i = 5; i > 0; i--)
                                {
                                    if (n2InletPressure > MIN_INLET_PRESSURE
                                        && o2InletPressure > MIN_INLET_PRESSURE
                                        && airInletPressure > MIN_INLET_PRESSURE
                                        && h17InletPressure > MIN_INLET_PRESSURE
                                        && arInletPressure > MIN_INLET_PRESSURE)
                                    {
                                        if (!pp)
                                        {
                                            Console.WriteLine("LPF Setup - Perform AutoPurge.");
                                            AutoPurge();
                                            theWatchLog.ForgetSCatOff();
                                            hold = false;
                                        }
                                        break;
                                    }
                                }
                                pp = hold;
                                if (pp)
                                {
                                    StartProhibited = true;
                                }
                            }).Start();
                        }
                        else
                        {
                            // With an inlet out of range at power-on no purge is started and
                            // starting stays prohibited.
                            StartProhibited = true;
                        }
                    }
                    else
                    {
                        // Same setup as at power off. A leftover start prohibition first runs
                        // ForcePurgeIfOn, which replaces SCatOFF with a fresh ShadowCopy so any
                        // process whose gas types differ from that default counts as changed; the
                        // AutoPurge below then restarts the sequence with a new timer.
                        if (StartProhibited)
                        {
                            Console.WriteLine("Found Sticky sbpr.");
                            ForcePurgeIfOn();
                        }
                        Console.WriteLine("SCatOff=NowSCatON");
                        // This path always purges; with no gas difference AutoPurge chooses the
                        // clean step.
                        AutoPurge();
                    }
                }
            }
            else
            {
                if (!PostedROOEvt)
                {
                    PostedROOEvt = true;
                    ErrorAction?.Invoke(new SystemErrorMsg
                    {
                        Id = 524,
                        Name = MODEL_ERR_TYPES.EVT_AWAIT_FLGC_ROO.ToString(),
                        Info = "Await, FLGC ROO = On",
                        Src = "CLModel",
                        Module = ""
                    }, ClModelErrorFlags.NONE);
                }
            }
        }

        /// <summary>
        /// Fails when any error word, masked with 0xC00000 (bits 22 and 23), equals 0x400000 or
        /// 0x800000, meaning exactly one of those bits is set. Example: 0x400123 masks to 0x400000
        /// and fails; a word with neither bit passes.
        /// </summary>
        public bool CoolantPreTest()
        {
            bool passes = true;
            UInt64 filter = 0xC00000;
            foreach (var code in FL3HDErrros)
            {
                if ((code & filter) == 0x400000)
                    passes = false;
                else if ((code & filter) == 0x800000)
                    passes = false;
            }
            return passes;
        }

        /// <summary>
        /// Scans only while power is ON. Walks all 64 bits of each word, the shift running until
        /// the bit leaves the top and becomes 0. Any set bit prohibits starting, but only bits
        /// named in FL300HD_ERROR_CODES are reported, with the bit value as the message Id, so
        /// unnamed bits block starting without a message.
        /// </summary>
        private void ProcessFL300Errors()
        {
            var errorFlags = ClModelErrors.Instance;
            if (rpr == PowerSupplyOnStates.ON)
                for (int i = 0; i < FL3HDErrros.Length; i++)
                {
                    for (UInt64 bit = 0x1; bit != 0; bit <<= 1)
                    {
                        if ((FL3HDErrros[i] & bit) == bit)
                        {
                            StartProhibited = true;
                            //Is this bit defined?
                            if (Enum.IsDefined(typeof(FL300HD_ERROR_CODES), bit))
                            {
                                ErrorAction?.Invoke(new SystemErrorMsg
                                {
                                    Id = bit,
                                    Name = ((FL300HD_ERROR_CODES)bit).ToString(),
                                    Info = ToString(),
                                    Src = "FL300",
                                    Module = ToString(),
                                }, errorFlags.Fl3hdErrors[(FL300HD_ERROR_CODES)bit]);
                            }
                        }
                    }
                }
        }
        /// <summary>
        /// Watch handler: pressure check first, then power-on completion while held; restarting t
        /// last schedules the next tick 25 ms after this one finishes.
        /// </summary>
        private void ManOfTheWatch(object sender, ElapsedEventArgs e)
        {
            WatchInletPressures();
            if (holdForROO)
            {
                finilizePowerOn();
            }
            t.Start();
        }
        public char TestInletPressures(byte psi)
        {
            char z = ' ';

            return z;
        }

        /// <summary>
        /// Stores the hardware hooks; SetupAll runs at power-on and the others during purges, and
        /// all their bool results are ignored.
        /// </summary>
        internal void ConfigureIOC(Predicate<COOSWatchLog.ShadowCopy> setupAll,
            Predicate<UInt32> purgeGasChannel,
            Predicate<InputGases> changePlasmaGas,
            Predicate<InputGases> changeShieldGas,
            Predicate<byte> coolantPumpActivate,
            Predicate<bool> engageVent)
        {
            SetupAll = setupAll;
            PurgeGasChannel = purgeGasChannel;
            ChangePlasmaGas = changePlasmaGas;
            ChangeShieldGas = changeShieldGas;
            CoolantPumpActivate = coolantPumpActivate;
            EngageVent = engageVent;
        }

        /// <summary>
        /// Set true when a purge sequence starts and false when Purge is written with 0.
        /// </summary>
        public bool FCO
        {
            get { return fco; }
            set { fco = value; }
        }
        public CL_CUTTING_MODE MaterialProcess
        {
            get { return cmp; }
            set { cmp = value; }
        }
        /// <summary>
        /// Notifies ProhibitStartAction before storing, and only on a real change, so repeated
        /// writes of the same value are silent.
        /// </summary>
        public bool StartProhibited
        {
            get { return sp; }
            set { 
                if (sp != value)
                    ProhibitStartAction?.Invoke(value);
                sp = value; 
            }
        }
        public bool PurgeProhibited 
        { 
            get { return pp; } 
            set { pp = value; } 
        }
        /// <summary>
        /// Purges only with power ON, no purge prohibition and a passing coolant pre-test. The
        /// fresh SCatOFF makes AutoPurge treat each process whose gas types differ from a default
        /// ShadowCopy as changed, and the FL300 scan afterwards reports any error bits still set.
        /// </summary>
        public void ForcePurgeIfOn()
        {
            if (RPR == PowerSupplyOnStates.ON && !pp && CoolantPreTest())
            {
                theWatchLog.SCatOFF = new COOSWatchLog.ShadowCopy();
                AutoPurge();
                ProcessFL300Errors();
            }
        }
        public bool ROO
        {
            get { return roo; }
            set { roo = value; }
        }

        /// <summary>
        /// Acts only on a real change of state; a Request is stored with no other effect.
        /// </summary>
        public PowerSupplyOnStates RPR
        {
            get { return rpr; }
            set
            {
                if (rpr != value)
                {
                    if (value == PowerSupplyOnStates.OFF)
                    {
                        // A clean power-off (was ON, nothing prohibited) keeps no OFF record;
                        // otherwise SCatOFF is reset so the next power-on sees a change and
                        // purges, and the sequence state is cleared.
                        if(rpr == PowerSupplyOnStates.ON &&
                            !sp && !pp)
                        {
                            theWatchLog.ForgetSCatOff();
                        }else
                        {
                            theWatchLog.SCatOFF = new COOSWatchLog.ShadowCopy();
                            purgeState = 0;
                            PurgeWDT = short.MaxValue - 1;
                        }
                        // An unfinished sequence at power off forces the same reset; after the
                        // reset above PurgeCycles is already 0, so this matters on the clean path.
                        if (PurgeCycles != 0)
                        {
                            theWatchLog.SCatOFF = new COOSWatchLog.ShadowCopy();
                            purgeState = 0;
                            PurgeWDT = short.MaxValue - 1;
                        }
                    }
                    else if (value == PowerSupplyOnStates.Request)
                    {
                    }
                    else if (value == PowerSupplyOnStates.ON)
                    {
                        // rpr is stored before ProcessFL300Errors because that scan runs only
                        // while power is ON; holdForROO lets the next watch tick start
                        // finilizePowerOn.
                        if (rpr == PowerSupplyOnStates.Request)
                        {
                            MarkingSkipControl = MarkingPurgeSkipControl.NO_SET;
                            rpr = value;
                            holdForROO = true;
                            PostedROOEvt = false;
                            ProcessFL300Errors();
                        }
                        else if (rpr == PowerSupplyOnStates.OFF)
                        {
                            // Going ON straight from OFF skips power-on completion: the sequence
                            // is reset, SCatOFF cleared and ERR_FL_ALREADY_ON posted, and the
                            // assignment below still stores ON.
                            rpr = PowerSupplyOnStates.OFF;
                            theWatchLog.SCatOFF = new COOSWatchLog.ShadowCopy();
                            purgeState = 0;
                            PurgeWDT = short.MaxValue - 1;
                            ErrorAction?.Invoke(new SystemErrorMsg
                            {
                                Id = 525,
                                Name = MODEL_ERR_TYPES.ERR_FL_ALREADY_ON.ToString(),
                                Info = "",
                                Src = "CLModel",
                                Module = ChartManager.ToString(),
                                obj = ""
                            }, errorFlags.ModelErrors[MODEL_ERR_TYPES.ERR_FL_ALREADY_ON]);
                        }
                    }
                    rpr = value;
                }
            }
        }

        /// <summary>
        /// The value packs a command in the high 16 bits and a time in the low 16; 0x00050014 is
        /// command 5, time 20. Zero switches the coolant pump off and clears FCO even while purging
        /// is prohibited; everything else is skipped while pp is set.
        /// </summary>
        public UInt32 Purge
        {
            set
            {
                purgeTime = value;
                if (purgeTime == 0)
                {
                    CoolantPumpActivate?.Invoke((byte)0);
                    FCO = false;
                }
                if (!pp)
                {
                    UInt16 command = (UInt16)(value >> 16);
                    UInt16 time = (UInt16)(value);
                    Console.WriteLine($"Purge cmd={command} time={time}");
                    if (value == CONST_AUTOPURGE_STOP)
                    {
                        purgeState = 0;
                        StartProhibited = true;
                    }
                    else if (command == 0)
                    {
                        // Command 0 with time 0 ends the current step by moving purgeState on by
                        // one, turning an even waiting state into the next odd one the timer acts
                        // on; it is ignored while idle.
                        if (time < 1 && purgeState > 0)
                        {
                            Console.WriteLine($"Purge PS{purgeState}={value}");
                            purgeState++;
                            // Past state 3 with no mark gas the sequence is complete: starting is
                            // allowed and the watchdog value ends the timer on its next tick.
                            if (purgeState > 3 && autoPurgeMark == InputGases.NONE)
                            {
                                StartProhibited = false;
                                PurgeWDT = short.MaxValue - 1;
                            }
                            else if (purgeState > 3 && MarkingSkipControl <= MarkingPurgeSkipControl.SKIPPED && ChartManager.Marking == false && autoPurgeMark != InputGases.NONE)
                            {
                                StartProhibited = false;
                                PurgeWDT = short.MaxValue - 1;
                            }
                            else
                            {
                                // Otherwise starting stays prohibited until purgeState passes 5.
                                StartProhibited = purgeState > 5 ? false : true;
                                if(!StartProhibited)
                                    PurgeWDT = short.MaxValue - 1;
                            }
                        }
                    }
                    else if (((PurgingTypes)command).HasFlag(PurgingTypes.CUT))
                    {
                        if (purgeState == 0)
                        {
                            time = (UInt16)OverrideCuttingPurgeTimeIfH20((Int16)time);
                            PurgeGasChannel?.Invoke((UInt32)time);
                            UpdatePurgeProcessHistory();
                            SetupVent(PurgingTypes.CUT);
                        }
                    }
                    else if (((PurgingTypes)command).HasFlag(PurgingTypes.MARK))
                    {
                        if (purgeState == 0)
                        {
                            time = (UInt16)OverrideMarkingPurgeTimeIfH20((Int16)time);
                            PurgeGasChannel?.Invoke((UInt32)time);
                            UpdatePurgeProcessHistory();
                            SetupVent(PurgingTypes.MARK);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When a cut gas is set: switch plasma gas to N2, purge with command 1 for the N2 wall
        /// time and wait in state 2. Without a cut gas the clear is skipped and the next tick runs
        /// state 5, the second process step.
        /// </summary>
        private void PurgeN2Clear()
        {
            if (autoPurgeCut != InputGases.NONE)
            {
                Console.WriteLine("PurgeState = 1 Start");
                ChangePlasmaGas?.Invoke(InputGases.N2);
                PurgeGasChannel?.Invoke((UInt32)((1 * 65536) + CONST_PURGE_TIME_N2_WALL));
                purgeState = 2;
                PurgeWDT = 0;
            }
            else
            {
                Console.WriteLine("PurgeState = 1 Skip");
                purgeState = 5;
            }
        }

        /// <summary>
        /// Moves the newest entry to index 1 and records at index 0 the shield gas type of the
        /// process the chart is on, marking or cutting.
        /// </summary>
        private void UpdatePlasmaGasHistory()
        {
            PlasmaGasHistory[1] = PlasmaGasHistory[0];
            PlasmaGasHistory[0] = (InputGases)(ChartManager.Marking? ThisWatch.MarkingGasTypes.ShieldGasType : ThisWatch.CuttingGasTypes.ShieldGasType);
        }

        /// <summary>
        /// Also shifts the gas history, so every call records one more entry. Schedules the vent
        /// after H20_VD purge ticks when water was the previous gas and is no longer (not for cut
        /// purges), or when the process history shows cutting followed by marking with water in
        /// either gas entry.
        /// </summary>
        private void SetupVent(PurgingTypes purgeType)
        {
            UpdatePlasmaGasHistory();
            Console.WriteLine($"Updated Gas History [{PlasmaGasHistory[1]},{PlasmaGasHistory[0]}]");
            if (PlasmaGasHistory[1] == InputGases.H2O && PlasmaGasHistory[0] != InputGases.H2O)
            {
                if (purgeType != PurgingTypes.CUT)
                {
                    VentTimerDelay = H20_VD;
                    Console.WriteLine("SetupVent 1");
                }
            }else if(PreviousProcessPurgeHistroy[1] == false
                && PreviousProcessPurgeHistroy[0] == true)
            {
                if(PlasmaGasHistory[1] == InputGases.H2O 
                    || PlasmaGasHistory[0] == InputGases.H2O)
                {
                    VentTimerDelay = H20_VD;
                    Console.WriteLine("SetupVent 2");
                }
            }else
            {
                Console.WriteLine("SetupVent 0");
            }
        }
        /// <summary>
        /// Shifts the process history and records whether the chart is now marking; SetupVent reads
        /// the pair.
        /// </summary>
        private void UpdatePurgeProcessHistory()
        {
            PreviousProcessPurgeHistroy[1] = PreviousProcessPurgeHistroy[0];
            PreviousProcessPurgeHistroy[0] = ChartManager.Marking;
            Console.WriteLine($"Updated Purge History [{PreviousProcessPurgeHistroy[1]},{PreviousProcessPurgeHistroy[0]}]");

        }

        /// <summary>
        /// With APC, a newest gas entry of H2O or NONE replaces the step time with CLEAR_H20_PURGE;
        /// the byte cast keeps only its low eight bits, so 300 would become 44.
        /// </summary>
        private Int16 OverrideMarkingPurgeTimeIfH20(Int16 t)
        {
            short z = t;
            if (ChartManager.UsingAPC)
            {
                if (PlasmaGasHistory[0] == InputGases.H2O
                    || PlasmaGasHistory[0] == InputGases.NONE)
                {
                    z = (byte)CLEAR_H20_PURGE;
                }
            }
            return z;
        }
        /// <summary>
        /// Same as the marking override, but also skipped when the cutting shield gas type is 6,
        /// which PurgeCutting handles with its own command.
        /// </summary>
        private Int16 OverrideCuttingPurgeTimeIfH20(Int16 t)
        {
            short z = t;
            if (ChartManager.UsingAPC && ThisWatch.ShieldGasType != 6 /*H17*/)
            {
                if (PlasmaGasHistory[0] == InputGases.H2O 
                    || PlasmaGasHistory[0] == InputGases.NONE)
                {
                    z = (byte)CLEAR_H20_PURGE;
                }
            }
            return z;
        }

        /// <summary>
        /// Moves from an odd state to its even waiting state and, with a cut gas set, switches
        /// plasma gas and starts the cut purge: command 0x4006 for APC with shield type 6,
        /// otherwise command 5, loading the water vent timings when the newest gas entry is H2O.
        /// Without a cut gas it jumps to 7 and writes Purge 0, which moves the sequence to 8 and
        /// may end it at once.
        /// </summary>
        private void PurgeCutting()
        {
            purgeState++;
            PurgeTime = OverrideCuttingPurgeTimeIfH20(PurgeTime);
            if (autoPurgeCut != InputGases.NONE)
            {
                ChangePlasmaGas?.Invoke(autoPurgeCut);
                if (ChartManager.UsingAPC && ThisWatch.ShieldGasType == 6 /*H17*/)
                {
                    Console.WriteLine("PurgeState = 3.1 Start");
                    UpdatePurgeProcessHistory();
                    PurgeGasChannel?.Invoke((UInt32)((0x4006 * 65536) + PurgeTime));
                }
                else
                {
                    UInt32 t = (UInt32)PurgeTime;
                    Console.WriteLine("PurgeState = 3 Start");
                    UpdatePurgeProcessHistory();
                    if (PlasmaGasHistory[0] == InputGases.H2O)
                    {
                        PurgeGasChannel?.Invoke((UInt32)((5 * 65536) + t));
                        VentOnTimer = ChartManager.H2OVOFF;
                        VentTimerDelay = ChartManager.H2OVDON;
                    }
                    else
                    {
                        PurgeGasChannel?.Invoke((UInt32)((5 * 65536) + t));
                    }
                }
                // Restarts the watchdog count for the new step and arms the coolant countdown.
                PurgeWDT = 0;
                CoolantPurgeDelay = COOLANT_ON_DELAY;
                SetupVent(PurgingTypes.CUT);
            }
            else
            {
                purgeState = 7;
                Purge = 0;
            }
        }
        /// <summary>
        /// Moves to the even state and steps MarkingSkipControl. When the mark purge is due it
        /// resets that to NO_SET and starts a command 2 purge with coolant countdown and vent
        /// planning. When not due purgeState is bumped once more, onto the next odd state, so the
        /// following tick moves on without a Purge write; from 3 this goes 4, then 5.
        /// </summary>
        private void PurgeMarking()
        {
            purgeState++;
            MarkingSkipControl = (MarkingPurgeSkipControl)((uint)MarkingSkipControl + 1);
            PurgeTime = OverrideMarkingPurgeTimeIfH20(PurgeTime);
            if ((MarkingSkipControl > MarkingPurgeSkipControl.SKIPPED
                && ChartManager.Marking) || MarkingSkipControl == MarkingPurgeSkipControl.FORCE_PURGE)
            {
                MarkingSkipControl = MarkingPurgeSkipControl.NO_SET;
                if (autoPurgeMark != InputGases.NONE)
                {
                    UInt32 t = (UInt32)PurgeTime;
                    Console.WriteLine($"PurgeState = 5.0 Start, PurgeTime = {t}");
                    PurgeGasChannel?.Invoke((UInt32)((2 * 65536) + t));
                    PurgeWDT = 0;
                    CoolantPurgeDelay = COOLANT_ON_DELAY;
                    UpdatePurgeProcessHistory();
                    SetupVent(PurgingTypes.MARK);
                }
                else
                {
                    purgeState = 7;
                    Purge = 0;
                }
            }
            else
            {
                purgeState++;
            }
        }
        /// <summary>
        /// Clean step from state 9: command 0x4006 for APC with shield type 6 on a cutting chart,
        /// command 2 with CPX when the newest gas entry is H2O, otherwise command 5 with
        /// CLEAN_PURGE. It then runs SetupVent, moves to state 10 and restarts the watchdog count;
        /// in the water branch both histories shift twice.
        /// </summary>
        private void PurgeClean()
        {
            if (ChartManager.UsingAPC && ThisWatch.ShieldGasType == 6 /*H17*/ && !ChartManager.Marking)
            {
                Console.WriteLine("PurgeState = 9.1 Start");
                PurgeGasChannel?.Invoke((UInt32)((0x4006 * 65536) + CLEAN_PURGE));
                UpdatePurgeProcessHistory();
            }else
            {
                
                if(PlasmaGasHistory[0] == InputGases.H2O)
                {
                    Console.WriteLine("PurgeState = 9.2 Start");
                    UInt32 t = (UInt32)ChartManager.CPX;
                    PurgeGasChannel?.Invoke((UInt32)((2 * 65536) + t));
                    PurgeWDT = 0;
                    CoolantPurgeDelay = COOLANT_ON_DELAY;

                    UpdatePurgeProcessHistory();
                    SetupVent(PurgingTypes.MARK);
                }
                else
                {
                    Console.WriteLine("PurgeState = 9 Start");
                    PurgeGasChannel?.Invoke((UInt32)((5 * 65536) + CLEAN_PURGE));
                }
                UpdatePurgeProcessHistory();
            }
            SetupVent(PurgingTypes.CUT);
            purgeState++;
            PurgeWDT = 0;
        }
        /// <summary>
        /// Newest-first two-entry histories, null until SetupH2OHistroy runs.
        /// </summary>
        private InputGases[] PlasmaGasHistory = null;
        public bool[] PreviousProcessPurgeHistroy = null;
        /// <summary>
        /// Purge tick in fixed order: watchdog count, coolant countdown, vent release and delay
        /// countdowns, the action for the current purgeState, then the watchdog check. States
        /// missing from the switch only count time until a Purge write moves them on.
        /// </summary>
        private void PurgeTimerElapsed(Object sender, ElapsedEventArgs e, CuttingOfficerOftheSystem self)
        {
            PurgeWDT++;
            if (CoolantPurgeDelay > 0)
            {
                Console.WriteLine("CoolD = " + CoolantPurgeDelay);
                CoolantPurgeDelay--;
            }
            else if (CoolantPurgeDelay == 0)
            {
                Console.WriteLine("CoolD = " + CoolantPurgeDelay);
                CoolantPurgeDelay--;
                switch (purgeState)
                {
                    case 4:
                    case 6:
                        Console.WriteLine("Activate -> CoolD = " + CoolantPurgeDelay);
                        CoolantPumpActivate?.Invoke((byte)1);
                        break;
                    default:
                        break;
                }
            }else
            {
                Console.WriteLine("CoolD = " + CoolantPurgeDelay);
            }

            // Runs before the delay countdown, so a vent engaged on this tick starts its off
            // countdown on the next one; with H2OVOFF of 10 the vent is released on the 11th tick
            // after engaging.
            if (VentOnTimer > 0)
            {
                VentOnTimer--;
            }
            else if (VentOnTimer == 0)
            {
                EngageVent?.Invoke(false);
                VentOnTimer--;
            }
            // Example: a delay of 3 reads 2 and 1, then 0 on the third tick, which engages the
            // vent and parks the delay at -1.
            if (VentTimerDelay > 0)
            {
                VentTimerDelay--;
                if (VentTimerDelay == 0)
                {
                    VentTimerDelay--;
                    EngageVent?.Invoke(true);
                    VentOnTimer = ChartManager.H2OVOFF;
                }
            }
            switch (purgeState)
            {
                // PS = 0 means that purgeing sequence has not started
                case 0:
                    PurgeTimer.Enabled = false;
                    PurgeTimer.Stop();
                    PurgeTimer.Dispose();
                    Console.WriteLine("PurgeState = 0");
                    EngageVent?.Invoke(false);
                    break;

                case 1:
                    // On a marking chart a forced mark purge is requested before the N2 clear.
                    if (ChartManager.Marking)
                    {
                        MarkingSkipControl = MarkingPurgeSkipControl.FORCE_PURGE;
                    }
                    PurgeN2Clear();
                    break;
                case 3:
                    // The process the chart is not on is purged first, so the chart's own process
                    // runs last.
                    if (ChartManager.Marking)
                    {
                        PurgeTime = ConstPurgeTime;
                        PurgeCutting();
                    }
                    else
                    {
                        PurgeTime = ConstPurgeTime;
                        PurgeMarking();
                    }
                    break;
                case 5:
                    if (ChartManager.Marking)
                    {
                        PurgeTime = ConstPurgeTime;
                        MarkingSkipControl = MarkingPurgeSkipControl.FORCE_PURGE;
                        PurgeMarking();
                    }
                    else
                    {
                        PurgeTime = ConstPurgeTime;
                        PurgeCutting();
                    }

                    break;
                case 7:
                    // End of an auto run; the near-maximum watchdog value makes the check below
                    // reset the sequence on this same tick.
                    if (CoolantPurgeTimer < 1)
                    {
                        Console.WriteLine("PurgeState = 7 EOL");
                        PurgeWDT = short.MaxValue - 1;
                    }
                    break;
                case 9:
                    PurgeClean();
                    break;
                case 11:
                    Console.WriteLine("Torch Channel Clean = 7 EOL");
                    PurgeWDT = short.MaxValue - 1;
                    break;
                case 13:
                    PurgeCutting();
                    break;
                case 17:
                    PurgeMarking();
                    break;
                default:
                    break;
            }
            // Integer limit: with GreatestPurgeTime 30 a step may last 30 + 10 = 40 ticks.
            // Tripping clears both gases and the state and disables the timer without disposing
            // it; the next run creates a new one.
            if (PurgeWDT > (GreatestPurgeTime + GreatestPurgeTime / 3))
            {
                autoPurgeCut = InputGases.NONE;
                autoPurgeMark = InputGases.NONE;
                purgeState = 0;
                PurgeWDT = 0;
                PurgeTimer.Enabled = false;
                Console.WriteLine("PurgeState = Reset.");
                EngageVent?.Invoke(false);
            }
        }
        /// <summary>
        /// Starts a manual run at the purgeState the caller chose: marks purging as running,
        /// prohibits starting and starts a new auto-repeating 1 s purge timer.
        /// </summary>
        internal void EngagePurgeTimer()
        {
            fco = true;
            StartProhibited = true;
            PurgeTimer = new Timer(1000);
            PurgeTimer.Elapsed += (sender, e) => PurgeTimerElapsed(sender, e, this);
            PurgeTimer.AutoReset = true;
            PurgeTimer.Enabled = true;
            PurgeInProgressAction?.Invoke(false);
        }
        /// <summary>
        /// Manual marking purge with the current marking plasma gas for the given time, entering at
        /// state 17; the cut gas is cleared so only the marking step is set up.
        /// </summary>
        internal void purgeMarking(byte time)
        {
            autoPurgeMark = (InputGases)theWatchLog.SCatON.MarkingGasTypes.PlasmaGasType;
            autoPurgeCut = InputGases.NONE;
            PurgeTime = time;
            purgeState = 17;
            EngagePurgeTimer();
        }
        /// <summary>
        /// Manual cutting purge with the current cutting plasma gas, entering at state 13; the mark
        /// gas is cleared so only the cutting step is set up.
        /// </summary>
        internal void purgeCutting(byte time)
        {
            autoPurgeCut = (InputGases)theWatchLog.SCatON.CuttingGasTypes.PlasmaGasType;
            autoPurgeMark = InputGases.NONE;
            PurgeTime = time;
            purgeState = 13;
            EngagePurgeTimer();
        }
        /// <summary>
        /// Acts only with power ON. Each process whose SCatON gas types differ from SCatOFF gets
        /// its SCatON plasma gas as purge gas and the run starts at state 1; when neither differs,
        /// the cutting plasma gas goes through the clean step at state 9 with CLEAN_PURGE as the
        /// time.
        /// </summary>
        private void AutoPurge()
        {

            PurgeTime = CONST_PURGE_TIME;
            if (rpr == PowerSupplyOnStates.ON)
            {
                autoPurgeCut = InputGases.NONE;
                autoPurgeMark = InputGases.NONE;
                if (!theWatchLog.SCatON.CuttingGasTypes.Equals(theWatchLog.SCatOFF.CuttingGasTypes))
                {
                    autoPurgeCut = (InputGases)theWatchLog.SCatON.CuttingGasTypes.PlasmaGasType;
                }
                if (!theWatchLog.SCatON.MarkingGasTypes.Equals(theWatchLog.SCatOFF.MarkingGasTypes))
                {
                    autoPurgeMark = (InputGases)theWatchLog.SCatON.MarkingGasTypes.PlasmaGasType;
                }
                purgeState = 1;
                fco = true;
                StartProhibited = true;
                if (autoPurgeCut == InputGases.NONE && autoPurgeMark == InputGases.NONE)
                {
                    autoPurgeCut = (InputGases)theWatchLog.SCatON.CuttingGasTypes.PlasmaGasType;
                    PurgeTime = CLEAN_PURGE;
                    purgeState = 9;
                    fco = true;
                }
                // A rerun during a sequence stops and disposes the running timer before its
                // replacement starts.
                if (PurgeTimer != null)
                {
                    PurgeTimer.Enabled = false;
                    PurgeTimer.Stop();
                    PurgeTimer.Dispose();
                }
                PurgeTimer = new Timer(1000);
                PurgeTimer.Elapsed += (sender, e) => PurgeTimerElapsed(sender, e, this);
                PurgeTimer.AutoReset = true;
                PurgeTimer.Enabled = true;
                PurgeInProgressAction?.Invoke(false);
            }
        }

        /// <summary>
        /// Returned by reference, so callers read and write the log's current setup in place.
        /// </summary>
        internal ref COOSWatchLog.ShadowCopy ThisWatch { get { return ref theWatchLog.SCatON; } }
        /// <summary>
        /// Also by reference: writes through it change the setup recorded at power off.
        /// </summary>
        internal ref COOSWatchLog.ShadowCopy ThatWatch { get { return ref theWatchLog.SCatOFF; } }
    }
}
