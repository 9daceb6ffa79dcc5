/*
 * Checks the jobs that reach the devices by calling Form1's handlers and then watching the form's
 * lamps and labels or the node log. The log records writes applied to the FL300 supply, node 2,
 * and the FLGC gas console, node 1. Device sets values that the HMI reads back. Lamps are compared
 * with the top-left pixel of the resource images. Most tests turn power on and then off again, so
 * the shared form is left off.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyveNia.Tests
{
    /// <summary>
    /// The jobs that reach the devices: the status bar's power, coolant and purge, the pressure
    /// overrides and the Diagnose page, against CLFServer and the stand-in nodes.
    /// </summary>
    [Collection("HMI")]
    public class PlantTests
    {
        readonly RunningHmi hmi;
        public PlantTests(RunningHmi hmi) { this.hmi = hmi; }

        [Fact]
        public void SystemOnAndOffDriveThePowerSupplyAndItsLampFollows()
        {
            hmi.PowerOn();
            // Button and lamp colours are set by the form some time after the request, so they are
            // polled.
            Assert.True(hmi.Until(() => hmi.Field<Button>("buttonSystemOn").BackColor == Color.Green));
            hmi.PowerOff();
            Assert.True(hmi.Until(() => hmi.Lamp("pictureBoxStatusPowerSupply") == FlpResource.redled.GetPixel(0, 0)));
        }

        [Fact]
        public void APowerUpLeftAtTheEndOfItsBarIsTurnedOffAndTheScreenKeepsRefreshing()
        {
            Assert.True(hmi.BusUp());
            hmi.PowerOff();
            hmi.ClearNodeLog();
            // The supply does not answer, so the request stays pending and the bar counts up.
            hmi.Call("buttonSystemOn_Click", null, EventArgs.Empty);
            Assert.True(hmi.NodeLogged("FL300 node 2: write applied: RemotePowerRequest_U8 = 1"), "on request sent");
            ProgressBar bar = hmi.Field<ProgressBar>("progressBarLongProcess");
            Assert.True(hmi.Until(() => bar.Visible), "bar shown");
            hmi.ClearNodeLog();
            // Filling the bar ends the wait for the supply. The request is then withdrawn with 0
            // and the bar hidden, which shows the screen still refreshes.
            hmi.Ui(() => bar.Value = bar.Maximum);
            Assert.True(hmi.NodeLogged("FL300 node 2: write applied: RemotePowerRequest_U8 = 0"), "off request sent");
            Assert.True(hmi.Until(() => !bar.Visible), "bar hidden");
        }

        [Fact]
        public void CoolantOffAndOnSwitchTheSuppliesCooler()
        {
            hmi.PowerOn();
            // Power on forces the cooler on, so the off click writes 0 and the on click writes 1
            // again.
            Assert.True(hmi.Until(() => hmi.Host.VM.ForceCoolerOn), "cooler forced on");
            hmi.ClearNodeLog();
            hmi.Call("buttonCoolantOff_Click", null, EventArgs.Empty);
            Assert.True(hmi.NodeLogged("FL300 node 2: write applied: ForceCoolerOn_U8 = 0"), "cooler off");
            hmi.Call("buttonCoolantOn_Click", null, EventArgs.Empty);
            Assert.True(hmi.NodeLogged("FL300 node 2: write applied: ForceCoolerOn_U8 = 1"));
            hmi.PowerOff();
        }

        [Fact]
        public void PurgeSendsACutPurgeToTheGasConsole()
        {
            hmi.PowerOn();
            // PurgeDone runs first, so no earlier purge is still running when the button is
            // pressed.
            hmi.PurgeDone();
            hmi.ClearNodeLog();
            hmi.Call("buttonPurge_Click", null, EventArgs.Empty);
            // The expected value is 0x10000 | 10, which is 65546.
            Assert.True(hmi.NodeLogged("FLGC node 1: write applied: PurgeTime_U32 = " + (0x10000 | 10)));
            Assert.True(hmi.Until(() => hmi.Field<PictureBox>("pictureBoxPurge2").Visible));
            hmi.PowerOff();
        }

        [Fact]
        public void PlasmaPressureOverrideThroughTheKeypadReachesTheGasConsole()
        {
            hmi.PowerOn();
            hmi.PurgeDone();
            // The panel's LightSkyBlue colour is awaited before the override click.
            Assert.True(hmi.Until(() => hmi.Field<Panel>("panelOperatorOverridePlasma").BackColor == Color.LightSkyBlue));
            Label plasma = hmi.Field<Label>("labelPlasmaPressure");
            hmi.Call("OperatorOverrideClick", plasma, EventArgs.Empty);
            FinelineKeypad.FLKeypad keypad = hmi.Field<FinelineKeypad.FLKeypad>("flKeypad1");
            Assert.True(hmi.Ui(() => keypad.Visible));
            hmi.ClearNodeLog();
            foreach (string key in new[] { "6", "0", "Ent" })
                hmi.Ui(() => keypad.Controls.OfType<Button>().First(b => b.Text == key).PerformClick());
            Assert.True(hmi.NodeLogged("FLGC node 1: write applied: PlasmaSetpoint_U16 = 60"));
            // The label shows the entered setpoint followed by its unit.
            Assert.Equal("60 PSI", hmi.Ui(() => plasma.Text));
            hmi.PowerOff();
        }

        [Fact]
        public void DiagnoseShowsBankZeroLampsAndReadings()
        {
            Assert.True(hmi.BusUp());
            // Bit 1 power on (an input) and bit 8 vent (an output).
            hmi.Device(1, "DI_Bank0", 0x0102);
            hmi.Device(1, "CoreTemp", 45);
            Assert.True(hmi.Until(() => hmi.Lamp("pictureBoxB0_Vent") == FlpResource.outputon.GetPixel(0, 0) && hmi.Lamp("pictureBoxB0_PowerOn") == FlpResource.inputon.GetPixel(0, 0)));
            // The plasma start input bit is clear, so its lamp shows the input-off image.
            Assert.Equal(FlpResource.inputoff.GetPixel(0, 0), hmi.Lamp("pictureBoxB0_PlasmaStart"));
            // The label shows the temperature followed by a space and its unit.
            Assert.True(hmi.Until(() => hmi.Field<Label>("labelCoreTemp").Text.StartsWith("45 ")));
            // Writing 2 clears the vent bit and keeps only power on, as the other tests expect.
            hmi.Device(1, "DI_Bank0", 2);
        }

        [Fact]
        public void GasChannelTestOpensAndClosesAChannel()
        {
            hmi.PowerOn();
            hmi.ClearNodeLog();
            hmi.Call("buttonGasChannelOpen_Click", hmi.Field<Button>("buttonCuttingPlasmaChannelOpen"), EventArgs.Empty);
            // The cutting plasma button selects channel 2.
            Assert.True(hmi.NodeLogged("FLGC node 1: write applied: TestChannelSelect_S32 = 2"));
            // While a channel is open, the preflow channel's open button is disabled.
            Assert.False(hmi.Ui(() => hmi.Field<Button>("buttonPreflowChanelOpen").Enabled));
            hmi.Call("buttonGasChannelClose_Click", hmi.Field<Button>("buttonCuttingAllChannelClose"), EventArgs.Empty);
            // Closing the channels writes 0 to TestChannelRegEngage_U32.
            Assert.True(hmi.NodeLogged("FLGC node 1: write applied: TestChannelRegEngage_U32 = 0"));
            hmi.PowerOff();
        }
    }
}
