using SyveNia;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VMDPlasmaInterface;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SeltaLia.Tests")]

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
            // it. Here Ctrl+C stands for the host ending, which calls Shutdown. The host's other
            // calls come from the lines of standard input (HostCalls); what the HMI reports through
            // UpdateCutCharts is printed.
            HostControlForVMD host = new HostControlForVMD();
            host.UpdateCutCharts = id => Console.WriteLine("UpdateCutCharts " + (HostControlForVMD.VMDCommMessages)id);
            host.RunProgramVMD(Application.StartupPath, out string message, out IntPtr handle, false);
            Form hmi = Control.FromHandle(handle) as Form;
            if (hmi == null)
                return;
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; hmi.BeginInvoke(new Action(host.Shutdown)); };
            host.ShowScreen(true);
            new Thread(() => HostCalls(host, hmi, Console.In, Console.Out)) { IsBackground = true }.Start();
            Application.Run(new ApplicationContext(hmi));
        }

        /// <summary>
        /// Makes the host's calls, one line each, once the HMI has initialised, until the input
        /// ends. Each call runs on the HMI's thread, as the host makes it, and what it answers is
        /// written out:
        ///   job FIELD=VALUE ...   (ACM_PARAMS fields, e.g. MATERIAL=2 CURRENT=1 THICKNESS2=250 PROCESS=1)
        ///   get ID | set ID VALUE (VMDCommMessages name or number)
        ///   units N | language NAME | process [N]
        /// </summary>
        internal static void HostCalls(HostControlForVMD host, Form hmi, TextReader input, TextWriter output)
        {
            while (host.VM == null)
                Thread.Sleep(100);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0)
                    continue;
                try
                {
                    output.WriteLine((string)hmi.Invoke(new Func<string>(() => HostCall(host, w))));
                }
                catch (Exception e)
                {
                    output.WriteLine((e.InnerException ?? e).Message);
                }
            }
        }

        static string HostCall(IVMD host, string[] w)
        {
            switch (w[0])
            {
                case "job":
                    // Boxed as the host hands it over; SetAutomaticParameters unboxes it.
                    object acm = new ACM_PARAMS();
                    for (int i = 1; i < w.Length; i++)
                    {
                        string[] kv = w[i].Split('=');
                        FieldInfo f = typeof(ACM_PARAMS).GetField(kv[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                            ?? throw new ArgumentException("ACM_PARAMS has no field " + kv[0]);
                        f.SetValue(acm, Convert.ChangeType(kv[1], f.FieldType));
                    }
                    host.SetAutomaticParameters(acm);
                    return "SetAutomaticParameters(" + acm + ")";
                case "get":
                    HostControlForVMD.VMDCommMessages id = Id(w[1]);
                    double value = 0;
                    bool ok = host.GetParameter((int)id, ref value);
                    return $"GetParameter({id}) = {ok} {value}";
                case "set":
                    id = Id(w[1]);
                    host.SetParameter((int)id, double.Parse(w[2]));
                    return $"SetParameter({id}, {w[2]})";
                case "units":
                    host.SetUnitsVMD(byte.Parse(w[1]));
                    return $"SetUnitsVMD({w[1]})";
                case "language":
                    host.SetLanguageVMD(w[1]);
                    return $"SetLanguageVMD({w[1]})";
                case "process":
                    if (w.Length > 1)
                        return $"SetProcessVMD({w[1]}) = {host.SetProcessVMD(byte.Parse(w[1]))}";
                    return $"GetProcessVMD() = {host.GetProcessVMD()}";
                default:
                    return "job FIELD=VALUE ... | get ID | set ID VALUE | units N | language NAME | process [N]";
            }
        }

        static HostControlForVMD.VMDCommMessages Id(string s)
        {
            return (HostControlForVMD.VMDCommMessages)Enum.Parse(typeof(HostControlForVMD.VMDCommMessages), s, true);
        }
    }
}
