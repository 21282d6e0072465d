namespace WinFSampleApp.Controls
{
    partial class InputView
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbInputMode = new System.Windows.Forms.TextBox();
            this.tbFrameRate = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbPictureHeight = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbPictureWidth = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.lblInputState = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.pnlInputList = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.cbInputList = new System.Windows.Forms.ComboBox();
            this.pnlInputName = new System.Windows.Forms.Panel();
            this.lblInputName = new System.Windows.Forms.Label();
            this.pnlInputState = new System.Windows.Forms.Panel();
            this.tbAudioSampleRate = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbAudioType = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlInputList.SuspendLayout();
            this.pnlInputName.SuspendLayout();
            this.pnlInputState.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbInputMode
            // 
            this.tbInputMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInputMode.Location = new System.Drawing.Point(85, 96);
            this.tbInputMode.Name = "tbInputMode";
            this.tbInputMode.ReadOnly = true;
            this.tbInputMode.Size = new System.Drawing.Size(72, 20);
            this.tbInputMode.TabIndex = 23;
            this.tbInputMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbFrameRate
            // 
            this.tbFrameRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFrameRate.Location = new System.Drawing.Point(85, 74);
            this.tbFrameRate.Name = "tbFrameRate";
            this.tbFrameRate.ReadOnly = true;
            this.tbFrameRate.Size = new System.Drawing.Size(72, 20);
            this.tbFrameRate.TabIndex = 24;
            this.tbFrameRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(1, 99);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(63, 13);
            this.label13.TabIndex = 22;
            this.label13.Text = "Input mode:";
            // 
            // tbPictureHeight
            // 
            this.tbPictureHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPictureHeight.Location = new System.Drawing.Point(85, 52);
            this.tbPictureHeight.Name = "tbPictureHeight";
            this.tbPictureHeight.ReadOnly = true;
            this.tbPictureHeight.Size = new System.Drawing.Size(72, 20);
            this.tbPictureHeight.TabIndex = 26;
            this.tbPictureHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(1, 77);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(60, 13);
            this.label12.TabIndex = 21;
            this.label12.Text = "Frame rate:";
            // 
            // tbPictureWidth
            // 
            this.tbPictureWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPictureWidth.Location = new System.Drawing.Point(85, 30);
            this.tbPictureWidth.Name = "tbPictureWidth";
            this.tbPictureWidth.ReadOnly = true;
            this.tbPictureWidth.Size = new System.Drawing.Size(72, 20);
            this.tbPictureWidth.TabIndex = 25;
            this.tbPictureWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(1, 55);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 13);
            this.label11.TabIndex = 17;
            this.label11.Text = "Height:";
            // 
            // lblInputState
            // 
            this.lblInputState.AutoSize = true;
            this.lblInputState.Location = new System.Drawing.Point(61, 4);
            this.lblInputState.Name = "lblInputState";
            this.lblInputState.Size = new System.Drawing.Size(42, 13);
            this.lblInputState.TabIndex = 20;
            this.lblInputState.Text = "<state>";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(1, 33);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(38, 13);
            this.label10.TabIndex = 19;
            this.label10.Text = "Width:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(2, 4);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "State:";
            // 
            // pnlInputList
            // 
            this.pnlInputList.Controls.Add(this.label3);
            this.pnlInputList.Controls.Add(this.cbInputList);
            this.pnlInputList.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInputList.Location = new System.Drawing.Point(0, 0);
            this.pnlInputList.Name = "pnlInputList";
            this.pnlInputList.Size = new System.Drawing.Size(161, 27);
            this.pnlInputList.TabIndex = 27;
            this.pnlInputList.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(2, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Profile:";
            // 
            // cbInputList
            // 
            this.cbInputList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInputList.FormattingEnabled = true;
            this.cbInputList.Location = new System.Drawing.Point(49, 3);
            this.cbInputList.Name = "cbInputList";
            this.cbInputList.Size = new System.Drawing.Size(108, 21);
            this.cbInputList.TabIndex = 0;
            this.cbInputList.SelectedIndexChanged += new System.EventHandler(this.cbInputList_SelectedIndexChanged);
            // 
            // pnlInputName
            // 
            this.pnlInputName.Controls.Add(this.lblInputName);
            this.pnlInputName.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInputName.Location = new System.Drawing.Point(0, 27);
            this.pnlInputName.Name = "pnlInputName";
            this.pnlInputName.Size = new System.Drawing.Size(161, 20);
            this.pnlInputName.TabIndex = 28;
            this.pnlInputName.Visible = false;
            // 
            // lblInputName
            // 
            this.lblInputName.AutoSize = true;
            this.lblInputName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblInputName.Location = new System.Drawing.Point(3, 3);
            this.lblInputName.Name = "lblInputName";
            this.lblInputName.Size = new System.Drawing.Size(53, 13);
            this.lblInputName.TabIndex = 21;
            this.lblInputName.Text = "<Name>";
            // 
            // pnlInputState
            // 
            this.pnlInputState.Controls.Add(this.tbAudioSampleRate);
            this.pnlInputState.Controls.Add(this.label2);
            this.pnlInputState.Controls.Add(this.tbAudioType);
            this.pnlInputState.Controls.Add(this.label1);
            this.pnlInputState.Controls.Add(this.tbPictureHeight);
            this.pnlInputState.Controls.Add(this.label9);
            this.pnlInputState.Controls.Add(this.label10);
            this.pnlInputState.Controls.Add(this.tbInputMode);
            this.pnlInputState.Controls.Add(this.lblInputState);
            this.pnlInputState.Controls.Add(this.tbFrameRate);
            this.pnlInputState.Controls.Add(this.label11);
            this.pnlInputState.Controls.Add(this.label13);
            this.pnlInputState.Controls.Add(this.tbPictureWidth);
            this.pnlInputState.Controls.Add(this.label12);
            this.pnlInputState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInputState.Location = new System.Drawing.Point(0, 47);
            this.pnlInputState.Name = "pnlInputState";
            this.pnlInputState.Size = new System.Drawing.Size(161, 169);
            this.pnlInputState.TabIndex = 29;
            // 
            // tbAudioSampleRate
            // 
            this.tbAudioSampleRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAudioSampleRate.Location = new System.Drawing.Point(100, 142);
            this.tbAudioSampleRate.Name = "tbAudioSampleRate";
            this.tbAudioSampleRate.ReadOnly = true;
            this.tbAudioSampleRate.Size = new System.Drawing.Size(57, 20);
            this.tbAudioSampleRate.TabIndex = 30;
            this.tbAudioSampleRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 145);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 29;
            this.label2.Text = "Audio sample rate:";
            // 
            // tbAudioType
            // 
            this.tbAudioType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAudioType.Location = new System.Drawing.Point(85, 119);
            this.tbAudioType.Name = "tbAudioType";
            this.tbAudioType.ReadOnly = true;
            this.tbAudioType.Size = new System.Drawing.Size(72, 20);
            this.tbAudioType.TabIndex = 28;
            this.tbAudioType.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "Audio type:";
            // 
            // InputView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlInputState);
            this.Controls.Add(this.pnlInputName);
            this.Controls.Add(this.pnlInputList);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.Name = "InputView";
            this.Size = new System.Drawing.Size(161, 216);
            this.pnlInputList.ResumeLayout(false);
            this.pnlInputList.PerformLayout();
            this.pnlInputName.ResumeLayout(false);
            this.pnlInputName.PerformLayout();
            this.pnlInputState.ResumeLayout(false);
            this.pnlInputState.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox tbInputMode;
        private System.Windows.Forms.TextBox tbFrameRate;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbPictureHeight;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbPictureWidth;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblInputState;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel pnlInputList;
        private System.Windows.Forms.ComboBox cbInputList;
        private System.Windows.Forms.Panel pnlInputName;
        private System.Windows.Forms.Label lblInputName;
        private System.Windows.Forms.Panel pnlInputState;
        private System.Windows.Forms.TextBox tbAudioSampleRate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbAudioType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
    }
}
