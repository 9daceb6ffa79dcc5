using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CLClient;
using GarlaZa;
using Xunit;

// One plant and one window for the whole assembly.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalvaLin.Tests
{
    /// <summary>
    /// Brings up the plant once for the test run, inside the plant network: CLFServer (with an SND
    /// naming a gas console, a power supply and this HMI), the stand-in nodes FLGC (node 1) and
    /// FL300 (node 2), and Form1 on its own UI thread as Program.Main runs it. Dispose ends the
    /// server and the nodes, closes the window and the HMI's network side, so the test run can end.
    /// </summary>
    public sealed class RunningDalvaLin : IDisposable
    {
        const string Adapter = "CutLinc";
        readonly string root = Path.Combine(Path.GetTempPath(), "DalvaLinTests-" + Guid.NewGuid().ToString("N"));
        readonly List<string> nodeLog = new List<string>();
        Process server;
        readonly Process nodes;
        readonly Thread ui;
        public Form1 Form { get; private set; }
        public FineLineAVM VM => (FineLineAVM)typeof(Form1).GetField("flavm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

        public RunningDalvaLin()
        {
            CLNetworkHelper clnh = new CLNetworkHelper();
            string ip = clnh.GetAdapterIP(Adapter);
            if (ip.Equals("")) throw new InvalidOperationException("no adapter CutLinc: run the tests in the plant network (tools/test.sh)");
            string hmiMac = string.Join("-", clnh.GetLocalMac(Adapter).Select(b => b.ToString("X2")));
            // The server loads its network definition from its documents folder ($HOME under Mono).
            Directory.CreateDirectory(Path.Combine(root, "CutLinc", "Discovery"));
            File.WriteAllText(Path.Combine(root, "CutLinc", "Discovery", "SND.xml"), "<?xml version=\"1.0\"?><ArrayOfCLDClientDefinition>" +
                Definition("FLGC", 1, "02-00-00-00-0D-01", 1, ip) + Definition("FL300", 2, "02-00-00-00-0D-02", 2, ip) + Definition("GHMI", 3, hmiMac, 31, ip) + "</ArrayOfCLDClientDefinition>");
            server = Start("CLFServer.exe", "", false);
            nodes = Start("DeviceNodes.exe", "FLGC 02:00:00:00:0D:01 1 FL300 02:00:00:00:0D:02 2", true);
            nodes.OutputDataReceived += (s, e) => NodeLine(e.Data);
            nodes.BeginOutputReadLine();

            ManualResetEventSlim loaded = new ManualResetEventSlim();
            ui = new Thread(() =>
            {
                Form = new Form1();
                Form.Load += (s, e) => loaded.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(loaded.Wait(60000), "Form1 did not load");
            // The chart selection saved by an earlier run is restored at start: begin with imperial units.
            Ui(() => VM.ChartUnits = "Imperial");
            Wait(() => VM.BusMode.Equals("3"), 30, "the bus to reach OP");
        }

        static string Definition(string name, int obj, string mac, int node, string ip) => $"<CLDClientDefinition><Name>{name}</Name><ObjectID>{obj}</ObjectID><MAC>{mac}</MAC>" +
            $"<DHCP>False</DHCP><IP>{ip}</IP><SM>255.255.255.0</SM><UsingRt>false</UsingRt><RtNode>{node}</RtNode><CutGroup>0</CutGroup><IsMaster>false</IsMaster>" +
            $"<IsHMI>{(obj == 3 ? "true" : "false")}</IsHMI></CLDClientDefinition>";

        Process Start(string exe, string args, bool talk)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe)}\" {args}")
            { UseShellExecute = false, RedirectStandardInput = talk, RedirectStandardOutput = talk };
            psi.EnvironmentVariables["HOME"] = root;
            return Process.Start(psi);
        }

        /// <summary>
        /// The stand-in gas console ends each purge step it is given by reporting purge time 0 a
        /// second later, as a gas console does once the step has run.
        /// </summary>
        void NodeLine(string line)
        {
            if (line == null) return;
            lock (nodeLog) nodeLog.Add(line);
            if (line.Contains("FLGC node 1: write applied: PurgeTime_U32 = ") && !line.EndsWith(" = 0"))
                new Thread(() => { Thread.Sleep(1000); Node("write 1 1 PurgeTime 0"); }).Start();
        }

        /// <summary>
        /// A command to the stand-in nodes: "write FROM TO FIELD VALUE" (FROM = TO sets a node's own value).
        /// </summary>
        public void Node(string command)
        {
            lock (nodes) nodes.StandardInput.WriteLine(command);
        }

        public int NodeMark { get { lock (nodeLog) return nodeLog.Count; } }

        public void WaitNode(int mark, string text)
        {
            Wait(() => { lock (nodeLog) return nodeLog.Skip(mark).Any(l => l.Contains(text)); }, 10, text);
        }

        public static void Wait(Func<bool> done, int seconds = 10, string what = "")
        {
            for (int i = 0; i < seconds * 10 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done(), "timed out waiting for " + what);
        }

        public T Ui<T>(Func<T> f) { return (T)Form.Invoke(f); }
        public void Ui(Action a) { Form.Invoke(a); }

        public T Find<T>(string name) where T : System.Windows.Forms.Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public void Click(string button)
        {
            Ui(() => Find<Button>(button).PerformClick());
        }

        /// <summary>
        /// Runs a UI action; a message box it shows is read and closed. Returns its text, or null.
        /// </summary>
        public string Shown(Action action)
        {
            string shown = null;
            Ui(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (System.Windows.Forms.Form f in Application.OpenForms)
                    {
                        if (f.GetType().Name.Contains("MessageBox"))
                        {
                            // Mono's message box keeps its text in msgbox_text.
                            shown = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                            f.Close();
                            break;
                        }
                    }
                };
                timer.Start();
                action();
                timer.Dispose();
            });
            return shown;
        }

        /// <summary>
        /// Torch group 0 powered through the System ON button and its first purge done: the inlets at
        /// a good pressure and gas on at the gas console, the power supply reporting ON.
        /// </summary>
        public void PowerOn()
        {
            foreach (string inlet in new[] { "N2", "O2", "Air", "H17", "Ar" })
                Node($"write 2 2 {inlet}InputPressure 125");
            Node("write 1 1 DI_Bank0 2");
            int mark = NodeMark;
            Click("ButtonSystemOn");
            WaitNode(mark, "FL300 node 2: write applied: RemotePowerRequest_U8 = 1");
            Node("write 2 2 RemotePowerRequest 2");
            Wait(() => VM.PlasmaSystemOn == PowerSupplyOnStates.ON, 10, "power ON");
            Thread.Sleep(2000);
            Wait(() => VM.PurgeCycles == 0, 60, "the power-on purge");
        }

        /// <summary>
        /// Ends CLFServer, or starts it again with the same SND, as Finished (Restart) does.
        /// </summary>
        public void StopServer()
        {
            server.Kill();
            server.WaitForExit(30000);
        }

        public void StartServer()
        {
            server = Start("CLFServer.exe", "", false);
        }

        public void PowerOff()
        {
            Click("ButtonSystemOff");
            Wait(() => VM.PlasmaSystemOn == PowerSupplyOnStates.OFF, 10, "power OFF");
        }

        public void Dispose()
        {
            nodes.Kill();
            server.Kill();
            Ui(() => Form.Close());
            ui.Join(10000);
            VM.Close();
            Directory.Delete(root, true);
        }
    }

    [CollectionDefinition("DalvaLin")]
    public class DalvaLinCollection : ICollectionFixture<RunningDalvaLin>
    {
    }
}
