/*
 * Lays out the main tab pages, their panels, labels and click handlers.
 */
using SyveNia.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyveNia
{
    public partial class Form1 : Form
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            //
            // labelSystemInformation
            //
            Label labelSystemInformation = new System.Windows.Forms.Label();
            labelSystemInformation.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelSystemInformation.ForeColor = System.Drawing.Color.WhiteSmoke;
            labelSystemInformation.Location = new System.Drawing.Point(5, 5);
            labelSystemInformation.Name = "labelSystemInformation";
            labelSystemInformation.Size = new System.Drawing.Size(278, 23);
            labelSystemInformation.TabIndex = 19;
            labelSystemInformation.Text = "System Information";
            // 
            // tabControlMain
            // 
            this.tabControlMain.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControlMain.Controls.Add(this.tabPageSelect);
            this.tabControlMain.Controls.Add(this.tabPageView);
            this.tabControlMain.Controls.Add(this.tabPageDiagnose);
            this.tabControlMain.Controls.Add(this.tabPageConfigure);
            this.tabControlMain.Controls.Add(this.tabPageReview);
            this.tabControlMain.Controls.Add(this.tabPageHidden);
            this.tabControlMain.Controls.Add(this.tabPageWMP);
            this.tabControlMain.Controls.Add(this.tabPageWarningWMP);
            this.tabControlMain.Controls.Add(this.tabPageBovineGrassNet);

            this.tabControlMain.ItemSize = new System.Drawing.Size(0, 1);
            this.tabControlMain.Location = new System.Drawing.Point(12, 2);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(776, 506);
            this.tabControlMain.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControlMain.TabIndex = 1;
            // 
            // tabPageSelect
            // 
            this.tabPageSelect.BackColor = System.Drawing.Color.Black;
            this.tabPageSelect.Controls.Add(this.panelCurrent);
            this.tabPageSelect.Controls.Add(this.panelThicknesses);
            this.tabPageSelect.Controls.Add(this.panel3);
            this.tabPageSelect.Controls.Add(this.panel8);
            this.tabPageSelect.Controls.Add(this.panelMaterial);
            this.tabPageSelect.Controls.Add(this.panelSelection);
            this.tabPageSelect.Location = new System.Drawing.Point(4, 5);
            this.tabPageSelect.Name = "tabPageSelect";
            this.tabPageSelect.Size = new System.Drawing.Size(768, 497);
            this.tabPageSelect.TabIndex = 0;
            this.tabPageSelect.Text = "Materials";
            // 
            // panelCurrent
            // 
            this.panelCurrent.BackColor = System.Drawing.Color.Black;
            this.panelCurrent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCurrent.Controls.Add(this.labelCurrentUnits);
            this.panelCurrent.Controls.Add(this.pictureBoxCutQuality);
            this.panelCurrent.Controls.Add(this.labelSelectedCurrent);
            this.panelCurrent.Controls.Add(this.labelCurrent);
            this.panelCurrent.Location = new System.Drawing.Point(388, 388);
            this.panelCurrent.Name = "panelCurrent";
            this.panelCurrent.Size = new System.Drawing.Size(370, 100);
            this.panelCurrent.TabIndex = 8;
            this.panelCurrent.Click += new System.EventHandler(this.OperatorCurrentClick);
            // 
            // labelCurrentUnits
            // 
            this.labelCurrentUnits.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentUnits.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCurrentUnits.Location = new System.Drawing.Point(237, 11);
            this.labelCurrentUnits.Name = "labelCurrentUnits";
            this.labelCurrentUnits.Size = new System.Drawing.Size(91, 23);
            this.labelCurrentUnits.TabIndex = 7;
            this.labelCurrentUnits.Text = "Amps";
            this.labelCurrentUnits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelCurrentUnits.Click += new System.EventHandler(this.OperatorCurrentClick);
            // 
            // pictureBoxCutQuality
            // 
            this.pictureBoxCutQuality.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxCutQuality.BackgroundImage = FlpResource.quality;
            this.pictureBoxCutQuality.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxCutQuality.Location = new System.Drawing.Point(11, 47);
            this.pictureBoxCutQuality.Name = "pictureBoxCutQuality";
            this.pictureBoxCutQuality.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxCutQuality.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCutQuality.TabIndex = 78;
            this.pictureBoxCutQuality.TabStop = false;
            this.pictureBoxCutQuality.Visible = false;
            this.pictureBoxCutQuality.Click += new System.EventHandler(this.OperatorCurrentClick);
            // 
            // labelSelectedCurrent
            // 
            this.labelSelectedCurrent.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelSelectedCurrent.Location = new System.Drawing.Point(69, 46);
            this.labelSelectedCurrent.Name = "labelSelectedCurrent";
            this.labelSelectedCurrent.Size = new System.Drawing.Size(259, 41);
            this.labelSelectedCurrent.TabIndex = 6;
            this.labelSelectedCurrent.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.labelSelectedCurrent.Click += new System.EventHandler(this.OperatorCurrentClick);
            // 
            // labelCurrent
            // 
            this.labelCurrent.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrent.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCurrent.Location = new System.Drawing.Point(3, 12);
            this.labelCurrent.Name = "labelCurrent";
            this.labelCurrent.Size = new System.Drawing.Size(231, 23);
            this.labelCurrent.TabIndex = 5;
            this.labelCurrent.Text = "Current";
            this.labelCurrent.Click += new System.EventHandler(this.OperatorCurrentClick);
            // 
            // panelThicknesses
            // 
            this.panelThicknesses.BackColor = System.Drawing.Color.Black;
            this.panelThicknesses.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelThicknesses.Controls.Add(this.labelThicknessUnits);
            this.panelThicknesses.Controls.Add(this.labelSelectedThickness);
            this.panelThicknesses.Controls.Add(this.labelThickness);
            this.panelThicknesses.Location = new System.Drawing.Point(388, 280);
            this.panelThicknesses.Name = "panelThicknesses";
            this.panelThicknesses.Size = new System.Drawing.Size(370, 100);
            this.panelThicknesses.TabIndex = 8;
            this.panelThicknesses.Click += new System.EventHandler(this.OperatorThicknessClick);
            // 
            // labelThicknessUnits
            // 
            this.labelThicknessUnits.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThicknessUnits.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelThicknessUnits.Location = new System.Drawing.Point(241, 11);
            this.labelThicknessUnits.Name = "labelThicknessUnits";
            this.labelThicknessUnits.Size = new System.Drawing.Size(91, 23);
            this.labelThicknessUnits.TabIndex = 5;
            this.labelThicknessUnits.Text = "Units";
            this.labelThicknessUnits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelThicknessUnits.Click += new System.EventHandler(this.OperatorThicknessClick);
            // 
            // labelSelectedThickness
            // 
            this.labelSelectedThickness.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelSelectedThickness.Location = new System.Drawing.Point(7, 46);
            this.labelSelectedThickness.Name = "labelSelectedThickness";
            this.labelSelectedThickness.Size = new System.Drawing.Size(325, 41);
            this.labelSelectedThickness.TabIndex = 4;
            this.labelSelectedThickness.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.labelSelectedThickness.Click += new System.EventHandler(this.OperatorThicknessClick);
            // 
            // labelThickness
            // 
            this.labelThickness.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThickness.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelThickness.Location = new System.Drawing.Point(3, 12);
            this.labelThickness.Name = "labelThickness";
            this.labelThickness.Size = new System.Drawing.Size(208, 23);
            this.labelThickness.TabIndex = 4;
            this.labelThickness.Text = "Thickness";
            this.labelThickness.Click += new System.EventHandler(this.OperatorThicknessClick);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.pictureBox2);
            this.panel3.Controls.Add(this.labelOuterCap);
            this.panel3.Controls.Add(this.labelShieldCap);
            this.panel3.Controls.Add(this.labelRetainingCap);
            this.panel3.Controls.Add(this.labelNozzle);
            this.panel3.Controls.Add(this.labelElectrode);
            this.panel3.Controls.Add(this.labelSwirlRing);
            this.panel3.Controls.Add(this.labelElectrodePN);
            this.panel3.Controls.Add(this.labelSwirlRingPN);
            this.panel3.Controls.Add(this.labelRetainingCapPN);
            this.panel3.Controls.Add(this.labelNozzlePN);
            this.panel3.Controls.Add(this.labelShieldCapPN);
            this.panel3.Controls.Add(this.labelOuterCapPN);
            this.panel3.Controls.Add(this.label43);
            this.panel3.Controls.Add(this.pictureBoxLogo);
            this.panel3.Controls.Add(this.label25);
            this.panel3.Controls.Add(this.label27);
            this.panel3.Controls.Add(this.pictureBoxSwirlRingPartNumber);
            this.panel3.Controls.Add(this.pictureBoxElectrodePartNumber);
            this.panel3.Controls.Add(this.pictureBoxNozzlePartNumber);
            this.panel3.Controls.Add(this.pictureBoxRetainingCapPartNumber);
            this.panel3.Controls.Add(this.pictureBoxShieldCapPartNumber);
            this.panel3.Controls.Add(this.pictureBoxOuterCapPartNumber);
            this.panel3.Controls.Add(this.pictureBoxTorchStack);
            this.panel3.Location = new System.Drawing.Point(10, 8);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(749, 267);
            this.panel3.TabIndex = 11;
            //
            // pictureBox2
            //
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.BackgroundImage = FlpResource.paly;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox2.Location = new System.Drawing.Point(706, 196);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(35, 35);
            this.pictureBox2.TabIndex = 92;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBoxTorchStack_Click);
            //
            // labelOuterCap
            //
            this.labelOuterCap.BackColor = System.Drawing.Color.Black;
            this.labelOuterCap.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOuterCap.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelOuterCap.Location = new System.Drawing.Point(4, 239);
            this.labelOuterCap.MinimumSize = new System.Drawing.Size(90, 20);
            this.labelOuterCap.Name = "labelOuterCap";
            this.labelOuterCap.Size = new System.Drawing.Size(100, 20);
            this.labelOuterCap.TabIndex = 91;
            this.labelOuterCap.Text = "Outer Cap";
            this.labelOuterCap.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelShieldCap
            // 
            this.labelShieldCap.BackColor = System.Drawing.Color.Black;
            this.labelShieldCap.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelShieldCap.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelShieldCap.Location = new System.Drawing.Point(115, 239);
            this.labelShieldCap.MinimumSize = new System.Drawing.Size(90, 20);
            this.labelShieldCap.Name = "labelShieldCap";
            this.labelShieldCap.Size = new System.Drawing.Size(100, 20);
            this.labelShieldCap.TabIndex = 90;
            this.labelShieldCap.Text = "Shield Cap";
            this.labelShieldCap.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRetainingCap
            // 
            this.labelRetainingCap.BackColor = System.Drawing.Color.Black;
            this.labelRetainingCap.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRetainingCap.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelRetainingCap.Location = new System.Drawing.Point(218, 239);
            this.labelRetainingCap.MinimumSize = new System.Drawing.Size(90, 20);
            this.labelRetainingCap.Name = "labelRetainingCap";
            this.labelRetainingCap.Size = new System.Drawing.Size(126, 20);
            this.labelRetainingCap.TabIndex = 89;
            this.labelRetainingCap.Text = "Retaining Cap";
            this.labelRetainingCap.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelNozzle
            // 
            this.labelNozzle.BackColor = System.Drawing.Color.Black;
            this.labelNozzle.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNozzle.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelNozzle.Location = new System.Drawing.Point(366, 239);
            this.labelNozzle.MinimumSize = new System.Drawing.Size(50, 20);
            this.labelNozzle.Name = "labelNozzle";
            this.labelNozzle.Size = new System.Drawing.Size(89, 20);
            this.labelNozzle.TabIndex = 88;
            this.labelNozzle.Text = "Nozzle";
            this.labelNozzle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelElectrode
            // 
            this.labelElectrode.BackColor = System.Drawing.Color.Black;
            this.labelElectrode.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelElectrode.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelElectrode.Location = new System.Drawing.Point(610, 239);
            this.labelElectrode.MinimumSize = new System.Drawing.Size(90, 20);
            this.labelElectrode.Name = "labelElectrode";
            this.labelElectrode.Size = new System.Drawing.Size(100, 20);
            this.labelElectrode.TabIndex = 87;
            this.labelElectrode.Text = "Electrode";
            this.labelElectrode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSwirlRing
            // 
            this.labelSwirlRing.BackColor = System.Drawing.Color.Black;
            this.labelSwirlRing.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwirlRing.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelSwirlRing.Location = new System.Drawing.Point(477, 239);
            this.labelSwirlRing.MinimumSize = new System.Drawing.Size(90, 20);
            this.labelSwirlRing.Name = "labelSwirlRing";
            this.labelSwirlRing.Size = new System.Drawing.Size(100, 20);
            this.labelSwirlRing.TabIndex = 86;
            this.labelSwirlRing.Text = "Swirl Ring";
            this.labelSwirlRing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelElectrodePN
            // 
            this.labelElectrodePN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.labelElectrodePN.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelElectrodePN.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelElectrodePN.Location = new System.Drawing.Point(607, 95);
            this.labelElectrodePN.Name = "labelElectrodePN";
            this.labelElectrodePN.Size = new System.Drawing.Size(93, 23);
            this.labelElectrodePN.TabIndex = 17;
            this.labelElectrodePN.Text = "-0";
            this.labelElectrodePN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSwirlRingPN
            // 
            this.labelSwirlRingPN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.labelSwirlRingPN.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwirlRingPN.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelSwirlRingPN.Location = new System.Drawing.Point(477, 95);
            this.labelSwirlRingPN.Name = "labelSwirlRingPN";
            this.labelSwirlRingPN.Size = new System.Drawing.Size(93, 23);
            this.labelSwirlRingPN.TabIndex = 16;
            this.labelSwirlRingPN.Text = "-0";
            this.labelSwirlRingPN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRetainingCapPN
            // 
            this.labelRetainingCapPN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.labelRetainingCapPN.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRetainingCapPN.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelRetainingCapPN.Location = new System.Drawing.Point(236, 95);
            this.labelRetainingCapPN.Name = "labelRetainingCapPN";
            this.labelRetainingCapPN.Size = new System.Drawing.Size(93, 23);
            this.labelRetainingCapPN.TabIndex = 15;
            this.labelRetainingCapPN.Text = "-0";
            this.labelRetainingCapPN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelNozzlePN
            // 
            this.labelNozzlePN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.labelNozzlePN.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNozzlePN.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelNozzlePN.Location = new System.Drawing.Point(363, 95);
            this.labelNozzlePN.Name = "labelNozzlePN";
            this.labelNozzlePN.Size = new System.Drawing.Size(93, 23);
            this.labelNozzlePN.TabIndex = 14;
            this.labelNozzlePN.Text = "-0";
            this.labelNozzlePN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelShieldCapPN
            // 
            this.labelShieldCapPN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.labelShieldCapPN.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelShieldCapPN.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelShieldCapPN.Location = new System.Drawing.Point(124, 95);
            this.labelShieldCapPN.Name = "labelShieldCapPN";
            this.labelShieldCapPN.Size = new System.Drawing.Size(93, 23);
            this.labelShieldCapPN.TabIndex = 13;
            this.labelShieldCapPN.Text = "-0";
            this.labelShieldCapPN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOuterCapPN
            // 
            this.labelOuterCapPN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.labelOuterCapPN.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOuterCapPN.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelOuterCapPN.Location = new System.Drawing.Point(18, 95);
            this.labelOuterCapPN.Name = "labelOuterCapPN";
            this.labelOuterCapPN.Size = new System.Drawing.Size(93, 23);
            this.labelOuterCapPN.TabIndex = 19;
            this.labelOuterCapPN.Text = "-0";
            this.labelOuterCapPN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new System.Drawing.Font("Franklin Gothic Medium", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label43.Location = new System.Drawing.Point(7, 4);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(145, 41);
            this.label43.TabIndex = 21;
            this.label43.Text = "FineLine";
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLogo.BackgroundImage = FlpResource.logo;
            this.pictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxLogo.Location = new System.Drawing.Point(463, 2);
            this.pictureBoxLogo.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(280, 80);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabIndex = 20;
            this.pictureBoxLogo.TabStop = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label25.Location = new System.Drawing.Point(3, 2);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(87, 21);
            this.label25.TabIndex = 9;
            this.label25.Text = "Torch Parts";
            this.label25.Visible = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label27.Location = new System.Drawing.Point(-8, 120);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(0, 17);
            this.label27.TabIndex = 12;
            // 
            // pictureBoxSwirlRingPartNumber
            // 
            this.pictureBoxSwirlRingPartNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxSwirlRingPartNumber.BackgroundImage")));
            this.pictureBoxSwirlRingPartNumber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxSwirlRingPartNumber.Location = new System.Drawing.Point(473, 85);
            this.pictureBoxSwirlRingPartNumber.Name = "pictureBoxSwirlRingPartNumber";
            this.pictureBoxSwirlRingPartNumber.Size = new System.Drawing.Size(100, 50);
            this.pictureBoxSwirlRingPartNumber.TabIndex = 85;
            this.pictureBoxSwirlRingPartNumber.TabStop = false;
            // 
            // pictureBoxElectrodePartNumber
            // 
            this.pictureBoxElectrodePartNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxElectrodePartNumber.BackgroundImage")));
            this.pictureBoxElectrodePartNumber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxElectrodePartNumber.ErrorImage = null;
            this.pictureBoxElectrodePartNumber.InitialImage = null;
            this.pictureBoxElectrodePartNumber.Location = new System.Drawing.Point(604, 85);
            this.pictureBoxElectrodePartNumber.Name = "pictureBoxElectrodePartNumber";
            this.pictureBoxElectrodePartNumber.Size = new System.Drawing.Size(100, 50);
            this.pictureBoxElectrodePartNumber.TabIndex = 84;
            this.pictureBoxElectrodePartNumber.TabStop = false;
            // 
            // pictureBoxNozzlePartNumber
            // 
            this.pictureBoxNozzlePartNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxNozzlePartNumber.BackgroundImage")));
            this.pictureBoxNozzlePartNumber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxNozzlePartNumber.Location = new System.Drawing.Point(360, 85);
            this.pictureBoxNozzlePartNumber.Name = "pictureBoxNozzlePartNumber";
            this.pictureBoxNozzlePartNumber.Size = new System.Drawing.Size(100, 50);
            this.pictureBoxNozzlePartNumber.TabIndex = 83;
            this.pictureBoxNozzlePartNumber.TabStop = false;
            // 
            // pictureBoxRetainingCapPartNumber
            // 
            this.pictureBoxRetainingCapPartNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxRetainingCapPartNumber.BackgroundImage")));
            this.pictureBoxRetainingCapPartNumber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxRetainingCapPartNumber.Location = new System.Drawing.Point(232, 85);
            this.pictureBoxRetainingCapPartNumber.Name = "pictureBoxRetainingCapPartNumber";
            this.pictureBoxRetainingCapPartNumber.Size = new System.Drawing.Size(100, 50);
            this.pictureBoxRetainingCapPartNumber.TabIndex = 82;
            this.pictureBoxRetainingCapPartNumber.TabStop = false;
            // 
            // pictureBoxShieldCapPartNumber
            // 
            this.pictureBoxShieldCapPartNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxShieldCapPartNumber.BackgroundImage")));
            this.pictureBoxShieldCapPartNumber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxShieldCapPartNumber.Location = new System.Drawing.Point(120, 85);
            this.pictureBoxShieldCapPartNumber.Name = "pictureBoxShieldCapPartNumber";
            this.pictureBoxShieldCapPartNumber.Size = new System.Drawing.Size(100, 50);
            this.pictureBoxShieldCapPartNumber.TabIndex = 81;
            this.pictureBoxShieldCapPartNumber.TabStop = false;
            // 
            // pictureBoxOuterCapPartNumber
            // 
            this.pictureBoxOuterCapPartNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxOuterCapPartNumber.BackgroundImage")));
            this.pictureBoxOuterCapPartNumber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxOuterCapPartNumber.Location = new System.Drawing.Point(14, 85);
            this.pictureBoxOuterCapPartNumber.Name = "pictureBoxOuterCapPartNumber";
            this.pictureBoxOuterCapPartNumber.Size = new System.Drawing.Size(100, 50);
            this.pictureBoxOuterCapPartNumber.TabIndex = 80;
            this.pictureBoxOuterCapPartNumber.TabStop = false;
            // 
            // pictureBoxTorchStack
            // 
            this.pictureBoxTorchStack.BackColor = System.Drawing.Color.Black;
            this.pictureBoxTorchStack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxTorchStack.BackgroundImage")));
            this.pictureBoxTorchStack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxTorchStack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxTorchStack.Location = new System.Drawing.Point(4, 139);
            this.pictureBoxTorchStack.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxTorchStack.Name = "pictureBoxTorchStack";
            this.pictureBoxTorchStack.Size = new System.Drawing.Size(738, 93);
            this.pictureBoxTorchStack.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTorchStack.TabIndex = 11;
            this.pictureBoxTorchStack.TabStop = false;
            this.pictureBoxTorchStack.Click += new System.EventHandler(this.pictureBoxTorchStack_Click);
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.Black;
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.pictureBoxProcessCut);
            this.panel8.Controls.Add(this.pictureBoxProcessMark);
            this.panel8.Controls.Add(this.labelProcess);
            this.panel8.Controls.Add(this.pictureBoxProcessGrid);
            this.panel8.Location = new System.Drawing.Point(10, 281);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(370, 100);
            this.panel8.TabIndex = 8;
            // 
            // pictureBoxProcessCut
            // 
            this.pictureBoxProcessCut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.pictureBoxProcessCut.BackgroundImage = FlpResource.cut;
            this.pictureBoxProcessCut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxProcessCut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxProcessCut.Location = new System.Drawing.Point(86, 35);
            this.pictureBoxProcessCut.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxProcessCut.Name = "pictureBoxProcessCut";
            this.pictureBoxProcessCut.Size = new System.Drawing.Size(55, 55);
            this.pictureBoxProcessCut.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxProcessCut.TabIndex = 10;
            this.pictureBoxProcessCut.TabStop = false;
            this.pictureBoxProcessCut.Click += new System.EventHandler(this.ProcessCutClicked);
            // 
            // pictureBoxProcessMark
            // 
            this.pictureBoxProcessMark.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.pictureBoxProcessMark.BackgroundImage = FlpResource.mark;
            this.pictureBoxProcessMark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxProcessMark.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxProcessMark.Location = new System.Drawing.Point(174, 35);
            this.pictureBoxProcessMark.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxProcessMark.Name = "pictureBoxProcessMark";
            this.pictureBoxProcessMark.Size = new System.Drawing.Size(55, 55);
            this.pictureBoxProcessMark.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxProcessMark.TabIndex = 9;
            this.pictureBoxProcessMark.TabStop = false;
            this.pictureBoxProcessMark.Click += new System.EventHandler(this.ProcessMarkClicked);
            // 
            // labelProcess
            // 
            this.labelProcess.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProcess.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelProcess.Location = new System.Drawing.Point(3, 9);
            this.labelProcess.Name = "labelProcess";
            this.labelProcess.Size = new System.Drawing.Size(202, 23);
            this.labelProcess.TabIndex = 8;
            this.labelProcess.Text = "Process";
            // 
            // pictureBoxProcessGrid
            // 
            this.pictureBoxProcessGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.pictureBoxProcessGrid.BackgroundImage = FlpResource.grid;
            this.pictureBoxProcessGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxProcessGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxProcessGrid.Location = new System.Drawing.Point(262, 35);
            this.pictureBoxProcessGrid.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxProcessGrid.Name = "pictureBoxProcessGrid";
            this.pictureBoxProcessGrid.Size = new System.Drawing.Size(55, 55);
            this.pictureBoxProcessGrid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxProcessGrid.TabIndex = 0;
            this.pictureBoxProcessGrid.TabStop = false;
            this.pictureBoxProcessGrid.Click += new System.EventHandler(this.ProcessGridClicked);
            // 
            // panelMaterial
            // 
            this.panelMaterial.BackColor = System.Drawing.Color.Black;
            this.panelMaterial.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMaterial.Controls.Add(this.labelMaterial);
            this.panelMaterial.Controls.Add(this.labelSelectedMaterial);
            this.panelMaterial.Location = new System.Drawing.Point(10, 388);
            this.panelMaterial.Name = "panelMaterial";
            this.panelMaterial.Size = new System.Drawing.Size(370, 100);
            this.panelMaterial.TabIndex = 6;
            this.panelMaterial.Click += new System.EventHandler(this.OperatorMaterialClick);
            // 
            // labelMaterial
            // 
            this.labelMaterial.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaterial.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelMaterial.Location = new System.Drawing.Point(3, 12);
            this.labelMaterial.Name = "labelMaterial";
            this.labelMaterial.Size = new System.Drawing.Size(278, 23);
            this.labelMaterial.TabIndex = 3;
            this.labelMaterial.Text = "Material";
            this.labelMaterial.Click += new System.EventHandler(this.OperatorMaterialClick);
            // 
            // labelSelectedMaterial
            // 
            this.labelSelectedMaterial.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelSelectedMaterial.Location = new System.Drawing.Point(9, 49);
            this.labelSelectedMaterial.Name = "labelSelectedMaterial";
            this.labelSelectedMaterial.Size = new System.Drawing.Size(316, 41);
            this.labelSelectedMaterial.TabIndex = 1;
            this.labelSelectedMaterial.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.labelSelectedMaterial.Click += new System.EventHandler(this.OperatorMaterialClick);
            // 
            // panelSelection
            // 
            this.panelSelection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSelection.Controls.Add(this.buttonPageUp);
            this.panelSelection.Controls.Add(this.buttonPageDown);
            this.panelSelection.Controls.Add(this.labelSelectPanelHeader);
            this.panelSelection.Controls.Add(this.buttonCancelHideSelectList);
            this.panelSelection.Controls.Add(this.listViewCharts);
            this.panelSelection.Font = new System.Drawing.Font("Franklin Gothic Medium", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelSelection.Location = new System.Drawing.Point(1, 17);
            this.panelSelection.Name = "panelSelection";
            this.panelSelection.Size = new System.Drawing.Size(379, 470);
            this.panelSelection.TabIndex = 19;
            this.panelSelection.Visible = false;
            // 
            // buttonPageUp
            // 
            this.buttonPageUp.BackColor = System.Drawing.Color.Black;
            this.buttonPageUp.BackgroundImage = FlpResource.chevron_up;
            this.buttonPageUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonPageUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPageUp.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPageUp.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonPageUp.Location = new System.Drawing.Point(6, 424);
            this.buttonPageUp.Name = "buttonPageUp";
            this.buttonPageUp.Size = new System.Drawing.Size(171, 39);
            this.buttonPageUp.TabIndex = 25;
            this.buttonPageUp.UseVisualStyleBackColor = false;
            this.buttonPageUp.Click += new System.EventHandler(this.buttonPageUp_Click);
            // 
            // buttonPageDown
            // 
            this.buttonPageDown.BackColor = System.Drawing.Color.Black;
            this.buttonPageDown.BackgroundImage = FlpResource.chevron_down;
            this.buttonPageDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonPageDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPageDown.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPageDown.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonPageDown.Location = new System.Drawing.Point(198, 424);
            this.buttonPageDown.Name = "buttonPageDown";
            this.buttonPageDown.Size = new System.Drawing.Size(171, 39);
            this.buttonPageDown.TabIndex = 24;
            this.buttonPageDown.UseVisualStyleBackColor = false;
            this.buttonPageDown.Click += new System.EventHandler(this.buttonPageDown_Click);
            // 
            // labelSelectPanelHeader
            // 
            this.labelSelectPanelHeader.ForeColor = System.Drawing.Color.Red;
            this.labelSelectPanelHeader.Location = new System.Drawing.Point(6, 4);
            this.labelSelectPanelHeader.Name = "labelSelectPanelHeader";
            this.labelSelectPanelHeader.Size = new System.Drawing.Size(243, 41);
            this.labelSelectPanelHeader.TabIndex = 23;
            this.labelSelectPanelHeader.Text = "-0";
            this.labelSelectPanelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCancelHideSelectList
            // 
            this.buttonCancelHideSelectList.BackColor = System.Drawing.Color.Black;
            this.buttonCancelHideSelectList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancelHideSelectList.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancelHideSelectList.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancelHideSelectList.Location = new System.Drawing.Point(255, 4);
            this.buttonCancelHideSelectList.Name = "buttonCancelHideSelectList";
            this.buttonCancelHideSelectList.Size = new System.Drawing.Size(114, 39);
            this.buttonCancelHideSelectList.TabIndex = 22;
            this.buttonCancelHideSelectList.Text = "Cancel";
            this.buttonCancelHideSelectList.UseVisualStyleBackColor = false;
            this.buttonCancelHideSelectList.Click += new System.EventHandler(this.buttonCancelHideSelectList_Click);
            // 
            // listViewCharts
            // 
            this.listViewCharts.BackColor = System.Drawing.Color.Black;
            this.listViewCharts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewCharts.Font = new System.Drawing.Font("Franklin Gothic Medium", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewCharts.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.listViewCharts.FullRowSelect = true;
            this.listViewCharts.GridLines = true;
            this.listViewCharts.HideSelection = false;
            this.listViewCharts.Location = new System.Drawing.Point(6, 49);
            this.listViewCharts.Name = "listViewCharts";
            this.listViewCharts.Size = new System.Drawing.Size(363, 368);
            this.listViewCharts.TabIndex = 21;
            this.listViewCharts.UseCompatibleStateImageBehavior = false;
            this.listViewCharts.View = System.Windows.Forms.View.Details;
            this.listViewCharts.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListViewCharts_ColumnClick);
            // 
            // tabPageView
            // 
            this.tabPageView.BackColor = System.Drawing.Color.Black;
            this.tabPageView.Controls.Add(this.panel14);
            this.tabPageView.Controls.Add(this.panel6);
            this.tabPageView.Location = new System.Drawing.Point(4, 5);
            this.tabPageView.Name = "tabPageView";
            this.tabPageView.Size = new System.Drawing.Size(768, 497);
            this.tabPageView.TabIndex = 4;
            this.tabPageView.Text = "tabPage2";
            // 
            // panel14
            // 
            this.panel14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel14.Controls.Add(this.textBoxApcPalVersion);
            this.panel14.Controls.Add(this.textBoxApcSwVersion);
            this.panel14.Controls.Add(this.labelAPC);
            this.panel14.Controls.Add(this.textBoxApcType);
            this.panel14.Controls.Add(this.textBoxCutChartRevision);
            this.panel14.Controls.Add(this.labelCutChartRevision);
            this.panel14.Controls.Add(this.textBoxGcPalVersion);
            this.panel14.Controls.Add(labelSystemInformation);
            this.panel14.Controls.Add(this.textBoxHmiPalVersion);
            this.panel14.Controls.Add(this.textBoxGcSwVersion);
            this.panel14.Controls.Add(this.textBoxHmiSwVersion);
            this.panel14.Controls.Add(this.labelHMI);
            this.panel14.Controls.Add(this.textBoxPsPalVersion);
            this.panel14.Controls.Add(this.labelPALVersion);
            this.panel14.Controls.Add(this.labelPowerSupply);
            this.panel14.Controls.Add(this.labelVersion);
            this.panel14.Controls.Add(this.textBoxPsSwVErsion);
            this.panel14.Controls.Add(this.labelGasController);
            this.panel14.Controls.Add(this.textBoxHMIType);
            this.panel14.Controls.Add(this.textBoxGcType);
            this.panel14.Controls.Add(this.labelIDName);
            this.panel14.Controls.Add(this.textBoxPsType);
            this.panel14.Location = new System.Drawing.Point(9, 358);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(752, 132);
            this.panel14.TabIndex = 20;
            // 
            // textBoxApcPalVersion
            // 
            this.textBoxApcPalVersion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxApcPalVersion.Location = new System.Drawing.Point(643, 103);
            this.textBoxApcPalVersion.Name = "textBoxApcPalVersion";
            this.textBoxApcPalVersion.Size = new System.Drawing.Size(100, 22);
            this.textBoxApcPalVersion.TabIndex = 25;
            this.textBoxApcPalVersion.Visible = false;
            // 
            // textBoxApcSwVersion
            // 
            this.textBoxApcSwVersion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxApcSwVersion.Location = new System.Drawing.Point(536, 103);
            this.textBoxApcSwVersion.Name = "textBoxApcSwVersion";
            this.textBoxApcSwVersion.Size = new System.Drawing.Size(100, 22);
            this.textBoxApcSwVersion.TabIndex = 24;
            this.textBoxApcSwVersion.Visible = false;
            // 
            // labelAPC
            // 
            this.labelAPC.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAPC.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelAPC.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelAPC.Location = new System.Drawing.Point(254, 106);
            this.labelAPC.Name = "labelAPC";
            this.labelAPC.Size = new System.Drawing.Size(168, 17);
            this.labelAPC.TabIndex = 22;
            this.labelAPC.Text = "APC";
            this.labelAPC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelAPC.Visible = false;
            // 
            // textBoxApcType
            // 
            this.textBoxApcType.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxApcType.Location = new System.Drawing.Point(428, 103);
            this.textBoxApcType.Name = "textBoxApcType";
            this.textBoxApcType.Size = new System.Drawing.Size(100, 22);
            this.textBoxApcType.TabIndex = 23;
            this.textBoxApcType.Visible = false;
            // 
            // textBoxCutChartRevision
            // 
            this.textBoxCutChartRevision.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCutChartRevision.Location = new System.Drawing.Point(195, 25);
            this.textBoxCutChartRevision.Name = "textBoxCutChartRevision";
            this.textBoxCutChartRevision.Size = new System.Drawing.Size(50, 22);
            this.textBoxCutChartRevision.TabIndex = 21;
            // 
            // labelCutChartRevision
            // 
            this.labelCutChartRevision.AutoSize = true;
            this.labelCutChartRevision.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCutChartRevision.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCutChartRevision.Location = new System.Drawing.Point(6, 28);
            this.labelCutChartRevision.Name = "labelCutChartRevision";
            this.labelCutChartRevision.Size = new System.Drawing.Size(110, 17);
            this.labelCutChartRevision.TabIndex = 20;
            this.labelCutChartRevision.Text = "Cut Chart Revision";
            this.labelCutChartRevision.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxGcPalVersion
            // 
            this.textBoxGcPalVersion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxGcPalVersion.Location = new System.Drawing.Point(643, 77);
            this.textBoxGcPalVersion.Name = "textBoxGcPalVersion";
            this.textBoxGcPalVersion.Size = new System.Drawing.Size(100, 22);
            this.textBoxGcPalVersion.TabIndex = 8;
            // 
            // textBoxHmiPalVersion
            // 
            this.textBoxHmiPalVersion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHmiPalVersion.Location = new System.Drawing.Point(643, 25);
            this.textBoxHmiPalVersion.Name = "textBoxHmiPalVersion";
            this.textBoxHmiPalVersion.Size = new System.Drawing.Size(100, 22);
            this.textBoxHmiPalVersion.TabIndex = 18;
            // 
            // textBoxGcSwVersion
            // 
            this.textBoxGcSwVersion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxGcSwVersion.Location = new System.Drawing.Point(536, 77);
            this.textBoxGcSwVersion.Name = "textBoxGcSwVersion";
            this.textBoxGcSwVersion.Size = new System.Drawing.Size(100, 22);
            this.textBoxGcSwVersion.TabIndex = 7;
            // 
            // textBoxHmiSwVersion
            // 
            this.textBoxHmiSwVersion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHmiSwVersion.Location = new System.Drawing.Point(536, 25);
            this.textBoxHmiSwVersion.Name = "textBoxHmiSwVersion";
            this.textBoxHmiSwVersion.Size = new System.Drawing.Size(100, 22);
            this.textBoxHmiSwVersion.TabIndex = 17;
            // 
            // labelHMI
            // 
            this.labelHMI.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHMI.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelHMI.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelHMI.Location = new System.Drawing.Point(251, 28);
            this.labelHMI.Name = "labelHMI";
            this.labelHMI.Size = new System.Drawing.Size(171, 17);
            this.labelHMI.TabIndex = 12;
            this.labelHMI.Text = "HMI";
            this.labelHMI.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxPsPalVersion
            // 
            this.textBoxPsPalVersion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPsPalVersion.Location = new System.Drawing.Point(643, 51);
            this.textBoxPsPalVersion.Name = "textBoxPsPalVersion";
            this.textBoxPsPalVersion.Size = new System.Drawing.Size(100, 22);
            this.textBoxPsPalVersion.TabIndex = 6;
            // 
            // labelPALVersion
            // 
            this.labelPALVersion.AutoSize = true;
            this.labelPALVersion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPALVersion.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelPALVersion.Location = new System.Drawing.Point(641, 4);
            this.labelPALVersion.Name = "labelPALVersion";
            this.labelPALVersion.Size = new System.Drawing.Size(80, 17);
            this.labelPALVersion.TabIndex = 16;
            this.labelPALVersion.Text = "PAL - Version";
            // 
            // labelPowerSupply
            // 
            this.labelPowerSupply.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPowerSupply.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelPowerSupply.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelPowerSupply.Location = new System.Drawing.Point(254, 54);
            this.labelPowerSupply.Name = "labelPowerSupply";
            this.labelPowerSupply.Size = new System.Drawing.Size(168, 17);
            this.labelPowerSupply.TabIndex = 0;
            this.labelPowerSupply.Text = "Power Supply";
            this.labelPowerSupply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVersion.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelVersion.Location = new System.Drawing.Point(555, 4);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(49, 17);
            this.labelVersion.TabIndex = 15;
            this.labelVersion.Text = "Version";
            // 
            // textBoxPsSwVErsion
            // 
            this.textBoxPsSwVErsion.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPsSwVErsion.Location = new System.Drawing.Point(536, 51);
            this.textBoxPsSwVErsion.Name = "textBoxPsSwVErsion";
            this.textBoxPsSwVErsion.Size = new System.Drawing.Size(100, 22);
            this.textBoxPsSwVErsion.TabIndex = 5;
            // 
            // labelGasController
            // 
            this.labelGasController.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGasController.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelGasController.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelGasController.Location = new System.Drawing.Point(254, 80);
            this.labelGasController.Name = "labelGasController";
            this.labelGasController.Size = new System.Drawing.Size(168, 17);
            this.labelGasController.TabIndex = 1;
            this.labelGasController.Text = "Gas Controller";
            this.labelGasController.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxHMIType
            // 
            this.textBoxHMIType.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHMIType.Location = new System.Drawing.Point(428, 25);
            this.textBoxHMIType.Name = "textBoxHMIType";
            this.textBoxHMIType.Size = new System.Drawing.Size(100, 22);
            this.textBoxHMIType.TabIndex = 13;
            // 
            // textBoxGcType
            // 
            this.textBoxGcType.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxGcType.Location = new System.Drawing.Point(428, 77);
            this.textBoxGcType.Name = "textBoxGcType";
            this.textBoxGcType.Size = new System.Drawing.Size(100, 22);
            this.textBoxGcType.TabIndex = 4;
            // 
            // labelIDName
            // 
            this.labelIDName.AutoSize = true;
            this.labelIDName.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIDName.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelIDName.Location = new System.Drawing.Point(428, 4);
            this.labelIDName.Name = "labelIDName";
            this.labelIDName.Size = new System.Drawing.Size(80, 17);
            this.labelIDName.TabIndex = 14;
            this.labelIDName.Text = "Identification";
            // 
            // textBoxPsType
            // 
            this.textBoxPsType.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPsType.Location = new System.Drawing.Point(428, 51);
            this.textBoxPsType.Name = "textBoxPsType";
            this.textBoxPsType.Size = new System.Drawing.Size(100, 22);
            this.textBoxPsType.TabIndex = 3;
            // 
            // panel6
            // 
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Controls.Add(this.pictureBoxOverrideCharts);
            this.panel6.Controls.Add(this.pictureBox1);
            this.panel6.Controls.Add(this.labelCVMarkingCurrent);
            this.panel6.Controls.Add(this.labelMarkingCurrent);
            this.panel6.Controls.Add(this.labelCVMotion);
            this.panel6.Controls.Add(this.labelHeightControl);
            this.panel6.Controls.Add(this.labelCVMark2);
            this.panel6.Controls.Add(this.panel16);
            this.panel6.Controls.Add(this.labelCVCut2);
            this.panel6.Controls.Add(this.labelCVMark);
            this.panel6.Controls.Add(this.panel19);
            this.panel6.Controls.Add(this.panel17);
            this.panel6.Controls.Add(this.labelChartValues);
            this.panel6.Controls.Add(this.panel4);
            this.panel6.Controls.Add(this.labelCVGases);
            this.panel6.Controls.Add(this.labelCVPressure);
            this.panel6.Controls.Add(this.labelCVCut);
            this.panel6.Location = new System.Drawing.Point(9, 11);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(752, 341);
            this.panel6.TabIndex = 9;
            // 
            // pictureBoxOverrideCharts
            // 
            this.pictureBoxOverrideCharts.BackColor = System.Drawing.Color.Red;
            this.pictureBoxOverrideCharts.BackgroundImage = FlpResource.charts;
            this.pictureBoxOverrideCharts.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxOverrideCharts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxOverrideCharts.Location = new System.Drawing.Point(332, 131);
            this.pictureBoxOverrideCharts.Name = "pictureBoxOverrideCharts";
            this.pictureBoxOverrideCharts.Size = new System.Drawing.Size(35, 35);
            this.pictureBoxOverrideCharts.TabIndex = 36;
            this.pictureBoxOverrideCharts.TabStop = false;
            this.pictureBoxOverrideCharts.Visible = false;
            this.pictureBoxOverrideCharts.Click += new System.EventHandler(this.pictureBoxOverrideCharts_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = FlpResource.ultrasharpwhiteoutline;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(562, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(176, 15);
            this.pictureBox1.TabIndex = 35;
            this.pictureBox1.TabStop = false;
            // 
            // labelCVMarkingCurrent
            // 
            this.labelCVMarkingCurrent.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCVMarkingCurrent.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCVMarkingCurrent.Location = new System.Drawing.Point(19, 310);
            this.labelCVMarkingCurrent.Name = "labelCVMarkingCurrent";
            this.labelCVMarkingCurrent.Size = new System.Drawing.Size(189, 23);
            this.labelCVMarkingCurrent.TabIndex = 34;
            this.labelCVMarkingCurrent.Text = "Marking Current";
            this.labelCVMarkingCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMarkingCurrent
            // 
            this.labelMarkingCurrent.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMarkingCurrent.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelMarkingCurrent.Location = new System.Drawing.Point(267, 310);
            this.labelMarkingCurrent.Name = "labelMarkingCurrent";
            this.labelMarkingCurrent.Size = new System.Drawing.Size(84, 23);
            this.labelMarkingCurrent.TabIndex = 34;
            this.labelMarkingCurrent.Text = "-0";
            this.labelMarkingCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCVMotion
            // 
            this.labelCVMotion.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCVMotion.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCVMotion.Location = new System.Drawing.Point(380, 31);
            this.labelCVMotion.Name = "labelCVMotion";
            this.labelCVMotion.Size = new System.Drawing.Size(155, 23);
            this.labelCVMotion.TabIndex = 15;
            this.labelCVMotion.Text = "Travel / Motion";
            this.labelCVMotion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeightControl
            // 
            this.labelHeightControl.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeightControl.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelHeightControl.Location = new System.Drawing.Point(380, 157);
            this.labelHeightControl.Name = "labelHeightControl";
            this.labelHeightControl.Size = new System.Drawing.Size(277, 23);
            this.labelHeightControl.TabIndex = 13;
            this.labelHeightControl.Text = "Height Control";
            this.labelHeightControl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCVMark2
            // 
            this.labelCVMark2.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCVMark2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCVMark2.Location = new System.Drawing.Point(654, 31);
            this.labelCVMark2.Name = "labelCVMark2";
            this.labelCVMark2.Size = new System.Drawing.Size(84, 23);
            this.labelCVMark2.TabIndex = 32;
            this.labelCVMark2.Text = "Mark";
            this.labelCVMark2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel16
            // 
            this.panel16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel16.Controls.Add(this.labelMarkTravelSpeed);
            this.panel16.Controls.Add(this.pictureBoxEdgeStart);
            this.panel16.Controls.Add(this.labelCutTravelSpeed);
            this.panel16.Controls.Add(this.labelEdgeS);
            this.panel16.Controls.Add(this.labelKerf);
            this.panel16.Controls.Add(this.labelCVKerf);
            this.panel16.Controls.Add(this.labelTravelSpeed);
            this.panel16.Location = new System.Drawing.Point(384, 57);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(354, 93);
            this.panel16.TabIndex = 14;
            // 
            // labelMarkTravelSpeed
            // 
            this.labelMarkTravelSpeed.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMarkTravelSpeed.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelMarkTravelSpeed.Location = new System.Drawing.Point(264, 65);
            this.labelMarkTravelSpeed.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMarkTravelSpeed.Name = "labelMarkTravelSpeed";
            this.labelMarkTravelSpeed.Size = new System.Drawing.Size(84, 23);
            this.labelMarkTravelSpeed.TabIndex = 91;
            this.labelMarkTravelSpeed.Text = "-0";
            this.labelMarkTravelSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBoxEdgeStart
            // 
            this.pictureBoxEdgeStart.BackgroundImage = FlpResource.redled;
            this.pictureBoxEdgeStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxEdgeStart.Location = new System.Drawing.Point(218, 2);
            this.pictureBoxEdgeStart.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxEdgeStart.Name = "pictureBoxEdgeStart";
            this.pictureBoxEdgeStart.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxEdgeStart.TabIndex = 90;
            this.pictureBoxEdgeStart.TabStop = false;
            this.pictureBoxEdgeStart.Tag = "";
            // 
            // labelCutTravelSpeed
            // 
            this.labelCutTravelSpeed.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCutTravelSpeed.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCutTravelSpeed.Location = new System.Drawing.Point(167, 65);
            this.labelCutTravelSpeed.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCutTravelSpeed.Name = "labelCutTravelSpeed";
            this.labelCutTravelSpeed.Size = new System.Drawing.Size(84, 23);
            this.labelCutTravelSpeed.TabIndex = 80;
            this.labelCutTravelSpeed.Text = "-0";
            this.labelCutTravelSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelEdgeS
            // 
            this.labelEdgeS.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEdgeS.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelEdgeS.Location = new System.Drawing.Point(3, 8);
            this.labelEdgeS.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelEdgeS.Name = "labelEdgeS";
            this.labelEdgeS.Size = new System.Drawing.Size(147, 20);
            this.labelEdgeS.TabIndex = 12;
            this.labelEdgeS.Text = "Edge Start";
            this.labelEdgeS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelKerf
            // 
            this.labelKerf.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelKerf.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelKerf.Location = new System.Drawing.Point(167, 37);
            this.labelKerf.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelKerf.Name = "labelKerf";
            this.labelKerf.Size = new System.Drawing.Size(84, 23);
            this.labelKerf.TabIndex = 79;
            this.labelKerf.Text = "-0";
            this.labelKerf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCVKerf
            // 
            this.labelCVKerf.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCVKerf.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCVKerf.Location = new System.Drawing.Point(3, 35);
            this.labelCVKerf.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCVKerf.Name = "labelCVKerf";
        }
    }
}
