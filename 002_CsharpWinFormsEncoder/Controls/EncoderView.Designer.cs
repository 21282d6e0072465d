namespace WinFSampleApp.Controls
{
    partial class EncoderView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.edtEncoderBitrate = new System.Windows.Forms.NumericUpDown();
            this.lblVideoBitrate = new System.Windows.Forms.Label();
            this.edtDownHeight = new System.Windows.Forms.NumericUpDown();
            this.lblHeight = new System.Windows.Forms.Label();
            this.edtDownWidth = new System.Windows.Forms.NumericUpDown();
            this.lblWidth = new System.Windows.Forms.Label();
            this.chbDownScaling = new System.Windows.Forms.CheckBox();
            this.cbDownSize = new System.Windows.Forms.ComboBox();
            this.gbEncoder = new System.Windows.Forms.GroupBox();
            this.edtAudioStreamCounter = new System.Windows.Forms.NumericUpDown();
            this.lblDownScaling = new System.Windows.Forms.Label();
            this.lblResolutionWarning = new System.Windows.Forms.Label();
            this.lblRunning = new System.Windows.Forms.Label();
            this.lblAudioStreamCounter = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.edtEncoderBitrate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDownHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDownWidth)).BeginInit();
            this.gbEncoder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtAudioStreamCounter)).BeginInit();
            this.SuspendLayout();
            // 
            // edtEncoderBitrate
            // 
            this.edtEncoderBitrate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtEncoderBitrate.Increment = new decimal(new int[] { 10000, 0, 0, 0 });
            this.edtEncoderBitrate.Location = new System.Drawing.Point(130, 37);
            this.edtEncoderBitrate.Maximum = new decimal(new int[] { 60000000, 0, 0, 0 });
            this.edtEncoderBitrate.Minimum = new decimal(new int[] { 64000, 0, 0, 0 });
            this.edtEncoderBitrate.Name = "edtEncoderBitrate";
            this.edtEncoderBitrate.Size = new System.Drawing.Size(75, 20);
            this.edtEncoderBitrate.TabIndex = 17;
            this.edtEncoderBitrate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtEncoderBitrate.Value = new decimal(new int[] { 64000, 0, 0, 0 });
            this.edtEncoderBitrate.Leave += new System.EventHandler(this.edtEncoderBitrate_Leave);
            // 
            // lblVideoBitrate
            // 
            this.lblVideoBitrate.AutoSize = true;
            this.lblVideoBitrate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblVideoBitrate.Location = new System.Drawing.Point(57, 39);
            this.lblVideoBitrate.Name = "lblVideoBitrate";
            this.lblVideoBitrate.Size = new System.Drawing.Size(73, 13);
            this.lblVideoBitrate.TabIndex = 16;
            this.lblVideoBitrate.Text = "Video Bitrate :";
            // 
            // edtDownHeight
            // 
            this.edtDownHeight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtDownHeight.Increment = new decimal(new int[] { 16, 0, 0, 0 });
            this.edtDownHeight.Location = new System.Drawing.Point(236, 14);
            this.edtDownHeight.Maximum = new decimal(new int[] { 720, 0, 0, 0 });
            this.edtDownHeight.Minimum = new decimal(new int[] { 240, 0, 0, 0 });
            this.edtDownHeight.Name = "edtDownHeight";
            this.edtDownHeight.Size = new System.Drawing.Size(63, 20);
            this.edtDownHeight.TabIndex = 15;
            this.edtDownHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtDownHeight.Value = new decimal(new int[] { 240, 0, 0, 0 });
            this.edtDownHeight.Leave += new System.EventHandler(this.edtDownHeight_Leave);
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHeight.Location = new System.Drawing.Point(216, 16);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(18, 13);
            this.lblHeight.TabIndex = 14;
            this.lblHeight.Text = "H:";
            // 
            // edtDownWidth
            // 
            this.edtDownWidth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtDownWidth.Increment = new decimal(new int[] { 16, 0, 0, 0 });
            this.edtDownWidth.Location = new System.Drawing.Point(142, 14);
            this.edtDownWidth.Maximum = new decimal(new int[] { 1280, 0, 0, 0 });
            this.edtDownWidth.Minimum = new decimal(new int[] { 176, 0, 0, 0 });
            this.edtDownWidth.Name = "edtDownWidth";
            this.edtDownWidth.Size = new System.Drawing.Size(63, 20);
            this.edtDownWidth.TabIndex = 13;
            this.edtDownWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtDownWidth.Value = new decimal(new int[] { 176, 0, 0, 0 });
            this.edtDownWidth.Leave += new System.EventHandler(this.edtDownWidth_Leave);
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWidth.Location = new System.Drawing.Point(106, 16);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(24, 13);
            this.lblWidth.TabIndex = 12;
            this.lblWidth.Text = "W :";
            // 
            // chbDownScaling
            // 
            this.chbDownScaling.AutoSize = true;
            this.chbDownScaling.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbDownScaling.Location = new System.Drawing.Point(11, 16);
            this.chbDownScaling.Name = "chbDownScaling";
            this.chbDownScaling.Size = new System.Drawing.Size(15, 14);
            this.chbDownScaling.TabIndex = 11;
            this.chbDownScaling.UseVisualStyleBackColor = true;
            this.chbDownScaling.CheckedChanged += new System.EventHandler(this.chbDownScaling_CheckedChanged);
            // 
            // cbDownSize
            // 
            this.cbDownSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDownSize.FormattingEnabled = true;
            this.cbDownSize.Location = new System.Drawing.Point(365, 62);
            this.cbDownSize.Name = "cbDownSize";
            this.cbDownSize.Size = new System.Drawing.Size(99, 21);
            this.cbDownSize.TabIndex = 18;
            this.cbDownSize.SelectedValueChanged += new System.EventHandler(this.cbDownSize_SelectedValueChanged);
            // 
            // gbEncoder
            // 
            this.gbEncoder.Controls.Add(this.edtAudioStreamCounter);
            this.gbEncoder.Controls.Add(this.lblDownScaling);
            this.gbEncoder.Controls.Add(this.cbDownSize);
            this.gbEncoder.Controls.Add(this.chbDownScaling);
            this.gbEncoder.Controls.Add(this.edtEncoderBitrate);
            this.gbEncoder.Controls.Add(this.lblResolutionWarning);
            this.gbEncoder.Controls.Add(this.lblWidth);
            this.gbEncoder.Controls.Add(this.lblRunning);
            this.gbEncoder.Controls.Add(this.lblAudioStreamCounter);
            this.gbEncoder.Controls.Add(this.lblVideoBitrate);
            this.gbEncoder.Controls.Add(this.edtDownWidth);
            this.gbEncoder.Controls.Add(this.edtDownHeight);
            this.gbEncoder.Controls.Add(this.lblHeight);
            this.gbEncoder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbEncoder.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.gbEncoder.Location = new System.Drawing.Point(0, 0);
            this.gbEncoder.Name = "gbEncoder";
            this.gbEncoder.Size = new System.Drawing.Size(571, 90);
            this.gbEncoder.TabIndex = 19;
            this.gbEncoder.TabStop = false;
            this.gbEncoder.Text = "Video Encoder";
            // 
            // edtAudioStreamCounter
            // 
            this.edtAudioStreamCounter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtAudioStreamCounter.Location = new System.Drawing.Point(309, 63);
            this.edtAudioStreamCounter.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            this.edtAudioStreamCounter.Name = "edtAudioStreamCounter";
            this.edtAudioStreamCounter.Size = new System.Drawing.Size(50, 20);
            this.edtAudioStreamCounter.TabIndex = 21;
            this.edtAudioStreamCounter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtAudioStreamCounter.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.edtAudioStreamCounter.Leave += new System.EventHandler(this.edtAudioStreamCounter_Leave);
            // 
            // lblDownScaling
            // 
            this.lblDownScaling.AutoSize = true;
            this.lblDownScaling.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDownScaling.Location = new System.Drawing.Point(30, 16);
            this.lblDownScaling.Name = "lblDownScaling";
            this.lblDownScaling.Size = new System.Drawing.Size(70, 13);
            this.lblDownScaling.TabIndex = 19;
            this.lblDownScaling.Text = "DownScaling";
            this.lblDownScaling.Click += new System.EventHandler(this.lblDownScaling_Click);
            // 
            // lblResolutionWarning
            // 
            this.lblResolutionWarning.AutoSize = true;
            this.lblResolutionWarning.ForeColor = System.Drawing.Color.Chocolate;
            this.lblResolutionWarning.Location = new System.Drawing.Point(305, 16);
            this.lblResolutionWarning.Name = "lblResolutionWarning";
            this.lblResolutionWarning.Size = new System.Drawing.Size(255, 13);
            this.lblResolutionWarning.TabIndex = 12;
            this.lblResolutionWarning.Text = "This Encoder is enabled only for SD input resolutions";
            // 
            // lblRunning
            // 
            this.lblRunning.AutoSize = true;
            this.lblRunning.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblRunning.Location = new System.Drawing.Point(216, 39);
            this.lblRunning.Name = "lblRunning";
            this.lblRunning.Size = new System.Drawing.Size(201, 13);
            this.lblRunning.TabIndex = 16;
            this.lblRunning.Text = "Stop running branches for enable settings";
            // 
            // lblAudioStreamCounter
            // 
            this.lblAudioStreamCounter.AutoSize = true;
            this.lblAudioStreamCounter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAudioStreamCounter.Location = new System.Drawing.Point(216, 67);
            this.lblAudioStreamCounter.Name = "lblAudioStreamCounter";
            this.lblAudioStreamCounter.Size = new System.Drawing.Size(76, 13);
            this.lblAudioStreamCounter.TabIndex = 16;
            this.lblAudioStreamCounter.Text = "Audio streams:";
            // 
            // EncoderView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbEncoder);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EncoderView";
            this.Size = new System.Drawing.Size(571, 90);
            ((System.ComponentModel.ISupportInitialize)(this.edtEncoderBitrate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDownHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDownWidth)).EndInit();
            this.gbEncoder.ResumeLayout(false);
            this.gbEncoder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtAudioStreamCounter)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.NumericUpDown edtEncoderBitrate;
        private System.Windows.Forms.Label lblVideoBitrate;
        private System.Windows.Forms.NumericUpDown edtDownHeight;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.NumericUpDown edtDownWidth;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.CheckBox chbDownScaling;
        private System.Windows.Forms.ComboBox cbDownSize;
        private System.Windows.Forms.GroupBox gbEncoder;
        private System.Windows.Forms.Label lblDownScaling;
        private System.Windows.Forms.Label lblResolutionWarning;
        private System.Windows.Forms.Label lblRunning;
        private System.Windows.Forms.NumericUpDown edtAudioStreamCounter;
        private System.Windows.Forms.Label lblAudioStreamCounter;
    }
}
