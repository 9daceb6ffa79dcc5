/*
 * Keeps snapshots of values the host has set, and wraps single addressed values whose writes are
 * passed on to callbacks. COOSWatchLog holds two ShadowCopy snapshots, SCatOFF and SCatON.
 * ForgetSCatOff copies SCatON into SCatOFF, so the two compare equal until a field changes again.
 * CutLincVars stores one typed value with its name, address, group and PAL object type. Setting
 * Data runs the host path first, then the network path. A value whose runtime type is not exactly
 * the declared type is ignored.
 */
namespace CLClient
{
    using System;
    using GarraRen;
    using static System.BitConverter;

    // These structures are used to find differences else where in the program since the PC/V CPU
    // Doesn't keep track of what is being set by the Host.
    internal class COOSWatchLog
    {
        /// <summary>
        /// Every field starts at a fixed initial value (-1, all-ones unsigned, or int.MaxValue), so
        /// two freshly built copies compare equal under Equals.
        /// </summary>
        public class ShadowCopy : IEquatable<ShadowCopy>
        {
            public int CutMode = -1;
            /// <summary>
            /// Both gas-type pairs start with each member at -1, matching the int fields above.
            /// </summary>
            public MarkGasTypes MarkingGasTypes = new MarkGasTypes() { PlasmaGasType = -1, ShieldGasType = -1 };
            public CutGasTypes CuttingGasTypes = new CutGasTypes() { PlasmaGasType = -1, ShieldGasType = -1 };

            public int PrePostGasType = -1;

            public ushort PlasmaPSISetPoint = 0xFFFF,
                          ShieldPSISetPoint = 0xFFFF,
                          MarkPlasmaPSISetPoint = 0xFFFF,
                          MarkShieldPSISetPoint = 0xFFFF,
                          PreflowPSISetpoint = 0xFFFF,
                          PostflowPSISetpoint = 0xFFFF,
                          VA0 = 0xFFFF,
                          VA1 = 0xFFFF,
                          VA2 = 0xFFFF,
                          VA3 = 0xFFFF,
                          VA4 = 0xFFFF;

            public ushort S2DT = 0xFFFF,
                          S3DT = 0xFFFF;

            public uint FinalCurrentSetpoint = 0xFFFFFFFF;
            public uint PilotCurrentSetpoint = 0xFFFFFFFF;

            public ushort WorkProcess = 0xFFFF;

            public uint BoostCurrentSetpoint = 0xFFFFFFFF,
                         BoostCurrentHold = 0xFFFFFFFF,
                         BoostM = 0xFFFFFFFF;

            public ushort BoostShieldSetpoint = 0xFFFF;
            public uint BoostShieldHoldTime = 0xFFFFFFFF;

            public ushort BoostPlasmaSetpoint = 0xFFFF;
            public uint BoostPlasmaHoldTime = 0xFFFFFFFF;

            public uint ApcAddChargeTime = 0xFFFFFFFF;

            public ushort ApcAddDispPress = 0xFFFF;
            public uint ApcAddDispTime = 0xFFFFFFFF;
            public ushort ApcCurtPiercePress = 0xFFFF;
            public uint ApcCurtPierceTime = 0xFFFFFFFF;

            /// <summary>
            /// This field is separate from the ShieldGasType members of the two gas-type structs,
            /// and it starts at int.MaxValue rather than -1.
            /// </summary>
            public int ShieldGasType = 0x7FFFFFFF;
            public uint StopCut_U32 = 0xFFFFFFFF;

            public uint CurrentOverride = 0xFFFFFFFF;

