/*
 * Windows Forms logic for an operator screen that keeps a phrases file on disk and translates
 * control text with it, rescales every control from its recorded design geometry when the window
 * is resized, and handles clicks for tab navigation, torch selection, pressure overrides and a
 * text terminal to a remote peer. The form and its handlers share several pieces of state.
 * ScreenScale is written by Form1_SizeChanged and read by the status-bar methods.
 * labelSelectedLanguage.Text chooses the language for every phrase lookup. While flKeypad1 is
 * visible, tab switching, status-bar maximizing and button highlighting are suppressed, and each
 * click that opens the keypad installs its own UpdateChange callback to receive the typed value.
 * ProcessLangaugeFile has to run before the language list is built, because that list is built
 * from langKeys.
 */
namespace SyveNia
{
    using GarraRen;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.IO.Ports;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Makes sure the language folder holds the embedded phrases file before deserializing. The
        /// disk copy is rewritten when it is missing or differs in any byte from the embedded
        /// resource. Comparing lengths first avoids a byte-by-byte compare when the sizes already
        /// differ.
        /// </summary>
        private void ProcessLangaugeFile(string fileName = null)
        {
            if (!Directory.Exists(languages.Path))
            {
                Directory.CreateDirectory(languages.Path);
            }
            if (!File.Exists(Path.Combine(languages.Path, "FL-DPI Phrases.txt")))
            {
                File.WriteAllBytes(Path.Combine(languages.Path, "FL-DPI Phrases.txt"), FlpResource.FL_DPI_Phrases);
            }
            else // check if they are the same, if not update the file
            {
                byte[] local = File.ReadAllBytes(Path.Combine(languages.Path, "FL-DPI Phrases.txt"));
                if (FlpResource.FL_DPI_Phrases.Length == local.Length)
                {
                    if (!local.SequenceEqual(FlpResource.FL_DPI_Phrases))
                    {
                        File.WriteAllBytes(Path.Combine(languages.Path, "FL-DPI Phrases.txt"), FlpResource.FL_DPI_Phrases);
                    }
                }
                else
                {
                    File.WriteAllBytes(Path.Combine(languages.Path, "FL-DPI Phrases.txt"), FlpResource.FL_DPI_Phrases);
                }
            }
            // langKeys is rebuilt only when the file (the picked one, else the phrases file)
            // deserializes; on failure the previous keys stay.
            if (languages.DeserializeCollection(fileName))
            {
                // The key list holds one entry per language in load order, and each entry is the
                // language's Code string.
                langKeys.Clear();
                foreach (ISO639p2Product P in languages.Translations.Language)
                {
                    langKeys.Add(P.Code);
                }
            }
        }

        /// <summary>
        /// Shrinks the status bar to a 25-unit strip at design Y 514, both scaled by the current
        /// height ratio. For example, a heightRatio of 1.5 gives Y 771 and a height of 37.
        /// StatusBarMaximize compares against that same scaled height to detect the minimized
        /// state.
        /// </summary>
        private void StatusBarMinimize()
        {
            // produce the trigger event
            panelStatusBar.Visible = false;
            panelStatusBar.Location = new Point(panelStatusBar.Location.X, (int)(514 * ScreenScale.Height));
            panelStatusBar.Size = new Size(panelStatusBar.Size.Width, (int)(25 * ScreenScale.Height));
            panelStatusBar.Visible = true;
        }

        /// <summary>
        /// Expands the status bar to nearly the full form height (design Y 14, height 523), but
        /// only while the keypad is hidden and the bar is at or below its minimized height, so an
        /// already expanded bar is left alone.
        /// </summary>
        private void StatusBarMaximize()
        {
            if (!flKeypad1.Visible)
            {
                // check if we need to maximize (state change to show panel)
                if (panelStatusBar.Size.Height <= (int)(25 * ScreenScale.Height))
                {
                    // produce the trigger event
                    panelStatusBar.Visible = false;
                    panelStatusBar.Location = new Point(panelStatusBar.Location.X, (int)(14 * ScreenScale.Height));
                    panelStatusBar.Size = new Size(panelStatusBar.Size.Width, (int)(523 * ScreenScale.Height));
                    panelStatusBar.Visible = true;
                }
            }
        }

