/*
 * Refreshes the main form from the shared state object Host.VM on every timer tick, then passes
 * control back to Host through TicProcessor. The tick first shows readings, chart-dependent part
 * numbers, coolant, purge, power-supply and I/O bit states. It then works out a single master
 * status colour across several checks, where a later assignment overrides an earlier one, and
 * hands it to SetMasterStatus. Fields such as bits, apcBits, FlashTimer, sw and the control Tags
 * carry state from one tick to the next, so several branches react only to changes or count ticks.
 * The timer is disabled for the whole pass and re-enabled at the end or after any exception, so
 * one failing tick does not stop later refreshes.
 */
using C = CLClient;
using FLP = FineLineParts;
using FPD = FinelineKeypad;
using System;
using System.Data;
using System.Drawing;
using System.IO.Pipes;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SyveNia
{
    public partial class Form1 : Form
    {
        #region Form Ticks

        /// <summary>
        /// This is the main timer of the GUI. It is used to update controls and call background tasks which
        /// need to be performed at regular intervals.
        /// </summary>
        private void T_Tick_UpdateGUI(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped for the whole refresh so ticks cannot overlap. It is
                // restarted at the end of the try block, or in the catch block.
                guiUpdateTimer.Enabled = false;
                // Restarted at the start of every pass, so its elapsed time counts from the
                // beginning of this refresh.
                swRefresh_dt.Restart();

                // Torch types are read for torch indices 0 to 3, one label each.
                labelTorchType1.Text = Host.VM.GetTorchType(0);
                labelTorchType2.Text = Host.VM.GetTorchType(1);
                labelTorchType3.Text = Host.VM.GetTorchType(2);
                labelTorchType4.Text = Host.VM.GetTorchType(3);

                // ArgIgnoreWorkFlow holds workflow-ignore flags, so the developer-mode icon is
                // shown whenever any flag is set.
                pictureBoxDevModeWF.Visible = ArgIgnoreWorkFlow != 0;
                // ChartUnits is upper-cased before the comparison, so "metric" and "Metric" also
                // select bar and LPM. Any other value, including an empty one, selects PSI and
                // GPM.
                bool isMetric = Host.VM.ChartUnits.ToUpper().Equals( "METRIC" );

                // Each reading label gets the raw value followed by its unit. The string.Equals
                // guard compares the label text with the unformatted value.
                if (!string.Equals(labelVCCInt.Text, Host.VM.InternalVoltageGC.ToString())) labelVCCInt.Text = string.Format("{0:+10} {1:-5}", Host.VM.InternalVoltageGC.ToString(), "V");
                if (!string.Equals(labelVCCIntMax.Text, Host.VM.InternalVoltageGCMax.ToString())) labelVCCIntMax.Text = string.Format("{0:+10} {1:-5}", Host.VM.InternalVoltageGCMax.ToString(), "V");
                if (!string.Equals(labelVCCIntMin.Text, Host.VM.InternalVoltageGCMin.ToString())) labelVCCIntMin.Text = string.Format("{0:+10} {1:-5}", Host.VM.InternalVoltageGCMin.ToString(), "V");
                if (!string.Equals(labelAux.Text, Host.VM.AuxVoltage.ToString())) labelAux.Text = string.Format("{0:+10} {1:-5}", Host.VM.AuxVoltage.ToString(), "V");
                if (!string.Equals(labelAuxMax.Text, Host.VM.AuxVoltageMax.ToString())) labelAuxMax.Text = string.Format("{0:+10} {1:-5}", Host.VM.AuxVoltageMax.ToString(), "V");
                if (!string.Equals(labelAuxMin.Text, Host.VM.AuxVoltageMin.ToString())) labelAuxMin.Text = string.Format("{0:+10} {1:-5}", Host.VM.AuxVoltageMin.ToString(), "V");
                if (!string.Equals(labelDDR.Text, Host.VM.DDRVoltage.ToString())) labelDDR.Text = string.Format("{0:+10} {1:-5}", Host.VM.DDRVoltage.ToString(), "V");
                if (!string.Equals(labelDDRMax.Text, Host.VM.DDRVoltageMax.ToString())) labelDDRMax.Text = string.Format("{0:+10} {1:-5}", Host.VM.DDRVoltageMax.ToString(), "V");
                if (!string.Equals(labelDDRMin.Text, Host.VM.DDRVoltageMin.ToString())) labelDDRMin.Text = string.Format("{0:+10} {1:-5}", Host.VM.DDRVoltageMin.ToString(), "V");
                // Core temperature and its recorded extremes use the same pattern as the voltages,
                // but with the unit C.
                if (!string.Equals(labelCoreTemp.Text, Host.VM.CoreTemp.ToString())) labelCoreTemp.Text = string.Format("{0:+10} {1:-5}", Host.VM.CoreTemp.ToString(), "C");
                if (!string.Equals(labelCoreTempMax.Text, Host.VM.CoreTempMax.ToString())) labelCoreTempMax.Text = string.Format("{0:+10} {1:-5}", Host.VM.CoreTempMax.ToString(), "C");
                if (!string.Equals(labelCoreTempMin.Text, Host.VM.CoreTempMin.ToString())) labelCoreTempMin.Text = string.Format("{0:+10} {1:-5}", Host.VM.CoreTempMin.ToString(), "C");
                // For metric charts the inlet and outlet pressures are converted with
                // Host.VM.ToBar from the value's string form. Otherwise the stored value is shown
                // as PSI.
                if (!string.Equals(labelO2Inlet.Text, Host.VM.O2Inlet.ToString())) labelO2Inlet.Text = isMetric ? string.Format("{0:+10} {1:-5}", Host.VM.ToBar(Host.VM.O2Inlet.ToString()), "bar") : string.Format("{0:+10} {1:-5}", Host.VM.O2Inlet.ToString(), "PSI");
                if (!string.Equals(labelN2Inlet.Text, Host.VM.N2Inlet.ToString())) labelN2Inlet.Text = isMetric ? string.Format("{0:+10} {1:-5}", Host.VM.ToBar(Host.VM.N2Inlet.ToString()), "bar") : string.Format("{0:+10} {1:-5}", Host.VM.N2Inlet.ToString(), "PSI");
                if (!string.Equals(labelAirInlet.Text, Host.VM.AirInlet.ToString())) labelAirInlet.Text = isMetric ? string.Format("{0:+10} {1:-5}", Host.VM.ToBar(Host.VM.AirInlet.ToString()), "bar") : string.Format("{0:+10} {1:-5}", Host.VM.AirInlet.ToString(), "PSI");
                if (!string.Equals(labelH17Inlet.Text, Host.VM.H17Inlet.ToString())) labelH17Inlet.Text = isMetric ? string.Format("{0:+10} {1:-5}", Host.VM.ToBar(Host.VM.H17Inlet.ToString()), "bar") : string.Format("{0:+10} {1:-5}", Host.VM.H17Inlet.ToString(), "PSI");
                if (!string.Equals(labelArInlet.Text, Host.VM.ArgonInlet.ToString())) labelArInlet.Text = isMetric ? string.Format("{0:+10} {1:-5}", Host.VM.ToBar(Host.VM.ArgonInlet.ToString()), "bar") : string.Format("{0:+10} {1:-5}", Host.VM.ArgonInlet.ToString(), "PSI");
                if (!string.Equals(labelPlasmaOut.Text, Host.VM.PlasmaPres.ToString())) labelPlasmaOut.Text = isMetric ? string.Format("{0:+10} {1:-5}", Host.VM.ToBar(Host.VM.PlasmaPres.ToString()), "bar") : string.Format("{0:+10} {1:-5}", Host.VM.PlasmaPres.ToString(), "PSI");
                if (!string.Equals(labelShieldOut.Text, Host.VM.ShieldPres.ToString())) labelShieldOut.Text = isMetric ? string.Format("{0:+10} {1:-5}", Host.VM.ToBar(Host.VM.ShieldPres.ToString()), "bar") : string.Format("{0:+10} {1:-5}", Host.VM.ShieldPres.ToString(), "PSI");

                // Coolant temperature is rewritten on every tick, with no change check.
                labelCoolTemp.Text = string.Format("{0:+10} {1:-5}", Host.VM.CoolantTemp.ToString(), "C");
                // CoolantFlow is held in tenths of a gallon per minute. For example, a value of 25
                // shows as "2.5 GPM", or in metric 25 * 3.785 / 10 = 9.4625, which F1 rounds to
                // "9.5 LPM".
                labelCoolFlow.Text = isMetric ? string.Format("{0:+10} {1:-5}", (Host.VM.CoolantFlow * 3.785 / 10.0).ToString("F1"), "LPM") : string.Format("{0:+10} {1:-5}", (Host.VM.CoolantFlow / 10.0).ToString("F1"), "GPM");

                if (!Object.Equals(labelVoltageOutput, Host.VM.ArcVoltageActual.ToString())) labelVoltageOutput.Text = string.Format("{0:+10} {1:-5}", Host.VM.ArcVoltageActual.ToString(), "V");
                // The current is formatted with one decimal place. The arc voltage above uses the
                // value's default string form.
                if (!string.Equals(labelCurrentOuput.Text, Host.VM.CurrentActual.ToString())) labelCurrentOuput.Text = string.Format("{0:+10} {1:-5}", Host.VM.CurrentActual.ToString("F1"), "A");

                // FLP.TorchParts keeps the last material and current it was given. The six
                // part-number labels are therefore rewritten only on a tick where the chart
                // material or current differs from those stored values.
                if (!FLP.TorchParts.Material.Equals(Host.VM.ChartMaterialType) || !FLP.TorchParts.Current.Equals(Host.VM.ChartCurrent))
                {
                    // Material and current are stored before the labels are read, so
                    // TorchParts.Parts reflects the new chart selection.
                    FLP.TorchParts.Material = Host.VM.ChartMaterialType;
                    FLP.TorchParts.Current = Host.VM.ChartCurrent;

                    labelOuterCapPN .Text = TorchParts.Parts.OuterCap;
                    labelShieldCapPN .Text = TorchParts.Parts.ShieldCap;
                    labelRetainingCapPN .Text = TorchParts.Parts.RetainingCap;
                    labelNozzlePN .Text = TorchParts.Parts.Nozzle;
                    labelSwirlRingPN .Text = TorchParts.Parts.SwirlRing;
                    labelElectrodePN .Text = TorchParts.Parts.Electrode;
                }

                // CoolantState 1 means on and 0 means off. -1 and any other value only turn the
                // alert LED red and leave the button as it was.
                switch (Host.VM.CoolantState)
                {
                    case 1: //on
                        buttonCoolantOn.Enabled = false;
                        buttonCoolantOn.BackColor = Color.Green;
                        pictureBoxCoolantAlert.BackgroundImage = FlpResource.greenled;
                        break;
                    case 0:
                        buttonCoolantOn.Enabled = true;
                        buttonCoolantOn.BackColor = Color.Black;
                        pictureBoxCoolantAlert.BackgroundImage = FlpResource.darkgreenled;
                        break;
                    case -1:
                    default:
                        pictureBoxCoolantAlert.BackgroundImage = FlpResource.redled;
                        break;
                }
                // This block runs after the switch, so it decides the final enabled state and
                // colour of the coolant button. The button is locked green whenever cooling is
                // forced or plasma is on, and black and enabled otherwise, whatever CoolantState
                // set above.
                if (Host.VM.ForceCoolerOn || Host.VM.IsPlasmaOn)
                {
                    buttonCoolantOn.Enabled = false;
                    buttonCoolantOn.BackColor = Color.Green;
                }
                else
                {
                    buttonCoolantOn.Enabled = true;
                    buttonCoolantOn.BackColor = Color.Black;
                }

                // The Tag holds the START bit of bank 0 and is updated only when the bank bits
                // change further down this method. This check therefore uses the bit seen on an
                // earlier tick. The Tag must already hold a bool; otherwise the cast throws and
                // the catch block restarts the timer.
                if ((bool)pictureBoxB0_PlasmaStart.Tag)
                {
                    //Bit 3 start arc input -> start maintaining
                    double actualCurrent = Host.VM.CurrentActual;
                    if (double.TryParse(Host.VM.CurrentActual.ToString(), out actualCurrent))
                    {
                        // While the arc is started, the power LED is red when the measured current
                        // is below the setpoint and green otherwise.
                        if (actualCurrent < Host.VM.mCurrentSetpoint)
                        {
                            pictureBoxPowerAlert.BackgroundImage = FlpResource.redled;
                        }
                        else
                        {
                            pictureBoxPowerAlert.BackgroundImage = FlpResource.greenled;
                        }
                    }

                    // The voltage check can only turn the LED red, never back to green. For
                    // example, with 150 A against a 200 A setpoint, the LED is red even if the
                    // voltage is in range.
                    double actualVoltage;
                    if (double.TryParse( Host.VM.ArcVoltageActual.ToString(), out actualVoltage))
                    {
                        double maxVoltage = 0;
                        // The limit is read from the cut or the mark arc-voltage label, depending
                        // on ChartMarking. If the label text does not parse as a number, the
                        // voltage check is skipped.
                        if (!Host.VM.ChartMarking)
                        {
                            if (double.TryParse(labelCutArcVoltage.Text, out maxVoltage))
                            {
                                // Example: 162.0 V against a cut label of "160" turns the LED red.
                                // 158 V keeps whatever the current check chose.
                                pictureBoxPowerAlert.BackgroundImage = actualVoltage > maxVoltage ? FlpResource.redled : pictureBoxPowerAlert.BackgroundImage;
                            }
                        }
                        else
                        {
                            if (double.TryParse(labelMarkArcVoltage.Text, out maxVoltage))
                            {
                                pictureBoxPowerAlert.BackgroundImage = actualVoltage > maxVoltage ? FlpResource.redled : pictureBoxPowerAlert.BackgroundImage;
                            }
                        }
                    }
                }
                else
                {
                    // With no start input the power LED is always green.
                    pictureBoxPowerAlert.BackgroundImage = FlpResource.greenled;
                }

                // PurgeCycles counts the remaining purge cycles. Three, two and one show three,
                // two and one indicators, always keeping pictureBoxPurge2 and dropping Purge1 and
                // then Purge0.
                switch (Host.VM.PurgeCycles)
                {
                    case 3:
                        pictureBoxPurge2.Visible = true;
                        pictureBoxPurge1.Visible = true;
                        pictureBoxPurge0.Visible = true;
                        // During a purge the purge button is locked green and Stop is enabled. The
                        // status bar is maximised on every tick unless the auto-maximise flag is
                        // set in ArgIgnoreWorkFlow. With that flag set, none of these button
                        // changes happen.
                        if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGNORE_STATUS_AUTO_MAXIMIZE))
                        {
                            buttonPurge.Enabled = false;
                            buttonPurge.BackColor = Color.Green;
                            buttonStopProcess.Enabled = true;
                            StatusBarMaximize();
                        }
                        break;
                    case 2:
                        pictureBoxPurge2.Visible = true;
                        pictureBoxPurge1.Visible = true;
                        pictureBoxPurge0.Visible = false;
                        if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGNORE_STATUS_AUTO_MAXIMIZE))
                        {
                            buttonPurge.Enabled = false;
                            buttonPurge.BackColor = Color.Green;
                            buttonStopProcess.Enabled = true;
                            StatusBarMaximize();
                        }
                        break;
                    case 1:
                        pictureBoxPurge2.Visible = true;
                        pictureBoxPurge1.Visible = false;
                        pictureBoxPurge0.Visible = false;
                        if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGNORE_STATUS_AUTO_MAXIMIZE))
                        {
                            buttonPurge.Enabled = false;
                            buttonPurge.BackColor = Color.Green;
                            buttonStopProcess.Enabled = true;
                            StatusBarMaximize();
                        }
                        break;
                    case 0:
                        // A green purge button marks a purge that was running. The indicators and
                        // buttons are therefore reset once, on the first tick after the count
                        // leaves 1 to 3, and not on every idle tick.
                        if (buttonPurge.BackColor == Color.Green)
                        {
                            pictureBoxPurge2.Visible = false;
                            pictureBoxPurge1.Visible = false;
                            pictureBoxPurge0.Visible = false;
                            buttonPurge.Enabled = true;
                            buttonPurge.BackColor = Color.Black;
                            buttonStopProcess.Enabled = false;
                            // The minimise step is skipped when the IGONRE_STATUS_AUTO_MINIMIZE
                            // flag is set.
                            if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
                            {
                                StatusBarMinimize();
                            }
                        }
                        break;
                    // Negative counts and counts above 3 are handled exactly like 0.
                    default:
                        if (buttonPurge.BackColor == Color.Green)
                        {
                            pictureBoxPurge2.Visible = false;
                            pictureBoxPurge1.Visible = false;
                            pictureBoxPurge0.Visible = false;
                            buttonPurge.Enabled = true;
                            buttonPurge.BackColor = Color.Black;
                            buttonStopProcess.Enabled = false;
                            if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
                            {
                                StatusBarMinimize();
                            }
                        }
                        break;
                }

                // The label ends up with the decimal form of PurgeTime, because the second
                // assignment replaces the hexadecimal text set just before it.
                if (!string.Equals(labelPurgeTime.Text, Host.VM.PurgeTime.ToString("X8")))
                {
                    labelPurgeTime.Text = Host.VM.PurgeTime.ToString("X8");
                    labelPurgeTime.Text = Host.VM.PurgeTime.ToString();
                }

                textBoxHmiPalVersion.Text = "*";
                // Power-supply, gas-controller and APC type and version fields are copied from
                // Host.VM on every tick.
                textBoxPsType.Text = Host.VM.CutGroup0PowerSupplyType.ToString();
                textBoxPsSwVErsion.Text = Host.VM.FL3HDAppVersion;
                textBoxPsPalVersion.Text = Host.VM.FL3HDPalVersion;
                textBoxHmiPalVersion.Text = Host.VM.GHMIPalVersion;

                // The gas-controller and APC type fields hold fixed text. Only their version
                // fields come from Host.VM.
                textBoxGcType.Text = "FLGC";
                textBoxGcSwVersion.Text = Host.VM.FLGCAppVersion;
                textBoxGcPalVersion.Text = Host.VM.FLGCPalVersion;

                textBoxApcType.Text = "APC";
                textBoxApcSwVersion.Text = Host.VM.APCAppVersion;
                textBoxApcPalVersion.Text = Host.VM.APCPalVersion;

                // PlasmaSystemOn drives the power-supply LED, its Tag (used later as "supply is
                // on") and the long-process progress bar.
                switch (Host.VM.PlasmaSystemOn)
                {
                    case CLClient.PowerSupplyOnStates.OFF:
                    // Any state that is not listed is treated the same as OFF.
                    default:
                        pictureBoxStatusPowerSupply.BackgroundImage = FlpResource.redled;
                        pictureBoxStatusPowerSupply.Tag = false;
                        progressBarLongProcess.Visible = false;
                        panelProgressBarBorder.Visible = false;
                        // Resetting the bar here means the next Request state counts from zero
                        // again.
                        progressBarLongProcess.Value = 0;
                        // Channel selection is turned off while the supply is not on.
                        ChanelSelectAvaliability(false);
                        break;

                    case CLClient.PowerSupplyOnStates.Request:
                        // The maximum is written only when it differs, so the current value is not
                        // disturbed on every tick.
                        if (! progressBarLongProcess.Maximum.Equals(450)) progressBarLongProcess.Maximum = 450;
                        pictureBoxStatusPowerSupply.BackgroundImage = FlpResource.redled;
                        pictureBoxStatusPowerSupply.Tag = false;
                        progressBarLongProcess.Visible = true;
                        panelProgressBarBorder.Visible = true;
                        panelProgressBarBorder.BringToFront();
                        progressBarLongProcess.BringToFront();
                        // The bar advances one step per tick while the request is pending. It
                        // therefore fills after 450 ticks spent in Request.
                        if (progressBarLongProcess.Value < progressBarLongProcess.Maximum) progressBarLongProcess.Value++;
                        // Once the bar is full, OFF is sent to channels 0 to 3. While the state
                        // stays Request with the bar at its maximum, this repeats on every tick.
                        if (progressBarLongProcess.Value == progressBarLongProcess.Maximum)
                        {
                            for (byte i = 0; i < 4; i++)
                            {
                                Host.VM.SetRemoteOnOff(CLClient.PowerSupplyOnStates.OFF, i);
                            }
                        }
                        break;

                    case CLClient.PowerSupplyOnStates.ON:
                        // The Tag holds the previous on/off state, so channel selection is
                        // re-enabled only on the tick where the supply becomes ON.
                        if (!(bool)pictureBoxStatusPowerSupply.Tag) {
                            ChanelSelectAvaliability(true);
                        }
                        pictureBoxStatusPowerSupply.BackgroundImage = FlpResource.greenled;
                        pictureBoxStatusPowerSupply.Tag = true;
                        progressBarLongProcess.Visible = false;
                        panelProgressBarBorder.Visible = false;
                        progressBarLongProcess.Value = 0;
                        break;
                }

                // The CutLinc link is treated as up only when BusMode is exactly the string "3".
                // The Tag stores this result for the gas-controller LED and the master colour
                // further down.
                pictureBoxStatusCutLinc.Tag = Host.VM.BusMode.Equals("3");
                pictureBoxStatusCutLinc.BackgroundImage = (bool)pictureBoxStatusCutLinc.Tag ? FlpResource.greenled : FlpResource.redled;

                // Each torch has a one-shot flag. The first time a torch reports available, it is
                // marked active and its flag is cleared, so after that ActiveTorches is left to
                // other code. The loop runs over ActiveTorches.Length, so OneShotTorchAvalibility
                // and TorchAvalibility need at least as many entries.
                for (int i = 0; i < Host.VM.ActiveTorches.Length; i++)
                {
                    if (OneShotTorchAvalibility[i])
                    {
                        if (Host.VM.TorchAvalibility[i])
                        {
                            Host.VM.ActiveTorches[i] = Host.VM.TorchAvalibility[i];
                            OneShotTorchAvalibility[i] = false;
                        }
                    }
                }

                if ((bool)pictureBoxStatusCutLinc.Tag)
                {
                    // With the link up: gas off shows red; gas on shows the blue LED when the APC
                    // is on and green otherwise. With the link down the LED is always red.
                    pictureBoxStatusGasController.BackgroundImage = Host.VM.APCOn ? (Host.VM.GasOn ? FlpResource.stickblueled : FlpResource.redled) : (Host.VM.GasOn ? FlpResource.greenled : FlpResource.redled);
                }
                else
                {
                    pictureBoxStatusGasController.BackgroundImage = FlpResource.redled;
                }

                // Each selection panel turns dark red while its selected-value label is empty,
                // prompting the operator to choose thickness, current and material.
                panelThicknesses.BackColor = labelSelectedThickness.Text == "" ? Color.DarkRed : Color.Black;
                panelCurrent.BackColor = labelSelectedCurrent.Text == "" ? Color.DarkRed : Color.Black;
                panelMaterial.BackColor = labelSelectedMaterial.Text == "" ? Color.DarkRed : Color.Black;

                // bits caches the last bank 0 value. The sixteen indicator images, and the START
                // Tag read earlier, are rewritten only when Bank0 changes. Inputs use the input
                // images and outputs use the output images.
                if (bits != (CLClient.BANK_0_BITS)Host.VM.Bank0)
                {
                    bits = (CLClient.BANK_0_BITS)Host.VM.Bank0;
                    pictureBoxB0_CtpIn.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.OHMIC) ? FlpResource.inputon : FlpResource.inputoff;
                    pictureBoxB0_PowerOn.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.REMOTE_ON) ? FlpResource.inputon : FlpResource.inputoff;
                    pictureBoxB0_485Termination.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.RS485) ? FlpResource.inputon : FlpResource.inputoff;
                    pictureBoxB0_PlasmaStart.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.START) ? FlpResource.inputon : FlpResource.inputoff;
                    pictureBoxB0_PlasmaStart.Tag = (bits.HasFlag(CLClient.BANK_0_BITS.START)) ? true : false;
                    pictureBoxB0_HSFault.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.FAULT) ? FlpResource.inputon : FlpResource.inputoff;
                    pictureBoxB0_Heartbeat.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.LED) ? FlpResource.outputon : FlpResource.outputoff;
                    pictureBoxB0_CTPOut.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.RESET_IO) ? FlpResource.outputon : FlpResource.outputoff;
                    pictureBoxB0_CtpEnbled.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.CTP) ? FlpResource.outputon : FlpResource.outputoff;
                    pictureBoxB0_Vent.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.VENT) ? FlpResource.outputon : FlpResource.outputoff;
                    pictureBoxB0_MarkingShied.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.MARK_SHIELD) ? FlpResource.outputon : FlpResource.outputoff;
                    pictureBoxB0_CuttingShield.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.CUT_SHIELD) ? FlpResource.outputon : FlpResource.outputoff;
                    pictureBoxB0_MarkingPlasma.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.MARK_PLASMA) ? FlpResource.outputon : FlpResource.outputoff;
                    pictureBoxB0_PrePostFlow.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.PRE_POST) ? FlpResource.outputon : FlpResource.outputoff;
                    pictureBoxB0_TransferArc.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.FAN) ? FlpResource.inputon : FlpResource.inputoff;
                    pictureBoxB0_ArcStart.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.AUX_START) ? FlpResource.outputon : FlpResource.outputoff;
                    pictureBoxIsoB0_IsolateArcStart.BackgroundImage = bits.HasFlag(CLClient.BANK_0_BITS.ISO_RELAY) ? FlpResource.outputon : FlpResource.outputoff;
                }

                if (!pictureBoxB0_ApcHeartbeat.Visible)
                {
                    if (!Host.VM.APCAppVersion.Equals("0.0.0.0"))
                    {
                        pictureBoxB0_ApcHeartbeat.Visible = true;
                        labelAPC.Visible = true;
                        textBoxApcType.Visible = true;
                        textBoxApcPalVersion.Visible = true;
                        textBoxApcSwVersion.Visible = true;
                    }
                }
                else
                {
                    // Once visible, the heartbeat LED follows the LED bit of the APC bank, cached
                    // in apcBits so the image is rewritten only on change.
                    if (apcBits != (CLClient.BANK_0_BITS)Host.VM.ApcBank0)
                    {
                        apcBits = (CLClient.BANK_0_BITS)Host.VM.ApcBank0;
                        pictureBoxB0_ApcHeartbeat.BackgroundImage = apcBits.HasFlag(CLClient.BANK_0_BITS.LED) ? FlpResource.stickblueoutputon : FlpResource.outputoff;
                    }
                }

                /////// Status
                bool purgeProhibited = !bits.HasFlag(CLClient.BANK_0_BITS.REMOTE_ON) ||
                                      (Host.VM.PlasmaSystemOn < CLClient.PowerSupplyOnStates.ON);

                // Purge and start are both shown as prohibited when the cached REMOTE_ON bit is
                // clear or the supply state is below ON in the enum order. Only when both are
                // satisfied do the Host.VM flags decide.
                if (purgeProhibited)
                {
                    pictureBoxStatusPurgeProhibited.Tag = true;
                    pictureBoxStatusPurgeProhibited.BackgroundImage = FlpResource.redled;

                    pictureBoxStatusStartProhibited.Tag = true;
                    pictureBoxStatusStartProhibited.BackgroundImage = FlpResource.redled;
                }
                else
                {
                    pictureBoxStatusPurgeProhibited.Tag = Host.VM.PurgeProhibited;
                    pictureBoxStatusPurgeProhibited.BackgroundImage = Host.VM.PurgeProhibited ? FlpResource.redled : FlpResource.greenled;

                    pictureBoxStatusStartProhibited.Tag = Host.VM.StartProhibited;
                    pictureBoxStatusStartProhibited.BackgroundImage = Host.VM.StartProhibited? FlpResource.redled : FlpResource.greenled;
                }

                // stateColor builds the master status. Later checks overwrite earlier ones: red
                // for a link down, red for a prohibited start, light blue while a node is
                // flashing, red for an invalid chart. Green can still turn red at SetMasterStatus
                // if an error is recorded.
                Color stateColor = Color.Green;

                if (!(bool)pictureBoxStatusCutLinc.Tag)
                {
                    stateColor = Color.Red;
                }

                if ((bool)pictureBoxStatusPowerSupply.Tag)
                {
                    // A prohibited start counts against the master colour only while the supply is
                    // on.
                    stateColor = Host.VM.StartProhibited ? Color.Red : stateColor;
                }
                else
                {
                    // With the supply not on, the start-prohibited Tag is cleared, even though its
                    // LED may have been set red above.
                    pictureBoxStatusStartProhibited.Tag = false;
                }

                /////////////// Fw Upgrade //////////////////////////
                if (Host.VM.NodeUpdateAlert != 0)
                {
                    // The alert value is split into eight bytes. They are read from index 7 down
                    // to 0 on the assumption that the highest index holds the most significant
                    // byte. Clearing the value right after reading means each alert is handled on
                    // one tick only.
                    var adrBytes = BitConverter.GetBytes(Host.VM.NodeUpdateAlert);
                    Host.VM.NodeUpdateAlert = 0;

                    // The shared stopwatch is reset so the flash countdown below measures from
                    // this alert.
                    if (sw.IsRunning) sw.Stop();
                    sw.Reset();

                    stateColor = Color.LightSkyBlue;
                    if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGNORE_STATUS_AUTO_MAXIMIZE))
                    {
                        StatusBarMaximize();
                    }
                    var err = new CLClient.SystemErrorMsg
                    {
                        Id = (ulong)(int)GUI_ERRORS.ERR_NODE_IS_UPDATING,
                        Name = GUI_ERRORS.ERR_NODE_IS_UPDATING.ToString(),
                        Info = string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}", adrBytes[7], adrBytes[6], adrBytes[5], adrBytes[4], adrBytes[3], adrBytes[2], adrBytes[1], adrBytes[0]),
                        Src = string.Format("Server -> Remote Client IP: {0}.{1}.{2}.{3}", adrBytes[7], adrBytes[6], adrBytes[5], adrBytes[4]),
                        obj = string.Format("Node Type:{0} & Node ID{1}", adrBytes[2], adrBytes[3])
                    };
                    ErrorHandler(err);
                    // The special alert shows the download image on black, and the panel normally
                    // shown there is hidden.
                    pictureBoxSpecialAlert.BackgroundImage = FlpResource.downloadflash;
                    pictureBoxSpecialAlert.BackColor = Color.Black;
                    pictureBoxSpecialAlert.Visible = true;
                    panelSpecialAlert.Visible = false;

                    // Byte 1 sets the countdown length, plus one. For example, byte 1 = 30 gives
                    // FlashTimer 31. That needs 30 decrements to reach 1, at least 30 seconds
                    // because each decrement needs more than 1000 ms on the stopwatch.
                    FlashTimer = adrBytes[1] + 1;
                    sw.Start();
                }

                // While the countdown runs, the master colour stays light blue and the status bar
                // is kept maximised, on every tick.
                if (FlashTimer > 0)
                {
                    stateColor = Color.LightSkyBlue;
                    // Elapsed time is checked only when a tick runs, so each step lasts at least
                    // one second and may last longer.
                    if (sw.ElapsedMilliseconds > 1000)
                    {
                        sw.Reset();
                        sw.Start();

                        FlashTimer--;
                        // Reaching 1 ends the countdown, sets FlashRebootRequired and switches the
                        // alert to the red reboot image. With byte 1 equal to 0, FlashTimer starts
                        // at 1 and the first decrement takes it to 0, so this branch is not
                        // reached.
                        if (FlashTimer == 1)
                        {
                            sw.Stop();
                            FlashTimer = 0;
                            FlashRebootRequired = true;
                            pictureBoxSpecialAlert.BackColor = Color.Red;
                            pictureBoxSpecialAlert.BackgroundImage = FlpResource.reboot;
                            panelSpecialAlert.Visible = false;
                            var err = new CLClient.SystemErrorMsg
                            {
                                Id = (ulong)(int)GUI_ERRORS.ERR_NODE_REQUIRES_REBOOT,
                                Name = GUI_ERRORS.ERR_NODE_REQUIRES_REBOOT.ToString(),
                                Info = "Finished, Reboot or ...",
                                Src = "HMI",
                                obj = "... Click the Reset Icon to reboot later."
                            };
                            ErrorHandler(err);
                        }
                        else
                        {
                            // Between steps the alert background alternates black and green, once
                            // per second-long step.
                            if (pictureBoxSpecialAlert.BackColor == Color.Black) pictureBoxSpecialAlert.BackColor = Color.Green; else pictureBoxSpecialAlert.BackColor = Color.Black;
                        }
                    }

                    if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGNORE_STATUS_AUTO_MAXIMIZE))
                    {
                        StatusBarMaximize();
                    }
                }
                // IsImperial picks the thickness unit text. It is separate from the ChartUnits
                // check used for pressures and flow.
                labelThicknessUnits.Text = Host.VM.IsImperial ? "in" : "mm";

                // The power button shows the on image for both ON and Request. Only ON paints it
                // green; OFF and any unlisted state use the off image on black.
                switch (Host.VM.PlasmaSystemOn)
                {
                    default:
                    case CLClient.PowerSupplyOnStates.OFF:
                            buttonSystemOn.Image = FlpResource.systempoweroff;
                            buttonSystemOn.ImageAlign = ContentAlignment.MiddleLeft;
                            buttonSystemOn.BackColor = Color.Black;
                            break;

                        case CLClient.PowerSupplyOnStates.ON:
                            buttonSystemOn.Image = FlpResource.systempoweron;
                            buttonSystemOn.ImageAlign = ContentAlignment.MiddleRight;
                            buttonSystemOn.BackColor = Color.Green;
                            break;
                        case CLClient.PowerSupplyOnStates.Request:
                            buttonSystemOn.Image = FlpResource.systempoweron;
                            buttonSystemOn.ImageAlign = ContentAlignment.MiddleRight;
                            buttonSystemOn.BackColor = Color.Black;
                            break;
                }

                // The status text from Host.VM goes through ReplaceWithPhrase before it reaches
                // the status label handler.
                labelStatusMessageHandler(ReplaceWithPhrase(Host.VM.labelStatusMessageHandler()));

                // Chart validity and inlet limits are checked only while the supply is ON.
                // Otherwise all five inlet LEDs show the dim green image.
                if (Host.VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.ON)
                {
                    if (!Host.VM.IsChartValid)
                    {
                        // The error is raised on every tick while the chart stays invalid and the
                        // supply is on.
                        var err = new CLClient.SystemErrorMsg
                        {
                            Id = (ulong)(int)GUI_ERRORS.ERR_INVLAID_CHART_RECORD,
                            Name = GUI_ERRORS.ERR_INVLAID_CHART_RECORD.ToString(),
                            Info = "GUI encountered an invalid Chart.",
                            Src = "HMI",
                            Module = Host.VM.ToString(),
                            obj = Host.VM.IsChartValid.ToString(),
                        };
                        ErrorHandler(err);
                        stateColor = Color.Red;
                    }

                    // Each inlet LED turns red when its bit is set in InletOOBs and green when it
                    // is clear.
                    pictureBoxN2Alert.BackgroundImage = Host.VM.InletOOBs.HasFlag(CLClient.INLET_LED_FLAGS.BIT_N2) ? FlpResource.redled : FlpResource.greenled;
                    pictureBoxO2Alert.BackgroundImage = Host.VM.InletOOBs.HasFlag(CLClient.INLET_LED_FLAGS.BIT_O2) ? FlpResource.redled : FlpResource.greenled;
                    pictureBoxAirAlert.BackgroundImage = Host.VM.InletOOBs.HasFlag(CLClient.INLET_LED_FLAGS.BIT_AIR) ? FlpResource.redled : FlpResource.greenled;
                    pictureBoxH17Alert.BackgroundImage = Host.VM.InletOOBs.HasFlag(CLClient.INLET_LED_FLAGS.BIT_H17) ? FlpResource.redled : FlpResource.greenled;
                    pictureBoxArAlert.BackgroundImage = Host.VM.InletOOBs.HasFlag(CLClient.INLET_LED_FLAGS.BIT_AR) ? FlpResource.redled : FlpResource.greenled;
                }
                else
                {
                    pictureBoxN2Alert.BackgroundImage      = FlpResource.darkgreenled;
                    pictureBoxO2Alert.BackgroundImage      = FlpResource.darkgreenled;
                    pictureBoxAirAlert.BackgroundImage     = FlpResource.darkgreenled;
                    pictureBoxH17Alert.BackgroundImage     = FlpResource.darkgreenled;
                    pictureBoxArAlert.BackgroundImage      = FlpResource.darkgreenled;
                }
                // The process icon is shown while a process is active. It is written only when
                // hidden, to avoid repeated property writes.
                if (Host.VM.ProcessActive)
                {
                    if (!pictureBoxStatusProcess.Visible)
                    {
                        pictureBoxStatusProcess.Visible = true;
                    }
                }
                else
                {
                    pictureBoxStatusProcess.Visible = false;
                }

                // A green result is demoted to red when FirstKnownError has a nonzero Id. Any
                // other colour is passed on unchanged.
                SetMasterStatus((stateColor.Equals(Color.Green) && !Host.VM.FirstKnownError.Id.Equals(0)) ? Color.Red : stateColor);

                // While no material is selected, the material and select click handlers are called
                // on every tick with a null event argument.
                if (Host.VM.ChartMaterialType.Equals(""))
                {
                    OperatorMaterialClick(labelSelectedMaterial, null);
                    buttonSelect_Click(buttonSelect, null);
                }

                // Host receives the start-prohibited state on each tick. A null Host, or a null
                // value, is passed on as false.
                if (Host?.VM.StartProhibited ?? false)
                    Host?.TicProcessor(true);
                else
                    Host?.TicProcessor(false);

                // Torch buttons: unavailable torches are disabled and dark grey, available active
                // ones are green, and available inactive ones are red. TorchAvalibility needs at
                // least TorchButtons.Length entries.
                for (int i = 0; i < TorchButtons.Length; i++)
                {
                    TorchButtons[i].Enabled = Host.VM.TorchAvalibility[i];
                    TorchButtons[i].BackColor = !Host.VM.TorchAvalibility[i] ? Color.DarkGray : Host.VM.ActiveTorches[i] ? Color.Green : Color.Red;
                }

                // When the selected torch's button is disabled or the torch is inactive, the
                // increment handler is called once per tick, but only when BusMode is "3".
                if (!TorchButtons[Host.VM.SelectedTorch].Enabled || !Host.VM.ActiveTorches[Host.VM.SelectedTorch])
                {
                    //Current Torch is not available
                    if (Host.VM.BusMode == "3")
                        buttonIncrementTorchGroup_Click(buttonIncrementTorchGroup, null);
                }

                if (Host.VM.BusMode == "3")
                {
                    // The group button shows the selected torch as 1-based, so SelectedTorch 0
                    // shows "T1".
                    buttonIncrementTorchGroup.Text = "T" + (1 + Host.VM.SelectedTorch);
                }

                // The group button is green when the selected torch is active and red otherwise.
                buttonIncrementTorchGroup.BackColor = Host.VM.ActiveTorches[Host.VM.SelectedTorch] ? Color.Green : Color.Red;

                // The CTP-invert, TAC-invert, arc-hold and auto-CTP checkboxes mirror their
                // Host.VM flags on every tick.
                if (!Host.VM.ICTP)
                {
                    pictureBoxInvertCTP.BackgroundImage = FlpResource.checkbox_unchecked;
                }
                else
                {
                    pictureBoxInvertCTP.BackgroundImage = FlpResource.checkbox_checked;
                }

                if (!Host.VM.ITAC)
                {
                    pictureBoxInvertTAC.BackgroundImage = FlpResource.checkbox_unchecked;
                }
                else
                {
                    pictureBoxInvertTAC.BackgroundImage = FlpResource.checkbox_checked;
                }

                if (!Host.VM.UsingArcHold)
                {
                    pictureBoxArcHold.BackgroundImage = FlpResource.checkbox_unchecked;
                }
                else
                {
                    pictureBoxArcHold.BackgroundImage = FlpResource.checkbox_checked;
                }

                if (!Host.VM.UsingAutoCTP)
                {
                    pictureBoxAutoCTP.BackgroundImage = FlpResource.checkbox_unchecked;
                }
                else
                {
                    pictureBoxAutoCTP.BackgroundImage = FlpResource.checkbox_checked;
                }

                if (Host.VM.APCAppVersion.Equals("0.0.0.0"))
                {
                    if (Host.VM.UsingAPC)
                    {
                        Host.VM.UsingAPC = false;
                        pictureBoxUsingAPC.BackgroundImage = FlpResource.checkbox_unchecked;
                    }
                }
                else
                {
                    if (!Host.VM.UsingAPC)
                    {
                        Host.VM.UsingAPC = true;
                        pictureBoxUsingAPC.BackgroundImage = FlpResource.checkbox_checked;
                    }
                }

                // The operator override panels are light blue while start is allowed with the
                // supply ON, and black otherwise. Both panels are written only when the plasma
                // panel's colour is wrong.
                if (!Host.VM.StartProhibited && Host.VM.PlasmaSystemOn == CLClient.PowerSupplyOnStates.ON)
                {
                    if (!panelOperatorOverridePlasma.BackColor.Equals(Color.LightSkyBlue))
                    {
                        panelOperatorOverridePlasma.BackColor = Color.LightSkyBlue;
                        panelOperatorOverrideShield.BackColor = Color.LightSkyBlue;
                    }
                }
                else
                {
                    if (!panelOperatorOverridePlasma.BackColor.Equals(Color.Black))
                    {
                        panelOperatorOverridePlasma.BackColor = Color.Black;
                        panelOperatorOverrideShield.BackColor = Color.Black;
                    }
                }
                // The override-charts icon is shown while either pressure label is drawn in
                // StickWeldColor.
                if (labelShieldPressure.ForeColor.Equals(StickWeldColor) || labelPlasmaPressure.ForeColor.Equals(StickWeldColor))
                {
                    pictureBoxOverrideCharts.Visible = true;
                }
                else
                {

                    pictureBoxOverrideCharts.Visible = false;
                }

                labelArcHoldTTS.Text = $"{Host.VM.ArcHoldTTS}";

                // Telemetry labels are updated only while their panel is visible. Accelerometer
                // and gyro values use three decimals and the torch temperature uses one.
                if (panelTorchTetlemetry.Visible) {

                    labelTorchAccloX.Text = Host.VM.TorchAccloX.ToString("N3") ?? "";
                    labelTorchAccloY.Text = Host.VM.TorchAccloY.ToString("N3") ?? "";
                    labelTorchAccloZ.Text = Host.VM.TorchAccloZ.ToString("N3") ?? "";
                    labelTorchGyroX.Text  = Host.VM.TorchGyroX.ToString("N3")  ?? "";
                    labelTorchGyroY.Text  = Host.VM.TorchGyroY.ToString("N3")  ?? "";
                    labelTorchGyroZ.Text  = Host.VM.TorchGyroZ.ToString("N3")  ?? "";

                    // The collision LED is green when no collision is reported and red otherwise.
                    pictureBoxTorchCollision.BackgroundImage = !Host.VM.TorchCollision ? FlpResource.greenled : FlpResource.redled;


                    labelTorchTemp.Text = Host.VM.TorchTemp.ToString("N1") + " C";


                }

                // The timer is re-enabled only after every step above has finished without an
                // exception.
                guiUpdateTimer.Enabled = true;
            }
            catch (Exception ex) { Console.WriteLine(ex); ServiceLog( $"UI Update fault: {ex}" ); guiUpdateTimer.Enabled = true; }
        }
        #endregion
    }
}
