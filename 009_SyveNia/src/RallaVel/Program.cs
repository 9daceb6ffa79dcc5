using System;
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
        }
    }
}