        /// <summary>
        /// Selects each tab whose name, after its leading "tabPage" is stripped, matches the given
        /// name ignoring case. For example, "tabPageWMP" matches "wmp". Every tab name must be at
        /// least seven characters long, or Remove throws.
        /// </summary>
        private void tabGeneralSelect(string name)
        {
            if (!flKeypad1.Visible)
            {
                foreach (TabPage TP in tabControlMain.TabPages)
                {
                    string local = TP.Name.Remove(0, "tabPage".Length);
                    if (local.ToUpper().Equals(name.ToUpper()))
                    {
                        tabControlMain.SelectTab(TP.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the highlight from the previously marked control to the new one and stores the new
        /// control through the ref argument, so the caller's field always names the highlighted
        /// control. A repeat click on the same control, or any click while the keypad is open,
        /// changes nothing.
        /// </summary>
        private void SetRadioButtonColors(Control newButton, ref Control previousButton)
        {
            if (!flKeypad1.Visible)
            {
                if (previousButton == newButton) return;

                newButton.BackColor = ZalberixRed;
                if (previousButton != null) previousButton.BackColor = Color.Black;
                previousButton = newButton;
            }
        }

        /// <summary>
        /// Scales each control from its recorded original rather than its current geometry, so
        /// repeated resizes never compound rounding. ActiveControlList must line up index for index
        /// with OriginalControlList and be at least as long. For example, with an original width of
        /// 800 and a form width of 1200, the ratio is 1.5, so a control at X 100 and width 80 moves
        /// to X 150 and width 120. Nothing is scaled until both original dimensions are positive.
        /// </summary>
        public void Form1_SizeChanged(object sender, EventArgs e)
        {
            int local = -1;
            if (OriginalWidth > 0 && OriginalHeight > 0)
            {
                float widthRatio = (float)this.Width / (float)OriginalWidth;
                float heightRatio = (float)this.Height / (float)OriginalHeight;

                heightRatio = (float)this.Height / (float)OriginalHeight;
                ScreenScale.Width = widthRatio;
                ScreenScale.Height = heightRatio;

                for (int i = 0; i < OriginalControlList.Count; i++)
                {
                    // Update active control font, size and location
                    Control active = ActiveControlList[i];
                    Control original = OriginalControlList[i];

                    switch (active)
                    {
                        // Image lists are rebuilt at the scaled size from the original control's
                        // images, because an ImageList's ImageSize cannot simply be stretched in
                        // place. Adding 0.5 rounds the size: a 32-pixel image at ratio 1.5 gives
                        // 48.5, which truncates to 48.
                        case Label _:
                            if (active is Label)
                            {
                                Label temp = active as Label;
                                if (temp.ImageList != null)
                                {
                                    double newImageHeight = (original as Label).ImageList.ImageSize.Height * heightRatio + 0.5;
                                    double newImageWidth = (original as Label).ImageList.ImageSize.Width * widthRatio + 0.5;
                                    ImageList newImgList = new ImageList();
                                    newImgList.ImageSize = new Size((int)newImageWidth, (int)newImageHeight);
                                    newImgList.ColorDepth = ColorDepth.Depth32Bit;
                                    foreach (Image IMG in (original as Label).ImageList.Images)
                                    {
                                        newImgList.Images.Add(IMG);
                                    }
                                    temp.ImageList = newImgList;
                                }
                            }
                            break;
                        case Button _:
                            if (active is Button)
                            {
                                Button temp = active as Button;
                                if (temp.ImageList != null)
                                {
                                    double newImageHeight = (original as Button).ImageList.ImageSize.Height * heightRatio + 0.5;
                                    double newImageWidth = (original as Button).ImageList.ImageSize.Width * widthRatio + 0.5;
                                    ImageList newImgList = new ImageList();
                                    newImgList.ImageSize = new Size((int)newImageWidth, (int)newImageHeight);
                                    newImgList.ColorDepth = ColorDepth.Depth32Bit;
                                    foreach (Image IMG in (original as Button).ImageList.Images)
                                    {
                                        newImgList.Images.Add(IMG);
                                    }
                                    temp.ImageList = newImgList;
                                }
                            }
                            break;
                    }
                    // Scale the control first
                    active.Font = new Font(original.Font.FontFamily, original.Font.Size * heightRatio, original.Font.Style, GraphicsUnit.Point);
                    // Reposition the control
                    active.Size = new Size((int)(widthRatio * original.Size.Width), (int)(heightRatio * original.Size.Height));
                    active.Location = new Point((int)(widthRatio * original.Location.X), (int)(heightRatio * original.Location.Y));
                }
                // Passing true also invalidates the child controls, so every resized control is
                // repainted.
                Invalidate(true);
            }

            local = (int)(tableLayoutOffset * ScreenScale.Width);
            // Reapplies the status bar geometry with the new ScreenScale, which also returns the
            // bar to its minimized state.
            StatusBarMinimize();
        }

        /// <summary>
        /// Looks up the record in the selected language whose phrase matches exactly and returns
        /// its key. When no language or record matches, the input comes back unchanged, and when
        /// several records share a phrase, the first one wins.
        /// </summary>
        private string ReplaceWithKey(string phrase)  // finds the key for the phrase
        {
            string rValue = phrase;

            ISO639p2Product selectedLanguage = languages.Translations.Language.Find(X => X.Code == labelSelectedLanguage.Text);
            if (selectedLanguage != null)
            {
                ISO639p2Record record = selectedLanguage.Phrases.Find(X => X.Phrase == phrase);
                if (record != null)
                {
                    rValue = record.Key;
                }
            }

            return rValue;
        }

        /// <summary>
        /// Reverse of ReplaceWithKey: returns the first phrase whose key equals the input, or the
        /// input itself when the selected language or the key is not found. Callers therefore
        /// always get a displayable string.
        /// </summary>
        private string ReplaceWithPhrase(string key)  // finds the phrase for the key
        {
            string rValue = key;

            ISO639p2Product selectedLanguage = languages.Translations.Language.Find(X => X.Code == labelSelectedLanguage.Text);
            if (selectedLanguage != null)
            {
                ISO639p2Record record = selectedLanguage.Phrases.Find(X => X.Key.Equals(key));
                if (record != null)
                {
                    rValue = record.Phrase;
                }
            }

            return rValue;
        }

        /// <summary>
        /// Writes one console line per click in the form "OMD&gt;name,x,y,tab,text". x and y are
        /// the screen coordinates of the cursor, not coordinates relative to the control.
        /// </summary>
        private void OperatorMetaDataEvent(object sender, EventArgs e)
        {
            Control regC = (Control)sender;
            Console.WriteLine($"OMD>{regC.Name},{Cursor.Position.X},{Cursor.Position.Y},{tabControlMain.SelectedTab.Name},{regC.Text}");
        }

        /// <summary>
        /// Attaches OperatorMetaDataEvent to every control once, and places it ahead of any
        /// existing Click handlers. onClick is captured before the add, and delegates are
        /// immutable, so its list still holds only the original handlers. Those are removed and
        /// then re-added in reverse. For example, handlers A and B become O,A,B after the add, then
        /// O alone, and finally O,B,A. A control that already carries the logger is skipped.
        /// </summary>
        private void OperatorMetaDataSetup()
        {
            if (!MetaDataSetupComplete)
            {
                foreach (Control C in ActiveControlList)
                {
                    // Click handlers can't be listed through the public API, so this reads
                    // Control's non-public Events list with the static EventClick key (ClickEvent under Mono) to find what
                    // is already attached.
                    PropertyInfo pi = C.GetType().GetProperty("Events", BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
                    EventHandlerList eventHandlerList = pi.GetValue(C, null) as EventHandlerList;
                    FieldInfo fi = typeof(Control).GetField("EventClick", BindingFlags.Static | BindingFlags.NonPublic) ?? typeof(Control).GetField("ClickEvent", BindingFlags.Static | BindingFlags.NonPublic);
                    object eventKey = fi.GetValue(C);
                    if (eventHandlerList[eventKey] != null)
                    {
                        Delegate onClick = eventHandlerList[eventKey];
                        var sa = onClick.GetInvocationList();
                        bool add = true;
                        foreach (var s in sa)
                        {
                            if (s.GetMethodInfo().Name.Contains("OperatorMetaDataEvent"))
                            {
                                add = false;
                                break;
                            }
                        }
                        if (add)
                        {
                            C.Click += OperatorMetaDataEvent;
                            // reorder the delegate chain
                            sa = onClick.GetInvocationList();
                            foreach (var s in sa)
                            {
                                C.Click -= (EventHandler)s;
                            }
                            Array.Reverse(sa, 0, sa.Length);
                            foreach (var s in sa)
                            {
                                C.Click += (EventHandler)s;
                            }
                        }
                    }
                    else
                    {
                        C.Click += OperatorMetaDataEvent;
                    }
                }
            }
            // The flag is set even when the setup ran on an earlier call, so any later call
            // returns without touching the handlers.
            MetaDataSetupComplete = true;
        }

        /// <summary>
        /// Turns translated text back into keys: every Label, Button or GroupBox whose text equals
        /// a phrase of the current language gets that phrase's key. Every lookup goes through
        /// labelSelectedLanguage.Text, so this only undoes a translation while that label still
        /// names the language that was applied.
        /// </summary>
        private void ResetVisableLanguage()
        {
            foreach (ISO639p2Product P in languages.Translations.Language)
            {
                if (P.Code.Equals(labelSelectedLanguage.Text))
                {
                    foreach (Control C in ActiveControlList)
                    {
                        if (C is Label || C is Button || C is GroupBox)
                        {
                            foreach (ISO639p2Record R in P.Phrases)
                            {
                                if (R.Phrase == C.Text)
                                {
                                    C.Text = R.Key;
                                }
                            }
                        }
                    }
                }
            }
            // The gas labels hold longer text with the gas name embedded in it, so only the
            // translated substring is swapped back to its key.
            string replace = ReplaceWithPhrase("Plasma Gas");
            string replaceS = ReplaceWithPhrase("Shield Gas");
            labelMarkingPGasType.Text = labelMarkingPGasType.Text.Replace(replace, "Plasma Gas");
            labelMarkingSGasType.Text = labelMarkingSGasType.Text.Replace(replaceS, "Shield Gas");
        }

        /// <summary>
        /// Translates controls whose text is a key into the selected language's phrase. Each
        /// control's font is first reset from a hidden fresh Form1, kept in formTemp and reused, so
        /// shrinking done for an earlier language does not carry over. Controls with an underscore
        /// in their name are left untouched.
        /// </summary>
        private void SetVisableLanguage()
        {
            HideSelectPanels();
            if (formTemp == null) formTemp = new Form1();
            formTemp.Visible = false;
            List<Control> temp = new List<Control>();
            temp.AddRange(GetAllControls(formTemp));
            foreach (ISO639p2Product P in languages.Translations.Language)
            {
                if (P.Code.Equals(labelSelectedLanguage.Text))
                {
                    foreach (Control C in ActiveControlList)
                    {
                        if (C.Name.Contains("_")) continue;
                        if (C is Label || C is Button || C is GroupBox)
                        {
                            var tCon = temp.Find(X => X.Name.Equals(C.Name));
                            if (tCon != null)
                            {
                                C.Font = tCon.Font;
                            }
                            foreach (ISO639p2Record R in P.Phrases)
                            {
                                if (R.Key == C.Text)
                                {
                                    C.Text = R.Phrase;
                                    var loopCheck = true;
                                    // Shrinks the font by 0.01 point at a time until the measured
                                    // text fits. Buttons need 10 extra pixels of room. For
                                    // example, a 100-pixel button with text measuring 95 fails,
                                    // because 95 + 10 is more than 100, and keeps shrinking. The
                                    // smaller font is rebuilt as regular Franklin Gothic Medium
                                    // whatever the original family or style was.
                                    while (loopCheck)
                                    {
                                        Size sz = TextRenderer.MeasureText(C.Text, C.Font);
                                        int offset = 0;
                                        if (C is Button) offset = 10;
                                        if ((sz.Width + offset) > C.Width)
                                        {
                                            C.Font = new Font("Franklin Gothic Medium", C.Font.Size - 0.01f, FontStyle.Regular, GraphicsUnit.Point, 0);
                                        }
                                        else
                                        {
                                            loopCheck = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // gas labels
            labelMarkingPGasType.Text = labelMarkingPGasType.Text.Replace("Plasma Gas", ReplaceWithPhrase("Plasma Gas"));
            // Only the gas-name part of these labels is translated, so the rest of their text is
            // kept.
            labelMarkingSGasType.Text = labelMarkingSGasType.Text.Replace("Shield Gas", ReplaceWithPhrase("Shield Gas"));
        }

        /// <summary>
        /// Fills the shared selection list with one row per loaded language. Each row shows the
        /// translated name followed by the fixed native name from the overlay table. Every code in
        /// langKeys must be a key of that table, or the indexer throws KeyNotFoundException.
        /// </summary>
        private void OperatorLanguageClick(object sender, EventArgs e)
        {
            Dictionary<string, string> overlay = new Dictionary<string, string>()
            {
                { "English", "English" },
                { "Chinese", "中国人" },
                { "Spanish", "Española" },
                { "German", "Deutsch" },
                { "Russian", "русский" },
                { "Portuguese", "português" },
                { "French", "français" },
                { "Polish", "Polskie" },
                { "Italian", "Italiana" },
                { "Hungarian", "Magyar" },
                { "Czech", "čeština" },
                { "Slovak", "slovenský" },

            };
            listViewConfig.Clear();
            listViewConfig.MultiSelect = false;
            ColumnHeader colHead;
            colHead = listViewConfig.Columns.Add(ReplaceWithPhrase("Language"), -1, HorizontalAlignment.Left);
            SetHeight(listViewConfig, 50);
            // loop through the list of languages
            List<ListViewItem> itemRange = new List<ListViewItem>();
            int selected = -1;
            visuaSelectedIndex = 0;
            foreach (string s in langKeys)
            {
                // for each item
                ListViewItem lvItem = new ListViewItem(ReplaceWithPhrase(s) + " (" + overlay[s] + ")", 0);
                lvItem.BackColor = Color.FromArgb(255, 20, 20, 20);
                itemRange.Add(lvItem);
                // The row whose translated name equals the label's current text becomes the
                // preselected row, and visuaSelectedIndex is set to it. When no row matches, the
                // index stays 0 and nothing is selected.
                if (labelSelectedLanguage.Text.Equals(ReplaceWithPhrase(s)))
                {
                    selected = itemRange.Count - 1;
                    visuaSelectedIndex = selected;
                }
            }

            listViewConfig.Items.AddRange(itemRange.ToArray());
            LocateConfigPanelSelection(false);
            labelConfigSelectPanelHeader.Text = "";
            panelConfigSelection.Visible = true;
            panelConfigSelection.BringToFront();
            // A width of -2 sizes the single column to fit the header text and the items.
            listViewConfig.Columns[0].Width = -2;

            if (selected >= 0)
            {
                listViewConfig.Focus();
                listViewConfig.Items[selected].Selected = true;
                listViewConfig.EnsureVisible(selected);
            }

            // The list's selection handler is attached here, after the items are filled and
            // preselected.
            listViewConfig.SelectedIndexChanged += new EventHandler(listBoxCharts_SelectedIndexChanged);
        }

        /// <summary>
        /// The dialog is opened through BeginInvoke, so it shows after this click handler has
        /// returned. The language folder is created first because the dialog starts in it.
        /// </summary>
        private void pictureBoxLanguageFileLoad_Click(object sender, EventArgs e)
        {
            this.BeginInvoke(new Action(() =>
            {
                // setup the file picker
                if (!Directory.Exists(languages.Path))
                {
                    Directory.CreateDirectory(languages.Path);
                }

                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Multiselect = false;
                openFileDialog1.ReadOnlyChecked = true;
                openFileDialog1.InitialDirectory = languages.Path;
                openFileDialog1.Filter = "Language files (*.txt)|*.txt";

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    UpdateHMISettings();
                    // The file the user picked is passed on, so it is loaded instead of the
                    // default phrases file. The key list changes only if that file deserializes.
                    ProcessLangaugeFile(openFileDialog1.FileName);
                }
            }));
        }

        private void labelSelectedDefaultQuality_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Switches to the warning video tab and highlights the clicked control. The status bar is
        /// also minimized unless that step is turned off by the workflow flags.
        /// </summary>
        private void pictureBoxTorchStack_Click(object sender, EventArgs e)
        {
            tabGeneralSelect("WarningWMP");
            if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
            {
                StatusBarMinimize();
            }
            SetRadioButtonColors(sender as Control, ref PreviousOpCon);
        }

        private void buttonPlayCosumVideo_Click(object sender, EventArgs e)
        {
            tabGeneralSelect("WMP");
            if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
            {
                StatusBarMinimize();
            }

            // The HMI's folder in the shared documents (C:\Users\Public\Documents\SyveNia on Windows).
            string local = Path.GetDirectoryName(languages.Path);

            if (!Directory.Exists(local))
            {
                Directory.CreateDirectory(local);
            }

            // Only the file's existence is checked. When it exists it is played straight away, and
            // otherwise it is extracted from resources first.
            if (File.Exists(Path.Combine(local, "stack.mp4")))
            {
                labelStatusMessage.BeginInvoke(new Action(() =>
                {
                    axWindowsMediaPlayer1.URL = Path.Combine(local, "stack.mp4");
                }));
            }
            else
            { // save the file and then play
                // The large resource is written on a background task so the UI keeps running.
                // Status text and the player URL are changed through BeginInvoke, because those
                // controls belong to the UI thread. The original status text is restored once the
                // file is written.
                Task.Factory.StartNew(new Action(() =>
                {
                    string temp = labelStatusMessage.Text;
                    labelStatusMessage.BeginInvoke(new Action(() =>
                    {
                        labelStatusMessage.Text = "Extracting Video.";
                    }));
                    File.WriteAllBytes(Path.Combine(local, "stack.mp4"), SyveNia.FlpResource.stack);
                    labelStatusMessage.BeginInvoke(new Action(() =>
                    {
                        labelStatusMessage.Text = temp;
                        axWindowsMediaPlayer1.URL = Path.Combine(local, "stack.mp4");
                    }));
                }));
            }
        }

        private void pictureBoxRestart_Click(object sender, EventArgs e)
        {
            // As the server restarts itself: the single-instance name is let go first, so the new
            // copy does not take this one for a copy that is still running.
            if (Host?.AppMutex != null)
                Host.AppMutex.Dispose();
            InstanceLock.Release(TITLE);

            // The three-second pause blocks the UI thread before Application.Restart closes this
            // instance and starts a new one.
            System.Threading.Thread.Sleep(3000);
            Application.Restart();
        }

        private void pictureBoxOpenCharts_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The tab to show comes from the sender's name with "pictureBox" removed, so this handler
        /// serves any picture box named after its tab.
        /// </summary>
        private void pictureBoxOpenBovineGrassNet_Click(object sender, EventArgs e)
        {
            tabGeneralSelect(((PictureBox)sender).Name.Remove(0, "pictureBox".Length));
            if (!ArgIgnoreWorkFlow.HasFlag(IgnoreWorkflow.IGONRE_STATUS_AUTO_MINIMIZE))
            {
                StatusBarMinimize();
            }
            SetRadioButtonColors(sender as Control, ref PreviousOpCon);
        }

        /// <summary>
        /// Deleting the disk copy forces ProcessLangaugeFile to write the embedded file again and
        /// reload it, which throws away any edits or other file that was loaded.
        /// </summary>
        private void pictureBoxResetLanguage_DoubleClick(object sender, EventArgs e)
        {
            if (File.Exists(Path.Combine(languages.Path, "FL-DPI Phrases.txt")))
            {
                File.Delete(Path.Combine(languages.Path, "FL-DPI Phrases.txt"));
            }
            ProcessLangaugeFile();
        }

        /// <summary>
        /// Accepts zero-based torch indexes 0 to 3, and only when the torch is both available and
        /// active. On success the button shows the one-based label, so index 2 shows "T3".
        /// </summary>
        private bool SelectTorch(byte next)
        {
            bool rValue = false;
            Console.WriteLine($"next={next}");
            if (next < 4)
            {
                if (Host.VM.TorchAvalibility[next] && Host.VM.ActiveTorches[next])
                {
                    Console.WriteLine($"select={next}");
                    buttonIncrementTorchGroup.Text = $"T{next+1}";
                    rValue = true;
                }
            }

            return rValue;
        }

        /// <summary>
        /// Steps to the next usable torch after the one shown on the button, wrapping past T4 back
        /// to T1, and tries the current one last. For example, "T2" gives next 1, and then indexes
        /// 2, 3, 0 and 1 are tried in that order. "T0" wraps the byte to 255, which is reset to 0.
        /// When no torch qualifies, the button shows "T-" in red.
        /// </summary>
        private void buttonIncrementTorchGroup_Click(object sender, EventArgs e)
        {
            panelSelection.Visible = false;
            panelConfigSelection.Visible = false;
            if (byte.TryParse(buttonIncrementTorchGroup.Text.Replace("T",""), out byte next))
            {
                next--; // make this indexed
                if (next > 3) next = 0;

                bool noneFound = true;
                for (int i = 0; i<4; i++)
                {
                    Console.WriteLine($"loop={i}");
                    if (next + 1 > 3) next = 0; else next++;
                    if (SelectTorch(next))
                    {
                        // set the selected torch
                        Host.VM.SelectedTorch = next;
                        // show it on the butten
                        buttonIncrementTorchGroup.Text = $"T{next+1}";
                        buttonIncrementTorchGroup.BackColor = Color.Black;
                        noneFound = false;
                        break;
                    }
                }
                if (noneFound)
                {
                    Console.WriteLine($"No Torch Selected");
                    buttonIncrementTorchGroup.Text = $"T-";
                    buttonIncrementTorchGroup.BackColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// The button text is the torch's one-based number, so "3" toggles ActiveTorches[2]. The
        /// new state is then saved with Nvm.WriteNVM. Text that is not a number is ignored.
        /// </summary>
        private void OperatorEnableTorchClick(object sender, EventArgs e)
        {
            Button currObj = sender as Button;
            uint index = 0;
            if (uint.TryParse(currObj.Text, out index))
            {
                index -= 1;
                Host.VM.ActiveTorches[index] = !Host.VM.ActiveTorches[index];
                Nvm.WriteNVM();
            }
        }

        private void buttonBovineConnect_Click(object sender, EventArgs e)
        {
            // BovineTerminal is given as both callbacks, so status messages and incoming lines
            // reach the same terminal box.
            BovineLog.Instance.ClientConnect(textBoxIP.Text, BovineTerminal, BovineTerminal);
        }

        /// <summary>
        /// The telnet client's messages and the peer's lines arrive on its own threads: they are
        /// queued and shown on the UI thread, and written to BCLog.txt while logging is on.
        /// </summary>
        private void BovineTerminal(string s)
        {
            BovineLog.Instance.Enqueue(s);
            BeginInvoke(new Action(() =>
            {
                // Each posted callback drains the whole queue, so one callback can show several
                // lines and a later one may find the queue empty. A line is written to the log
                // file only while logging is on and the peer is connected.
                while (BovineLog.Instance.TryDequeue(out string line))
                {
                    textBoxBovineTerminal.AppendText(line + Environment.NewLine);
                    if (BovineLog.Instance.IsLogging && BovineLog.Instance.BovineConnected) BovineLog.Instance.WriteLine(line);
                }
            }));
        }

        private void buttonBovineSend_Click(object sender, EventArgs e)
        {
            BovineLog.Instance.Send(textBoxBovineCommand.Text);
            textBoxBovineCommand.Clear();
        }

        private void textBoxBovineCommand_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter sends the command line exactly as the Send button does, and the box is cleared
            // afterwards.
            if (e.KeyCode == Keys.Enter) buttonBovineSend_Click(sender, e);
        }

        private void buttonBovineQuit_Click(object sender, EventArgs e)
        {
            if (BovineLog.Instance.BovineConnected) BovineLog.Instance.Close();
        }

        /// <summary>
        /// Switches file logging on or off. The button turns red while logging is on.
        /// </summary>
        private void buttonBovineLog_Click(object sender, EventArgs e)
        {
            BovineLog.Instance.IsLogging = !BovineLog.Instance.IsLogging;
            buttonBovineLog.BackColor = BovineLog.Instance.IsLogging ? ZalberixRed : Color.Black;
        }

        /// <summary>
        /// Passes the VM's own current chart selections back into SetAllParameters, so the same
        /// full parameter set is sent again.
        /// </summary>
        private void pictureBoxOverrideCharts_Click(object sender, EventArgs e)
        {
            Host.VM.SetAllParameters(
                Host.VM.ChartConsumableType,
                Host.VM.ChartMaterialType,
                Host.VM.ChartCurrent,
                Host.VM.ChartThickness,
                Host.VM.ChartUnits,
                Host.VM.ChartMarking,
                Host.VM.ChartMarkingGases);
        }

        /// <summary>
        /// Chooses the flag to flip by searching the picture box's name. "AutoCTP" is tested before
        /// "CTP", because a name containing "AutoCTP" also contains "CTP" and would otherwise flip
        /// ICTP. The host update is sent even when no name matches.
        /// </summary>
        private void InvertControlClick(object sender, EventArgs e)
        {
            if (sender is PictureBox)
            {
                PictureBox temp = sender as PictureBox;
                if (temp.Name.Contains("TAC"))
                {
                    Host.VM.ITAC = !Host.VM.ITAC;
                }
                else if (temp.Name.Contains("AutoCTP"))
                {
                    Host.VM.UsingAutoCTP = !Host.VM.UsingAutoCTP;
                }
                else if (temp.Name.Contains("CTP"))
                {
                    Host.VM.ICTP = !Host.VM.ICTP;
                }
                else if (temp.Name.Contains("ArcHold"))
                {
                    Host.VM.UsingArcHold = !Host.VM.UsingArcHold;
                }
                else if (temp.Name.Contains("APC"))
                {
                    Host.VM.UsingAPC = !Host.VM.UsingAPC;
                }
                ForceHostUpdate();
            }
        }

        /// <summary>
        /// Both selection panels are hidden and sent behind the other controls, so neither one
        /// covers the keypad or another panel.
        /// </summary>
        private void HideSelectPanels()
        {
            panelSelection.Visible = false;
            panelSelection.SendToBack();
            panelConfigSelection.Visible = false;
            panelConfigSelection.SendToBack();
        }

        /// <summary>
        /// Hides the selection panels and places the keypad, seeded with the current value. While
        /// it is visible, tab switching, status-bar maximizing and button highlighting all do
        /// nothing.
        /// </summary>
        private void ShowKeypad(Point p, string value, bool isInt)
        {
            HideSelectPanels();
            flKeypad1.Location = p;
            flKeypad1.UpdatedValue = value;
            flKeypad1.Integers = isInt;
            flKeypad1.Visible = true;
        }

        /// <summary>
        /// Parses the typed pressure. In metric units the value is taken as bar and converted to
        /// PSI, and u names the unit that was typed. For example, 5 bar becomes 72.52 PSI with u
        /// "bar". When parsing fails, d is 0 and u stays "PSI".
        /// </summary>
        private void ConverOverridePressures(string s, out double d, out string u)
        {
            u = "PSI";
            if (double.TryParse(s, out d))
            {
                if (Host.VM.ChartUnits.ToLower().Contains("metric"))
                {
                    d = d * 14.504;
                    u = "bar";
                }
            }
        }

        #region "arcHold"

        /// <summary>
        /// Shows pressures sent from the host, marshalled through BeginInvoke. Bar values get one
        /// decimal and PSI values none, so 5.04 shows "5.0 bar" and 72.4 shows "72 PSI".
        /// </summary>
        public void FromHostOverridePressures(double plasma, double shield)
        {
            labelPlasmaPressure.BeginInvoke(new Action(() =>
            {
                bool bar = Host.VM.ChartUnits.ToLower().Contains("metric");
                labelPlasmaPressure.Text = $"{(bar ? plasma.ToString("F1") : plasma.ToString("F0"))} {(bar ? "bar" : "PSI")}";
                labelPlasmaPressure.ForeColor = StickWeldColor;
            }));
            labelShieldPressure.BeginInvoke(new Action(() =>
            {
                bool bar = Host.VM.ChartUnits.ToLower().Contains("metric");
                labelShieldPressure.Text = $"{(bar ? shield.ToString("F1") : shield.ToString("F0"))} {(bar ? "bar" : "PSI")}";
                labelShieldPressure.ForeColor = StickWeldColor;
            }));
        }

        /// <summary>
        /// Opens the keypad for a pressure label only while its override panel is LightSkyBlue. The
        /// keypad is seeded with the label text stripped of spaces and units.
        /// </summary>
        private void OperatorOverrideClick(object sender, EventArgs e)
        {
            if (sender is Label)
            {
                Label currObj = (Label)sender;
                if (currObj.Name.Contains("PlasmaPressure"))
                {
                    if (panelOperatorOverridePlasma.BackColor.Equals(Color.LightSkyBlue))
                    {
                        ShowKeypad(new Point(280, 10), currObj.Text.Replace(" ", "").Replace("PSI", "").Replace("bar", ""), true);
                        flKeypad1.UpdateChange = new Action<string>((s) =>
                        {
                            double d = 0;
                            string u;
                            ConverOverridePressures(s, out d, out u);
                            // The range is checked on the converted PSI value, so in metric 10 bar
                            // (145.04 PSI) passes but 11 bar (159.54 PSI) is rejected. The label
                            // shows the typed value and unit only after the host accepts the
                            // override.
                            if (d > 0 && d < 150)
                            {
                                if (Host.VM.OverridePlasmaPSI(d))
                                {
                                    currObj.Text = $"{s} {u}";
                                    currObj.ForeColor = StickWeldColor;
                                }
                            }
                        });
                    }
                }
                else if (currObj.Name.Contains("ShieldPressure"))
                {
                    if (panelOperatorOverrideShield.BackColor.Equals(Color.LightSkyBlue))
                    {
                        ShowKeypad(new Point(280, 10), currObj.Text.Replace(" ", "").Replace("PSI", "").Replace("bar", ""), true);
                        flKeypad1.UpdateChange = new Action<string>((s) =>
                        {
                            double d;
                            string u;
                            ConverOverridePressures(s, out d, out u);
                            if (d > 0 && d < 150)
                            {
                                if (Host.VM.OverrideShieldPSI(d))
                                {
                                    currObj.Text = $"{s} {u}";
                                    currObj.ForeColor = StickWeldColor;
                                }
                            }
                        });
                    }
                }
            }
        }
        #endregion "arcHold"

        #region "Shared"
        /// <summary>
        /// Does nothing while Host is null, so handlers can call it before a host exists.
        /// </summary>
        private void ForceHostUpdate()
        {
            if (Host != null)
                Host.UpdateHostData();
        }

        /// <summary>
        /// The typed value must parse as an unsigned integer below 1000, so 0 to 999 is accepted.
        /// Anything else is ignored, and the host is not updated.
        /// </summary>
        private void labelArcHoldTTS_Click(object sender, EventArgs e)
        {
            if (sender is Label)
            {
                Label currObj = (Label)sender;
                ShowKeypad(new Point(386, 10), currObj.Text.Replace(" ", "").Replace("PSI", "").Replace("bar", ""), true);
                flKeypad1.UpdateChange = new Action<string>((s) =>
                {
                    if (uint.TryParse(s, out uint p))
                    {
                        if (p < 1000)
                        {
                            Host.VM.ArcHoldTTS = p;
                            ForceHostUpdate();
                        }
                    }
                });
            }
        }

        #endregion "Shared"
        #region "MultiTorch"

        private void pictureBoxMultiTorckSyncAll_Click(object sender, EventArgs e)
        {
        }
        #endregion "MultiTorch"

        /// <summary>
        /// Asks the VM to reload its charts.
        /// </summary>
        private void pictureBoxReloadCharts_Click(object sender, EventArgs e)
        {
            Host.VM.ReloadCharts();
        }
    }
}
