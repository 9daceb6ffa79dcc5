/*
 * Checks start-up behaviour on the HMI shared by the HMI collection: the window title and loaded
 * keys, the refusal of a second host, and the files and state left after the form is shown. The
 * second-start test builds another DesktopHostControl on its own STA thread, so that thread can
 * read and close the modal message box without blocking the fixture.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SyveNia.Tests
{
    [Collection("HMI")]
    public class StartTests
    {
        readonly RunningHmi hmi;
        public StartTests(RunningHmi hmi) { this.hmi = hmi; }

        [Fact]
        public void WindowOpensWithItsTitleAndLoadedControls()
        {
            Assert.Equal(Form1.TITLE, hmi.Ui(() => hmi.Form.Text));
            Assert.Equal(5, hmi.Field<System.Collections.Generic.List<CutTag>>("QualityKeys").Count);
        }

        [Fact]
        public void SecondStartShowsItsMessageAndDoesNotRun()
        {
            string shown = null;
            // The host constructor is expected to show the message box and return once it closes.
            // The timer therefore starts before the constructor, and the captured text is read
            // only after Join.
            Thread second = new Thread(() =>
            {
                // The message box is modal: a timer on this thread reads and closes it.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.GetType().Name.Contains("MessageBox"))
                        {
                            // Mono's message box keeps its text in msgbox_text.
                            shown = (string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
                            f.Close();
                            break;
                        }
                    }
                };
                timer.Start();
                new DesktopHostControl();
                timer.Stop();
            });
            // WinForms timers and message boxes need a single-threaded apartment.
            second.SetApartmentState(ApartmentState.STA);
            second.Start();
            // Caps the wait at 30 seconds, so a box that never closes fails the test instead of
            // hanging it.
            Assert.True(second.Join(30000));
            Assert.Contains("is already running! Exiting the application.", shown);
            Assert.False(DesktopHostControl.MainScreen.Visible);
        }

        [Fact]
        public void ShownRestoresNvmWritesPhrasesAndCreatesTheModel()
        {
            Assert.NotNull(hmi.Host.VM);
            string phrases = Path.Combine(new ISO639p3Model().Path, "FL-DPI Phrases.txt");
            // The phrases file on disk must match the embedded resource byte for byte.
            Assert.Equal(FlpResource.FL_DPI_Phrases, File.ReadAllBytes(phrases));
            Assert.Equal(12, hmi.Field<System.Collections.Generic.List<string>>("langKeys").Count);
            // The server already runs, so its start is skipped with a log line.
            Assert.Contains("Skipped Exe:", hmi.Ui(() => hmi.Field<TextBox>("textBoxEventLog").Text));
        }
    }
}
