/*
 * Drives the running SeltaLia host the way a VMD host would. Each test starts a job or calls a
 * host method, then waits for the result to show in the form's model, the values returned by Get,
 * the shared memory or the node log. The RunningSeltaLia fixture is shared by the whole
 * collection, so tests that turn power on, switch units or change the language set them back. Job
 * thicknesses are in thousandths: 250 reads back as 0.25 in and 6000 as 6 mm.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Msg = SyveNia.HostControlForVMD.VMDCommMessages;

namespace SyveNia.Tests.SeltaLia
{
    /// <summary>
    /// The VMD host's calls into HostControlForVMD, one test per job.
    /// </summary>
    [Collection("SeltaLia")]
    public class HostJobTests
    {
        readonly RunningSeltaLia hmi;
        public HostJobTests(RunningSeltaLia hmi) { this.hmi = hmi; }

        /// <summary>
        /// Polls every 50 ms, sleeping before each check, for up to 10 s. It returns false on
        /// timeout, so the Assert.True around it fails instead of hanging.
        /// </summary>
        bool Until(Func<bool> condition)
        {
            return SpinWait.SpinUntil(() => { Thread.Sleep(50); return condition(); }, 10000);
        }

        [Fact]
        public void RunProgramVMDOpensTheFormBorderlessAndReturnsItsHandle()
        {
            Assert.Equal("FL300 HMI created", hmi.Message);
            Assert.NotEqual(IntPtr.Zero, hmi.Handle);
            // GetHandle must return the same window handle that was reported when the form was
            // created.
            Assert.Equal(hmi.Handle, hmi.Ui(() => hmi.Host.GetHandle()));
            Assert.True(hmi.Ui(() => hmi.Form.Visible && hmi.Form.FormBorderStyle == FormBorderStyle.None));
        }

        [Fact]
        public void MaterialCurrentThicknessAndPressureComeBackFromTheSelectedChart()
        {
            hmi.Job(2, 1, 250, 1);    // Stainless Steel, 80 A, 0.250 in, plasma cut
            // Both the chart model and the reported material id 2 must agree before the other
            // values are read, because the job is applied asynchronously.
            Assert.True(Until(() => hmi.Host.VM.ChartMaterialType == "Stainless Steel" && hmi.Get(Msg.MATERIAL) == 2));
            Assert.Equal(80, hmi.Get(Msg.CURRENT));
            Assert.Equal(0.25, hmi.Get(Msg.THICKNESS_CHART));
            Assert.Equal(75, hmi.Get(Msg.PLASMA_PRESSURE));
        }

        [Fact]
        public void AJobAppliesTheChartRunsTheAutoPurgeAndCompletesTheDataLoad()
        {
            hmi.PowerOff();
            // Chosen while the system is off: marking gases N2:N2, then Mild Steel, 80 A, 0.250 in, cut.
            hmi.Job(2, 1, 250, 0, 1, 1);
            hmi.Job(0, 1, 250, 1);
            Assert.True(Until(() => hmi.Host.VM.ChartMaterialType == "Mild Steel" && hmi.Host.VM.ChartMarkingGases == "N2:N2"));
            hmi.PowerOn();
            // Reports counted here are skipped later, so only a DATA_LOAD_COMPLETE that arrives
            // after this job satisfies the wait.
            int reported = hmi.Reports.Count;
            hmi.ClearNodeLog();
            hmi.Host.VM.StartProhibited = true;
            // Starts are held and only the process changes: no purge is running, so the auto purge forces one.
            hmi.Job(0, 1, 250, 0, 1, 1);
            Assert.True(hmi.Logged("Force Purge started."));
            Assert.True(hmi.NodeLogged("FLGC node 1: write applied: PurgeTime_U32 = "));
            // The gas console reports each purge step done until starts are allowed again.
            Assert.True(SpinWait.SpinUntil(() => { hmi.Device(1, "PurgeTime", 0); Thread.Sleep(300); return hmi.Reports.Skip(reported).Contains(Msg.DATA_LOAD_COMPLETE); }, 20000));
            // Reports holds every report since start-up, and the first of them is INITIALIZE.
            Assert.Equal(Msg.INITIALIZE, hmi.Reports.First());
            // Power goes off again so that later tests start from the off state.
            hmi.PowerOff();
        }

        [Fact]
        public void SetUnitsVMDSwitchesTheChartUnits()
        {
            // 1 selects Metric and 0 selects Imperial. The call runs on the UI thread, and
            // Imperial is restored at the end for the other tests.
            hmi.Ui(() => hmi.Host.SetUnitsVMD(1));
            Assert.Equal("Metric", hmi.Host.VM.ChartUnits);
            hmi.Job(0, 1, 6000, 1);   // Mild Steel, 80 A, 6 mm, plasma cut
            Assert.True(Until(() => hmi.Get(Msg.THICKNESS_CHART) == 6));
            // The unit label is refreshed by the form some time later, so it is polled.
            Assert.True(Until(() => hmi.Ui(() => hmi.Field<Label>("labelUnit").Text) == "Metric"));
            hmi.Ui(() => hmi.Host.SetUnitsVMD(0));
            Assert.Equal("Imperial", hmi.Host.VM.ChartUnits);
        }

        [Fact]
        public void SetLanguageVMDTranslatesTheForm()
        {
            // The label is fetched once, and the same control's text changes with each language.
            Label current = hmi.Field<Label>("labelCurrent");
            // The language name is matched regardless of case: both "GERMAN" and "english" are
            // accepted.
            hmi.Ui(() => hmi.Host.SetLanguageVMD("GERMAN"));
            Assert.Equal("German", hmi.Ui(() => hmi.Field<Label>("labelSelectedLanguage").Text));
            Assert.Equal("Strom", hmi.Ui(() => current.Text));
            hmi.Ui(() => hmi.Host.SetLanguageVMD("english"));
            Assert.Equal("Current", hmi.Ui(() => current.Text));
        }

        [Fact]
        public unsafe void SdsSyveNiaHoldsTheValuesOfTheSelectedChart()
        {
            hmi.Job(2, 1, 250, 1);
            SdsSharedMem reader = new SdsSharedMem();
            reader.CreateMem();
            SdsSharedMem.SdsSyveNia sds = new SdsSharedMem.SdsSyveNia();
            // The reader's zeroed struct is written to the shared memory first. The 140 A, 0.5 in
            // and 85 psi read later must therefore come from the host's update after the job.
            reader.WriteToMem((byte*)&sds);
            hmi.Job(0, 2, 500, 1);    // Mild Steel, 140 A, 0.500 in, plasma cut
            Assert.True(Until(() => hmi.Get(Msg.CURRENT) == 140));
            // The memory is copied back only after CURRENT reports 140, so the host has already
            // applied the new chart.
            reader.ReadFromMem((byte*)&sds);
            reader.DisposeMem();
            Assert.Equal(0, sds.material);
            Assert.Equal(140, sds.current);
            Assert.Equal(0.5, sds.thickness);
            Assert.Equal(1, sds.process);
            Assert.Equal(85, sds.cut_plasma_gas_psi);
        }

        [Fact]
        public void AnOxyJobTypedToTheHostPutsTheDevicesInOxyModeAndIsReadBack()
        {
            hmi.PowerOn();
            hmi.ClearNodeLog();
            StringWriter output = new StringWriter();
            // Main's host makes these calls from the lines of its standard input.
            global::SeltaLia.Program.HostCalls(hmi.Host, hmi.Form, new StringReader("job MATERIAL=0 CURRENT=1 THICKNESS2=250 PROCESS=4\nget PROCESS_TYPE\n"), output);
            Assert.True(hmi.NodeLogged("FL300 node 2: write applied: CuttingMode_Enum = 2"));
            Assert.True(hmi.NodeLogged("FLGC node 1: write applied: CuttingMode_S32 = 2"));
            Assert.Contains("GetParameter(PROCESS_TYPE) = True 4", output.ToString());
            hmi.PowerOff();
        }

        [Fact]
        public void AnUnknownParameterIsAnsweredFalseWithZero()
        {
            double value = 5;
            // 12345 is not a known parameter, so the call returns false and also sets the value,
            // which was 5, to 0.
            Assert.False(hmi.Ui(() => hmi.Host.GetParameter(12345, ref value)));
            Assert.Equal(0, value);
        }
    }
}
