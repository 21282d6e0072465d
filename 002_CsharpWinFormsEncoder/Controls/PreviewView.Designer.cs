namespace WinFSampleApp.Controls
{
    partial class PreviewView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SampleAppCommon.IChannel Channel { get; set; }

        public event System.EventHandler UpdateControlView;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chbPreview = new System.Windows.Forms.CheckBox();
            this.lblAudioMeterBranchState = new System.Windows.Forms.Label();
            this.chbAudioMeter = new System.Windows.Forms.CheckBox();
            this.lblPreviewBranchState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // chbPreview
            // 
            this.chbPreview.AutoSize = true;
            this.chbPreview.Location = new System.Drawing.Point( 3, 3 );
            this.chbPreview.Name = "chbPreview";
            this.chbPreview.Size = new System.Drawing.Size( 64, 17 );
            this.chbPreview.TabIndex = 10;
            this.chbPreview.Text = "Preview";
            this.chbPreview.UseVisualStyleBackColor = true;
            this.chbPreview.CheckedChanged += new System.EventHandler( this.chbPreview_CheckedChanged );
            // 
            // lblAudioMeterBranchState
            // 
            this.lblAudioMeterBranchState.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblAudioMeterBranchState.Location = new System.Drawing.Point( 70, 23 );
            this.lblAudioMeterBranchState.Margin = new System.Windows.Forms.Padding( 0 );
            this.lblAudioMeterBranchState.Name = "lblAudioMeterBranchState";
            this.lblAudioMeterBranchState.Size = new System.Drawing.Size( 86, 13 );
            this.lblAudioMeterBranchState.TabIndex = 12;
            this.lblAudioMeterBranchState.Text = "<state>";

            // 
            // chbAudioMeter
            // 
            this.chbAudioMeter.AutoSize = true;
            this.chbAudioMeter.Location = new System.Drawing.Point( 73, 3 );
            this.chbAudioMeter.Name = "chbAudioMeter";
            this.chbAudioMeter.Size = new System.Drawing.Size( 83, 17 );
            this.chbAudioMeter.TabIndex = 9;
            this.chbAudioMeter.Text = "Audio Meter";
            this.chbAudioMeter.UseVisualStyleBackColor = true;
            this.chbAudioMeter.CheckedChanged += new System.EventHandler( this.chbAudioMeter_CheckedChanged );
            // 
            // lblPreviewBranchState
            // 
            this.lblPreviewBranchState.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblPreviewBranchState.Location = new System.Drawing.Point( -1, 23 );
            this.lblPreviewBranchState.Margin = new System.Windows.Forms.Padding( 0 );
            this.lblPreviewBranchState.Name = "lblPreviewBranchState";
            this.lblPreviewBranchState.Size = new System.Drawing.Size( 70, 13 );
            this.lblPreviewBranchState.TabIndex = 11;
            this.lblPreviewBranchState.Text = "<state>";
            // 
            // PreviewView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.chbPreview );
            this.Controls.Add( this.lblAudioMeterBranchState );
            this.Controls.Add( this.chbAudioMeter );
            this.Controls.Add( this.lblPreviewBranchState );
            this.Name = "PreviewView";
            this.Size = new System.Drawing.Size( 164, 40 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chbPreview;
        private System.Windows.Forms.Label lblAudioMeterBranchState;
        private System.Windows.Forms.CheckBox chbAudioMeter;
        private System.Windows.Forms.Label lblPreviewBranchState;
    }
}
