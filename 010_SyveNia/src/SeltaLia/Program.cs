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

        }
    }
}
