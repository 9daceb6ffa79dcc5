/*
 * Reads a block of raw machine inputs that a real-time process publishes in shared memory, and
 * turns presses of the Go button into a callback. SRawInput's constructor walks the ntx.dll lookup
 * chain: first location, root process, the "RTE_OUTPUT" handle, then mapping its memory. It logs
 * and sets Error to 0xFFFF at the first step that fails; on success, sm points at the mapped
 * S_RAW_INPUT. SRawInputDaemon builds an SRawInput and, only if Error is 0, starts a background
 * thread. That thread polls GoButtonPressed about every millisecond and calls GoButtonTriggered
 * once per press.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace SyveNia
{
    public class SRawInput
    {
        #region Structures
        /// <summary>
        /// Read in place through the sm pointer, so field order and types must match the memory
        /// published under "RTE_OUTPUT".
        /// </summary>
        public struct S_RAW_INPUT
        {
            public byte newData;
            public UInt16 reg_gpi0;
            public UInt16 reg_gpi1a;
            public UInt16 reg_gpi1b;
            public UInt16 reg_gpi1c;
            public UInt16 reg_gpi1d;
            public UInt16 reg_gpi1e;
            public UInt16 reg_gpi2;
            public UInt16 reg_uip;
            public UInt16 reg_rteStatus;
            public UInt16 reg_rteStatus2;
            public double timerValue;
            public double timer2Value;
            public byte watchDog;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Address returned by ntxMapRtSharedMemoryEx; it is meaningful only when Error is 0.
        /// </summary>
        private IntPtr ptrSM;
        #endregion

        #region DLL Imports
        [DllImport("ntx.dll")]
        private static extern IntPtr ntxGetRootRtProcess(IntPtr location);
        [DllImport("ntx.dll")]
        private static extern IntPtr ntxLookupNtxhandle(IntPtr root, string name, uint timeout);
        [DllImport("ntx.dll")]
        private static extern IntPtr ntxMapRtSharedMemoryEx(IntPtr handle, uint parameters);
        [DllImport("ntx.dll")]
        private static extern IntPtr ntxGetFirstLocation();
        [DllImport("ntx.dll")]
        private static extern UInt16 ntxGetLastRtError();
        #endregion

        #region Defines
        /// <summary>
        /// The lookup calls signal failure with this handle value, while the mapping call signals
        /// it with NTX_NULL.
        /// </summary>
        private readonly IntPtr NTX_BAD_NTXHANDLE = new IntPtr(-1);
        private readonly IntPtr NTX_NULL = new IntPtr(0);
        /// <summary>
        /// Single-bit masks tested against reg_gpi1a.
        /// </summary>
        private enum GPI1A_S
        {
            Opcon24V_OK = 0x0001,
            NO_External_EStop = 0x0002,
            NO_DriveFault = 0x0004,
            NO_OutOfSync = 0x0008,
            GPI20 = 0x0010,
            GPI21 = 0x0020,
            GPI22 = 0x0040,
            GPI23 = 0x0080,
            GoBtn = 0x0100,
            StopBtn = 0x0200,
            ReverseBtn = 0x0400,
            GotoBtn = 0x0800,
            Rapid = 0x1000,
            PendantEnabled = 0x2000,
            GPI30 = 0x4000,
            GPI31 = 0x8000
        };

        #endregion

        #region Action Handles Out
        private Action<string> ServiceLog { get; set; } = null;
        #endregion
        
        #region Properties
        public unsafe S_RAW_INPUT* sm { get { return (S_RAW_INPUT*)ptrSM; } }
        /// <summary>
        /// 0 after a fully successful constructor; 0xFFFF after any failed step or exception.
        /// </summary>
        public uint Error { get; set; } = 0;
        #endregion

        #region Construction
        /// <summary>
        /// Compares the two pointers as 64-bit values.
        /// </summary>
        public bool IntPtrIsEqual(IntPtr one, IntPtr two)
        {
            bool retval = false;
            if (one.ToInt64() == two.ToInt64())
                retval = true;

            return retval;
        }

        /// <summary>
        /// Each step needs the previous step's result, so the first failure stops the chain, and
        /// later calls are not made.
        /// </summary>
        public SRawInput(Action<string> serviceLog)
        {
            ServiceLog = serviceLog;

            try
            {
                Error = 0;
                IntPtr location = ntxGetFirstLocation();
                if (IntPtrIsEqual(location, NTX_BAD_NTXHANDLE) == true)
                {
                    if (ServiceLog != null)
                        ServiceLog("ERROR> SRawInput ntxGetFirstLocation: " + string.Format("{0:X}", ntxGetLastRtError()));
                    Error = 0xFFFF;
                }
                else
                {
                    IntPtr ntx =ntxGetRootRtProcess(location);
                    if (IntPtrIsEqual(ntx, NTX_BAD_NTXHANDLE) == true)
                    {
                        if (ServiceLog != null)
                            ServiceLog("ERROR> SRawInput ntxGetRootRtProcess: " + string.Format("{0:X}", ntxGetLastRtError()));
                        Error = 0xFFFF;
                    }
                    else
                    {
                        IntPtr handle = ntxLookupNtxhandle(ntx, "RTE_OUTPUT", 1000);
                        if (IntPtrIsEqual(handle, NTX_BAD_NTXHANDLE) == true)
                        {
                            if (ServiceLog != null)
                                ServiceLog("ERROR> SRawInput ntxLookupNtxhandle: " + string.Format("{0:X}", ntxGetLastRtError()));
                            Error = 0xFFFF;
                        }
                        else
                        {
                            ptrSM = ntxMapRtSharedMemoryEx(handle, (0x4 | 0x10000));
                            if(IntPtrIsEqual(ptrSM,NTX_NULL) == true)
                            {
                                if(ServiceLog != null)
                                    ServiceLog("ERROR> SRawInput ntxMapRtSharedMemoryEx: " + string.Format("{0:X}", ntxGetLastRtError()));
                                Error = 0xFFFF;
                            }
                            else
                            {
                                if (ServiceLog != null)
                                    ServiceLog("SRawInput SUCCESS: address(" + ptrSM.ToString() + ")");
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Error = 0xFFFF;
                if (ServiceLog != null)
                    ServiceLog("ERROR> SRawInput: " + e.ToString());
            }
        }
        #endregion

        #region Member Methods
        /// <summary>
        /// Returns false without touching memory when Error is nonzero. Otherwise it tests the
        /// GoBtn bit: reg_gpi1a 0x0301 has 0x0100 set, so it returns true.
        /// </summary>
        public unsafe bool GoButtonPressed { get { return (Error != 0)?false:(((sm->reg_gpi1a & (int)GPI1A_S.GoBtn) == (int)GPI1A_S.GoBtn)?true:false); } }
        /// <summary>
        /// GPI1A and NewData read mapped memory without checking Error, so callers must confirm
        /// Error is 0 first.
        /// </summary>
        public unsafe UInt16 GPI1A { get { return sm->reg_gpi1a; } }
        public unsafe byte NewData { get { return sm->newData; } }

        #endregion
    }

    public class SRawInputDaemon
    {
        public Thread SRawInputThread;
        public SRawInput Inputs = null;

        #region Construction
        private SRawInputDaemon() { }

        /// <summary>
        /// The polling thread starts only when SRawInput mapped its memory without error; otherwise
        /// SRawInputThread stays null.
        /// </summary>
        public SRawInputDaemon(Action<string> serviceLog)
        {
            ServiceLog = serviceLog;

            Inputs = new SRawInput(serviceLog);

            if(Inputs.Error == 0)
            {
                SRawInputThread = new Thread(new ThreadStart(Daemon));
                // A background thread does not keep the process alive on exit.
                SRawInputThread.IsBackground = true;
                SRawInputThread.Start();
            }
        }
        #endregion
        #region Data Members
        
        /// <summary>
        /// Default handler that throws. The public constructor replaces it with its argument before
        /// anything logs.
        /// </summary>
        private Action<string> ServiceLog { get; set; } = (string s) => 
        { 
            System.Console.WriteLine("SRawInputDaemon> Phantom Handler!");
            throw new Exception("SRawInputDaemon.ServiceLog is not assigned!");
        };

        public Byte GoButtonCapture = 0;
        #endregion

        #region Action Handlers
        /// <summary>
        /// Called on the polling thread, not on the thread that created the daemon.
        /// </summary>
        public Action GoButtonTriggered = null; //external linkage
        #endregion
        #region Daemons
        private void Daemon()
        {
            int triggered = 0;
            try
            {
                bool acknowledge = false;
                ServiceLog("SRawInputDaemon.Daemon> Started!");
                while (true)
                {
                    if(Inputs.GoButtonPressed == true)
                    {
                        // acknowledge makes a held button fire only once: 50 polls of a held
                        // button give one call, and releasing it re-arms the trigger.
                        if(acknowledge == false)//prevent multiple actions
                        {
                            if (GoButtonTriggered != null) GoButtonTriggered();
                            acknowledge = true;
                            triggered++;
                            ServiceLog(string.Format("SRawInputDaemon.Daemon> Go Detected! {0}",triggered));
                        }
                    }
                    else
                    {
                        acknowledge = false;
                    }
                    // Yields about a millisecond between samples, so a press shorter than one poll
                    // interval can be missed.
                    Thread.Sleep(1);
                }
            }
            catch
            {
                // Any exception, including one thrown by GoButtonTriggered or ServiceLog, ends
                // polling permanently after this log line.
                ServiceLog("EchoCapDaemon.Daemon> Daemon Aborted.");
            }
        }
        #endregion
    }
}
