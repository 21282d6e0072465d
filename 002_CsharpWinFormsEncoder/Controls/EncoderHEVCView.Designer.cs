namespace WinFSampleApp.Controls
{
    partial class EncoderHEVCView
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
            this.lblVideoBitrate = new System.Windows.Forms.Label();
            this.lblAudioStreamCounter = new System.Windows.Forms.Label();
            this.lblRunning = new System.Windows.Forms.Label();
            this.edtEncoderBitrate = new System.Windows.Forms.NumericUpDown();
            this.chbEnableCBR = new System.Windows.Forms.CheckBox();
            this.lblEnableCBR = new System.Windows.Forms.Label();
            this.edtAudioStreamCounter = new System.Windows.Forms.NumericUpDown();
            this.gbEncoder = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.edtEncoderBitrate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAudioStreamCounter)).BeginInit();
            this.gbEncoder.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblVideoBitrate
            // 
            this.lblVideoBitrate.AutoSize = true;
            this.lblVideoBitrate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblVideoBitrate.Location = new System.Drawing.Point(8, 16);
            this.lblVideoBitrate.Name = "lblVideoBitrate";
            this.lblVideoBitrate.Size = new System.Drawing.Size(73, 13);
            this.lblVideoBitrate.TabIndex = 16;
            this.lblVideoBitrate.Text = "Video Bitrate :";
            // 
            // lblAudioStreamCounter
            // 
            this.lblAudioStreamCounter.AutoSize = true;
            this.lblAudioStreamCounter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAudioStreamCounter.Location = new System.Drawing.Point(216, 39);
            this.lblAudioStreamCounter.Name = "lblAudioStreamCounter";
            this.lblAudioStreamCounter.Size = new System.Drawing.Size(76, 13);
            this.lblAudioStreamCounter.TabIndex = 16;
            this.lblAudioStreamCounter.Text = "Audio streams:";
            // 
            // lblRunning
            // 
            this.lblRunning.AutoSize = true;
            this.lblRunning.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblRunning.Location = new System.Drawing.Point(216, 16);
            this.lblRunning.Name = "lblRunning";
            this.lblRunning.Size = new System.Drawing.Size(201, 13);
            this.lblRunning.TabIndex = 16;
            this.lblRunning.Text = "Stop running branches for enable settings";
            // 
            // edtEncoderBitrate
            // 
            this.edtEncoderBitrate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtEncoderBitrate.Increment = new decimal(new int[] { 10000, 0, 0, 0 });
            this.edtEncoderBitrate.Location = new System.Drawing.Point(83, 14);
            this.edtEncoderBitrate.Maximum = new decimal(new int[] { 60000000, 0, 0, 0 });
            this.edtEncoderBitrate.Name = "edtEncoderBitrate";
            this.edtEncoderBitrate.Size = new System.Drawing.Size(75, 20);
            this.edtEncoderBitrate.TabIndex = 17;
            this.edtEncoderBitrate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtEncoderBitrate.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.edtEncoderBitrate.Leave += new System.EventHandler(this.edtEncoderBitrate_Leave);
            // 
            // chbEnableCBR
            // 
            this.chbEnableCBR.AutoSize = true;
            this.chbEnableCBR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbEnableCBR.Location = new System.Drawing.Point(12, 39);
            this.chbEnableCBR.Name = "chbEnableCBR";
            this.chbEnableCBR.Size = new System.Drawing.Size(15, 14);
            this.chbEnableCBR.TabIndex = 11;
            this.chbEnableCBR.UseVisualStyleBackColor = true;
            this.chbEnableCBR.CheckedChanged += new System.EventHandler(this.chbEnableCBR_CheckedChanged);
            // 
            // lblEnableCBR
            // 
            this.lblEnableCBR.AutoSize = true;
            this.lblEnableCBR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblEnableCBR.Location = new System.Drawing.Point(31, 39);
            this.lblEnableCBR.Name = "lblEnableCBR";
            this.lblEnableCBR.Size = new System.Drawing.Size(65, 13);
            this.lblEnableCBR.TabIndex = 19;
            this.lblEnableCBR.Text = "Enable CBR";
            this.lblEnableCBR.Click += new System.EventHandler(this.lblEnableCBR_Click);
            // 
            // edtAudioStreamCounter
            // 
            this.edtAudioStreamCounter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtAudioStreamCounter.Location = new System.Drawing.Point(309, 37);
            this.edtAudioStreamCounter.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            this.edtAudioStreamCounter.Name = "edtAudioStreamCounter";
            this.edtAudioStreamCounter.Size = new System.Drawing.Size(50, 20);
            this.edtAudioStreamCounter.TabIndex = 21;
            this.edtAudioStreamCounter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtAudioStreamCounter.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.edtAudioStreamCounter.Leave += new System.EventHandler(this.edtAudioStreamCounter_Leave);
            // 
            // gbEncoder
            // 
            this.gbEncoder.Controls.Add(this.edtAudioStreamCounter);
            this.gbEncoder.Controls.Add(this.lblEnableCBR);
            this.gbEncoder.Controls.Add(this.chbEnableCBR);
            this.gbEncoder.Controls.Add(this.edtEncoderBitrate);
            this.gbEncoder.Controls.Add(this.lblRunning);
            this.gbEncoder.Controls.Add(this.lblAudioStreamCounter);
            this.gbEncoder.Controls.Add(this.lblVideoBitrate);
            this.gbEncoder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbEncoder.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.gbEncoder.Location = new System.Drawing.Point(0, 0);
            this.gbEncoder.Name = "gbEncoder";
            this.gbEncoder.Size = new System.Drawing.Size(571, 90);
            this.gbEncoder.TabIndex = 19;
            this.gbEncoder.TabStop = false;
            this.gbEncoder.Text = "Video Encoder";
            // 
            // EncoderHEVCView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbEncoder);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EncoderHEVCView";
            this.Size = new System.Drawing.Size(571, 90);
            ((System.ComponentModel.ISupportInitialize)(this.edtEncoderBitrate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAudioStreamCounter)).EndInit();
            this.gbEncoder.ResumeLayout(false);
            this.gbEncoder.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblVideoBitrate;
        private System.Windows.Forms.Label lblAudioStreamCounter;
        private System.Windows.Forms.Label lblRunning;
        private System.Windows.Forms.NumericUpDown edtEncoderBitrate;
        private System.Windows.Forms.CheckBox chbEnableCBR;
        private System.Windows.Forms.Label lblEnableCBR;
        private System.Windows.Forms.NumericUpDown edtAudioStreamCounter;
        private System.Windows.Forms.GroupBox gbEncoder;
    }
}
