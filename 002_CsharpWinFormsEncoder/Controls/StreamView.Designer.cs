namespace WinFSampleApp.Controls {
    partial class StreamView {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the Code Editor.</summary>
        private void InitializeComponent() {
            this.chbEnableCBR = new System.Windows.Forms.CheckBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.lblAddress = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.edtAddress = new System.Windows.Forms.TextBox();
            this.btnPause = new System.Windows.Forms.Button();
            this.lblPort = new System.Windows.Forms.Label();
            this.btnResume = new System.Windows.Forms.Button();
            this.edtPort = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblBranchState = new System.Windows.Forms.Label();
            this.gbItemTitle = new System.Windows.Forms.GroupBox();
            this.gbItemTitle.SuspendLayout();
            this.SuspendLayout();
            //
            // chbEnableCBR
            //
            this.chbEnableCBR.AutoSize = true;
            this.chbEnableCBR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbEnableCBR.Location = new System.Drawing.Point(302, 49);
            this.chbEnableCBR.Name = "chbEnableCBR";
            this.chbEnableCBR.Size = new System.Drawing.Size(84, 17);
            this.chbEnableCBR.TabIndex = 31;
            this.chbEnableCBR.Text = "Enable CBR";
            this.chbEnableCBR.UseVisualStyleBackColor = true;
            this.chbEnableCBR.CheckedChanged += new System.EventHandler(this.chbEnableCBR_CheckedChanged);
            //
            // btnStart
            //
            this.btnStart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStart.Location = new System.Drawing.Point(9, 45);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(67, 23);
            this.btnStart.TabIndex = 27;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            //
            // lblAddress
            //
            this.lblAddress.AutoSize = true;
            this.lblAddress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAddress.Location = new System.Drawing.Point(2, 19);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(97, 13);
            this.lblAddress.TabIndex = 21;
            this.lblAddress.Text = "Streaming address:";
            //
            // btnStop
            //
            this.btnStop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStop.Location = new System.Drawing.Point(82, 45);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(67, 23);
            this.btnStop.TabIndex = 28;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            //
            // edtAddress
            //
            this.edtAddress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtAddress.Location = new System.Drawing.Point(105, 16);
            this.edtAddress.Name = "edtAddress";
            this.edtAddress.Size = new System.Drawing.Size(189, 20);
            this.edtAddress.TabIndex = 22;
            this.edtAddress.Text = "127.0.0.1";
            this.edtAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.edtAddress.Leave += new System.EventHandler(this.edtAddress_Leave);
            //
            // btnPause
            //
            this.btnPause.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPause.Location = new System.Drawing.Point(155, 45);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(67, 23);
            this.btnPause.TabIndex = 29;
            this.btnPause.Text = "Pause";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            //
            // lblPort
            //
            this.lblPort.AutoSize = true;
            this.lblPort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPort.Location = new System.Drawing.Point(301, 19);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 13);
            this.lblPort.TabIndex = 23;
            this.lblPort.Text = "Port:";
            //
            // btnResume
            //
            this.btnResume.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnResume.Location = new System.Drawing.Point(228, 45);
            this.btnResume.Name = "btnResume";
            this.btnResume.Size = new System.Drawing.Size(67, 23);
            this.btnResume.TabIndex = 30;
            this.btnResume.Text = "Resume";
            this.btnResume.UseVisualStyleBackColor = true;
            this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
            //
            // edtPort
            //
            this.edtPort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtPort.Location = new System.Drawing.Point(336, 16);
            this.edtPort.Name = "edtPort";
            this.edtPort.Size = new System.Drawing.Size(64, 20);
            this.edtPort.TabIndex = 24;
            this.edtPort.Text = "30120";
            this.edtPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtPort.Leave += new System.EventHandler(this.edtPort_Leave);
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label8.Location = new System.Drawing.Point(2, 71);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "State:";
            //
            // lblBranchState
            //
            this.lblBranchState.AutoSize = true;
            this.lblBranchState.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblBranchState.Location = new System.Drawing.Point(42, 71);
            this.lblBranchState.Name = "lblBranchState";
            this.lblBranchState.Size = new System.Drawing.Size(42, 13);
            this.lblBranchState.TabIndex = 26;
            this.lblBranchState.Text = "<state>";
            //
            // gbItemTitle
            //
            this.gbItemTitle.Controls.Add(this.edtAddress);
            this.gbItemTitle.Controls.Add(this.chbEnableCBR);
            this.gbItemTitle.Controls.Add(this.lblBranchState);
            this.gbItemTitle.Controls.Add(this.btnStart);
            this.gbItemTitle.Controls.Add(this.label8);
            this.gbItemTitle.Controls.Add(this.lblAddress);
            this.gbItemTitle.Controls.Add(this.edtPort);
            this.gbItemTitle.Controls.Add(this.btnStop);
            this.gbItemTitle.Controls.Add(this.btnResume);
            this.gbItemTitle.Controls.Add(this.lblPort);
            this.gbItemTitle.Controls.Add(this.btnPause);
            this.gbItemTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbItemTitle.Location = new System.Drawing.Point(0, 0);
            this.gbItemTitle.Margin = new System.Windows.Forms.Padding(0);
            this.gbItemTitle.Name = "gbItemTitle";
            this.gbItemTitle.Padding = new System.Windows.Forms.Padding(0);
            this.gbItemTitle.Size = new System.Drawing.Size(582, 92);
            this.gbItemTitle.TabIndex = 32;
            this.gbItemTitle.TabStop = false;
            //
            // StreamView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbItemTitle);
            this.Name = "StreamView";
            this.Size = new System.Drawing.Size(582, 92);
            this.gbItemTitle.ResumeLayout(false);
            this.gbItemTitle.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        private System.Windows.Forms.CheckBox chbEnableCBR;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.TextBox edtAddress;
        private System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Button btnResume;
        private System.Windows.Forms.TextBox edtPort;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblBranchState;
        private System.Windows.Forms.GroupBox gbItemTitle;
    }
}
