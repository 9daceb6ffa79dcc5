using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CLClient;
using GarraRen;
using Xunit;

namespace CLClient.Tests
{
    /// <summary>
    /// Every test in this class shares the one Plant created for the collection, and tests do not
    /// run in parallel.
    /// </summary>
    [Collection("Plant")]
    public class FineLineAVMTests
    {
        readonly Plant plant;
        readonly FineLineAVM vm;

        public FineLineAVMTests(Plant plant)
        {
            this.plant = plant;
            // The plant's own view model, so a test sees any selection or power state that an
            // earlier test left behind.
            vm = plant.VM;
        }

        /// <summary>
        /// Imperial cut rows of the selected consumable type, H2O materials left out.
        /// </summary>
        IEnumerable<(Consumable c, ChartHeaders r)> CutRows() =>
            from c in vm.LoadedCharts.Charts
            where c.ConsumableType == vm.ChartConsumableType.ToString() && !c.Material.Contains("H2O")
            from u in c.UnitBlocks
            where u.UnitsClass == "Imperial Cut"
            from r in u.Records
            select (c, r);

        /// <summary>
        /// Keeps the current consumable type and marking gases and always asks for Imperial units;
        /// the result is SetAllParameters' bool.
        /// </summary>
        bool Select(Consumable c, string thickness) =>
            vm.SetAllParameters(vm.ChartConsumableType, c.Material, c.ConsumableAmpRaiting, thickness, "Imperial", false, vm.ChartMarkingGases);

        [Fact]
        public void JoinsThePlantNetworkAsTheHmiNode()
        {
            // The Plant constructor already waited up to 30 s for bus mode "3", so this holds from
            // the first test on.
            Assert.Equal("3", vm.BusMode);
            Assert.Contains("Register PAL: GHMI", plant.ServerText);
            Assert.Contains("BMC= CL_BM_OP", plant.ServerText);
            Assert.True(vm.TorchAvalibility[0]);
        }

        [Fact]
        public void InitializeChartsHandsTheListsAndTheFoundRecord()
        {
            // These lists were filled by the callbacks that the Plant constructor passed to
            // InitializeCharts.
            Assert.Equal(new[] { "Imperial", "Metric" }, plant.Lists["units"]);
            Assert.Contains(vm.ChartConsumableType.ToString(), plant.Lists["consumables"]);
            Assert.Contains("Mild Steel", plant.Lists["materials"]);
            Assert.Contains("140", plant.Lists["currents"]);
            Assert.Contains("0.500", plant.Lists["thicknesses"]);
            Assert.Contains("N2:N2", plant.Lists["markingGases"]);
            Assert.NotNull(plant.FoundCut);
        }

        [Fact]
        public void SetAllParametersPushesTheChartToTheGasConsole()
        {
            plant.PowerOn();
            // Picks a row whose amp rating differs from the chart's current, so the selection
            // really changes the current set point.
            var row = CutRows().First(x => x.c.ConsumableAmpRaiting != vm.ChartCurrent);
            // Only device lines logged after this mark count, so writes from earlier tests cannot
            // satisfy the waits.
            int mark = plant.DeviceMark;
            Select(row.c, row.r.Thickness);
            Assert.Equal(CutChartManager.CCErrors.SUCCESS, vm.ChartError);
            plant.WaitDevice(mark, $"FLGC node 1: write applied: PlasmaSetpoint_U16 = {row.r.PlasmaPressure}");
            plant.WaitDevice(mark, $"FLGC node 1: write applied: ShieldSetpoint_U16 = {row.r.ShieldPressure}");
            // The current goes to the console in thousandths: an amp rating of "140" is expected
            // as 140000.
            plant.WaitDevice(mark, $"FLGC node 1: write applied: CurrentSetpoint_U32 = {Convert.ToUInt32(row.c.ConsumableAmpRaiting) * 1000}");
        }

        [Fact]
        public void AnInvalidSelectionSetsChartError()
        {
            var row = CutRows().First();
            // A thickness that is not in the chart fails, and a later valid selection resets
            // ChartError to SUCCESS.
            Assert.False(Select(row.c, "99.999"));
            Assert.Equal(CutChartManager.CCErrors.FAILED_TO_FIND_THICKNESS, vm.ChartError);
            Assert.True(Select(row.c, row.r.Thickness));
            Assert.Equal(CutChartManager.CCErrors.SUCCESS, vm.ChartError);
        }

