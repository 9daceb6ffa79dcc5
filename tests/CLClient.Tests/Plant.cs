using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using CLClient;
using CutLincDiscovery;
using GarlaZa;
using GarraRen;
using TalveDor;
using TeldaLin;
using Xunit;

// One plant (server port 48548, discovery port, FLDO ports) for the whole assembly.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CLClient.Tests
{
    /// <summary>
    /// The plant the HMI joins, inside the plant network: the network server as CLFServer starts it
    /// (NRTServer__A with an SND naming a gas console, a power supply and this HMI), the stand-in
    /// field devices (stubs/DeviceNodes, FLGC node 1 and FL300 node 2) and the FineLineAVM.
    /// </summary>
    public sealed class Plant : IDisposable
    {
        public const string Adapter = "CutLinc";
        public readonly string IP = new CLNetworkHelper().GetAdapterIP(Adapter);
        public readonly FineLineAVM VM;
        public readonly Dictionary<string, List<string>> Lists = new Dictionary<string, List<string>>();
        public ChartCutRecord FoundCut;
        readonly string root = Path.Combine(Path.GetTempPath(), "CLClientTests-" + Guid.NewGuid().ToString("N"));
        readonly List<string> serverLog = new List<string>(), deviceLog = new List<string>();
        readonly NRTServer__A server;
        readonly Process devices;

        public Plant()
        {
            string hmiMac = string.Join("-", new CLNetworkHelper().GetLocalMac(Adapter).Select(b => b.ToString("X2")));
            Directory.CreateDirectory(Path.Combine(root, "CutLinc", "Discovery"));
            File.WriteAllText(Path.Combine(root, "CutLinc", "Discovery", "SND.xml"), "<?xml version=\"1.0\"?><ArrayOfCLDClientDefinition>" +
                Node("FLGC", 1, "02-00-00-00-0C-01", 1) + Node("FL300", 2, "02-00-00-00-0C-02", 2) + Node("GHMI", 3, hmiMac, 31) + "</ArrayOfCLDClientDefinition>");
            CLId.IdentifyEnvironment(null);
            CLId.RootPath = root;
            server = new NRTServer__A(ServerLog);
            server.Server.StartListner(IP, 48548, ServerLog);
            server.DiscoveryIP = IP;
            server.DiscoveryListener = new CLDiscoveryListener(IPAddress.Parse(IP));
            server.Server.RegisterOnServiceLog((s, v) => ServerLog(s));
            server.LogActionHandler = (s, v) => ServerLog(s);
            server.StartBusModeWorker();

            string exe = Path.Combine(Path.GetDirectoryName(typeof(Plant).Assembly.Location), "DeviceNodes.exe");
            string args = "FLGC 02:00:00:00:0C:01 1 FL300 02:00:00:00:0C:02 2";
            bool mono = Type.GetType("Mono.Runtime") != null;
            devices = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? $"\"{exe}\" {args}" : args)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            devices.OutputDataReceived += (s, e) => DeviceLine(e.Data);
            devices.BeginOutputReadLine();

            VM = new FineLineAVM(s => { }, Adapter);
            VM.InitializeCharts(l => Lists["materials"] = l, (l, b, c) => Lists["currents"] = l, l => Lists["thicknesses"] = l,
                l => Lists["units"] = l, l => Lists["consumables"] = l, l => Lists["markingGases"] = l, (c, m, ct, mt, metric) => FoundCut = c);
            Wait(() => VM.BusMode == "3", 30);
        }

        string Node(string name, int obj, string mac, int node) => $"<CLDClientDefinition><Name>{name}</Name><ObjectID>{obj}</ObjectID><MAC>{mac}</MAC><DHCP>False</DHCP><IP>{IP}</IP>" +
            $"<SM>255.255.255.0</SM><UsingRt>false</UsingRt><RtNode>{node}</RtNode><CutGroup>0</CutGroup><IsMaster>false</IsMaster><IsHMI>{(obj == 3 ? "true" : "false")}</IsHMI></CLDClientDefinition>";

        void ServerLog(string s) { lock (serverLog) serverLog.Add(s); }

        public string ServerText { get { lock (serverLog) return string.Join("\n", serverLog); } }

        /// <summary>
        /// A stand-in gas console ends each purge step it is given by reporting purge time 0, as
        /// the gas console does when the step has run.
        /// </summary>
        void DeviceLine(string line)
        {
            if (line == null) return;
            lock (deviceLog) deviceLog.Add(line);
            if (line.Contains("FLGC node 1: write applied: PurgeTime_U32 = ") && !line.EndsWith(" = 0"))
                new Thread(() => { Thread.Sleep(1500); Device("write 1 1 PurgeTime 0"); }).Start();
        }

        public int DeviceMark { get { lock (deviceLog) return deviceLog.Count; } }

        /// <summary>
        /// A command to the stand-in devices: "write FROM TO FIELD VALUE" (FROM = TO sets a device's own value).
        /// </summary>
        public void Device(string command)
        {
            lock (devices) devices.StandardInput.WriteLine(command);
        }

        /// <summary>
        /// Waits for a stand-in device to log text, after the given mark.
        /// </summary>
        public void WaitDevice(int mark, string text)
        {
            Wait(() => { lock (deviceLog) return deviceLog.Skip(mark).Any(l => l.Contains(text)); }, 10, text);
        }

        public static void Wait(Func<bool> done, int seconds = 10, string what = "")
        {
            for (int i = 0; i < seconds * 10 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done(), "timed out waiting " + what);
        }

        /// <summary>
        /// Torch group 0 powered and its first purge done: the inlets at a good pressure, gas on at the
        /// gas console, power requested and the power supply reporting ON.
        /// </summary>
        public void PowerOn()
        {
            if (VM.PlasmaSystemOn == PowerSupplyOnStates.ON) return;
            foreach (string inlet in new[] { "N2", "O2", "Air", "H17", "Ar" })
                Device($"write 2 2 {inlet}InputPressure 120");
            Device("write 1 1 DI_Bank0 2");
            int mark = DeviceMark;
            VM.SetRemoteOnOff(PowerSupplyOnStates.ON, 0);
            WaitDevice(mark, "FL300 node 2: write applied: RemotePowerRequest_U8 = 1");
            Device("write 2 2 RemotePowerRequest 2");
            Wait(() => VM.PlasmaSystemOn == PowerSupplyOnStates.ON);
            for (int i = 0; i < 50 && VM.PurgeCycles == 0; i++)
                Thread.Sleep(100);
            Wait(() => VM.PurgeCycles == 0, 30);
        }

        public void Dispose()
        {
            // The server's listener is left to the end of the process.
            devices.Kill();
            server.DiscoveryListener?.Close();
            VM.Close();
            Directory.Delete(root, true);
        }
    }

    [CollectionDefinition("Plant")]
    public class PlantCollection : ICollectionFixture<Plant> { }
}
