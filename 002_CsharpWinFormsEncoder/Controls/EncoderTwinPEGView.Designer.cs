namespace WinFSampleApp.Controls
{
    partial class EncoderTwinPEGView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.edtEncoderBitrate = new System.Windows.Forms.NumericUpDown();
            this.lblVideoBitrate = new System.Windows.Forms.Label();
            this.edtDownHeight = new System.Windows.Forms.NumericUpDown();
            this.lblHeight = new System.Windows.Forms.Label();
            this.edtDownWidth = new System.Windows.Forms.NumericUpDown();
            this.lblWidth = new System.Windows.Forms.Label();
            this.chbDownScaling = new System.Windows.Forms.CheckBox();
            this.gbEncoder = new System.Windows.Forms.GroupBox();
            this.lblAutoSelectedValue = new System.Windows.Forms.Label();
            this.edtAudioStreamCounter = new System.Windows.Forms.NumericUpDown();
            this.lblCustomFrameRate = new System.Windows.Forms.Label();
            this.lblDownScaling = new System.Windows.Forms.Label();
            this.chbCustomFrameRate = new System.Windows.Forms.CheckBox();
            this.lblRunning = new System.Windows.Forms.Label();
            this.lblAudioStreamCounter = new System.Windows.Forms.Label();
            this.edtCustomFrameRate = new System.Windows.Forms.NumericUpDown();
            ( ( System.ComponentModel.ISupportInitialize )( this.edtEncoderBitrate ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.edtDownHeight ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.edtDownWidth ) ).BeginInit();
            this.gbEncoder.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.edtAudioStreamCounter ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.edtCustomFrameRate ) ).BeginInit();
            this.SuspendLayout();
            // 
            // edtEncoderBitrate
            // 
            this.edtEncoderBitrate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtEncoderBitrate.Increment = new decimal( new int[] { 10000, 0, 0, 0 } );
            this.edtEncoderBitrate.Location = new System.Drawing.Point( 130, 37 );
            this.edtEncoderBitrate.Maximum = new decimal( new int[] { 60000000, 0, 0, 0 } );
            this.edtEncoderBitrate.Minimum = new decimal( new int[] { 64000, 0, 0, 0 } );
            this.edtEncoderBitrate.Name = "edtEncoderBitrate";
            this.edtEncoderBitrate.Size = new System.Drawing.Size( 75, 20 );
            this.edtEncoderBitrate.TabIndex = 12;
            this.edtEncoderBitrate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtEncoderBitrate.Value = new decimal( new int[] { 64000, 0, 0, 0 } );
            this.edtEncoderBitrate.Leave += new System.EventHandler( this.edtEncoderBitrate_Leave );
            // 
            // lblVideoBitrate
            // 
            this.lblVideoBitrate.AutoSize = true;
            this.lblVideoBitrate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblVideoBitrate.Location = new System.Drawing.Point( 57, 39 );
            this.lblVideoBitrate.Name = "lblVideoBitrate";
            this.lblVideoBitrate.Size = new System.Drawing.Size( 73, 13 );
            this.lblVideoBitrate.TabIndex = 11;
            this.lblVideoBitrate.Text = "Video Bitrate :";
            // 
            // edtDownHeight
            // 
            this.edtDownHeight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtDownHeight.Increment = new decimal( new int[] { 16, 0, 0, 0 } );
            this.edtDownHeight.Location = new System.Drawing.Point( 236, 14 );
            this.edtDownHeight.Maximum = new decimal( new int[] { 576, 0, 0, 0 } );
            this.edtDownHeight.Minimum = new decimal( new int[] { 240, 0, 0, 0 } );
            this.edtDownHeight.Name = "edtDownHeight";
            this.edtDownHeight.Size = new System.Drawing.Size( 63, 20 );
            this.edtDownHeight.TabIndex = 7;
            this.edtDownHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtDownHeight.Value = new decimal( new int[] { 240, 0, 0, 0 } );
            this.edtDownHeight.Leave += new System.EventHandler( this.edtDownHeight_Leave );
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHeight.Location = new System.Drawing.Point( 216, 16 );
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size( 18, 13 );
            this.lblHeight.TabIndex = 6;
            this.lblHeight.Text = "H:";
            // 
            // edtDownWidth
            // 
            this.edtDownWidth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtDownWidth.Increment = new decimal( new int[] { 16, 0, 0, 0 } );
            this.edtDownWidth.Location = new System.Drawing.Point( 142, 14 );
            this.edtDownWidth.Maximum = new decimal( new int[] { 720, 0, 0, 0 } );
            this.edtDownWidth.Minimum = new decimal( new int[] { 176, 0, 0, 0 } );
            this.edtDownWidth.Name = "edtDownWidth";
            this.edtDownWidth.Size = new System.Drawing.Size( 63, 20 );
            this.edtDownWidth.TabIndex = 5;
            this.edtDownWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtDownWidth.Value = new decimal( new int[] { 176, 0, 0, 0 } );
            this.edtDownWidth.Leave += new System.EventHandler( this.edtDownWidth_Leave );
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWidth.Location = new System.Drawing.Point( 106, 16 );
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size( 24, 13 );
            this.lblWidth.TabIndex = 4;
            this.lblWidth.Text = "W :";
            // 
            // chbDownScaling
            // 
            this.chbDownScaling.AutoSize = true;
            this.chbDownScaling.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbDownScaling.Location = new System.Drawing.Point( 11, 16 );
            this.chbDownScaling.Name = "chbDownScaling";
            this.chbDownScaling.Size = new System.Drawing.Size( 15, 14 );
            this.chbDownScaling.TabIndex = 2;
            this.chbDownScaling.UseVisualStyleBackColor = true;
            this.chbDownScaling.CheckedChanged += new System.EventHandler( this.chbDownScaling_CheckedChanged );
            // 
            // gbEncoder
            // 
            this.gbEncoder.Controls.Add( this.lblAutoSelectedValue );
            this.gbEncoder.Controls.Add( this.edtAudioStreamCounter );
            this.gbEncoder.Controls.Add( this.lblCustomFrameRate );
            this.gbEncoder.Controls.Add( this.lblDownScaling );
            this.gbEncoder.Controls.Add( this.chbCustomFrameRate );
            this.gbEncoder.Controls.Add( this.chbDownScaling );
            this.gbEncoder.Controls.Add( this.edtEncoderBitrate );
            this.gbEncoder.Controls.Add( this.lblWidth );
            this.gbEncoder.Controls.Add( this.lblRunning );
            this.gbEncoder.Controls.Add( this.lblAudioStreamCounter );
            this.gbEncoder.Controls.Add( this.lblVideoBitrate );
            this.gbEncoder.Controls.Add( this.edtDownWidth );
            this.gbEncoder.Controls.Add( this.edtCustomFrameRate );
            this.gbEncoder.Controls.Add( this.edtDownHeight );
            this.gbEncoder.Controls.Add( this.lblHeight );
            this.gbEncoder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbEncoder.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.gbEncoder.Location = new System.Drawing.Point( 0, 0 );
            this.gbEncoder.Name = "gbEncoder";
            this.gbEncoder.Size = new System.Drawing.Size( 571, 90 );
            this.gbEncoder.TabIndex = 0;
            this.gbEncoder.TabStop = false;
            this.gbEncoder.Text = "Video Encoder";
            // 
            // lblAutoSelectedValue
            // 
            this.lblAutoSelectedValue.AutoSize = true;
            this.lblAutoSelectedValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAutoSelectedValue.Location = new System.Drawing.Point( 364, 67 );
            this.lblAutoSelectedValue.Name = "lblAutoSelectedValue";
            this.lblAutoSelectedValue.Size = new System.Drawing.Size( 198, 13 );
            this.lblAutoSelectedValue.TabIndex = 1;
            this.lblAutoSelectedValue.Text = "Automatically selected: - no input signal -";
            // 
            // edtAudioStreamCounter
            // 
            this.edtAudioStreamCounter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtAudioStreamCounter.Location = new System.Drawing.Point( 308, 63 );
            this.edtAudioStreamCounter.Maximum = new decimal( new int[] { 8, 0, 0, 0 } );
            this.edtAudioStreamCounter.Name = "edtAudioStreamCounter";
            this.edtAudioStreamCounter.Size = new System.Drawing.Size( 50, 20 );
            this.edtAudioStreamCounter.TabIndex = 0;
            this.edtAudioStreamCounter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtAudioStreamCounter.Value = new decimal( new int[] { 1, 0, 0, 0 } );
            this.edtAudioStreamCounter.Leave += new System.EventHandler( this.edtAudioStreamCounter_Leave );
            // 
            // lblCustomFrameRate
            // 
            this.lblCustomFrameRate.AutoSize = true;
            this.lblCustomFrameRate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCustomFrameRate.Location = new System.Drawing.Point( 328, 16 );
            this.lblCustomFrameRate.Name = "lblCustomFrameRate";
            this.lblCustomFrameRate.Size = new System.Drawing.Size( 97, 13 );
            this.lblCustomFrameRate.TabIndex = 9;
            this.lblCustomFrameRate.Text = "Custom FrameRate";
            this.lblCustomFrameRate.Click += new System.EventHandler( this.lblCustomFrameRate_Click );
            // 
            // lblDownScaling
            // 
            this.lblDownScaling.AutoSize = true;
            this.lblDownScaling.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDownScaling.Location = new System.Drawing.Point( 30, 16 );
            this.lblDownScaling.Name = "lblDownScaling";
            this.lblDownScaling.Size = new System.Drawing.Size( 95, 13 );
            this.lblDownScaling.TabIndex = 3;
            this.lblDownScaling.Text = "Custom Resolution";
            this.lblDownScaling.Click += new System.EventHandler( this.lblDownScaling_Click );
            // 
            // chbCustomFrameRate
            // 
            this.chbCustomFrameRate.AutoSize = true;
            this.chbCustomFrameRate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbCustomFrameRate.Location = new System.Drawing.Point( 309, 16 );
            this.chbCustomFrameRate.Name = "chbCustomFrameRate";
            this.chbCustomFrameRate.Size = new System.Drawing.Size( 15, 14 );
            this.chbCustomFrameRate.TabIndex = 8;
            this.chbCustomFrameRate.UseVisualStyleBackColor = true;
            this.chbCustomFrameRate.CheckedChanged += new System.EventHandler( this.chbCustomFrameRate_CheckedChanged );
            // 
            // lblRunning
            // 
            this.lblRunning.AutoSize = true;
            this.lblRunning.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblRunning.Location = new System.Drawing.Point( 216, 39 );
            this.lblRunning.Name = "lblRunning";
            this.lblRunning.Size = new System.Drawing.Size( 201, 13 );
            this.lblRunning.TabIndex = 13;
            this.lblRunning.Text = "Stop running branches for enable settings";
            // 
            // lblAudioStreamCounter
            // 
            this.lblAudioStreamCounter.AutoSize = true;
            this.lblAudioStreamCounter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAudioStreamCounter.Location = new System.Drawing.Point( 216, 67 );
            this.lblAudioStreamCounter.Name = "lblAudioStreamCounter";
            this.lblAudioStreamCounter.Size = new System.Drawing.Size( 76, 13 );
            this.lblAudioStreamCounter.TabIndex = 14;
            this.lblAudioStreamCounter.Text = "Audio streams:";
            // 
            // edtCustomFrameRate
            // 
            this.edtCustomFrameRate.DecimalPlaces = 2;
            this.edtCustomFrameRate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtCustomFrameRate.Location = new System.Drawing.Point( 431, 14 );
            this.edtCustomFrameRate.Maximum = new decimal( new int[] { 60, 0, 0, 0 } );
            this.edtCustomFrameRate.Minimum = new decimal( new int[] { 1, 0, 0, 0 } );
            this.edtCustomFrameRate.Name = "edtCustomFrameRate";
            this.edtCustomFrameRate.Size = new System.Drawing.Size( 63, 20 );
            this.edtCustomFrameRate.TabIndex = 10;
            this.edtCustomFrameRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtCustomFrameRate.Value = new decimal( new int[] { 25, 0, 0, 0 } );
            this.edtCustomFrameRate.ValueChanged += new System.EventHandler( this.edtCustomFrameRate_ValueChanged );
            this.edtCustomFrameRate.Leave += new System.EventHandler( this.edtCustomFrameRate_Leave );
            // 
            // EncoderTwinPEGView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.gbEncoder );
            this.Margin = new System.Windows.Forms.Padding( 0 );
            this.Name = "EncoderTwinPEGView";
            this.Size = new System.Drawing.Size( 571, 90 );
            ( ( System.ComponentModel.ISupportInitialize )( this.edtEncoderBitrate ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.edtDownHeight ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.edtDownWidth ) ).EndInit();
            this.gbEncoder.ResumeLayout( false );
            this.gbEncoder.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.edtAudioStreamCounter ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.edtCustomFrameRate ) ).EndInit();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.NumericUpDown edtEncoderBitrate;
        private System.Windows.Forms.Label lblVideoBitrate;
        private System.Windows.Forms.NumericUpDown edtDownHeight;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.NumericUpDown edtDownWidth;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.CheckBox chbDownScaling;
        private System.Windows.Forms.GroupBox gbEncoder;
        private System.Windows.Forms.Label lblDownScaling;
        private System.Windows.Forms.Label lblRunning;
        private System.Windows.Forms.NumericUpDown edtAudioStreamCounter;
        private System.Windows.Forms.Label lblAudioStreamCounter;
        private System.Windows.Forms.Label lblCustomFrameRate;
        private System.Windows.Forms.CheckBox chbCustomFrameRate;
        private System.Windows.Forms.NumericUpDown edtCustomFrameRate;
        private System.Windows.Forms.Label lblAutoSelectedValue;
    }
}