        [Fact]
        public void SetRemoteOnOffRequestsPowerAndPlasmaSystemOnFollowsThePowerSupply()
        {
            plant.PowerOn();
            int mark = plant.DeviceMark;
            Assert.True(vm.SetRemoteOnOff(PowerSupplyOnStates.OFF, 0));
            plant.WaitDevice(mark, "FL300 node 2: write applied: RemotePowerRequest_U8 = 0");
            Assert.Equal(PowerSupplyOnStates.OFF, vm.PlasmaSystemOn);

            mark = plant.DeviceMark;
            Assert.True(vm.SetRemoteOnOff(PowerSupplyOnStates.ON, 0));
            plant.WaitDevice(mark, "FL300 node 2: write applied: RemotePowerRequest_U8 = 1");
            // Switching on only requests power; PlasmaSystemOn stays Request until the power
            // supply answers.
            Assert.Equal(PowerSupplyOnStates.Request, vm.PlasmaSystemOn);
            // FROM equal to TO sets the power supply's own value, so it reports 2 and the view
            // model moves to ON.
            plant.Device("write 2 2 RemotePowerRequest 2");
            Plant.Wait(() => vm.PlasmaSystemOn == PowerSupplyOnStates.ON);
        }

        [Fact]
        public void PurgeRunsThePurgeCycles()
        {
            plant.PowerOn();
            int mark = plant.DeviceMark;
            Assert.True(vm.Purge());
            var cycles = new List<int>();
            // Records each new PurgeCycles value as it changes, starting from the first nonzero
            // one, and ends once it is back at 0. For example, 3, 2, 1, 0 gives a list of four
            // values. Each step ends because Plant answers every nonzero PurgeTime write with 0
            // after 1.5 s.
            Plant.Wait(() => { int n = vm.PurgeCycles; if ((cycles.Count == 0) ? n != 0 : cycles.Last() != n) cycles.Add(n); return n == 0 && cycles.Count > 1; }, 30);
            // The list must already be in non-increasing order, meaning the count of cycles never
            // went back up.
            Assert.Equal(cycles.OrderByDescending(n => n), cycles);
            // The cut step hands the chart's plasma gas to the power supply.
            int gas = (int)Enum.Parse(typeof(InputGases), plant.FoundCut.PlasmaGasType);
            plant.WaitDevice(mark, $"FL300 node 2: write applied: PlasmaGasType_Enum = {gas}");
        }

        [Fact]
        public void ChannelTestAndPressureOverridesWriteTheirFields()
        {
            plant.PowerOn();
            int mark = plant.DeviceMark;
            // The SHIELD channel is written as 3 and engaged with 1; selecting NONE disengages it
            // by writing 0.
            Assert.True(vm.ChannelTest(FLOW_TEST_CHANNEL_SELECT.SHIELD, 255));
            plant.WaitDevice(mark, "FLGC node 1: write applied: TestChannelSelect_S32 = 3");
            plant.WaitDevice(mark, "FLGC node 1: write applied: TestChannelRegEngage_U32 = 1");
            mark = plant.DeviceMark;
            Assert.True(vm.ChannelTest(FLOW_TEST_CHANNEL_SELECT.NONE, 255));
            plant.WaitDevice(mark, "FLGC node 1: write applied: TestChannelRegEngage_U32 = 0");

            mark = plant.DeviceMark;
            // One plasma override sets both the plasma and the postflow set points to the same
            // value.
            Assert.True(vm.OverridePlasmaPSI(61));
            Assert.True(vm.OverrideShieldPSI(41));
            plant.WaitDevice(mark, "FLGC node 1: write applied: PlasmaSetpoint_U16 = 61");
            plant.WaitDevice(mark, "FLGC node 1: write applied: PostflowSetpoint_U16 = 61");
            plant.WaitDevice(mark, "FLGC node 1: write applied: ShieldSetpoint_U16 = 41");
        }

        [Fact]
        public void StatusReadsComeFromTheNodes()
        {
            plant.PowerOn();
            // Each 16-bit part of the value becomes one part of the version string.
            plant.Device("write 1 1 AppVersion 281483566841860");   // 0x0001000200030004
            Plant.Wait(() => vm.FLGCAppVersion == "1.2.3.4");
            // Value 2 sets bit 1 of the bank, which the view model reports as GasOn; 0 clears it.
            plant.Device("write 1 1 DI_Bank0 0");
            Plant.Wait(() => !vm.GasOn);
            plant.Device("write 1 1 DI_Bank0 2");
            Plant.Wait(() => vm.GasOn);

            // An inlet above 145 PSI lights its flag, prohibits starts and turns the system off.
            plant.Device("write 2 2 N2InputPressure 160");
            Plant.Wait(() => vm.InletOOBs.HasFlag(INLET_LED_FLAGS.BIT_N2));
            Assert.True(vm.StartProhibited);
            Plant.Wait(() => vm.PlasmaSystemOn == PowerSupplyOnStates.OFF);
            // Puts the inlet back to a good pressure, so that the next PowerOn can switch the
            // system on again.
            plant.Device("write 2 2 N2InputPressure 120");
        }

