using SyveNia;
using System;
using System.Threading;
using System.Windows.Forms;

namespace RallaVel
{
    /// <summary>
    /// Windows Forms needs the entry thread to be a single-threaded apartment, hence STAThread.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // As the desktop host does: both calls come before the first window.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The CNC starts the HMI: Form1 hosted by the Burny host class, one copy per machine.
            Form1 mainScreen = new Form1();
            CLClientEmbeddedHmi host = new CLClientEmbeddedHmi(mainScreen);
            mainScreen.Host = host;
            host.AppMutex = new Mutex(true, Form1.TITLE, out bool createdNew);
            createdNew = createdNew && InstanceLock.Claim(Form1.TITLE);
            if (!createdNew)
            {
                MessageBox.Show(mainScreen.Text + " is already running! Exiting the application.");
                return;
            }

            Application.Run(mainScreen);
        }
    }
}
