using BILSERIALSVRLib;
using AcmPipeSender = BurnyStubs.AcmPipeSender;
using CncSharedMem = BurnyStubs.CncSharedMem;
using SyveNia;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace RallaVel.Tests
{
    [Collection("RallaVel")]
    public class HostJobTests
    {
        readonly RunningRallaVel hmi;
        public HostJobTests(RunningRallaVel hmi) { this.hmi = hmi; }

        [Fact]
        public void OpensAsTheCncStartsItWithItsLinks()
        {
            Assert.NotNull(hmi.Host.VM);
            Assert.True(hmi.Host.Initialized);
            // Burny_IL.ini names COM1 and BurnyVHC.ini turns the SmartHC link on.
            Assert.Equal(1, BurnyApi.BILToken);
            Assert.Equal(0, BurnyApi.BILToken2);
            Assert.Equal(1, CncSharedMem.Read<SyveNia.CAP_ECHO_DATA>("EC1").bEUsingFL300);
        }

        [Fact]
        public void AcmSettingsSelectTheChartAndItsValuesReachCC1AndTheHeightControl()
        {
            // The two Mild Steel 80 A rows of the charts in the units in use: thickness, its IEEE
            // single's high word, arc volts, pierce time in ms. The one not selected now is sent.
            bool metric = hmi.Host.VM.ChartUnits.ToLower().Contains("metric");
            var rows = metric ? new[] { ("6", 0x40C0, 125, 300), ("12", 0x4140, 135, 600) } : new[] { ("0.250", 0x3E80, 125, 300), ("0.500", 0x3F00, 135, 600) };
            var row = (hmi.Host.VM.ChartMaterialType == "Mild Steel" && hmi.Host.VM.ChartCurrent == "80" && hmi.Host.VM.ChartThickness == rows[0].Item1) ? rows[1] : rows[0];
            double thickness = double.Parse(row.Item1);

            // "CC1" may hold this thickness from an earlier run, and a load may write it more than
            // once: wait for a write of this load that holds the found record.
            int written = CncSharedMem.Read<SharedMem.CAP_Endpoints>("CC1").config.new_data_flag;
            // Material 0 (Mild Steel), current, thickness (FH, FL), process 0 (cutting), then load.
            hmi.Cnc.Send(1, 0);
            hmi.Cnc.Send(3, 80);
            hmi.Cnc.Send(151, row.Item2);
            hmi.Cnc.Send(150, 0);
            hmi.Cnc.Send(32, 0);
            hmi.Cnc.Send(110, 0);

            Assert.True(SpinWait.SpinUntil(() => CncSharedMem.Read<SharedMem.CAP_Endpoints>("CC1").config is var c && c.new_data_flag != written && c.thickness == thickness && c.arc_volts == row.Item3, 60000));
            Assert.Equal(row.Item1, hmi.Host.VM.ChartThickness);
            SharedMem.CAP_CutProcess cc1 = CncSharedMem.Read<SharedMem.CAP_Endpoints>("CC1").config;
            Assert.Equal(0, cc1.material);
            Assert.Equal(80, cc1.amps);
            Assert.Equal(row.Item3, cc1.arc_volts);
            Assert.Equal(row.Item4 / 1000.0, cc1.pierce_delay);

            // Arc volts in 1/100 V and the pierce time in ms to the INOVA link, volts to the SmartHC.
            Assert.True(SpinWait.SpinUntil(() => BurnyApi.BvhcServer.ValueOf(3) == row.Item3, 30000));
            CNCinner.Request[] sent = BurnyApi.BILServer.Sent.ToArray();
            Assert.Equal(row.Item3 * 100, sent.Last(r => r.MessageType == 226).Value);
            Assert.Equal(row.Item4, sent.Last(r => r.MessageType == 225).Value);
        }

        [Fact]
        public void AcmPurgeCommandPurges()
        {
            // The power supply comes up on the CNC's POWER_SUPPLY_ON (the inlets at a good pressure,
            // the stand-in reporting ON once asked), then PERFORM_GAS_PURGE starts a purge at the gas
            // console.
            foreach (string inlet in new[] { "N2", "O2", "Air", "H17", "Ar" })
                hmi.Device($"write 2 2 {inlet}InputPressure 120");
            hmi.Device("write 1 1 DI_Bank0 2");
            int mark = hmi.DeviceMark;
            hmi.Cnc.Send(38, 0);
            Assert.True(hmi.DeviceShows(mark, l => l.Contains("FL300 node 2: write applied: RemotePowerRequest_U8 = 1"), 30000));
            hmi.Device("write 2 2 RemotePowerRequest 2");
            Assert.True(SpinWait.SpinUntil(() => hmi.Host.VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.ON, 30000));
            // The purge that follows power-on ends first.
            Thread.Sleep(5000);
            Assert.True(SpinWait.SpinUntil(() => hmi.Host.VM.PurgeCycles == 0, 30000));

            mark = hmi.DeviceMark;
            hmi.Cnc.Send(41, 0);
            Assert.True(hmi.DeviceShows(mark, l => l.Contains("FLGC node 1: write applied: PurgeTime_U32 = ") && !l.EndsWith(" = 0"), 30000));
        }

        [Fact]
        public void StartHoldShowsInEC1()
        {
            // Cleared here as BurnyApi clears it once a load is through.
            SharedMem ec1 = new SharedMem();
            ec1.CreateMem("EC1", Marshal.SizeOf(typeof(CAP_ECHO_ENDPOINTS)));
            ec1.ProhibitStart = 0;
            ec1.DisposeMem();
            hmi.Ui(() => hmi.Host.VM.StartProhibited = true);
            Assert.True(SpinWait.SpinUntil(() => CncSharedMem.Read<SyveNia.CAP_ECHO_DATA>("EC1").bEProhibitStart == 1, 30000));
        }

        [Fact]
        public void FrameWithABadHeaderIsDropped()
        {
            // SET_PREFLOW_PSI, which a load ignores: 0x55 in place of 0xAA, then a good frame.
            hmi.Cnc.Send(new byte[] { 0x55, 0, 1, 6, 0x0B, 0xAD });
            hmi.Cnc.Send(AcmPipeSender.Frame(6, 0x0BAE));
            Assert.True(hmi.LogShows("ContextSave SET_PREFLOW_PSI | 2990", 30000));
            Assert.DoesNotContain("ContextSave SET_PREFLOW_PSI | 2989", hmi.Log);
        }
    }
}
