namespace WinFSampleApp.Controls {
  partial class StreamRTSPView {
    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>Clean up any resources being used.</summary>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>Required method for Designer support - do not modify the contents of this method with the Code Editor.</summary>
    private void InitializeComponent() {
      this.btnStart = new System.Windows.Forms.Button();
      this.lblChannelName = new System.Windows.Forms.Label();
      this.btnStop = new System.Windows.Forms.Button();
      this.edtChannelName = new System.Windows.Forms.TextBox();
      this.btnPause = new System.Windows.Forms.Button();
      this.lblRtspServerPort = new System.Windows.Forms.Label();
      this.btnResume = new System.Windows.Forms.Button();
      this.label8 = new System.Windows.Forms.Label();
      this.lblBranchState = new System.Windows.Forms.Label();
      this.gbItemTitle = new System.Windows.Forms.GroupBox();
      this.edtTTL = new System.Windows.Forms.NumericUpDown();
      this.edtTargetPort = new System.Windows.Forms.NumericUpDown();
      this.edtRtspServerPort = new System.Windows.Forms.NumericUpDown();
      this.edtTargetAddress = new System.Windows.Forms.TextBox();
      this.lblTargetAddress = new System.Windows.Forms.Label();
      this.lblTTL = new System.Windows.Forms.Label();
      this.lblTargetPort = new System.Windows.Forms.Label();
      this.gbItemTitle.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtTTL)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtTargetPort)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtRtspServerPort)).BeginInit();
      this.SuspendLayout();
      //
      // btnStart
      //
      this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnStart.ForeColor = System.Drawing.SystemColors.ControlText;
      this.btnStart.Location = new System.Drawing.Point(9, 96);
      this.btnStart.Name = "btnStart";
      this.btnStart.Size = new System.Drawing.Size(67, 23);
      this.btnStart.TabIndex = 10;
      this.btnStart.Text = "Start";
      this.btnStart.UseVisualStyleBackColor = true;
      this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
      //
      // lblChannelName
      //
      this.lblChannelName.AutoSize = true;
      this.lblChannelName.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblChannelName.Location = new System.Drawing.Point(2, 19);
      this.lblChannelName.Name = "lblChannelName";
      this.lblChannelName.Size = new System.Drawing.Size(80, 13);
      this.lblChannelName.TabIndex = 0;
      this.lblChannelName.Text = "Channel Name:";
      //
      // btnStop
      //
      this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnStop.ForeColor = System.Drawing.SystemColors.ControlText;
      this.btnStop.Location = new System.Drawing.Point(82, 96);
      this.btnStop.Name = "btnStop";
      this.btnStop.Size = new System.Drawing.Size(67, 23);
      this.btnStop.TabIndex = 11;
      this.btnStop.Text = "Stop";
      this.btnStop.UseVisualStyleBackColor = true;
      this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
      //
      // edtChannelName
      //
      this.edtChannelName.ForeColor = System.Drawing.SystemColors.ControlText;
      this.edtChannelName.Location = new System.Drawing.Point(88, 16);
      this.edtChannelName.Name = "edtChannelName";
      this.edtChannelName.Size = new System.Drawing.Size(142, 20);
      this.edtChannelName.TabIndex = 1;
      this.edtChannelName.Text = "VM4C9";
      this.edtChannelName.Leave += new System.EventHandler(this.edtChannelName_Leave);
      //
      // btnPause
      //
      this.btnPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnPause.ForeColor = System.Drawing.SystemColors.ControlText;
      this.btnPause.Location = new System.Drawing.Point(155, 96);
      this.btnPause.Name = "btnPause";
      this.btnPause.Size = new System.Drawing.Size(67, 23);
      this.btnPause.TabIndex = 12;
      this.btnPause.Text = "Pause";
      this.btnPause.UseVisualStyleBackColor = true;
      this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
      //
      // lblRtspServerPort
      //
      this.lblRtspServerPort.AutoSize = true;
      this.lblRtspServerPort.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblRtspServerPort.Location = new System.Drawing.Point(235, 19);
      this.lblRtspServerPort.Name = "lblRtspServerPort";
      this.lblRtspServerPort.Size = new System.Drawing.Size(95, 13);
      this.lblRtspServerPort.TabIndex = 2;
      this.lblRtspServerPort.Text = "RTSP Server Port:";
      //
      // btnResume
      //
      this.btnResume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnResume.ForeColor = System.Drawing.SystemColors.ControlText;
      this.btnResume.Location = new System.Drawing.Point(228, 96);
      this.btnResume.Name = "btnResume";
      this.btnResume.Size = new System.Drawing.Size(67, 23);
      this.btnResume.TabIndex = 13;
      this.btnResume.Text = "Resume";
      this.btnResume.UseVisualStyleBackColor = true;
      this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
      //
      // label8
      //
      this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.label8.AutoSize = true;
      this.label8.ForeColor = System.Drawing.SystemColors.GrayText;
      this.label8.Location = new System.Drawing.Point(2, 124);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(35, 13);
      this.label8.TabIndex = 14;
      this.label8.Text = "State:";
      //
      // lblBranchState
      //
      this.lblBranchState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblBranchState.AutoSize = true;
      this.lblBranchState.ForeColor = System.Drawing.SystemColors.GrayText;
      this.lblBranchState.Location = new System.Drawing.Point(42, 124);
      this.lblBranchState.Name = "lblBranchState";
      this.lblBranchState.Size = new System.Drawing.Size(42, 13);
      this.lblBranchState.TabIndex = 15;
      this.lblBranchState.Text = "<state>";
      //
      // gbItemTitle
      //
      this.gbItemTitle.Controls.Add(this.edtTTL);
      this.gbItemTitle.Controls.Add(this.edtTargetPort);
      this.gbItemTitle.Controls.Add(this.edtRtspServerPort);
      this.gbItemTitle.Controls.Add(this.edtTargetAddress);
      this.gbItemTitle.Controls.Add(this.edtChannelName);
      this.gbItemTitle.Controls.Add(this.lblBranchState);
      this.gbItemTitle.Controls.Add(this.btnStart);
      this.gbItemTitle.Controls.Add(this.lblTargetAddress);
      this.gbItemTitle.Controls.Add(this.label8);
      this.gbItemTitle.Controls.Add(this.lblChannelName);
      this.gbItemTitle.Controls.Add(this.btnStop);
      this.gbItemTitle.Controls.Add(this.lblTTL);
      this.gbItemTitle.Controls.Add(this.lblTargetPort);
      this.gbItemTitle.Controls.Add(this.btnResume);
      this.gbItemTitle.Controls.Add(this.lblRtspServerPort);
      this.gbItemTitle.Controls.Add(this.btnPause);
      this.gbItemTitle.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbItemTitle.Location = new System.Drawing.Point(0, 0);
      this.gbItemTitle.Margin = new System.Windows.Forms.Padding(0);
      this.gbItemTitle.Name = "gbItemTitle";
      this.gbItemTitle.Padding = new System.Windows.Forms.Padding(0);
      this.gbItemTitle.Size = new System.Drawing.Size(582, 142);
      this.gbItemTitle.TabIndex = 0;
      this.gbItemTitle.TabStop = false;
      //
      // edtTTL
      //
      this.edtTTL.ForeColor = System.Drawing.SystemColors.ControlText;
      this.edtTTL.Location = new System.Drawing.Point(336, 43);
      this.edtTTL.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.edtTTL.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.edtTTL.Name = "edtTTL";
      this.edtTTL.Size = new System.Drawing.Size(64, 20);
      this.edtTTL.TabIndex = 7;
      this.edtTTL.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.edtTTL.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.edtTTL.Leave += new System.EventHandler(this.edtTTL_Leave);
      //
      // edtTargetPort
      //
      this.edtTargetPort.ForeColor = System.Drawing.SystemColors.ControlText;
      this.edtTargetPort.Location = new System.Drawing.Point(88, 68);
      this.edtTargetPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.edtTargetPort.Minimum = new decimal(new int[] {
            1025,
            0,
            0,
            0});
      this.edtTargetPort.Name = "edtTargetPort";
      this.edtTargetPort.Size = new System.Drawing.Size(64, 20);
      this.edtTargetPort.TabIndex = 9;
      this.edtTargetPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.edtTargetPort.Value = new decimal(new int[] {
            40002,
            0,
            0,
            0});
      this.edtTargetPort.Leave += new System.EventHandler(this.edtTargetPort_Leave);
      //
      // edtRtspServerPort
      //
      this.edtRtspServerPort.ForeColor = System.Drawing.SystemColors.ControlText;
      this.edtRtspServerPort.Location = new System.Drawing.Point(336, 17);
      this.edtRtspServerPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.edtRtspServerPort.Minimum = new decimal(new int[] {
            1025,
            0,
            0,
            0});
      this.edtRtspServerPort.Name = "edtRtspServerPort";
      this.edtRtspServerPort.Size = new System.Drawing.Size(64, 20);
      this.edtRtspServerPort.TabIndex = 3;
      this.edtRtspServerPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.edtRtspServerPort.Value = new decimal(new int[] {
            8554,
            0,
            0,
            0});
      this.edtRtspServerPort.Leave += new System.EventHandler(this.edtRtspServerPort_Leave);
      //
      // edtTargetAddress
      //
      this.edtTargetAddress.ForeColor = System.Drawing.SystemColors.ControlText;
      this.edtTargetAddress.Location = new System.Drawing.Point(88, 42);
      this.edtTargetAddress.Name = "edtTargetAddress";
      this.edtTargetAddress.Size = new System.Drawing.Size(142, 20);
      this.edtTargetAddress.TabIndex = 5;
      this.edtTargetAddress.Text = "225.1.2.1";
      this.edtTargetAddress.Leave += new System.EventHandler(this.edtTargetAddress_Leave);
      //
      // lblTargetAddress
      //
      this.lblTargetAddress.AutoSize = true;
      this.lblTargetAddress.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblTargetAddress.Location = new System.Drawing.Point(2, 45);
      this.lblTargetAddress.Name = "lblTargetAddress";
      this.lblTargetAddress.Size = new System.Drawing.Size(82, 13);
      this.lblTargetAddress.TabIndex = 4;
      this.lblTargetAddress.Text = "Target Address:";
      //
      // lblTTL
      //
      this.lblTTL.AutoSize = true;
      this.lblTTL.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblTTL.Location = new System.Drawing.Point(300, 45);
      this.lblTTL.Name = "lblTTL";
      this.lblTTL.Size = new System.Drawing.Size(30, 13);
      this.lblTTL.TabIndex = 6;
      this.lblTTL.Text = "TTL:";
      //
      // lblTargetPort
      //
      this.lblTargetPort.AutoSize = true;
      this.lblTargetPort.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblTargetPort.Location = new System.Drawing.Point(2, 70);
      this.lblTargetPort.Name = "lblTargetPort";
      this.lblTargetPort.Size = new System.Drawing.Size(63, 13);
      this.lblTargetPort.TabIndex = 8;
      this.lblTargetPort.Text = "Target Port:";
      //
      // StreamRTSPView
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.gbItemTitle);
      this.Name = "StreamRTSPView";
      this.Size = new System.Drawing.Size(582, 142);
      this.gbItemTitle.ResumeLayout(false);
      this.gbItemTitle.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtTTL)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtTargetPort)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtRtspServerPort)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    private System.Windows.Forms.Button btnStart;
    private System.Windows.Forms.Label lblChannelName;
    private System.Windows.Forms.Button btnStop;
    private System.Windows.Forms.TextBox edtChannelName;
    private System.Windows.Forms.Button btnPause;
    private System.Windows.Forms.Label lblRtspServerPort;
    private System.Windows.Forms.Button btnResume;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label lblBranchState;
    private System.Windows.Forms.GroupBox gbItemTitle;
    private System.Windows.Forms.TextBox edtTargetAddress;
    private System.Windows.Forms.Label lblTargetAddress;
    private System.Windows.Forms.NumericUpDown edtTTL;
    private System.Windows.Forms.NumericUpDown edtTargetPort;
    private System.Windows.Forms.NumericUpDown edtRtspServerPort;
    private System.Windows.Forms.Label lblTTL;
    private System.Windows.Forms.Label lblTargetPort;
  }
}
