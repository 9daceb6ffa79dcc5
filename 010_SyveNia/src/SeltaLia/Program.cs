using SyveNia;
using System;
using System.Windows.Forms;
using VMDPlasmaInterface;

namespace SeltaLia
{


    /// <summary>
    /// Holds the single-threaded apartment entry point that Windows Forms requires.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The VMD host's part: start the HMI, show it, pump its messages until Shutdown closes
            // it. Here Ctrl+C stands for the host ending, which calls Shutdown.
            HostControlForVMD host = new HostControlForVMD();
            host.RunProgramVMD(Application.StartupPath, out string message, out IntPtr handle, false);
            Form hmi = Control.FromHandle(handle) as Form;
            if (hmi == null)
                return;
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; hmi.BeginInvoke(new Action(host.Shutdown)); };
            host.ShowScreen(true);
            Application.Run(new ApplicationContext(hmi));
        }
    }
}
