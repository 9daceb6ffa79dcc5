using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SyveNia.Tests.SeltaLia
{
    /// <summary>
    /// Brings up the plant once for the test run - CLFServer and the stand-in nodes FLGC (node 1) and
    /// FL300 (node 2) on the adapter CutLinc - and starts the HMI as SeltaLia's Main does: the host
    /// creates HostControlForVMD, calls RunProgramVMD and ShowScreen and runs the message loop on
    /// its own UI thread. Shutdown ends it.
    /// </summary>
    public sealed class RunningSeltaLia : IDisposable
    {
        readonly Thread ui;
        readonly Process server;
        readonly Process nodes;
        readonly ConcurrentQueue<string> nodeLines = new ConcurrentQueue<string>();
        public HostControlForVMD Host { get; private set; }
        public Form Form { get; private set; }
        public IntPtr Handle { get; private set; }
        public string Message { get; private set; }
        /// <summary>
        /// What the HMI reported through UpdateCutCharts, in order.
        /// </summary>
        public readonly ConcurrentQueue<HostControlForVMD.VMDCommMessages> Reports = new ConcurrentQueue<HostControlForVMD.VMDCommMessages>();

        public RunningSeltaLia()
        {
            // The HMIs share one single-instance name across processes: wait until no other test
            // process runs one.
            if (!SpinWait.SpinUntil(() => InstanceLock.Claim(Form1.TITLE), 300000)) throw new TimeoutException("another HMI keeps running");

            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            string config = Path.GetFileName(Path.GetDirectoryName(bin));
            string root = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", ".."));
            // The server loads its network definition from its documents folder ($HOME under Mono).
            string home = Path.Combine(Path.GetTempPath(), "seltalia-tests-home");
            Directory.CreateDirectory(Path.Combine(home, "CutLinc", "Discovery"));
            string mac = string.Join("-", NetworkInterface.GetAllNetworkInterfaces().First(n => n.Name == "CutLinc").GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
            File.WriteAllText(Path.Combine(home, "CutLinc", "Discovery", "SND.xml"),
                "<?xml version=\"1.0\"?><ArrayOfCLDClientDefinition xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
                Definition("FLGC", 1, "02-00-00-00-00-01", 1, false) + Definition("FL300", 2, "02-00-00-00-00-02", 2, false) + Definition("GHMI", 3, mac, 31, true) +
                "</ArrayOfCLDClientDefinition>");
            server = Start(Path.Combine(root, "007_CLFServer", "bin", config, "net48", "CLFServer.exe"), "", home, false);
            nodes = Start(Path.Combine(root, "stubs", "DeviceNodes", "bin", config, "net48", "DeviceNodes.exe"), "FLGC 02:00:00:00:00:01 1 FL300 02:00:00:00:00:02 2", home, true);
            nodes.OutputDataReceived += (s, e) => { if (e.Data != null) nodeLines.Enqueue(e.Data); };
            nodes.BeginOutputReadLine();

            ui = new Thread(() =>
            {
                HostControlForVMD host = new HostControlForVMD();
                host.UpdateCutCharts = code => Reports.Enqueue((HostControlForVMD.VMDCommMessages)code);
                host.RunProgramVMD(bin, out string message, out IntPtr handle, false);
                Message = message;
                Handle = handle;
                Form = Control.FromHandle(handle) as Form;
                Host = host;
                host.ShowScreen(true);
                Application.Run(new ApplicationContext(Form));
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            bool up = SpinWait.SpinUntil(() => Host != null && Form != null && Host.VM != null, 60000);
            if (!up) throw new TimeoutException("the HMI did not start");
        }

        static string Definition(string name, int id, string mac, int node, bool hmi)
        {
            return $"<CLDClientDefinition><Name>{name}</Name><ObjectID>{id}</ObjectID><MAC>{mac}</MAC><DHCP>False</DHCP><IP>10.77.0.1</IP><SM>255.255.255.0</SM>" +
                $"<UsingRt>false</UsingRt><RtNode>{node}</RtNode><CutGroup>0</CutGroup><IsMaster>false</IsMaster><IsHMI>{hmi.ToString().ToLower()}</IsHMI></CLDClientDefinition>";
        }

        static Process Start(string exe, string args, string home, bool talk)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", $"\"{exe}\" {args}") { WorkingDirectory = Path.GetDirectoryName(exe), UseShellExecute = false, RedirectStandardInput = talk, RedirectStandardOutput = talk };
            psi.EnvironmentVariables["HOME"] = home;
            return Process.Start(psi);
        }

        /// <summary>
        /// The host's job: a boxed ACM_PARAMS handed to SetAutomaticParameters on the UI thread.
        /// Thickness in thousandths (inch or mm); process 1 plasma cut, 0 plasma mark.
        /// </summary>
        public void Job(ushort material, ushort current, uint thickness, ushort process, ushort markPlasma = 0, ushort markShield = 0)
        {
            ACM_PARAMS acm = new ACM_PARAMS() { MATERIAL = material, CURRENT = current, THICKNESS2 = thickness, PROCESS = process, PLASMA_GAS_MARK = markPlasma, SHIELD_GAS_MARK = markShield };
            Ui(() => Host.SetAutomaticParameters(acm));
        }

        /// <summary>
        /// GetParameter as the host reads a value; NaN when it answers false.
        /// </summary>
        public double Get(HostControlForVMD.VMDCommMessages id)
        {
            double value = -1;
            return Ui(() => Host.GetParameter((int)id, ref value)) ? value : double.NaN;
        }

        public bool BusUp()
        {
            return SpinWait.SpinUntil(() => Host.VM.BusMode == "3", 60000);
        }

        /// <summary>
        /// A stand-in node changes one of its own values and reports it, as the device would.
        /// </summary>
        public void Device(int node, string field, object value)
        {
            nodes.StandardInput.WriteLine($"write {node} {node} {field} {value}");
        }

        /// <summary>
        /// True once a stand-in node has logged a line containing the text.
        /// </summary>
        public bool NodeLogged(string text)
        {
            return SpinWait.SpinUntil(() => { Thread.Sleep(50); return nodeLines.Any(l => l.Contains(text)); }, 10000);
        }

        public void ClearNodeLog()
        {
            string line;
            while (nodeLines.TryDequeue(out line)) { }
        }

        /// <summary>
        /// The HMI's event log, where the host writes.
        /// </summary>
        public bool Logged(string text)
        {
            TextBox log = Field<TextBox>("textBoxEventLog");
            return SpinWait.SpinUntil(() => { Thread.Sleep(50); return Ui(() => log.Text).Contains(text); }, 10000);
        }

        /// <summary>
        /// System On as the status bar does it, with the devices answering as a plant does: the
        /// inlets at pressure and the supply reporting that it is on.
        /// </summary>
        public void PowerOn()
        {
            Assert.True(BusUp());
            foreach (string gas in new[] { "N2", "O2", "Air", "Ar", "H17" }) Device(2, gas + "InputPressure", 120);
            ClearNodeLog();
            Call("buttonSystemOn_Click", null, EventArgs.Empty);
            Assert.True(NodeLogged("FL300 node 2: write applied: RemotePowerRequest_U8 = 1"));
            Device(2, "RemotePowerRequest", 2);
            Assert.True(SpinWait.SpinUntil(() => Host.VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.ON, 15000));
        }

        public void PowerOff()
        {
            if (Host.VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF) return;
            Call("buttonSystemOff_Click", null, EventArgs.Empty);
            Device(2, "RemotePowerRequest", 0);
            Assert.True(SpinWait.SpinUntil(() => Host.VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF, 15000));
        }

        public T Ui<T>(Func<T> f) { return (T)Form.Invoke(f); }
        public void Ui(Action a) { Form.Invoke(a); }

        public T Field<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        /// <summary>
        /// Runs one of Form1's handlers on the UI thread.
        /// </summary>
        public void Call(string method, params object[] args)
        {
            MethodInfo m = typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Ui(() => { m.Invoke(Form, args); });
        }

        public void Dispose()
        {
            Ui(Host.Shutdown);
            ui.Join(10000);
            Host.AppMutex.Dispose();
            nodes.Kill();
            server.Kill();
        }
    }

    [CollectionDefinition("SeltaLia")]
    public class SeltaLiaCollection : ICollectionFixture<RunningSeltaLia>
    {
    }
}
