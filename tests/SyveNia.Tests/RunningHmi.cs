using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using Xunit;

namespace SyveNia.Tests
{
    /// <summary>
    /// Brings up the plant once for the test run - CLFServer and the stand-in nodes FLGC (node 1) and
    /// FL300 (node 2) on the adapter CutLinc - and starts the HMI as Program.Main does
    /// (DesktopHostControl on its own UI thread); closes all of it at the end.
    /// </summary>
    public sealed class RunningHmi : IDisposable
    {
        readonly Thread ui;
        readonly Process server;
        readonly Process nodes;
        readonly ConcurrentQueue<string> nodeLines = new ConcurrentQueue<string>();
        public Form1 Form { get; private set; }
        public HostControl Host { get { return Form.Host; } }

        public RunningHmi()
        {
            // The HMIs (this one, RallaVel, SeltaLia) share one single-instance name across
            // processes: wait until no other test process runs one.
            if (!SpinWait.SpinUntil(() => InstanceLock.Claim(Form1.TITLE), 300000)) throw new TimeoutException("another HMI keeps running");

            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            string config = Path.GetFileName(Path.GetDirectoryName(bin));
            string root = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", ".."));
            // The server loads its network definition from its documents folder ($HOME under Mono).
            string home = Path.Combine(Path.GetTempPath(), "syvenia-tests-home");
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

            ui = new Thread(() => new DesktopHostControl());
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            bool up = SpinWait.SpinUntil(() => (Form = DesktopHostControl.MainScreen) != null && Form.Visible && Form.Host?.VM != null, 60000);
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
        /// Waits until the bus is operational (server, nodes and HMI connected).
        /// </summary>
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

        public string[] Lines() { return nodeLines.ToArray(); }

        /// <summary>
        /// Forgets what the nodes logged so far, so NodeLogged sees only what follows.
        /// </summary>
        public void ClearNodeLog()
        {
            string line;
            while (nodeLines.TryDequeue(out line)) { }
        }

        public bool Until(Func<bool> condition)
        {
            return SpinWait.SpinUntil(() => { Thread.Sleep(50); return Ui(condition); }, 15000);
        }

        /// <summary>
        /// System On as the status bar does it, with the devices answering as a plant does: the
        /// inlets at pressure, the supply reporting that it is on, the gas console that gas is on.
        /// </summary>
        public void PowerOn()
        {
            Assert.True(BusUp(), "bus up");
            PowerOff();
            foreach (string gas in new[] { "N2", "O2", "Air", "Ar", "H17" }) Device(2, gas + "InputPressure", 120);
            ClearNodeLog();
            Call("buttonSystemOn_Click", null, EventArgs.Empty);
            Assert.True(NodeLogged("FL300 node 2: write applied: RemotePowerRequest_U8 = 1"), "on request sent: " + string.Join("\n", Lines().Reverse().Take(30)));
            Device(2, "RemotePowerRequest", 2);
            Device(1, "DI_Bank0", 2);
            Assert.True(SpinWait.SpinUntil(() => Host.VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.ON && Host.VM.GasOn, 15000), "on");
            // The status bar has taken the new state in.
            Assert.True(Until(() => Lamp("pictureBoxStatusPowerSupply") == FlpResource.greenled.GetPixel(0, 0)), "lamp");
        }

        /// <summary>
        /// The gas console reports each step of the purge that may follow power-on done, until
        /// starts are allowed again.
        /// </summary>
        public void PurgeDone()
        {
            // A purge starts about a second after power-on when the model asks for one; without
            // one the operator's Purge runs one (a flow test, for one, leaves starts prohibited).
            Thread.Sleep(2500);
            if (Host.VM.PurgeCycles == 0) Call("buttonPurge_Click", null, EventArgs.Empty);
            Assert.True(SpinWait.SpinUntil(() => { Device(1, "PurgeTime", 0); Thread.Sleep(300); return !Host.VM.StartProhibited; }, 20000), "purge done");
        }

        public void PowerOff()
        {
            ClearNodeLog();
            Call("buttonSystemOff_Click", null, EventArgs.Empty);
            Assert.True(NodeLogged("FL300 node 2: write applied: RemotePowerRequest_U8 = 0"), "off request sent");
            // Reports the supply sent before it switched off are still on their way.
            Thread.Sleep(500);
            Assert.True(SpinWait.SpinUntil(() => Host.VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.OFF, 15000), "off");
        }

        /// <summary>
        /// The colour of a lamp (the placeholder images are one pixel).
        /// </summary>
        public System.Drawing.Color Lamp(string pictureBox)
        {
            return Ui(() => ((System.Drawing.Bitmap)Field<System.Windows.Forms.PictureBox>(pictureBox).BackgroundImage).GetPixel(0, 0));
        }

        /// <summary>
        /// Runs on the UI thread; a UI thread held by a modal dialog fails the test instead of
        /// hanging it.
        /// </summary>
        public T Ui<T>(Func<T> f)
        {
            if (!Form.InvokeRequired) return f();
            IAsyncResult r = Form.BeginInvoke(f);
            if (!r.AsyncWaitHandle.WaitOne(30000)) throw new TimeoutException("the UI thread is blocked");
            return (T)Form.EndInvoke(r);
        }

        public void Ui(Action a)
        {
            Ui<object>(() => { a(); return null; });
        }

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
            Ui(() => Form.Close());
            ui.Join(10000);
            Host.AppMutex.Dispose();
            nodes.Kill();
            server.Kill();
        }
    }

    [CollectionDefinition("HMI")]
    public class HmiCollection : ICollectionFixture<RunningHmi>
    {
    }
}
