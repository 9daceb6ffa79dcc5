using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;

namespace SyveNia
{
    public partial class Form1 : Form
    {

        private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label9.TabIndex = 98;
            this.label9.Text = "X";
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label5.Location = new System.Drawing.Point(7, 10);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 17);
            this.label5.TabIndex = 97;
            this.label5.Text = "Torch";
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Controls.Add(this.pictureBoxPurge0);
            this.panel7.Controls.Add(this.labelStatusGasPurge);
            this.panel7.Controls.Add(this.pictureBoxPurge1);
            this.panel7.Controls.Add(this.pictureBoxPurge2);
            this.panel7.Controls.Add(this.buttonPurge);
            this.panel7.Controls.Add(this.labelPurgeTime);
            this.panel7.Controls.Add(this.labelStatusPurgeTime);
            this.panel7.Location = new System.Drawing.Point(11, 277);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(196, 154);
            this.panel7.TabIndex = 79;
            // 
            // pictureBoxPurge0
            // 
            this.pictureBoxPurge0.BackgroundImage = global::SyveNia.FlpResource.purge;
            this.pictureBoxPurge0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxPurge0.Location = new System.Drawing.Point(164, 24);
            this.pictureBoxPurge0.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxPurge0.Name = "pictureBoxPurge0";
            this.pictureBoxPurge0.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxPurge0.TabIndex = 96;
            this.pictureBoxPurge0.TabStop = false;
            this.pictureBoxPurge0.Tag = "";
            this.pictureBoxPurge0.Visible = false;
            // 
            // labelStatusGasPurge
            // 
            this.labelStatusGasPurge.AutoSize = true;
            this.labelStatusGasPurge.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusGasPurge.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusGasPurge.Location = new System.Drawing.Point(3, 4);
            this.labelStatusGasPurge.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStatusGasPurge.Name = "labelStatusGasPurge";
            this.labelStatusGasPurge.Size = new System.Drawing.Size(65, 17);
            this.labelStatusGasPurge.TabIndex = 62;
            this.labelStatusGasPurge.Text = "Gas Purge";
            // 
            // pictureBoxPurge1
            // 
            this.pictureBoxPurge1.BackgroundImage = global::SyveNia.FlpResource.purge;
            this.pictureBoxPurge1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxPurge1.Location = new System.Drawing.Point(144, 24);
            this.pictureBoxPurge1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxPurge1.Name = "pictureBoxPurge1";
            this.pictureBoxPurge1.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxPurge1.TabIndex = 95;
            this.pictureBoxPurge1.TabStop = false;
            this.pictureBoxPurge1.Tag = "";
            this.pictureBoxPurge1.Visible = false;
            // 
            // pictureBoxPurge2
            // 
            this.pictureBoxPurge2.BackgroundImage = global::SyveNia.FlpResource.purge;
            this.pictureBoxPurge2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxPurge2.Location = new System.Drawing.Point(124, 24);
            this.pictureBoxPurge2.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxPurge2.Name = "pictureBoxPurge2";
            this.pictureBoxPurge2.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxPurge2.TabIndex = 94;
            this.pictureBoxPurge2.TabStop = false;
            this.pictureBoxPurge2.Tag = "";
            this.pictureBoxPurge2.Visible = false;
            this.pictureBoxPurge2.Click += new System.EventHandler(this.panelStatusBar_Click);
            //
            // labelPurgeTime
            //
            this.labelPurgeTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPurgeTime.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPurgeTime.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelPurgeTime.Location = new System.Drawing.Point(153, 111);
            this.labelPurgeTime.Name = "labelPurgeTime";
            this.labelPurgeTime.Size = new System.Drawing.Size(36, 23);
            this.labelPurgeTime.TabIndex = 69;
            this.labelPurgeTime.Text = "-0";
            this.labelPurgeTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStatusPurgeTime
            // 
            this.labelStatusPurgeTime.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusPurgeTime.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusPurgeTime.Location = new System.Drawing.Point(35, 111);
            this.labelStatusPurgeTime.Name = "labelStatusPurgeTime";
            this.labelStatusPurgeTime.Size = new System.Drawing.Size(112, 23);
            this.labelStatusPurgeTime.TabIndex = 68;
            this.labelStatusPurgeTime.Text = "Purge Time";
            this.labelStatusPurgeTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonReview
            // 
            this.buttonReview.BackColor = System.Drawing.Color.Black;
            this.buttonReview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonReview.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonReview.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonReview.Location = new System.Drawing.Point(348, 445);
            this.buttonReview.Name = "buttonReview";
            this.buttonReview.Size = new System.Drawing.Size(179, 50);
            this.buttonReview.TabIndex = 78;
            this.buttonReview.Text = "Logs";
            this.buttonReview.UseVisualStyleBackColor = false;
            this.buttonReview.Click += new System.EventHandler(this.buttonReview_Click);
            //
            // panel10
            //
            this.panel10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Controls.Add(this.pictureBoxArAlert);
            this.panel10.Controls.Add(this.pictureBoxH17Alert);
            this.panel10.Controls.Add(this.pictureBoxAirAlert);
            this.panel10.Controls.Add(this.pictureBoxN2Alert);
            this.panel10.Controls.Add(this.pictureBoxO2Alert);
            this.panel10.Controls.Add(this.labelPressures);
            this.panel10.Controls.Add(this.labelStatPlasma);
            this.panel10.Controls.Add(this.labelStatShield);
            this.panel10.Controls.Add(this.labelO2);
            this.panel10.Controls.Add(this.labelShieldOut);
            this.panel10.Controls.Add(this.labelN2);
            this.panel10.Controls.Add(this.labelPlasmaOut);
            this.panel10.Controls.Add(this.labelAir);
            this.panel10.Controls.Add(this.labelH17);
            this.panel10.Controls.Add(this.labelAr);
            this.panel10.Controls.Add(this.labelO2Inlet);
            this.panel10.Controls.Add(this.labelAirInlet);
            this.panel10.Controls.Add(this.labelH17Inlet);
            this.panel10.Controls.Add(this.labelArInlet);
            this.panel10.Controls.Add(this.labelN2Inlet);
            this.panel10.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel10.Location = new System.Drawing.Point(393, 10);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(170, 261);
            this.panel10.TabIndex = 73;
            //
            // pictureBoxArAlert
            //
            this.pictureBoxArAlert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxArAlert.BackgroundImage")));
            this.pictureBoxArAlert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxArAlert.Location = new System.Drawing.Point(137, 162);
            this.pictureBoxArAlert.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxArAlert.Name = "pictureBoxArAlert";
            this.pictureBoxArAlert.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxArAlert.TabIndex = 92;
            this.pictureBoxArAlert.TabStop = false;
            this.pictureBoxArAlert.Tag = "";
            //
            // pictureBoxH17Alert
            //
            this.pictureBoxH17Alert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxH17Alert.BackgroundImage")));
            this.pictureBoxH17Alert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxH17Alert.Location = new System.Drawing.Point(137, 129);
            this.pictureBoxH17Alert.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxH17Alert.Name = "pictureBoxH17Alert";
            this.pictureBoxH17Alert.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxH17Alert.TabIndex = 92;
            this.pictureBoxH17Alert.TabStop = false;
            this.pictureBoxH17Alert.Tag = "";
            //
            // pictureBoxAirAlert
            //
            this.pictureBoxAirAlert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxAirAlert.BackgroundImage")));
            this.pictureBoxAirAlert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxAirAlert.Location = new System.Drawing.Point(137, 96);
            this.pictureBoxAirAlert.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxAirAlert.Name = "pictureBoxAirAlert";
            this.pictureBoxAirAlert.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxAirAlert.TabIndex = 92;
            this.pictureBoxAirAlert.TabStop = false;
            this.pictureBoxAirAlert.Tag = "";
            //
            // pictureBoxN2Alert
            //
            this.pictureBoxN2Alert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxN2Alert.BackgroundImage")));
            this.pictureBoxN2Alert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxN2Alert.Location = new System.Drawing.Point(137, 62);
            this.pictureBoxN2Alert.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxN2Alert.Name = "pictureBoxN2Alert";
            this.pictureBoxN2Alert.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxN2Alert.TabIndex = 86;
            this.pictureBoxN2Alert.TabStop = false;
            this.pictureBoxN2Alert.Tag = "";
            //
            // pictureBoxO2Alert
            //
            this.pictureBoxO2Alert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxO2Alert.BackgroundImage")));
            this.pictureBoxO2Alert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxO2Alert.Location = new System.Drawing.Point(137, 29);
            this.pictureBoxO2Alert.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxO2Alert.Name = "pictureBoxO2Alert";
            this.pictureBoxO2Alert.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxO2Alert.TabIndex = 85;
            this.pictureBoxO2Alert.TabStop = false;
            this.pictureBoxO2Alert.Tag = "";
            //
            // labelPressures
            //
            this.labelPressures.AutoSize = true;
            this.labelPressures.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPressures.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelPressures.Location = new System.Drawing.Point(7, 6);
            this.labelPressures.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPressures.Name = "labelPressures";
            this.labelPressures.Size = new System.Drawing.Size(69, 16);
            this.labelPressures.TabIndex = 62;
            this.labelPressures.Text = "Pressures";
            //
            // labelStatPlasma
            //
            this.labelStatPlasma.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatPlasma.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatPlasma.Location = new System.Drawing.Point(8, 200);
            this.labelStatPlasma.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStatPlasma.Name = "labelStatPlasma";
            this.labelStatPlasma.Size = new System.Drawing.Size(62, 20);
            this.labelStatPlasma.TabIndex = 28;
            this.labelStatPlasma.Text = "Plasma";
            this.labelStatPlasma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelStatShield
            //
            this.labelStatShield.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatShield.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatShield.Location = new System.Drawing.Point(8, 233);
            this.labelStatShield.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStatShield.Name = "labelStatShield";
            this.labelStatShield.Size = new System.Drawing.Size(62, 20);
            this.labelStatShield.TabIndex = 29;
            this.labelStatShield.Text = "Shield";
            this.labelStatShield.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelO2
            //
            this.labelO2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelO2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelO2.Location = new System.Drawing.Point(8, 34);
            this.labelO2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelO2.Name = "labelO2";
            this.labelO2.Size = new System.Drawing.Size(62, 20);
            this.labelO2.TabIndex = 0;
            this.labelO2.Text = "O2";
            this.labelO2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelShieldOut
            //
            this.labelShieldOut.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelShieldOut.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelShieldOut.Location = new System.Drawing.Point(77, 236);
            this.labelShieldOut.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelShieldOut.Name = "labelShieldOut";
            this.labelShieldOut.Size = new System.Drawing.Size(56, 15);
            this.labelShieldOut.TabIndex = 65;
            this.labelShieldOut.Text = "-0";
            this.labelShieldOut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelN2
            //
            this.labelN2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelN2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelN2.Location = new System.Drawing.Point(8, 67);
            this.labelN2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelN2.Name = "labelN2";
            this.labelN2.Size = new System.Drawing.Size(62, 20);
            this.labelN2.TabIndex = 1;
            this.labelN2.Text = "N2";
            this.labelN2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelPlasmaOut
            //
            this.labelPlasmaOut.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPlasmaOut.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelPlasmaOut.Location = new System.Drawing.Point(77, 203);
            this.labelPlasmaOut.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPlasmaOut.Name = "labelPlasmaOut";
            this.labelPlasmaOut.Size = new System.Drawing.Size(56, 15);
            this.labelPlasmaOut.TabIndex = 64;
            this.labelPlasmaOut.Text = "-0";
            this.labelPlasmaOut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelAir
            //
            this.labelAir.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAir.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelAir.Location = new System.Drawing.Point(8, 101);
            this.labelAir.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAir.Name = "labelAir";
            this.labelAir.Size = new System.Drawing.Size(62, 20);
            this.labelAir.TabIndex = 2;
            this.labelAir.Text = "Air";
            this.labelAir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelH17
            //
            this.labelH17.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelH17.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelH17.Location = new System.Drawing.Point(8, 134);
            this.labelH17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelH17.Name = "labelH17";
            this.labelH17.Size = new System.Drawing.Size(62, 20);
            this.labelH17.TabIndex = 19;
            this.labelH17.Text = "H17";
            this.labelH17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelAr
            //
            this.labelAr.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAr.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelAr.Location = new System.Drawing.Point(8, 167);
            this.labelAr.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAr.Name = "labelAr";
            this.labelAr.Size = new System.Drawing.Size(62, 20);
            this.labelAr.TabIndex = 40;
            this.labelAr.Text = "Argon";
            this.labelAr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelO2Inlet
            //
            this.labelO2Inlet.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelO2Inlet.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelO2Inlet.Location = new System.Drawing.Point(77, 37);
            this.labelO2Inlet.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelO2Inlet.Name = "labelO2Inlet";
            this.labelO2Inlet.Size = new System.Drawing.Size(56, 15);
            this.labelO2Inlet.TabIndex = 57;
            this.labelO2Inlet.Text = "-0";
            this.labelO2Inlet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelAirInlet
            //
            this.labelAirInlet.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAirInlet.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelAirInlet.Location = new System.Drawing.Point(77, 104);
            this.labelAirInlet.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAirInlet.Name = "labelAirInlet";
            this.labelAirInlet.Size = new System.Drawing.Size(56, 15);
            this.labelAirInlet.TabIndex = 59;
            this.labelAirInlet.Text = "-0";
            this.labelAirInlet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelH17Inlet
            //
            this.labelH17Inlet.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelH17Inlet.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelH17Inlet.Location = new System.Drawing.Point(77, 137);
            this.labelH17Inlet.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelH17Inlet.Name = "labelH17Inlet";
            this.labelH17Inlet.Size = new System.Drawing.Size(56, 15);
            this.labelH17Inlet.TabIndex = 60;
            this.labelH17Inlet.Text = "-0";
            this.labelH17Inlet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelArInlet
            //
            this.labelArInlet.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArInlet.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelArInlet.Location = new System.Drawing.Point(77, 170);
            this.labelArInlet.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelArInlet.Name = "labelArInlet";
            this.labelArInlet.Size = new System.Drawing.Size(56, 15);
            this.labelArInlet.TabIndex = 61;
            this.labelArInlet.Text = "-0";
            this.labelArInlet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelN2Inlet
            //
            this.labelN2Inlet.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelN2Inlet.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelN2Inlet.Location = new System.Drawing.Point(77, 70);
            this.labelN2Inlet.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelN2Inlet.Name = "labelN2Inlet";
            this.labelN2Inlet.Size = new System.Drawing.Size(56, 15);
            this.labelN2Inlet.TabIndex = 58;
            this.labelN2Inlet.Text = "-0";
            this.labelN2Inlet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // panel11
            //
            this.panel11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Controls.Add(this.pictureBoxPowerAlert);
            this.panel11.Controls.Add(this.labelVoltageOutput);
            this.panel11.Controls.Add(this.labelOuputPower);
            this.panel11.Controls.Add(this.labelCurrentOuput);
            this.panel11.Controls.Add(this.labelStatusCurrent);
            this.panel11.Controls.Add(this.labelStatusVoltage);
            this.panel11.Location = new System.Drawing.Point(214, 10);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(170, 127);
            this.panel11.TabIndex = 74;
            //
            // pictureBoxPowerAlert
            //
            this.pictureBoxPowerAlert.BackColor = System.Drawing.Color.Yellow;
            this.pictureBoxPowerAlert.BackgroundImage = global::SyveNia.FlpResource.redled;
            this.pictureBoxPowerAlert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxPowerAlert.Location = new System.Drawing.Point(132, -1);
            this.pictureBoxPowerAlert.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxPowerAlert.Name = "pictureBoxPowerAlert";
            this.pictureBoxPowerAlert.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxPowerAlert.TabIndex = 87;
            this.pictureBoxPowerAlert.TabStop = false;
            this.pictureBoxPowerAlert.Tag = "";
            this.pictureBoxPowerAlert.Visible = false;
            //
            // labelOuputPower
            //
            this.labelOuputPower.AutoSize = true;
            this.labelOuputPower.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOuputPower.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelOuputPower.Location = new System.Drawing.Point(3, 4);
            this.labelOuputPower.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelOuputPower.Name = "labelOuputPower";
            this.labelOuputPower.Size = new System.Drawing.Size(87, 16);
            this.labelOuputPower.TabIndex = 62;
            this.labelOuputPower.Text = "Output Power";
            //
            // panel12
            //
            this.panel12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel12.Controls.Add(this.pictureBoxStatusPurgeProhibited);
            this.panel12.Controls.Add(this.labelStatusPurge);
            this.panel12.Controls.Add(this.pictureBoxStatusStartProhibited);
            this.panel12.Controls.Add(this.pictureBoxStatusPowerSupply);
            this.panel12.Controls.Add(this.pictureBoxStatusGasController);
            this.panel12.Controls.Add(this.labelStatusPowerSupply);
            this.panel12.Controls.Add(this.labelStatusStart);
            this.panel12.Controls.Add(this.pictureBoxStatusCutLinc);
            this.panel12.Controls.Add(this.labelApplication);
            this.panel12.Controls.Add(this.labelStatusGasController);
            this.panel12.Controls.Add(this.labelStatusCutLinc);
            this.panel12.Location = new System.Drawing.Point(11, 10);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(195, 261);
            this.panel12.TabIndex = 75;
            //
            // pictureBoxStatusPurgeProhibited
            //
            this.pictureBoxStatusPurgeProhibited.BackgroundImage = global::SyveNia.FlpResource.redled;
            this.pictureBoxStatusPurgeProhibited.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxStatusPurgeProhibited.Location = new System.Drawing.Point(153, 162);
            this.pictureBoxStatusPurgeProhibited.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxStatusPurgeProhibited.Name = "pictureBoxStatusPurgeProhibited";
            this.pictureBoxStatusPurgeProhibited.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxStatusPurgeProhibited.TabIndex = 89;
            this.pictureBoxStatusPurgeProhibited.TabStop = false;
            this.pictureBoxStatusPurgeProhibited.Tag = "";
            //
            // labelStatusPurge
            //
            this.labelStatusPurge.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusPurge.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusPurge.Location = new System.Drawing.Point(6, 169);
            this.labelStatusPurge.Name = "labelStatusPurge";
            this.labelStatusPurge.Size = new System.Drawing.Size(144, 23);
            this.labelStatusPurge.TabIndex = 88;
            this.labelStatusPurge.Text = "Ready To Purge";
            this.labelStatusPurge.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // pictureBoxStatusStartProhibited
            //
            this.pictureBoxStatusStartProhibited.BackgroundImage = global::SyveNia.FlpResource.redled;
            this.pictureBoxStatusStartProhibited.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxStatusStartProhibited.Location = new System.Drawing.Point(153, 206);
            this.pictureBoxStatusStartProhibited.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxStatusStartProhibited.Name = "pictureBoxStatusStartProhibited";
            this.pictureBoxStatusStartProhibited.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxStatusStartProhibited.TabIndex = 87;
            this.pictureBoxStatusStartProhibited.TabStop = false;
            this.pictureBoxStatusStartProhibited.Tag = "";
            //
            // pictureBoxStatusPowerSupply
            //
            this.pictureBoxStatusPowerSupply.BackgroundImage = global::SyveNia.FlpResource.redled;
            this.pictureBoxStatusPowerSupply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxStatusPowerSupply.Location = new System.Drawing.Point(153, 116);
            this.pictureBoxStatusPowerSupply.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxStatusPowerSupply.Name = "pictureBoxStatusPowerSupply";
            this.pictureBoxStatusPowerSupply.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxStatusPowerSupply.TabIndex = 86;
            this.pictureBoxStatusPowerSupply.TabStop = false;
            this.pictureBoxStatusPowerSupply.Tag = "";
            //
            // pictureBoxStatusGasController
            //
            this.pictureBoxStatusGasController.BackgroundImage = global::SyveNia.FlpResource.redled;
            this.pictureBoxStatusGasController.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxStatusGasController.Location = new System.Drawing.Point(153, 71);
            this.pictureBoxStatusGasController.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxStatusGasController.Name = "pictureBoxStatusGasController";
            this.pictureBoxStatusGasController.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxStatusGasController.TabIndex = 85;
            this.pictureBoxStatusGasController.TabStop = false;
            this.pictureBoxStatusGasController.Tag = "";
            //
            // labelStatusPowerSupply
            //
            this.labelStatusPowerSupply.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusPowerSupply.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusPowerSupply.Location = new System.Drawing.Point(6, 123);
            this.labelStatusPowerSupply.Name = "labelStatusPowerSupply";
            this.labelStatusPowerSupply.Size = new System.Drawing.Size(144, 23);
            this.labelStatusPowerSupply.TabIndex = 82;
            this.labelStatusPowerSupply.Text = "Power Supply";
            this.labelStatusPowerSupply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // labelStatusStart
            //
            this.labelStatusStart.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusStart.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusStart.Location = new System.Drawing.Point(6, 213);
            this.labelStatusStart.Name = "labelStatusStart";
            this.labelStatusStart.Size = new System.Drawing.Size(144, 23);
            this.labelStatusStart.TabIndex = 83;
            this.labelStatusStart.Text = "Ready To Cut";
            this.labelStatusStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // pictureBoxStatusCutLinc
            //
            this.pictureBoxStatusCutLinc.BackgroundImage = global::SyveNia.FlpResource.redled;
            this.pictureBoxStatusCutLinc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxStatusCutLinc.Location = new System.Drawing.Point(153, 26);
            this.pictureBoxStatusCutLinc.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxStatusCutLinc.Name = "pictureBoxStatusCutLinc";
            this.pictureBoxStatusCutLinc.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxStatusCutLinc.TabIndex = 84;
            this.pictureBoxStatusCutLinc.TabStop = false;
            this.pictureBoxStatusCutLinc.Tag = "";
            //
            // labelApplication
            //
            this.labelApplication.AutoSize = true;
            this.labelApplication.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelApplication.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelApplication.Location = new System.Drawing.Point(2, 2);
            this.labelApplication.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelApplication.Name = "labelApplication";
            this.labelApplication.Size = new System.Drawing.Size(75, 16);
            this.labelApplication.TabIndex = 63;
            this.labelApplication.Text = "Application";
            //
            // labelStatusGasController
            //
            this.labelStatusGasController.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusGasController.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusGasController.Location = new System.Drawing.Point(6, 78);
            this.labelStatusGasController.Name = "labelStatusGasController";
            this.labelStatusGasController.Size = new System.Drawing.Size(144, 23);
            this.labelStatusGasController.TabIndex = 80;
            this.labelStatusGasController.Text = "Gas Controller";
            this.labelStatusGasController.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // labelStatusCutLinc
            //
            this.labelStatusCutLinc.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusCutLinc.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatusCutLinc.Location = new System.Drawing.Point(6, 33);
            this.labelStatusCutLinc.Name = "labelStatusCutLinc";
            this.labelStatusCutLinc.Size = new System.Drawing.Size(144, 23);
            this.labelStatusCutLinc.TabIndex = 81;
            this.labelStatusCutLinc.Text = "CutLinc";
            this.labelStatusCutLinc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // panel5
            //
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.pictureBoxCoolantAlert);
            this.panel5.Controls.Add(this.labelCoolant);
            this.panel5.Controls.Add(this.labelStatusTEmp);
            this.panel5.Controls.Add(this.labelStatusFlow);
            this.panel5.Controls.Add(this.labelCoolFlow);
            this.panel5.Controls.Add(this.labelCoolTemp);
            this.panel5.Location = new System.Drawing.Point(214, 146);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(170, 125);
            this.panel5.TabIndex = 72;
            //
            // pictureBoxCoolantAlert
            //
            this.pictureBoxCoolantAlert.BackgroundImage = global::SyveNia.FlpResource.darkgreenled;
            this.pictureBoxCoolantAlert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxCoolantAlert.Location = new System.Drawing.Point(138, -1);
            this.pictureBoxCoolantAlert.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxCoolantAlert.Name = "pictureBoxCoolantAlert";
            this.pictureBoxCoolantAlert.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxCoolantAlert.TabIndex = 86;
            this.pictureBoxCoolantAlert.TabStop = false;
            this.pictureBoxCoolantAlert.Tag = "";
            //
            // labelCoolant
            //
            this.labelCoolant.AutoSize = true;
            this.labelCoolant.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCoolant.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelCoolant.Location = new System.Drawing.Point(2, 4);
            this.labelCoolant.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCoolant.Name = "labelCoolant";
            this.labelCoolant.Size = new System.Drawing.Size(54, 16);
            this.labelCoolant.TabIndex = 63;
            this.labelCoolant.Text = "Coolant";
            //
            // panelSpecialAlert
            //
            this.panelSpecialAlert.BackColor = System.Drawing.Color.White;
            this.panelSpecialAlert.Controls.Add(this.pictureBoxSpecialAlert);
            this.panelSpecialAlert.Location = new System.Drawing.Point(11, 441);
            this.panelSpecialAlert.Name = "panelSpecialAlert";
            this.panelSpecialAlert.Size = new System.Drawing.Size(54, 54);
            this.panelSpecialAlert.TabIndex = 91;
            this.panelSpecialAlert.Visible = false;
            //
            // pictureBoxSpecialAlert
            //
            this.pictureBoxSpecialAlert.BackColor = System.Drawing.Color.Red;
            this.pictureBoxSpecialAlert.BackgroundImage = global::SyveNia.FlpResource.downloadflash;
            this.pictureBoxSpecialAlert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxSpecialAlert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxSpecialAlert.Location = new System.Drawing.Point(2, 2);
            this.pictureBoxSpecialAlert.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pictureBoxSpecialAlert.Name = "pictureBoxSpecialAlert";
            this.pictureBoxSpecialAlert.Size = new System.Drawing.Size(50, 49);
            this.pictureBoxSpecialAlert.TabIndex = 90;
            this.pictureBoxSpecialAlert.TabStop = false;
            this.pictureBoxSpecialAlert.Tag = "";
            this.pictureBoxSpecialAlert.Visible = false;
            this.pictureBoxSpecialAlert.Click += new System.EventHandler(this.pictureBoxSpecialAlert_Click);
            // 
            // buttonConfigure
            // 
            this.buttonConfigure.BackColor = System.Drawing.Color.Black;
            this.buttonConfigure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonConfigure.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonConfigure.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonConfigure.Location = new System.Drawing.Point(377, 545);
            this.buttonConfigure.Name = "buttonConfigure";
            this.buttonConfigure.Size = new System.Drawing.Size(178, 50);
            this.buttonConfigure.TabIndex = 12;
            this.buttonConfigure.Text = "Settings";
            this.buttonConfigure.UseVisualStyleBackColor = false;
            this.buttonConfigure.Click += new System.EventHandler(this.buttonConfig_Click);
            //
            // buttonView
            //
            this.buttonView.BackColor = System.Drawing.Color.Black;
            this.buttonView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonView.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonView.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonView.Location = new System.Drawing.Point(194, 545);
            this.buttonView.Name = "buttonView";
            this.buttonView.Size = new System.Drawing.Size(178, 50);
            this.buttonView.TabIndex = 13;
            this.buttonView.Text = "Parameters";
            this.buttonView.UseVisualStyleBackColor = false;
            this.buttonView.Click += new System.EventHandler(this.buttonView_Click);

            // 
            // panelStatusBarTab
            //
            this.panelStatusBarTab.BackColor = System.Drawing.Color.Red;
            this.panelStatusBarTab.Controls.Add(this.pictureBoxOpenStatus);
            this.panelStatusBarTab.Location = new System.Drawing.Point(562, 529);
            this.panelStatusBarTab.Name = "panelStatusBarTab";
            this.panelStatusBarTab.Size = new System.Drawing.Size(71, 67);
            this.panelStatusBarTab.TabIndex = 1;
            this.panelStatusBarTab.Click += new System.EventHandler(this.panelStatusBar_Click);
            //
            // pictureBoxOpenStatus
            //
            this.pictureBoxOpenStatus.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxOpenStatus.BackgroundImage = global::SyveNia.FlpResource.updownarrow;
            this.pictureBoxOpenStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxOpenStatus.Location = new System.Drawing.Point(9, 14);
            this.pictureBoxOpenStatus.Name = "pictureBoxOpenStatus";
            this.pictureBoxOpenStatus.Size = new System.Drawing.Size(52, 47);
            this.pictureBoxOpenStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxOpenStatus.TabIndex = 80;
            this.pictureBoxOpenStatus.TabStop = false;
            this.pictureBoxOpenStatus.Click += new System.EventHandler(this.panelStatusBar_Click);
            //
            // buttonIncrementTorchGroup
            //
            this.buttonIncrementTorchGroup.BackColor = System.Drawing.Color.Black;
            this.buttonIncrementTorchGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonIncrementTorchGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonIncrementTorchGroup.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonIncrementTorchGroup.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonIncrementTorchGroup.Location = new System.Drawing.Point(639, 546);
            this.buttonIncrementTorchGroup.Name = "buttonIncrementTorchGroup";
            this.buttonIncrementTorchGroup.Size = new System.Drawing.Size(57, 50);
            this.buttonIncrementTorchGroup.TabIndex = 16;
            this.buttonIncrementTorchGroup.Text = "T1";
            this.buttonIncrementTorchGroup.UseVisualStyleBackColor = false;
            this.buttonIncrementTorchGroup.Click += new System.EventHandler(this.buttonIncrementTorchGroup_Click);
            // 
            // buttonSystemOn
            // 
            this.buttonSystemOn.BackColor = System.Drawing.Color.Black;
            this.buttonSystemOn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonSystemOn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSystemOn.Font = new System.Drawing.Font("Franklin Gothic Medium", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSystemOn.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonSystemOn.Image = global::SyveNia.FlpResource.systempoweroff;
            this.buttonSystemOn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSystemOn.Location = new System.Drawing.Point(700, 546);
            this.buttonSystemOn.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSystemOn.Name = "buttonSystemOn";
            this.buttonSystemOn.Size = new System.Drawing.Size(89, 50);
            this.buttonSystemOn.TabIndex = 6;
            this.buttonSystemOn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSystemOn.UseVisualStyleBackColor = false;
            this.buttonSystemOn.Click += new System.EventHandler(this.buttonSystemOn_Click);
            // 
            // flKeypad1
            // 
            this.flKeypad1.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.flKeypad1.Font = new System.Drawing.Font("Franklin Gothic Medium", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flKeypad1.Integers = false;
            this.flKeypad1.Location = new System.Drawing.Point(791, 3);
            this.flKeypad1.Margin = new System.Windows.Forms.Padding(6);
            this.flKeypad1.Name = "flKeypad1";
            this.flKeypad1.Size = new System.Drawing.Size(139, 381);
            this.flKeypad1.TabIndex = 17;
            this.flKeypad1.UpdateChange = null;
            this.flKeypad1.UpdatedValue = "-0";
            this.flKeypad1.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(17F, 37F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.flKeypad1);
            this.Controls.Add(this.buttonIncrementTorchGroup);
            this.Controls.Add(this.buttonSystemOn);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.buttonConfigure);
            this.Controls.Add(this.buttonView);
            this.Controls.Add(this.panelStatusBar);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.panelStatusBarTab);

            this.Font = new System.Drawing.Font("Franklin Gothic Medium", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.Name = "Form1";
            this.Text = "FLP";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageSelect.ResumeLayout(false);
            this.panelCurrent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCutQuality)).EndInit();
            this.panelThicknesses.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSwirlRingPartNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxElectrodePartNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNozzlePartNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRetainingCapPartNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShieldCapPartNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOuterCapPartNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTorchStack)).EndInit();
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProcessCut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProcessMark)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProcessGrid)).EndInit();
            this.panelMaterial.ResumeLayout(false);
            this.panelSelection.ResumeLayout(false);
            this.tabPageView.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverrideCharts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel16.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEdgeStart)).EndInit();
            this.panel19.ResumeLayout(false);
            this.panel17.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panelOperatorOverrideShield.ResumeLayout(false);
            this.panelOperatorOverridePlasma.ResumeLayout(false);
            this.tabPageDiagnose.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelChannelControl.ResumeLayout(false);
            this.panelChannelControl.PerformLayout();
            this.tabPageConfigure.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxReloadCharts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRestart)).EndInit();
            this.panel15.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUsingAPC)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArcHold)).EndInit();
            this.panel24.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAutoCTP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInvertTAC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInvertCTP)).EndInit();
            this.panelTE.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMultiTorckSyncAll)).EndInit();
            this.panelLanguages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxResetLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLanguageFileLoad)).EndInit();
            this.panel13.ResumeLayout(false);
            this.panelUnits.ResumeLayout(false);
            this.panelConsumables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOpenCharts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBovineGrassNet)).EndInit();
            this.panelConfigSelection.ResumeLayout(false);
            this.tabPageReview.ResumeLayout(false);
            this.tabPageReview.PerformLayout();
            this.tabPageHidden.ResumeLayout(false);
            this.tabPageHidden.PerformLayout();
            this.tabPageWMP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
            this.tabPageWarningWMP.ResumeLayout(false);
            this.tabPageWarningWMP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSeeManual)).EndInit();
            this.tabPageBovineGrassNet.ResumeLayout(false);
            this.tabPageBovineGrassNet.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.panel18.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_ApcHeartbeat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_PrePostFlow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_MarkingPlasma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIsoB0_IsolateArcStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_ArcStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_Heartbeat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_TransferArc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_CuttingShield)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_PowerOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_MarkingShied)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_Vent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_CtpEnbled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_CTPOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_HSFault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_485Termination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_PlasmaStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxB0_CtpIn)).EndInit();
            this.panelStatusBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusProcess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDevModeWF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDevMode)).EndInit();
            this.panel9.ResumeLayout(false);
            this.panelTorchTetlemetry.ResumeLayout(false);
            this.panelTorchTetlemetry.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTorchCollision)).EndInit();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPurge0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPurge1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPurge2)).EndInit();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArAlert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxH17Alert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAirAlert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxN2Alert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxO2Alert)).EndInit();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPowerAlert)).EndInit();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusPurgeProhibited)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusStartProhibited)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusPowerSupply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusGasController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusCutLinc)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCoolantAlert)).EndInit();
            this.panelSpecialAlert.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSpecialAlert)).EndInit();
            this.panelStatusBarTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOpenStatus)).EndInit();
            this.ResumeLayout(false);


        }

    }
}