        [Fact]
        public void AStopCutErrorStopsTheCutAlsoWhenStartIsAlreadyProhibited()
        {
            plant.PowerOn();
            // ERR_RT_CONNECTION_DOWN only prohibits starts; ERR_EX_PLASMA_TRACKING then stops the cut.
            plant.Device("write 1 1 AppError " + (ulong)FLGC_ERROR_CODES.ERR_RT_CONNECTION_DOWN);
            Plant.Wait(() => vm.StartProhibited);
            // The mark is taken after the first error, so the stop that follows can only come from
            // the tracking error.
            int mark = plant.DeviceMark;
            plant.Device("write 1 1 AppError " + (ulong)FLGC_ERROR_CODES.ERR_EX_PLASMA_TRACKING);
            plant.WaitDevice(mark, "FLGC node 1: write applied: EngageStart_U32 = 0");
            // Clears the error and switches off, so the next test's PowerOn starts from a known
            // state.
            plant.Device("write 1 1 AppError 0");
            Assert.True(vm.SetRemoteOnOff(PowerSupplyOnStates.OFF, 0));
        }

        /// <summary>
        /// An FL-DO station on this machine (the FLDO_RemoteIp setting is unset, so FLDO talks to
        /// 127.0.0.1:48540).
        /// </summary>
        sealed class Station : IDisposable
        {
            /// <summary>
            /// Binds the loopback port that FLDO answers to, so only one Station can exist at a
            /// time.
            /// </summary>
            readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 48540));
            readonly IPEndPoint fldo;

            public Station(string ip)
            {
                fldo = new IPEndPoint(IPAddress.Parse(ip), 48539);
                // With no datagram for 5 s, Receive throws, and the test fails instead of hanging.
                udp.Client.ReceiveTimeout = 5000;
            }

            public string Ask(string message, string answerStart)
            {
                // The character count is used as the byte count, which holds because ASCII takes
                // one byte per character.
                udp.Send(Encoding.ASCII.GetBytes(message), message.Length, fldo);
                IPEndPoint from = null;
                string answer;
                // Drops datagrams that do not start with the expected reply, such as ones sent
                // without a request.
                do answer = Encoding.ASCII.GetString(udp.Receive(ref from));
                while (!answer.StartsWith(answerStart));
                return answer;
            }

            public void Dispose() => udp.Close();
        }

        [Fact]
        public void FldoAnswersAPropertyReadAndAMethodCall()
        {
            plant.PowerOn();
            using (var station = new Station(plant.IP))
            {
                // A property read is answered as "property=NAME set=VALUE".
                Assert.Equal("property=ChartUnits set=" + vm.ChartUnits, station.Ask("property=ChartUnits get", "property=ChartUnits"));
                int mark = plant.DeviceMark;
                // The ACK echoes the call, and the override then reaches the gas console like a
                // direct call would.
                Assert.Equal("ACK method=OverridePlasmaPSI args=62", station.Ask("method=OverridePlasmaPSI args=62", "ACK method"));
                plant.WaitDevice(mark, "FLGC node 1: write applied: PlasmaSetpoint_U16 = 62");
            }
        }

        [Fact]
        public void AnUnknownFldoPropertyIsRefusedAndOnlyTheStationIsHeard()
        {
            using (var station = new Station(plant.IP))
            using (var other = new UdpClient(new IPEndPoint(IPAddress.Parse(plant.IP), 0)))
            {
                // A host other than the FL-DO station gets no answer, not even a NACK.
                other.Send(Encoding.ASCII.GetBytes("property=Other get"), 18, new IPEndPoint(IPAddress.Parse(plant.IP), 48539));
                Assert.Equal("NACK property=NoSuchProperty get", station.Ask("property=NoSuchProperty get", "NACK"));
            }
        }

        [Fact]
        public void AnFldoMethodCallWithAnEnumArgumentThatIsNotANumberIsRefused()
        {
            using (var station = new Station(plant.IP))
                Assert.Equal("NACK method=SetRemoteOnOff args=ON,0", station.Ask("method=SetRemoteOnOff args=ON,0", "NACK"));
        }
    }
}
