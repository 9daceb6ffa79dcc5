namespace SyveNia
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// TODO issue 10: this part continues where Part3 stops and ends where Part5 starts. So far it
		/// names the pages that tabGeneralSelect looks up by name, places the Configure page's
		/// consumable, units and marking gas panels and the Review page's two logs (controls that
		/// the chart and log handlers update through BeginInvoke, which needs them on the form). The
		/// rest of the Configure page, the Hidden, WMP and WarningWMP pages and the handler hookups
		/// that no part makes (these panels' clicks included) are its own issue.
		/// </summary>
		private void InitializeComponentPart4()
		{
			tabPageConfigure.BackColor = System.Drawing.Color.Black;
			tabPageConfigure.Controls.Add(panel13);
			tabPageConfigure.Controls.Add(panelUnits);
			tabPageConfigure.Controls.Add(panelConsumables);
			tabPageConfigure.Location = new System.Drawing.Point(4, 5);
			tabPageConfigure.Name = "tabPageConfigure";
			tabPageConfigure.Size = new System.Drawing.Size(768, 497);
			tabPageConfigure.TabIndex = 3;
			tabPageConfigure.Text = "Configure";
			panel13.BackColor = System.Drawing.Color.Black;
			panel13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel13.Controls.Add(labelMarkingSGasType);
			panel13.Controls.Add(labelMarkingPGasType);
			panel13.Controls.Add(labelMarkingGasType);
			panel13.Location = new System.Drawing.Point(10, 222);
			panel13.Name = "panel13";
			panel13.Size = new System.Drawing.Size(370, 100);
			panel13.TabIndex = 2;
			labelMarkingSGasType.Font = new System.Drawing.Font("Franklin Gothic Medium", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			labelMarkingSGasType.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelMarkingSGasType.Location = new System.Drawing.Point(9, 67);
			labelMarkingSGasType.Name = "labelMarkingSGasType";
			labelMarkingSGasType.Size = new System.Drawing.Size(316, 23);
			labelMarkingSGasType.TabIndex = 2;
			labelMarkingSGasType.Text = "Shield Gas";
			labelMarkingSGasType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			labelMarkingPGasType.Font = new System.Drawing.Font("Franklin Gothic Medium", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			labelMarkingPGasType.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelMarkingPGasType.Location = new System.Drawing.Point(9, 41);
			labelMarkingPGasType.Name = "labelMarkingPGasType";
			labelMarkingPGasType.Size = new System.Drawing.Size(316, 23);
			labelMarkingPGasType.TabIndex = 1;
			labelMarkingPGasType.Text = "Plasma Gas";
			labelMarkingPGasType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			labelMarkingGasType.Font = new System.Drawing.Font("Franklin Gothic Medium", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			labelMarkingGasType.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelMarkingGasType.Location = new System.Drawing.Point(3, 12);
			labelMarkingGasType.Name = "labelMarkingGasType";
			labelMarkingGasType.Size = new System.Drawing.Size(278, 23);
			labelMarkingGasType.TabIndex = 0;
			labelMarkingGasType.Text = "Marking Gases";
			panelUnits.BackColor = System.Drawing.Color.Black;
			panelUnits.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelUnits.Controls.Add(labelUnit);
			panelUnits.Controls.Add(labelUnits);
			panelUnits.Location = new System.Drawing.Point(10, 116);
			panelUnits.Name = "panelUnits";
			panelUnits.Size = new System.Drawing.Size(370, 100);
			panelUnits.TabIndex = 1;
			labelUnit.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelUnit.Location = new System.Drawing.Point(9, 49);
			labelUnit.Name = "labelUnit";
			labelUnit.Size = new System.Drawing.Size(316, 41);
			labelUnit.TabIndex = 1;
			labelUnit.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			labelUnits.Font = new System.Drawing.Font("Franklin Gothic Medium", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			labelUnits.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelUnits.Location = new System.Drawing.Point(3, 12);
			labelUnits.Name = "labelUnits";
			labelUnits.Size = new System.Drawing.Size(278, 23);
			labelUnits.TabIndex = 0;
			labelUnits.Text = "Units";
			panelConsumables.BackColor = System.Drawing.Color.Black;
			panelConsumables.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelConsumables.Controls.Add(labelConsumableLabelOnly);
			panelConsumables.Controls.Add(labelConsumable);
			panelConsumables.Location = new System.Drawing.Point(10, 10);
			panelConsumables.Name = "panelConsumables";
			panelConsumables.Size = new System.Drawing.Size(370, 100);
			panelConsumables.TabIndex = 0;
			labelConsumableLabelOnly.Font = new System.Drawing.Font("Franklin Gothic Medium", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			labelConsumableLabelOnly.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelConsumableLabelOnly.Location = new System.Drawing.Point(3, 12);
			labelConsumableLabelOnly.Name = "labelConsumableLabelOnly";
			labelConsumableLabelOnly.Size = new System.Drawing.Size(278, 23);
			labelConsumableLabelOnly.TabIndex = 0;
			labelConsumableLabelOnly.Text = "Consumables";
			labelConsumable.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelConsumable.Location = new System.Drawing.Point(9, 49);
			labelConsumable.Name = "labelConsumable";
			labelConsumable.Size = new System.Drawing.Size(316, 41);
			labelConsumable.TabIndex = 1;
			labelConsumable.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			tabPageReview.BackColor = System.Drawing.Color.Black;
			tabPageReview.Controls.Add(labelSystemEvents);
			tabPageReview.Controls.Add(ErrorLog);
			tabPageReview.Controls.Add(labelCommunicationEvents);
			tabPageReview.Controls.Add(textBoxEventLog);
			tabPageReview.Location = new System.Drawing.Point(4, 5);
			tabPageReview.Name = "tabPageReview";
			tabPageReview.Size = new System.Drawing.Size(768, 497);
			tabPageReview.TabIndex = 4;
			tabPageReview.Text = "Logs";
			labelSystemEvents.AutoSize = true;
			labelSystemEvents.Font = new System.Drawing.Font("Franklin Gothic Medium", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			labelSystemEvents.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelSystemEvents.Location = new System.Drawing.Point(7, 6);
			labelSystemEvents.Name = "labelSystemEvents";
			labelSystemEvents.Size = new System.Drawing.Size(105, 21);
			labelSystemEvents.TabIndex = 0;
			labelSystemEvents.Text = "System Events";
			ErrorLog.Font = new System.Drawing.Font("Courier New", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			ErrorLog.Location = new System.Drawing.Point(7, 30);
			ErrorLog.Multiline = true;
			ErrorLog.Name = "ErrorLog";
			ErrorLog.ReadOnly = true;
			ErrorLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			ErrorLog.Size = new System.Drawing.Size(754, 215);
			ErrorLog.TabIndex = 1;
			labelCommunicationEvents.AutoSize = true;
			labelCommunicationEvents.Font = new System.Drawing.Font("Franklin Gothic Medium", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			labelCommunicationEvents.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelCommunicationEvents.Location = new System.Drawing.Point(7, 251);
			labelCommunicationEvents.Name = "labelCommunicationEvents";
			labelCommunicationEvents.Size = new System.Drawing.Size(160, 21);
			labelCommunicationEvents.TabIndex = 2;
			labelCommunicationEvents.Text = "Communication Events";
			textBoxEventLog.Font = new System.Drawing.Font("Courier New", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			textBoxEventLog.Location = new System.Drawing.Point(7, 275);
			textBoxEventLog.Multiline = true;
			textBoxEventLog.Name = "textBoxEventLog";
			textBoxEventLog.ReadOnly = true;
			textBoxEventLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			textBoxEventLog.Size = new System.Drawing.Size(754, 215);
			textBoxEventLog.TabIndex = 3;
			tabPageHidden.Name = "tabPageHidden";
			tabPageWMP.Name = "tabPageWMP";
			tabPageWarningWMP.Name = "tabPageWarningWMP";
		}
	}
}
