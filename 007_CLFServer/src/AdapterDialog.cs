/*
 * Builds a fixed-size picker entirely in code. The list is filled once from
 * CLNetworkHelper.GetAllAdapters when the form is created, and OK, Enter and double-click all run
 * one handler. That handler stores the chosen name and closes only when an item is selected.
 * Cancel and Escape close through DialogResult.Cancel and leave Accepted false and
 * SelectedAdapterName empty.
 */
using GarlaZa;
using System;
using System.Windows.Forms;

namespace CLFServer
{
	/// <summary>
	/// Lists the adapters that are up (CLNetworkHelper.GetAllAdapters) for the server to listen on.
	/// Accepted is true only when OK is pressed with an adapter selected.
	/// </summary>
	public class AdapterDialog : Form
	{
		public bool Accepted { get; private set; } = false;
		public string SelectedAdapterName { get; private set; } = "";

		private ListBox listBoxAdapters = new ListBox();
		private Button buttonOK = new Button();
		private Button buttonCancel = new Button();

		public AdapterDialog()
		{
			listBoxAdapters.Location = new System.Drawing.Point(12, 12);
			listBoxAdapters.Size = new System.Drawing.Size(260, 160);
			// Filled once here, so adapters that come up later appear only in a new dialog.
			listBoxAdapters.Items.AddRange(new CLNetworkHelper().GetAllAdapters());
			// Double-clicking an entry accepts it exactly like OK.
			listBoxAdapters.DoubleClick += new EventHandler(buttonOK_Click);

			buttonOK.Location = new System.Drawing.Point(116, 184);
			buttonOK.Size = new System.Drawing.Size(75, 28);
			buttonOK.Text = "OK";
			buttonOK.Click += new EventHandler(buttonOK_Click);

			buttonCancel.Location = new System.Drawing.Point(197, 184);
			buttonCancel.Size = new System.Drawing.Size(75, 28);
			buttonCancel.Text = "Cancel";
			// Cancel closes the form through its DialogResult with no handler, so Accepted stays
			// false.
			buttonCancel.DialogResult = DialogResult.Cancel;

			// Enter presses OK and Escape presses Cancel.
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(284, 224);
			Controls.Add(listBoxAdapters);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Adapter";
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// With nothing selected the click does nothing and the dialog stays open.
			if (listBoxAdapters.SelectedItem != null)
			{
				SelectedAdapterName = (string)listBoxAdapters.SelectedItem;
				Accepted = true;
				Close();
			}
		}
	}
}
