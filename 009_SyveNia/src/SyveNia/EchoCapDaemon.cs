using System;
using System.Threading;

namespace SyveNia
{
    /// <summary>
    /// The CAP bypass state: GOSMatched is 1 while the CNC's last gang of seven (material, current,
    /// thickness, process, marking gases) equals the chart in use, 0 otherwise.
    /// </summary>
    public class CapBypassData
    {
        public byte GOSMatched = 0;
    }

    /// <summary>
    /// Watches the CAP bypass state on its own thread and logs each change of it.
    /// </summary>
    public class EchoCapDaemon
    {
        public Thread EchoDaemonThread;
        public CapBypassData CapBypass = new CapBypassData();

        #region Construction
        private EchoCapDaemon() { }

        public EchoCapDaemon(Action<string> serviceLog)
        {
            ServiceLog = serviceLog;

            EchoDaemonThread = new Thread(new ThreadStart(Daemon));
            EchoDaemonThread.Start();
        }
        #endregion
        #region Data Members
        private Action<string> ServiceLog { get; set; } = (string s) =>
        {
            System.Console.WriteLine("EchoCapDaemon> Phantom Handler!");
            throw new Exception("EchoCapDaemon.ServiceLog is not assigned!");
        };
        #endregion
        #region Daemons
        /// <summary>
        /// The loop has no exit except an exception, such as the abort from BurnyApi's
        /// CloseBurnyHandler, which logs and ends the thread.
        /// </summary>
        private void Daemon()
        {
            try
            {
                byte echoed = CapBypass.GOSMatched;
                ServiceLog("EchoCapDaemon.Daemon> Started!");
                while (true)
                {
                    if (CapBypass.GOSMatched != echoed)
                    {
                        echoed = CapBypass.GOSMatched;
                        ServiceLog(string.Format("EchoCapDaemon.Daemon> GOS Matched = {0}", echoed));
                    }
                    // Polls once about every millisecond.
                    Thread.Sleep(1);
                }
            }
            catch
            {
                ServiceLog("EchoCapDaemon.Daemon> Daemon Aborted.");
            }
        }
        #endregion
    }
}