            /// <summary>
            /// Compares every field except CurrentOverride, using value equality on the two
            /// gas-type structs. A null argument throws. Only IEquatable is implemented, so ==
            /// between two ShadowCopy instances still compares references.
            /// </summary>
            public bool Equals(ShadowCopy other)
            {
                if (CutMode == other.CutMode
                    && MarkingGasTypes.Equals(other.MarkingGasTypes)
                    && CuttingGasTypes.Equals(other.CuttingGasTypes)
                    && PrePostGasType == other.PrePostGasType
                    && PlasmaPSISetPoint == other.PlasmaPSISetPoint
                    && ShieldPSISetPoint == other.ShieldPSISetPoint
                    && MarkPlasmaPSISetPoint == other.MarkPlasmaPSISetPoint
                    && MarkShieldPSISetPoint == other.MarkShieldPSISetPoint
                    && PreflowPSISetpoint == other.PreflowPSISetpoint
                    && PostflowPSISetpoint == other.PostflowPSISetpoint
                    && VA0 == other.VA0
                    && VA1 == other.VA1
                    && VA2 == other.VA2
                    && VA3 == other.VA3
                    && VA4 == other.VA4
                    && S2DT == other.S2DT
                    && S3DT == other.S3DT
                    && FinalCurrentSetpoint == other.FinalCurrentSetpoint
                    && PilotCurrentSetpoint == other.PilotCurrentSetpoint
                    && WorkProcess == other.WorkProcess
                    && BoostCurrentSetpoint == other.BoostCurrentSetpoint
                    && BoostCurrentHold == other.BoostCurrentHold
                    && BoostM == other.BoostM
                    && BoostShieldSetpoint == other.BoostShieldSetpoint
                    && BoostShieldHoldTime == other.BoostShieldHoldTime
                    && BoostPlasmaSetpoint == other.BoostPlasmaSetpoint
                    && BoostPlasmaHoldTime == other.BoostPlasmaHoldTime
                    && ApcAddChargeTime == other.ApcAddChargeTime
                    && ApcAddDispPress == other.ApcAddDispPress
                    && ApcAddDispTime == other.ApcAddDispTime
                    && ApcCurtPiercePress == other.ApcCurtPiercePress
                    && ApcCurtPierceTime == other.ApcCurtPierceTime
                    && ShieldGasType == other.ShieldGasType
                    && StopCut_U32 == other.StopCut_U32)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Copies field by field into this existing instance instead of replacing it, so any
            /// reference to this object stays valid. CurrentOverride is not copied, matching its
            /// absence from Equals.
            /// </summary>
            public void Clone(ShadowCopy other)
            {
                CutMode = other.CutMode;
                MarkingGasTypes.PlasmaGasType = other.MarkingGasTypes.PlasmaGasType;
                MarkingGasTypes.ShieldGasType = other.MarkingGasTypes.ShieldGasType;
                CuttingGasTypes.PlasmaGasType = other.CuttingGasTypes.PlasmaGasType;
                CuttingGasTypes.ShieldGasType = other.CuttingGasTypes.ShieldGasType;
                PrePostGasType = other.PrePostGasType;

                PlasmaPSISetPoint = other.PlasmaPSISetPoint;
                ShieldPSISetPoint = other.ShieldPSISetPoint;
                MarkPlasmaPSISetPoint = other.MarkPlasmaPSISetPoint;
                MarkShieldPSISetPoint = other.MarkShieldPSISetPoint;
                PreflowPSISetpoint = other.PreflowPSISetpoint;
                PostflowPSISetpoint = other.PostflowPSISetpoint;
                VA0 = other.VA0;
                VA1 = other.VA1;
                VA2 = other.VA2;
                VA3 = other.VA3;
                VA4 = other.VA4;

                S2DT = other.S2DT;
                S3DT = other.S3DT;

                FinalCurrentSetpoint = other.FinalCurrentSetpoint;
                PilotCurrentSetpoint = other.PilotCurrentSetpoint;

                WorkProcess = other.WorkProcess;

                BoostCurrentSetpoint = other.BoostCurrentSetpoint;
                BoostCurrentHold = other.BoostCurrentHold;
                BoostM = other.BoostM;

                BoostShieldSetpoint = other.BoostShieldSetpoint;
                BoostShieldHoldTime = other.BoostShieldHoldTime;

                BoostPlasmaSetpoint = other.BoostPlasmaSetpoint;
                BoostPlasmaHoldTime = other.BoostPlasmaHoldTime;

                ApcAddChargeTime = other.ApcAddChargeTime;

                ApcAddDispPress = other.ApcAddDispPress;
                ApcAddDispTime = other.ApcAddDispTime;
                ApcCurtPiercePress = other.ApcCurtPiercePress;
                ApcCurtPierceTime = other.ApcCurtPierceTime;

                ShieldGasType = other.ShieldGasType;
                StopCut_U32 = other.StopCut_U32;
            }
        }

        /// <summary>
        /// Same layout and equality rule as CutGasTypes, but a separate type, so a marking pair
        /// cannot be compared with a cutting pair.
        /// </summary>
        public struct MarkGasTypes : IEquatable<MarkGasTypes>
        {
            public int PlasmaGasType;

