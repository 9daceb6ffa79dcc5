/*
 * Sets position, size, font, colour, text and event handlers for the warning banner, network
 * terminal tab, system-flag indicators, status bar and torch telemetry panel, nesting each control
 * inside its parent panel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Net.Sockets;
using AxWMPLib;
using System.Reflection.Emit;

namespace SyveNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Every control field used here must already be constructed, or the first property
        /// assignment on it throws a NullReferenceException.
        /// </summary>
        private void InitializeComponentPart5()
        {
            this.labelWarningL1.Size = new System.Drawing.Size(335, 21);
            this.labelWarningL1.TabIndex = 2;
            this.labelWarningL1.Text = "Remove primary power from the Finline system.";

            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(114)))), ((int)(((byte)(0)))));
            this.label1.Font = new System.Drawing.Font("Franklin Gothic Medium", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(158, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(248, 66);
            this.label1.TabIndex = 1;
            this.label1.Text = "WARNING";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.pictureBoxSeeManual.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(114)))), ((int)(((byte)(0)))));
            this.pictureBoxSeeManual.BackgroundImage = FlpResource.seemanual;
            this.pictureBoxSeeManual.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxSeeManual.Location = new System.Drawing.Point(13, 18);
            this.pictureBoxSeeManual.Name = "pictureBoxSeeManual";
            this.pictureBoxSeeManual.Size = new System.Drawing.Size(145, 66);
            this.pictureBoxSeeManual.TabIndex = 0;
            this.pictureBoxSeeManual.TabStop = false;

            this.tabPageBovineGrassNet.BackColor = System.Drawing.Color.Black;
            this.tabPageBovineGrassNet.Controls.Add(this.buttonBovineLog);
            this.tabPageBovineGrassNet.Controls.Add(this.label8);
            this.tabPageBovineGrassNet.Controls.Add(this.buttonBovineQuit);
            this.tabPageBovineGrassNet.Controls.Add(this.buttonBovineConnect);
            this.tabPageBovineGrassNet.Controls.Add(this.label7);
            this.tabPageBovineGrassNet.Controls.Add(this.textBoxIP);
            this.tabPageBovineGrassNet.Controls.Add(this.label6);
            this.tabPageBovineGrassNet.Controls.Add(this.buttonBovineSend);
            this.tabPageBovineGrassNet.Controls.Add(this.textBoxBovineCommand);
            this.tabPageBovineGrassNet.Controls.Add(this.textBoxBovineTerminal);
            this.tabPageBovineGrassNet.Location = new System.Drawing.Point(4, 5);
            this.tabPageBovineGrassNet.Name = "tabPageBovineGrassNet";
            this.tabPageBovineGrassNet.Size = new System.Drawing.Size(768, 497);
            this.tabPageBovineGrassNet.TabIndex = 9;
            this.tabPageBovineGrassNet.Text = "tabPage1";
            // 
            // buttonBovineLog
            // 
            this.buttonBovineLog.BackColor = System.Drawing.Color.Black;
            this.buttonBovineLog.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBovineLog.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonBovineLog.Location = new System.Drawing.Point(671, 144);
            this.buttonBovineLog.Name = "buttonBovineLog";
            this.buttonBovineLog.Size = new System.Drawing.Size(91, 62);
            this.buttonBovineLog.TabIndex = 9;
            this.buttonBovineLog.Text = "Log Terminal";
            this.buttonBovineLog.UseVisualStyleBackColor = false;
            this.buttonBovineLog.Click += new System.EventHandler(this.buttonBovineLog_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label8.Location = new System.Drawing.Point(13, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(130, 21);
            this.label8.TabIndex = 8;
            this.label8.Text = "Terminal Window";
            // 
            // buttonBovineQuit
            // 
            this.buttonBovineQuit.BackColor = System.Drawing.Color.Black;
            this.buttonBovineQuit.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBovineQuit.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonBovineQuit.Location = new System.Drawing.Point(671, 76);
            this.buttonBovineQuit.Name = "buttonBovineQuit";
            this.buttonBovineQuit.Size = new System.Drawing.Size(91, 62);
            this.buttonBovineQuit.TabIndex = 7;
            this.buttonBovineQuit.Text = "Quit";
            this.buttonBovineQuit.UseVisualStyleBackColor = false;
            this.buttonBovineQuit.Click += new System.EventHandler(this.buttonBovineQuit_Click);
            // 
            // buttonBovineConnect
            // 
            this.buttonBovineConnect.BackColor = System.Drawing.Color.Black;
            this.buttonBovineConnect.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBovineConnect.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonBovineConnect.Location = new System.Drawing.Point(671, 8);
            this.buttonBovineConnect.Name = "buttonBovineConnect";
            this.buttonBovineConnect.Size = new System.Drawing.Size(91, 62);
            this.buttonBovineConnect.TabIndex = 6;
            this.buttonBovineConnect.Text = "Connect";
            this.buttonBovineConnect.UseVisualStyleBackColor = false;
            this.buttonBovineConnect.Click += new System.EventHandler(this.buttonBovineConnect_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label7.Location = new System.Drawing.Point(383, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(87, 21);
            this.label7.TabIndex = 5;
            this.label7.Text = "IP Address:";
            // 
            // textBoxIP
            // 
            this.textBoxIP.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxIP.Location = new System.Drawing.Point(487, 8);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(181, 26);
            this.textBoxIP.TabIndex = 4;
            this.textBoxIP.Text = "192.168.90.12";
            this.textBoxIP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label6.Location = new System.Drawing.Point(13, 465);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(98, 21);
            this.label6.TabIndex = 3;
            this.label6.Text = "Command :  ";
            // 
            // buttonBovineSend
            // 
            this.buttonBovineSend.BackColor = System.Drawing.Color.Black;
            this.buttonBovineSend.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBovineSend.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonBovineSend.Location = new System.Drawing.Point(671, 428);
            this.buttonBovineSend.Name = "buttonBovineSend";
            this.buttonBovineSend.Size = new System.Drawing.Size(91, 62);
            this.buttonBovineSend.TabIndex = 2;
            this.buttonBovineSend.Text = "Send";
            this.buttonBovineSend.UseVisualStyleBackColor = false;
            this.buttonBovineSend.Click += new System.EventHandler(this.buttonBovineSend_Click);
            // 
            // textBoxBovineCommand
            // 
            this.textBoxBovineCommand.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBovineCommand.Location = new System.Drawing.Point(117, 464);
            this.textBoxBovineCommand.Name = "textBoxBovineCommand";
            this.textBoxBovineCommand.Size = new System.Drawing.Size(551, 26);
            this.textBoxBovineCommand.TabIndex = 1;
            this.textBoxBovineCommand.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBovineCommand_KeyDown);
            // 
            // textBoxBovineTerminal
            // 
            this.textBoxBovineTerminal.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBovineTerminal.Location = new System.Drawing.Point(11, 40);
            this.textBoxBovineTerminal.Multiline = true;
            this.textBoxBovineTerminal.Name = "textBoxBovineTerminal";
            this.textBoxBovineTerminal.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxBovineTerminal.Size = new System.Drawing.Size(657, 418);
            this.textBoxBovineTerminal.TabIndex = 0;
            this.textBoxBovineTerminal.WordWrap = false;

            this.panel18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel18.Controls.Add(this.pictureBoxB0_ApcHeartbeat);
            this.panel18.Controls.Add(this.panel23);
            this.panel18.Controls.Add(this.panel22);
            this.panel18.Controls.Add(this.panel21);
            this.panel18.Controls.Add(this.panel20);
            this.panel18.Controls.Add(this.label15_);
            this.panel18.Controls.Add(this.pictureBoxB0_PrePostFlow);
            this.panel18.Controls.Add(this.pictureBoxB0_MarkingPlasma);
            this.panel18.Controls.Add(this.pictureBoxIsoB0_IsolateArcStart);
            this.panel18.Controls.Add(this.label5_);
            this.panel18.Controls.Add(this.label1_);
            this.panel18.Controls.Add(this.pictureBoxB0_ArcStart);
            this.panel18.Controls.Add(this.pictureBoxB0_Heartbeat);
            this.panel18.Controls.Add(this.label13_);
            this.panel18.Controls.Add(this.pictureBoxB0_TransferArc);
            this.panel18.Controls.Add(this.pictureBoxB0_CuttingShield);
            this.panel18.Controls.Add(this.label14_);
            this.panel18.Controls.Add(this.pictureBoxB0_PowerOn);
            this.panel18.Controls.Add(this.pictureBoxB0_MarkingShied);
            this.panel18.Controls.Add(this.pictureBoxB0_Vent);
            this.panel18.Controls.Add(this.pictureBoxB0_CtpEnbled);
            this.panel18.Controls.Add(this.pictureBoxB0_CTPOut);
            this.panel18.Controls.Add(this.pictureBoxB0_HSFault);
            this.panel18.Controls.Add(this.pictureBoxB0_485Termination);
            this.panel18.Controls.Add(this.pictureBoxB0_PlasmaStart);
            this.panel18.Controls.Add(this.pictureBoxB0_CtpIn);
            this.panel18.Controls.Add(this.label100);
            this.panel18.Controls.Add(this.label12_);
            this.panel18.Controls.Add(this.label11_);
            this.panel18.Controls.Add(this.label10_);
            this.panel18.Controls.Add(this.label9_);
            this.panel18.Controls.Add(this.label8_);
            this.panel18.Controls.Add(this.label7_);
            this.panel18.Controls.Add(this.label6_);
            this.panel18.Controls.Add(this.label4_);
            this.panel18.Controls.Add(this.label3_);
            this.panel18.Controls.Add(this.label2_);
            this.panel18.Controls.Add(this.label0_);
            this.panel18.Controls.Add(this.labelSystemFlags);
            this.panel18.Location = new System.Drawing.Point(569, 10);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(157, 481);
            this.panel18.TabIndex = 106;

            // 
            // pictureBoxB0_ApcHeartbeat
            // 
            this.pictureBoxB0_ApcHeartbeat.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_ApcHeartbeat.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_ApcHeartbeat.Location = new System.Drawing.Point(86, 55);
            this.pictureBoxB0_ApcHeartbeat.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_ApcHeartbeat.Name = "pictureBoxB0_ApcHeartbeat";
            this.pictureBoxB0_ApcHeartbeat.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_ApcHeartbeat.TabIndex = 143;
            this.pictureBoxB0_ApcHeartbeat.TabStop = false;
            this.pictureBoxB0_ApcHeartbeat.Tag = "";
            this.pictureBoxB0_ApcHeartbeat.Visible = false;
            // 
            // panel23
            // 
            this.panel23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel23.Location = new System.Drawing.Point(12, 110);
            this.panel23.Name = "panel23";
            this.panel23.Size = new System.Drawing.Size(140, 2);
            this.panel23.TabIndex = 142;
            // 
            // panel22
            // 
            this.panel22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel22.Location = new System.Drawing.Point(7, 331);
            this.panel22.Name = "panel22";
            this.panel22.Size = new System.Drawing.Size(140, 2);
            this.panel22.TabIndex = 142;
            // 
            // panel21
            // 
            this.panel21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel21.Location = new System.Drawing.Point(7, 275);
            this.panel21.Name = "panel21";
            this.panel21.Size = new System.Drawing.Size(140, 2);
            this.panel21.TabIndex = 141;
            // 
            // panel20
            // 
            this.panel20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel20.Location = new System.Drawing.Point(7, 193);
            this.panel20.Name = "panel20";
            this.panel20.Size = new System.Drawing.Size(140, 2);
            this.panel20.TabIndex = 140;
            // 
            // label15_
            // 
            this.label15_.AutoSize = true;
            this.label15_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label15_.Location = new System.Drawing.Point(11, 173);
            this.label15_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15_.Name = "label15_";
            this.label15_.Size = new System.Drawing.Size(71, 17);
            this.label15_.TabIndex = 139;
            this.label15_.Text = "Isolate ASC";
            // 
            // pictureBoxB0_PrePostFlow
            // 
            this.pictureBoxB0_PrePostFlow.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_PrePostFlow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_PrePostFlow.Location = new System.Drawing.Point(117, 444);
            this.pictureBoxB0_PrePostFlow.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_PrePostFlow.Name = "pictureBoxB0_PrePostFlow";
            this.pictureBoxB0_PrePostFlow.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_PrePostFlow.TabIndex = 135;
            this.pictureBoxB0_PrePostFlow.TabStop = false;
            this.pictureBoxB0_PrePostFlow.Tag = "";
            // 
            // pictureBoxB0_MarkingPlasma
            // 
            this.pictureBoxB0_MarkingPlasma.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_MarkingPlasma.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_MarkingPlasma.Location = new System.Drawing.Point(117, 416);
            this.pictureBoxB0_MarkingPlasma.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_MarkingPlasma.Name = "pictureBoxB0_MarkingPlasma";
            this.pictureBoxB0_MarkingPlasma.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_MarkingPlasma.TabIndex = 134;
            this.pictureBoxB0_MarkingPlasma.TabStop = false;
            this.pictureBoxB0_MarkingPlasma.Tag = "";
            // 
            // pictureBoxIsoB0_IsolateArcStart
            // 
            this.pictureBoxIsoB0_IsolateArcStart.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxIsoB0_IsolateArcStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxIsoB0_IsolateArcStart.Location = new System.Drawing.Point(117, 166);
            this.pictureBoxIsoB0_IsolateArcStart.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxIsoB0_IsolateArcStart.Name = "pictureBoxIsoB0_IsolateArcStart";
            this.pictureBoxIsoB0_IsolateArcStart.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxIsoB0_IsolateArcStart.TabIndex = 138;
            this.pictureBoxIsoB0_IsolateArcStart.TabStop = false;
            this.pictureBoxIsoB0_IsolateArcStart.Tag = "";
            // 
            // label5_
            // 
            this.label5_.AutoSize = true;
            this.label5_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label5_.Location = new System.Drawing.Point(11, 62);
            this.label5_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5_.Name = "label5_";
            this.label5_.Size = new System.Drawing.Size(63, 17);
            this.label5_.TabIndex = 112;
            this.label5_.Text = "Heartbeat";
            // 
            // label1_
            // 
            this.label1_.AutoSize = true;
            this.label1_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label1_.Location = new System.Drawing.Point(11, 34);
            this.label1_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1_.Name = "label1_";
            this.label1_.Size = new System.Drawing.Size(61, 17);
            this.label1_.TabIndex = 108;
            this.label1_.Text = "Power On";
            // 
            // pictureBoxB0_ArcStart
            // 
            this.pictureBoxB0_ArcStart.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_ArcStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_ArcStart.Location = new System.Drawing.Point(117, 138);
            this.pictureBoxB0_ArcStart.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_ArcStart.Name = "pictureBoxB0_ArcStart";
            this.pictureBoxB0_ArcStart.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_ArcStart.TabIndex = 137;
            this.pictureBoxB0_ArcStart.TabStop = false;
            this.pictureBoxB0_ArcStart.Tag = "";
            // 
            // pictureBoxB0_Heartbeat
            // 
            this.pictureBoxB0_Heartbeat.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_Heartbeat.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_Heartbeat.Location = new System.Drawing.Point(117, 55);
            this.pictureBoxB0_Heartbeat.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_Heartbeat.Name = "pictureBoxB0_Heartbeat";
            this.pictureBoxB0_Heartbeat.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_Heartbeat.TabIndex = 128;
            this.pictureBoxB0_Heartbeat.TabStop = false;
            this.pictureBoxB0_Heartbeat.Tag = "";
            // 
            // label13_
            // 
            this.label13_.AutoSize = true;
            this.label13_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label13_.Location = new System.Drawing.Point(11, 117);
            this.label13_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13_.Name = "label13_";
            this.label13_.Size = new System.Drawing.Size(74, 17);
            this.label13_.TabIndex = 120;
            this.label13_.Text = "Transfer Arc";
            // 
            // pictureBoxB0_TransferArc
            // 
            this.pictureBoxB0_TransferArc.BackgroundImage = FlpResource.inputoff;
            this.pictureBoxB0_TransferArc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_TransferArc.Location = new System.Drawing.Point(117, 110);
            this.pictureBoxB0_TransferArc.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_TransferArc.Name = "pictureBoxB0_TransferArc";
            this.pictureBoxB0_TransferArc.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_TransferArc.TabIndex = 136;
            this.pictureBoxB0_TransferArc.TabStop = false;
            this.pictureBoxB0_TransferArc.Tag = "";
            // 
            // pictureBoxB0_CuttingShield
            // 
            this.pictureBoxB0_CuttingShield.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_CuttingShield.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_CuttingShield.Location = new System.Drawing.Point(117, 388);
            this.pictureBoxB0_CuttingShield.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_CuttingShield.Name = "pictureBoxB0_CuttingShield";
            this.pictureBoxB0_CuttingShield.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_CuttingShield.TabIndex = 133;
            this.pictureBoxB0_CuttingShield.TabStop = false;
            this.pictureBoxB0_CuttingShield.Tag = "";
            // 
            // label14_
            // 
            this.label14_.AutoSize = true;
            this.label14_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label14_.Location = new System.Drawing.Point(11, 145);
            this.label14_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14_.Name = "label14_";
            this.label14_.Size = new System.Drawing.Size(72, 17);
            this.label14_.TabIndex = 121;
            this.label14_.Text = "Enable ASC";
            // 
            // pictureBoxB0_PowerOn
            // 
            this.pictureBoxB0_PowerOn.BackgroundImage = FlpResource.inputoff;
            this.pictureBoxB0_PowerOn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_PowerOn.Location = new System.Drawing.Point(117, 27);
            this.pictureBoxB0_PowerOn.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_PowerOn.Name = "pictureBoxB0_PowerOn";
            this.pictureBoxB0_PowerOn.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_PowerOn.TabIndex = 124;
            this.pictureBoxB0_PowerOn.TabStop = false;
            this.pictureBoxB0_PowerOn.Tag = "";
            // 
            // pictureBoxB0_MarkingShied
            // 
            this.pictureBoxB0_MarkingShied.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_MarkingShied.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_MarkingShied.Location = new System.Drawing.Point(117, 360);
            this.pictureBoxB0_MarkingShied.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_MarkingShied.Name = "pictureBoxB0_MarkingShied";
            this.pictureBoxB0_MarkingShied.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_MarkingShied.TabIndex = 132;
            this.pictureBoxB0_MarkingShied.TabStop = false;
            this.pictureBoxB0_MarkingShied.Tag = "";
            // 
            // pictureBoxB0_Vent
            // 
            this.pictureBoxB0_Vent.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_Vent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_Vent.Location = new System.Drawing.Point(117, 332);
            this.pictureBoxB0_Vent.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_Vent.Name = "pictureBoxB0_Vent";
            this.pictureBoxB0_Vent.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_Vent.TabIndex = 131;
            this.pictureBoxB0_Vent.TabStop = false;
            this.pictureBoxB0_Vent.Tag = "";
            // 
            // pictureBoxB0_CtpEnbled
            // 
            this.pictureBoxB0_CtpEnbled.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_CtpEnbled.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_CtpEnbled.Location = new System.Drawing.Point(117, 192);
            this.pictureBoxB0_CtpEnbled.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_CtpEnbled.Name = "pictureBoxB0_CtpEnbled";
            this.pictureBoxB0_CtpEnbled.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_CtpEnbled.TabIndex = 130;
            this.pictureBoxB0_CtpEnbled.TabStop = false;
            this.pictureBoxB0_CtpEnbled.Tag = "";
            // 
            // pictureBoxB0_CTPOut
            // 
            this.pictureBoxB0_CTPOut.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_CTPOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_CTPOut.Location = new System.Drawing.Point(117, 248);
            this.pictureBoxB0_CTPOut.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_CTPOut.Name = "pictureBoxB0_CTPOut";
            this.pictureBoxB0_CTPOut.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_CTPOut.TabIndex = 129;
            this.pictureBoxB0_CTPOut.TabStop = false;
            this.pictureBoxB0_CTPOut.Tag = "";
            // 
            // pictureBoxB0_HSFault
            // 
            this.pictureBoxB0_HSFault.BackgroundImage = FlpResource.inputoff;
            this.pictureBoxB0_HSFault.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_HSFault.Location = new System.Drawing.Point(117, 304);
            this.pictureBoxB0_HSFault.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_HSFault.Name = "pictureBoxB0_HSFault";
            this.pictureBoxB0_HSFault.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_HSFault.TabIndex = 127;
            this.pictureBoxB0_HSFault.TabStop = false;
            this.pictureBoxB0_HSFault.Tag = "";
            // 
            // pictureBoxB0_485Termination
            // 
            this.pictureBoxB0_485Termination.BackgroundImage = FlpResource.inputoff;
            this.pictureBoxB0_485Termination.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_485Termination.Location = new System.Drawing.Point(117, 276);
            this.pictureBoxB0_485Termination.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_485Termination.Name = "pictureBoxB0_485Termination";
            this.pictureBoxB0_485Termination.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_485Termination.TabIndex = 126;
            this.pictureBoxB0_485Termination.TabStop = false;
            this.pictureBoxB0_485Termination.Tag = "";
            // 
            // pictureBoxB0_PlasmaStart
            // 
            this.pictureBoxB0_PlasmaStart.BackgroundImage = FlpResource.outputoff;
            this.pictureBoxB0_PlasmaStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_PlasmaStart.Location = new System.Drawing.Point(117, 83);
            this.pictureBoxB0_PlasmaStart.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_PlasmaStart.Name = "pictureBoxB0_PlasmaStart";
            this.pictureBoxB0_PlasmaStart.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_PlasmaStart.TabIndex = 125;
            this.pictureBoxB0_PlasmaStart.TabStop = false;
            this.pictureBoxB0_PlasmaStart.Tag = "";
            // 
            // pictureBoxB0_CtpIn
            // 
            this.pictureBoxB0_CtpIn.BackgroundImage = FlpResource.inputoff;
            this.pictureBoxB0_CtpIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxB0_CtpIn.Location = new System.Drawing.Point(117, 220);
            this.pictureBoxB0_CtpIn.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxB0_CtpIn.Name = "pictureBoxB0_CtpIn";
            this.pictureBoxB0_CtpIn.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxB0_CtpIn.TabIndex = 123;
            this.pictureBoxB0_CtpIn.TabStop = false;
            this.pictureBoxB0_CtpIn.Tag = "";
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label100.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label100.Location = new System.Drawing.Point(9, 453);
            this.label100.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(0, 17);
            this.label100.TabIndex = 122;
            // 
            // label12_
            // 
            this.label12_.AutoSize = true;
            this.label12_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label12_.Location = new System.Drawing.Point(11, 451);
            this.label12_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12_.Name = "label12_";
            this.label12_.Size = new System.Drawing.Size(81, 17);
            this.label12_.TabIndex = 119;
            this.label12_.Text = "Pre/Postflow";
            // 
            // label11_
            // 
            this.label11_.AutoSize = true;
            this.label11_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label11_.Location = new System.Drawing.Point(11, 423);
            this.label11_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11_.Name = "label11_";
            this.label11_.Size = new System.Drawing.Size(98, 17);
            this.label11_.TabIndex = 118;
            this.label11_.Text = "Marking Plasma";
            // 
            // label10_
            // 
            this.label10_.AutoSize = true;
            this.label10_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label10_.Location = new System.Drawing.Point(11, 395);
            this.label10_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10_.Name = "label10_";
            this.label10_.Size = new System.Drawing.Size(85, 17);
            this.label10_.TabIndex = 117;
            this.label10_.Text = "Cutting Shield";
            // 
            // label9_
            // 
            this.label9_.AutoSize = true;
            this.label9_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label9_.Location = new System.Drawing.Point(11, 367);
            this.label9_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9_.Name = "label9_";
            this.label9_.Size = new System.Drawing.Size(90, 17);
            this.label9_.TabIndex = 116;
            this.label9_.Text = "Marking Shield";
            // 
            // label8_
            // 
            this.label8_.AutoSize = true;
            this.label8_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label8_.Location = new System.Drawing.Point(11, 339);
            this.label8_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8_.Name = "label8_";
            this.label8_.Size = new System.Drawing.Size(33, 17);
            this.label8_.TabIndex = 115;
            this.label8_.Text = "Vent";
            // 
            // label7_
            // 
            this.label7_.AutoSize = true;
            this.label7_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label7_.Location = new System.Drawing.Point(11, 199);
            this.label7_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7_.Name = "label7_";
            this.label7_.Size = new System.Drawing.Size(78, 17);
            this.label7_.TabIndex = 114;
            this.label7_.Text = "CTP Enabled";
            // 
            // label6_
            // 
            this.label6_.AutoSize = true;
            this.label6_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label6_.Location = new System.Drawing.Point(11, 255);
            this.label6_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6_.Name = "label6_";
            this.label6_.Size = new System.Drawing.Size(52, 17);
            this.label6_.TabIndex = 113;
            this.label6_.Text = "CTP Out";
            // 
            // label4_
            // 
            this.label4_.AutoSize = true;
            this.label4_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label4_.Location = new System.Drawing.Point(11, 311);
            this.label4_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4_.Name = "label4_";
            this.label4_.Size = new System.Drawing.Size(70, 17);
            this.label4_.TabIndex = 111;
            this.label4_.Text = "D-Out Fault";
            // 
            // label3_
            // 
            this.label3_.AutoSize = true;
            this.label3_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label3_.Location = new System.Drawing.Point(11, 90);
            this.label3_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3_.Name = "label3_";
            this.label3_.Size = new System.Drawing.Size(61, 17);
            this.label3_.TabIndex = 110;
            this.label3_.Text = "CNC Start";
            // 
            // label2_
            // 
            this.label2_.AutoSize = true;
            this.label2_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label2_.Location = new System.Drawing.Point(11, 283);
            this.label2_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2_.Name = "label2_";
            this.label2_.Size = new System.Drawing.Size(101, 17);
            this.label2_.TabIndex = 109;
            this.label2_.Text = "485 Termination";
            // 
            // label0_
            // 
            this.label0_.AutoSize = true;
            this.label0_.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label0_.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label0_.Location = new System.Drawing.Point(11, 227);
            this.label0_.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label0_.Name = "label0_";
            this.label0_.Size = new System.Drawing.Size(43, 17);
            this.label0_.TabIndex = 107;
            this.label0_.Text = "CTP In";
            // 
            // labelSystemFlags
            // 
            this.labelSystemFlags.AutoSize = true;
            this.labelSystemFlags.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSystemFlags.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelSystemFlags.Location = new System.Drawing.Point(5, 4);
            this.labelSystemFlags.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSystemFlags.Name = "labelSystemFlags";
            this.labelSystemFlags.Padding = new System.Windows.Forms.Padding(2);
            this.labelSystemFlags.Size = new System.Drawing.Size(85, 21);
            this.labelSystemFlags.TabIndex = 75;
            this.labelSystemFlags.Text = "System Flags";

            // 
            // buttonPurge
            // 
            this.buttonPurge.BackColor = System.Drawing.Color.Black;
            this.buttonPurge.Font = new System.Drawing.Font("Franklin Gothic Medium", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPurge.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonPurge.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPurge.Location = new System.Drawing.Point(3, 52);
            this.buttonPurge.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonPurge.Name = "buttonPurge";
            this.buttonPurge.Size = new System.Drawing.Size(186, 49);
            this.buttonPurge.TabIndex = 31;
            this.buttonPurge.Text = "Purge";
            this.buttonPurge.UseVisualStyleBackColor = false;
            this.buttonPurge.Click += new System.EventHandler(this.buttonPurge_Click);
            // 
            // labelCoolFlow
            // 
            this.labelCoolFlow.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCoolFlow.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCoolFlow.Location = new System.Drawing.Point(95, 88);
            this.labelCoolFlow.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCoolFlow.Name = "labelCoolFlow";
            this.labelCoolFlow.Size = new System.Drawing.Size(70, 15);
            this.labelCoolFlow.TabIndex = 67;
            this.labelCoolFlow.Text = "-0";
            this.labelCoolFlow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCoolTemp
            // 
            this.labelCoolTemp.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCoolTemp.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCoolTemp.Location = new System.Drawing.Point(110, 55);
            this.labelCoolTemp.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCoolTemp.Name = "labelCoolTemp";
            this.labelCoolTemp.Size = new System.Drawing.Size(51, 15);
            this.labelCoolTemp.TabIndex = 66;
            this.labelCoolTemp.Text = "-0";
            this.labelCoolTemp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelVoltageOutput
            // 
            this.labelVoltageOutput.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVoltageOutput.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelVoltageOutput.Location = new System.Drawing.Point(110, 83);
            this.labelVoltageOutput.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelVoltageOutput.Name = "labelVoltageOutput";
            this.labelVoltageOutput.Size = new System.Drawing.Size(55, 15);
            this.labelVoltageOutput.TabIndex = 63;
            this.labelVoltageOutput.Text = "-0";
            this.labelVoltageOutput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCurrentOuput
            // 
            this.labelCurrentOuput.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentOuput.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCurrentOuput.Location = new System.Drawing.Point(110, 50);
            this.labelCurrentOuput.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCurrentOuput.Name = "labelCurrentOuput";
            this.labelCurrentOuput.Size = new System.Drawing.Size(55, 15);
            this.labelCurrentOuput.TabIndex = 62;
            this.labelCurrentOuput.Text = "-0";
            this.labelCurrentOuput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStatusFlow
            // 
            this.labelStatusFlow.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusFlow.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusFlow.Location = new System.Drawing.Point(1, 85);
            this.labelStatusFlow.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStatusFlow.Name = "labelStatusFlow";
            this.labelStatusFlow.Size = new System.Drawing.Size(92, 20);
            this.labelStatusFlow.TabIndex = 50;
            this.labelStatusFlow.Text = "Flow";
            this.labelStatusFlow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStatusTEmp
            // 
            this.labelStatusTEmp.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusTEmp.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusTEmp.Location = new System.Drawing.Point(1, 52);
            this.labelStatusTEmp.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStatusTEmp.Name = "labelStatusTEmp";
            this.labelStatusTEmp.Size = new System.Drawing.Size(109, 20);
            this.labelStatusTEmp.TabIndex = 47;
            this.labelStatusTEmp.Text = "Temperature";
            this.labelStatusTEmp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStatusVoltage
            // 
            this.labelStatusVoltage.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusVoltage.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusVoltage.Location = new System.Drawing.Point(8, 80);
            this.labelStatusVoltage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStatusVoltage.Name = "labelStatusVoltage";
            this.labelStatusVoltage.Size = new System.Drawing.Size(92, 20);
            this.labelStatusVoltage.TabIndex = 45;
            this.labelStatusVoltage.Text = "Voltage";
            this.labelStatusVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStatusCurrent
            // 
            this.labelStatusCurrent.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusCurrent.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusCurrent.Location = new System.Drawing.Point(8, 47);
            this.labelStatusCurrent.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStatusCurrent.Name = "labelStatusCurrent";
            this.labelStatusCurrent.Size = new System.Drawing.Size(92, 20);
            this.labelStatusCurrent.TabIndex = 43;
            this.labelStatusCurrent.Text = "Current";
            this.labelStatusCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStatusCurrent.UseCompatibleTextRendering = true;
            // 
            // buttonSelect
            // 
            this.buttonSelect.BackColor = System.Drawing.Color.Black;
            this.buttonSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSelect.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSelect.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonSelect.Location = new System.Drawing.Point(12, 545);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(178, 50);
            this.buttonSelect.TabIndex = 1;
            this.buttonSelect.Text = "Plasma Setup";
            this.buttonSelect.UseVisualStyleBackColor = false;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // buttonDiagnose
            // 
            this.buttonDiagnose.BackColor = System.Drawing.Color.Black;
            this.buttonDiagnose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDiagnose.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDiagnose.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonDiagnose.Location = new System.Drawing.Point(165, 445);
            this.buttonDiagnose.Name = "buttonDiagnose";
            this.buttonDiagnose.Size = new System.Drawing.Size(178, 50);
            this.buttonDiagnose.TabIndex = 3;
            this.buttonDiagnose.Text = "Diagnostics";
            this.buttonDiagnose.UseVisualStyleBackColor = false;
            this.buttonDiagnose.Click += new System.EventHandler(this.buttonDiagnose_Click);
            // 
            // buttonSystemOff
            // 
            this.buttonSystemOff.BackColor = System.Drawing.Color.Black;
            this.buttonSystemOff.Enabled = false;
            this.buttonSystemOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSystemOff.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSystemOff.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonSystemOff.Location = new System.Drawing.Point(71, 445);
            this.buttonSystemOff.Name = "buttonSystemOff";
            this.buttonSystemOff.Size = new System.Drawing.Size(88, 50);
            this.buttonSystemOff.TabIndex = 5;
            this.buttonSystemOff.Text = "Off";
            this.buttonSystemOff.UseVisualStyleBackColor = false;
            this.buttonSystemOff.Visible = false;
            this.buttonSystemOff.Click += new System.EventHandler(this.buttonSystemOff_Click);
            // 
            // panelStatusBar
            // 
            this.panelStatusBar.BackColor = System.Drawing.Color.Red;
            this.panelStatusBar.Controls.Add(this.pictureBoxStatusProcess);
            this.panelStatusBar.Controls.Add(this.progressBarLongProcess);
            this.panelStatusBar.Controls.Add(this.panelProgressBarBorder);
            this.panelStatusBar.Controls.Add(this.labelStatusMessage);
            this.panelStatusBar.Controls.Add(this.pictureBoxDevModeWF);
            this.panelStatusBar.Controls.Add(this.pictureBoxDevMode);
            this.panelStatusBar.Controls.Add(this.labelStatus);
            this.panelStatusBar.Controls.Add(this.panel9);
            this.panelStatusBar.Location = new System.Drawing.Point(12, 514);
            this.panelStatusBar.Name = "panelStatusBar";
            this.panelStatusBar.Size = new System.Drawing.Size(776, 27);
            this.panelStatusBar.TabIndex = 11;
            this.panelStatusBar.Tag = "False";
            this.panelStatusBar.Click += new System.EventHandler(this.panelStatusBar_Click);
            // 
            // pictureBoxStatusProcess
            // 
            this.pictureBoxStatusProcess.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxStatusProcess.BackgroundImage = FlpResource.arc_on;
            this.pictureBoxStatusProcess.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxStatusProcess.Location = new System.Drawing.Point(728, 2);
            this.pictureBoxStatusProcess.Name = "pictureBoxStatusProcess";
            this.pictureBoxStatusProcess.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxStatusProcess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxStatusProcess.TabIndex = 96;
            this.pictureBoxStatusProcess.TabStop = false;
            // 
            // progressBarLongProcess
            // 
            this.progressBarLongProcess.BackColor = System.Drawing.Color.Black;
            this.progressBarLongProcess.ForeColor = System.Drawing.Color.Black;
            this.progressBarLongProcess.Location = new System.Drawing.Point(552, 6);
            this.progressBarLongProcess.Name = "progressBarLongProcess";
            this.progressBarLongProcess.Size = new System.Drawing.Size(100, 14);
            this.progressBarLongProcess.TabIndex = 79;
            this.progressBarLongProcess.Value = 50;
            this.progressBarLongProcess.Visible = false;
            this.progressBarLongProcess.Click += new System.EventHandler(this.panelStatusBar_Click);
            // 
            // panelProgressBarBorder
            // 
            this.panelProgressBarBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.panelProgressBarBorder.Location = new System.Drawing.Point(549, 3);
            this.panelProgressBarBorder.Name = "panelProgressBarBorder";
            this.panelProgressBarBorder.Size = new System.Drawing.Size(105, 20);
            this.panelProgressBarBorder.TabIndex = 94;
            this.panelProgressBarBorder.Visible = false;
            // 
            // labelStatusMessage
            // 
            this.labelStatusMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelStatusMessage.Font = new System.Drawing.Font("Franklin Gothic Medium", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusMessage.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusMessage.Location = new System.Drawing.Point(117, 3);
            this.labelStatusMessage.Name = "labelStatusMessage";
            this.labelStatusMessage.Size = new System.Drawing.Size(540, 20);
            this.labelStatusMessage.TabIndex = 93;
            this.labelStatusMessage.Text = "-0";
            this.labelStatusMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStatusMessage.Visible = false;
            this.labelStatusMessage.Click += new System.EventHandler(this.panelStatusBar_Click);
            // 
            // pictureBoxDevModeWF
            // 
            this.pictureBoxDevModeWF.BackgroundImage = FlpResource.devwf;
            this.pictureBoxDevModeWF.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxDevModeWF.Location = new System.Drawing.Point(656, 2);
            this.pictureBoxDevModeWF.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxDevModeWF.Name = "pictureBoxDevModeWF";
            this.pictureBoxDevModeWF.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxDevModeWF.TabIndex = 92;
            this.pictureBoxDevModeWF.TabStop = false;
            this.pictureBoxDevModeWF.Tag = "";
            this.pictureBoxDevModeWF.Visible = false;
            this.pictureBoxDevModeWF.Click += new System.EventHandler(this.panelStatusBar_Click);
            // 
            // pictureBoxDevMode
            // 
            this.pictureBoxDevMode.BackgroundImage = FlpResource.devmode;
            this.pictureBoxDevMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxDevMode.Location = new System.Drawing.Point(680, 2);
            this.pictureBoxDevMode.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxDevMode.Name = "pictureBoxDevMode";
            this.pictureBoxDevMode.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxDevMode.TabIndex = 90;
            this.pictureBoxDevMode.TabStop = false;
            this.pictureBoxDevMode.Tag = "";
            this.pictureBoxDevMode.Visible = false;
            this.pictureBoxDevMode.Click += new System.EventHandler(this.panelStatusBar_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatus.Location = new System.Drawing.Point(3, 3);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(117, 20);
            this.labelStatus.TabIndex = 4;
            this.labelStatus.Text = "Status";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStatus.Click += new System.EventHandler(this.panelStatusBar_Click);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel9.Controls.Add(this.panelTorchTetlemetry);
            this.panel9.Controls.Add(this.panel18);
            this.panel9.Controls.Add(this.buttonSystemOff);
            this.panel9.Controls.Add(this.panel7);
            this.panel9.Controls.Add(this.buttonReview);
            this.panel9.Controls.Add(this.panel10);
            this.panel9.Controls.Add(this.buttonDiagnose);
            this.panel9.Controls.Add(this.panel11);
            this.panel9.Controls.Add(this.panel12);
            this.panel9.Controls.Add(this.panel5);
            this.panel9.Controls.Add(this.panelSpecialAlert);
            this.panel9.ForeColor = System.Drawing.Color.Black;
            this.panel9.Location = new System.Drawing.Point(17, 26);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(739, 513);
            this.panel9.TabIndex = 79;

            // 
            // panelTorchTetlemetry
            // 
            this.panelTorchTetlemetry.Controls.Add(this.labelTorchTemp);
            this.panelTorchTetlemetry.Controls.Add(this.label28);
            this.panelTorchTetlemetry.Controls.Add(this.label26);
            this.panelTorchTetlemetry.Controls.Add(this.pictureBoxTorchCollision);
            this.panelTorchTetlemetry.Controls.Add(this.labelTorchGyroZ);
            this.panelTorchTetlemetry.Controls.Add(this.labelTorchGyroY);
            this.panelTorchTetlemetry.Controls.Add(this.labelTorchGyroX);
            this.panelTorchTetlemetry.Controls.Add(this.labelTorchAccloZ);
            this.panelTorchTetlemetry.Controls.Add(this.labelTorchAccloY);
            this.panelTorchTetlemetry.Controls.Add(this.labelTorchAccloX);
            this.panelTorchTetlemetry.Controls.Add(this.label18);
            this.panelTorchTetlemetry.Controls.Add(this.label17);
            this.panelTorchTetlemetry.Controls.Add(this.label16);
            this.panelTorchTetlemetry.Controls.Add(this.label10);
            this.panelTorchTetlemetry.Controls.Add(this.label9);
            this.panelTorchTetlemetry.Controls.Add(this.label5);
            this.panelTorchTetlemetry.Location = new System.Drawing.Point(213, 277);
            this.panelTorchTetlemetry.Name = "panelTorchTetlemetry";
            this.panelTorchTetlemetry.Size = new System.Drawing.Size(348, 154);
            this.panelTorchTetlemetry.TabIndex = 107;
            this.panelTorchTetlemetry.Visible = false;
            // 
            // labelTorchTemp
            // 
            this.labelTorchTemp.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTorchTemp.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelTorchTemp.Location = new System.Drawing.Point(137, 123);
            this.labelTorchTemp.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTorchTemp.Name = "labelTorchTemp";
            this.labelTorchTemp.Size = new System.Drawing.Size(85, 15);
            this.labelTorchTemp.TabIndex = 112;
            this.labelTorchTemp.Text = "-0";
            this.labelTorchTemp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label28.Location = new System.Drawing.Point(40, 122);
            this.label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(82, 17);
            this.label28.TabIndex = 111;
            this.label28.Text = "Temperature ";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label26.Location = new System.Drawing.Point(245, 122);
            this.label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(55, 17);
            this.label26.TabIndex = 110;
            this.label26.Text = "Collision";
            // 
            // pictureBoxTorchCollision
            // 
            this.pictureBoxTorchCollision.BackgroundImage = FlpResource.redled;
            this.pictureBoxTorchCollision.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxTorchCollision.Location = new System.Drawing.Point(307, 113);
            this.pictureBoxTorchCollision.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxTorchCollision.Name = "pictureBoxTorchCollision";
            this.pictureBoxTorchCollision.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxTorchCollision.TabIndex = 109;
            this.pictureBoxTorchCollision.TabStop = false;
            this.pictureBoxTorchCollision.Tag = "";
            // 
            // labelTorchGyroZ
            // 
            this.labelTorchGyroZ.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTorchGyroZ.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelTorchGyroZ.Location = new System.Drawing.Point(225, 87);
            this.labelTorchGyroZ.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTorchGyroZ.Name = "labelTorchGyroZ";
            this.labelTorchGyroZ.Size = new System.Drawing.Size(118, 17);
            this.labelTorchGyroZ.TabIndex = 108;
            this.labelTorchGyroZ.Text = "-0";
            this.labelTorchGyroZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTorchGyroY
            // 
            this.labelTorchGyroY.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTorchGyroY.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelTorchGyroY.Location = new System.Drawing.Point(225, 62);
            this.labelTorchGyroY.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTorchGyroY.Name = "labelTorchGyroY";
            this.labelTorchGyroY.Size = new System.Drawing.Size(118, 17);
            this.labelTorchGyroY.TabIndex = 107;
            this.labelTorchGyroY.Text = "-0";
            this.labelTorchGyroY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTorchGyroX
            // 
            this.labelTorchGyroX.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTorchGyroX.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelTorchGyroX.Location = new System.Drawing.Point(225, 37);
            this.labelTorchGyroX.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTorchGyroX.Name = "labelTorchGyroX";
            this.labelTorchGyroX.Size = new System.Drawing.Size(118, 17);
            this.labelTorchGyroX.TabIndex = 106;
            this.labelTorchGyroX.Text = "-0";
            this.labelTorchGyroX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTorchAccloZ
            // 
            this.labelTorchAccloZ.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTorchAccloZ.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelTorchAccloZ.Location = new System.Drawing.Point(107, 87);
            this.labelTorchAccloZ.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTorchAccloZ.Name = "labelTorchAccloZ";
            this.labelTorchAccloZ.Size = new System.Drawing.Size(118, 17);
            this.labelTorchAccloZ.TabIndex = 105;
            this.labelTorchAccloZ.Text = "-0";
            this.labelTorchAccloZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTorchAccloY
            // 
            this.labelTorchAccloY.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTorchAccloY.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelTorchAccloY.Location = new System.Drawing.Point(107, 62);
            this.labelTorchAccloY.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTorchAccloY.Name = "labelTorchAccloY";
            this.labelTorchAccloY.Size = new System.Drawing.Size(118, 17);
            this.labelTorchAccloY.TabIndex = 104;
            this.labelTorchAccloY.Text = "-0";
            this.labelTorchAccloY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTorchAccloX
            // 
            this.labelTorchAccloX.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTorchAccloX.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelTorchAccloX.Location = new System.Drawing.Point(107, 37);
            this.labelTorchAccloX.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTorchAccloX.Name = "labelTorchAccloX";
            this.labelTorchAccloX.Size = new System.Drawing.Size(118, 17);
            this.labelTorchAccloX.TabIndex = 103;
            this.labelTorchAccloX.Text = "-0";
            this.labelTorchAccloX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label18.Location = new System.Drawing.Point(249, 13);
            this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(89, 17);
            this.label18.TabIndex = 102;
            this.label18.Text = "Gyro (deg/sec)";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label17.Location = new System.Drawing.Point(104, 13);
            this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(118, 17);
            this.label17.TabIndex = 101;
            this.label17.Text = "Accelerometer (mg)";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label16.Location = new System.Drawing.Point(83, 87);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(15, 17);
            this.label16.TabIndex = 100;
            this.label16.Text = "Z";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label10.Location = new System.Drawing.Point(83, 62);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(15, 17);
            this.label10.TabIndex = 99;
            this.label10.Text = "Y";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label9.Location = new System.Drawing.Point(83, 37);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(15, 17);
        }
    }
}
