using System;
using System.Drawing;
using System.Windows.Forms;

namespace FinelineKeypad
{
    /// <summary>
    /// On-screen number pad. The form sets UpdatedValue and UpdateChange and shows it; Enter hands
    /// the typed text to UpdateChange and hides the pad, Cancel only hides it.
    /// </summary>
    public class FLKeypad : UserControl
    {
        private Label labelValue = new Label();
        private Button buttonDecimal;
        /// <summary>
        /// True until the first key after UpdatedValue is set, so that key replaces the shown value.
        /// </summary>
        private bool freshValue = true;

        /// <summary>
        /// With Integers set the decimal point key is disabled.
        /// </summary>
        public bool Integers
        {
            get { return !buttonDecimal.Enabled; }
            set { buttonDecimal.Enabled = !value; }
        }

        public string UpdatedValue
        {
            get { return labelValue.Text; }
            set
            {
                labelValue.Text = value;
                freshValue = true;
            }
        }

        /// <summary>
        /// Called with the typed text when Enter is pressed.
        /// </summary>
        public Action<string> UpdateChange { get; set; }

        public FLKeypad()
        {
            string[] keys = new string[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", "-", "0", ".", "<", "Esc", "Ent" };

            labelValue.BackColor = Color.Black;
            labelValue.ForeColor = Color.WhiteSmoke;
            labelValue.TextAlign = ContentAlignment.MiddleRight;
            labelValue.Location = new Point(4, 4);
            labelValue.Name = "labelValue";
            labelValue.Size = new Size(131, 47);
            Controls.Add(labelValue);

            for (int i = 0; i < keys.Length; i++)
            {
                Button key = new Button();
                key.BackColor = Color.Black;
                key.ForeColor = Color.WhiteSmoke;
                key.Location = new Point(4 + (i % 3) * 44, 57 + (i / 3) * 64);
                key.Name = "buttonKey" + i;
                key.Size = new Size(43, 63);
                key.Text = keys[i];
                key.UseVisualStyleBackColor = false;
                key.Click += new EventHandler(KeyClick);
                Controls.Add(key);
                if (keys[i] == ".") buttonDecimal = key;
            }
        }

        private void KeyClick(object sender, EventArgs e)
        {
            string key = ((Button)sender).Text;
            switch (key)
            {
                case "Ent":
                    Visible = false;
                    UpdateChange?.Invoke(labelValue.Text);
                    break;
                case "Esc":
                    Visible = false;
                    break;
                case "<":
                    if (freshValue) labelValue.Text = "";
                    else if (labelValue.Text.Length > 0) labelValue.Text = labelValue.Text.Remove(labelValue.Text.Length - 1);
                    break;
                case "-":
                    // Toggles the sign of the shown value.
                    labelValue.Text = labelValue.Text.StartsWith("-") ? labelValue.Text.Substring(1) : "-" + labelValue.Text;
                    break;
                case ".":
                    if (freshValue) labelValue.Text = "0";
                    if (!labelValue.Text.Contains(".")) labelValue.Text += ".";
                    break;
                default:
                    if (freshValue) labelValue.Text = "";
                    labelValue.Text += key;
                    break;
            }
            freshValue = false;
        }
    }
}