            public int ShieldGasType;
            public bool Equals(MarkGasTypes other) => PlasmaGasType == other.PlasmaGasType && ShieldGasType == other.ShieldGasType;
        }

        public struct CutGasTypes : IEquatable<CutGasTypes>
        {
            public int PlasmaGasType;
            public int ShieldGasType;
            /// <summary>
            /// True only when both the plasma and the shield gas type match.
            /// </summary>
            public bool Equals(CutGasTypes other)
            {
                if (PlasmaGasType == other.PlasmaGasType && ShieldGasType == other.ShieldGasType)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Both snapshots are created in the constructor and are never reassigned in this class, so
        /// code may hold on to either reference.
        /// </summary>
        public ShadowCopy SCatOFF;
        public ShadowCopy SCatON;

        /// <summary>
        /// After this call SCatOFF.Equals(SCatON) returns true, because Clone copies every field
        /// that Equals compares.
        /// </summary>
        public void ForgetSCatOff()
        {
            SCatOFF.Clone(SCatON);
        }
        public COOSWatchLog()
        {
            SCatOFF = new ShadowCopy();
            SCatON = new ShadowCopy();
        }
    }

    /// <summary>
    /// Network address, Memory address, size in bytes, Local Memory Address.
    /// </summary>
    public class CutLincVars
    {
        public readonly TelbeRix.PALOBJECTS palType;
        public readonly Type type;
        public readonly ushort address;
        public readonly string name;
        /// <summary>
        /// Passed to the callbacks but never changed after construction.
        /// </summary>
        private byte group;
        private object data;

        /// <summary>
        /// Called with name, address, type, group and data. The byte group is boxed into the fourth
        /// object parameter.
        /// </summary>
        public Action<string, ushort, Type, object, object> UpdateHostAction;
        /// <summary>
        /// Its argument order differs from UpdateHostAction: data comes fourth, then palType and
        /// group.
        /// </summary>
        internal Action<string, ushort, Type, object, TelbeRix.PALOBJECTS, byte> UpdateNetworkAction;

        /// <summary>
        /// PreProcessAction - call this function before any data updates to allow for simulation/simple values update.
        /// </summary>
        internal Func<string, ushort, Type, byte, object, bool> PreProcessAction;

        public object Data
        {
            get => data;
            // Both paths run the same exact-type check, so either both sets of callbacks fire or
            // neither does. The network callback always runs after the host callbacks.
            internal set
            {
                ToHost = value;
                ToNetwork = value;
            }
        }

        /// <summary>
        /// Precondition: value must be non-null, or GetType throws. The type test is exact. For
        /// example, if type is typeof(ushort), assigning a boxed int 5 is silently ignored, while
        /// (ushort)5 is stored and passed to the preprocess and host callbacks, in that order.
        /// </summary>
        internal object ToHost
        {
            get => data;
            set
            {
                if (value.GetType().Equals(type))
                {
                    data = value;
                    PreProcessAction?.Invoke(name, address, type, group, data);
                    UpdateHostAction?.Invoke(name, address, type, group, data);
                }
            }
        }

        /// <summary>
        /// The setter is public but the getter is internal. This path does not call
        /// PreProcessAction or UpdateHostAction.
        /// </summary>
        public object ToNetwork
        {
            internal get => data;
            set
            {
                if (value.GetType().Equals(type))
                {
                    data = value;
                    UpdateNetworkAction?.Invoke(name, address, type, data, palType, group);
                }
            }
        }

        /// <summary>
        /// The constructor writes data directly, so no callback fires for the initial value.
        /// </summary>
        public CutLincVars(string n, TelbeRix.PALOBJECTS pt, ushort a, Type t, byte g, object defVal = default)
        {
            name = n;
            palType = pt;
            address = a;
            type = t;
            group = g;
            // For value types this gives a zeroed instance. A type without a public parameterless
            // constructor, such as string, throws here.
            data = Activator.CreateInstance(t);
            // default for object is null, so any non-null value passes, including a boxed zero. If
            // the type is wrong the created instance is kept. For example, with t =
            // typeof(ushort), defVal (ushort)7 gives data 7, while an int 7 leaves data at 0.
            if (defVal != default)
            {
                if (defVal.GetType() == t)
                {
                    data = defVal;
                }
            }
        }
    }
}
