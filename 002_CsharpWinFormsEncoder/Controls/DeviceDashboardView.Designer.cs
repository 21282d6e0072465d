namespace WinFSampleApp.Controls
{
    partial class DeviceDashboardView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceDashboardView));
            this.lblDeviceStateLabel = new System.Windows.Forms.Label();
            this.lblDeviceState = new System.Windows.Forms.Label();
            this.pnlInputs = new System.Windows.Forms.FlowLayoutPanel();
            this.lblNoInputs = new System.Windows.Forms.Label();
            this.pnlDeviceInfo = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblAssemblyLabel = new System.Windows.Forms.Label();
            this.lblAssembly = new System.Windows.Forms.Label();
            this.lblReferenceFileLabel = new System.Windows.Forms.Label();
            this.lblReferenceFile = new System.Windows.Forms.Label();
            this.gbDevice = new System.Windows.Forms.GroupBox();
            this.btnShowPreview = new System.Windows.Forms.Button();
            this.gbInputs = new System.Windows.Forms.GroupBox();
            this.btnShowPropertyPage = new System.Windows.Forms.Button();
            this.pnlInputs.SuspendLayout();
            this.pnlDeviceInfo.SuspendLayout();
            this.gbDevice.SuspendLayout();
            this.gbInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDeviceStateLabel
            // 
            this.lblDeviceStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblDeviceStateLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblDeviceStateLabel.Location = new System.Drawing.Point(6, 0);
            this.lblDeviceStateLabel.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.lblDeviceStateLabel.Name = "lblDeviceStateLabel";
            this.lblDeviceStateLabel.Size = new System.Drawing.Size(59, 15);
            this.lblDeviceStateLabel.TabIndex = 0;
            this.lblDeviceStateLabel.Text = "State";
            // 
            // lblDeviceState
            // 
            this.lblDeviceState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblDeviceState.Location = new System.Drawing.Point(84, 0);
            this.lblDeviceState.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblDeviceState.Name = "lblDeviceState";
            this.lblDeviceState.Size = new System.Drawing.Size(85, 15);
            this.lblDeviceState.TabIndex = 1;
            this.lblDeviceState.Text = "<state>";
            // 
            // pnlInputs
            // 
            this.pnlInputs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlInputs.BackColor = System.Drawing.SystemColors.Control;
            this.pnlInputs.Controls.Add(this.lblNoInputs);
            this.pnlInputs.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlInputs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.pnlInputs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlInputs.Location = new System.Drawing.Point(6, 15);
            this.pnlInputs.Name = "pnlInputs";
            this.pnlInputs.Size = new System.Drawing.Size(347, 15);
            this.pnlInputs.TabIndex = 2;
            this.pnlInputs.WrapContents = false;
            // 
            // lblNoInputs
            // 
            this.lblNoInputs.AutoSize = true;
            this.lblNoInputs.Location = new System.Drawing.Point(3, 0);
            this.lblNoInputs.Name = "lblNoInputs";
            this.lblNoInputs.Size = new System.Drawing.Size(90, 13);
            this.lblNoInputs.TabIndex = 0;
            this.lblNoInputs.Text = "No inputs defined";
            // 
            // pnlDeviceInfo
            // 
            this.pnlDeviceInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDeviceInfo.BackColor = System.Drawing.SystemColors.Control;
            this.pnlDeviceInfo.Controls.Add(this.lblDeviceStateLabel);
            this.pnlDeviceInfo.Controls.Add(this.label1);
            this.pnlDeviceInfo.Controls.Add(this.lblDeviceState);
            this.pnlDeviceInfo.Controls.Add(this.lblAssemblyLabel);
            this.pnlDeviceInfo.Controls.Add(this.lblAssembly);
            this.pnlDeviceInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.pnlDeviceInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlDeviceInfo.Location = new System.Drawing.Point(6, 19);
            this.pnlDeviceInfo.Name = "pnlDeviceInfo";
            this.pnlDeviceInfo.Size = new System.Drawing.Size(301, 16);
            this.pnlDeviceInfo.TabIndex = 3;
            this.pnlDeviceInfo.WrapContents = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.ForeColor = System.Drawing.Color.SteelBlue;
            this.label1.Location = new System.Drawing.Point(71, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = ":";
            // 
            // lblAssemblyLabel
            // 
            this.lblAssemblyLabel.AutoSize = true;
            this.lblAssemblyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblAssemblyLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblAssemblyLabel.Location = new System.Drawing.Point(175, 0);
            this.lblAssemblyLabel.Name = "lblAssemblyLabel";
            this.lblAssemblyLabel.Size = new System.Drawing.Size(57, 13);
            this.lblAssemblyLabel.TabIndex = 2;
            this.lblAssemblyLabel.Text = "Assembly: ";
            // 
            // lblAssembly
            // 
            this.lblAssembly.AutoSize = true;
            this.lblAssembly.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblAssembly.Location = new System.Drawing.Point(238, 0);
            this.lblAssembly.Name = "lblAssembly";
            this.lblAssembly.Size = new System.Drawing.Size(65, 13);
            this.lblAssembly.TabIndex = 2;
            this.lblAssembly.Text = "<assembly> ";
            // 
            // lblReferenceFileLabel
            // 
            this.lblReferenceFileLabel.AutoSize = true;
            this.lblReferenceFileLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblReferenceFileLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblReferenceFileLabel.Location = new System.Drawing.Point(12, 40);
            this.lblReferenceFileLabel.Name = "lblReferenceFileLabel";
            this.lblReferenceFileLabel.Size = new System.Drawing.Size(76, 13);
            this.lblReferenceFileLabel.TabIndex = 4;
            this.lblReferenceFileLabel.Text = "Reference file:";
            // 
            // lblReferenceFile
            // 
            this.lblReferenceFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReferenceFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblReferenceFile.Location = new System.Drawing.Point(90, 40);
            this.lblReferenceFile.Name = "lblReferenceFile";
            this.lblReferenceFile.Size = new System.Drawing.Size(275, 13);
            this.lblReferenceFile.TabIndex = 4;
            this.lblReferenceFile.Text = "<reference_file> ";
            // 
            // gbDevice
            // 
            this.gbDevice.BackColor = System.Drawing.SystemColors.Control;
            this.gbDevice.Controls.Add(this.btnShowPreview);
            this.gbDevice.Controls.Add(this.gbInputs);
            this.gbDevice.Controls.Add(this.pnlDeviceInfo);
            this.gbDevice.Controls.Add(this.btnShowPropertyPage);
            this.gbDevice.Controls.Add(this.lblReferenceFileLabel);
            this.gbDevice.Controls.Add(this.lblReferenceFile);
            this.gbDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbDevice.Location = new System.Drawing.Point(0, 0);
            this.gbDevice.Name = "gbDevice";
            this.gbDevice.Size = new System.Drawing.Size(371, 101);
            this.gbDevice.TabIndex = 7;
            this.gbDevice.TabStop = false;
            this.gbDevice.Text = "<DeviceName>";
            // 
            // btnShowPreview
            // 
            this.btnShowPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowPreview.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnShowPreview.Image = global::WinFSampleApp.Properties.Resources.GenVideoDoc_16x16_72_off;
            this.btnShowPreview.Location = new System.Drawing.Point(340, 15);
            this.btnShowPreview.Name = "btnShowPreview";
            this.btnShowPreview.Size = new System.Drawing.Size(25, 22);
            this.btnShowPreview.TabIndex = 8;
            this.btnShowPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnShowPreview.UseVisualStyleBackColor = true;
            this.btnShowPreview.Click += new System.EventHandler(this.btnShowPreview_Click);
            // 
            // gbInputs
            // 
            this.gbInputs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbInputs.Controls.Add(this.pnlInputs);
            this.gbInputs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbInputs.ForeColor = System.Drawing.Color.SteelBlue;
            this.gbInputs.Location = new System.Drawing.Point(6, 59);
            this.gbInputs.Name = "gbInputs";
            this.gbInputs.Size = new System.Drawing.Size(359, 35);
            this.gbInputs.TabIndex = 7;
            this.gbInputs.TabStop = false;
            this.gbInputs.Text = "Inputs";
            // 
            // btnShowPropertyPage
            // 
            this.btnShowPropertyPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowPropertyPage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnShowPropertyPage.Image = ((System.Drawing.Image)(resources.GetObject("btnShowPropertyPage.Image")));
            this.btnShowPropertyPage.Location = new System.Drawing.Point(313, 15);
            this.btnShowPropertyPage.Name = "btnShowPropertyPage";
            this.btnShowPropertyPage.Size = new System.Drawing.Size(25, 22);
            this.btnShowPropertyPage.TabIndex = 5;
            this.btnShowPropertyPage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnShowPropertyPage.UseVisualStyleBackColor = true;
            this.btnShowPropertyPage.Click += new System.EventHandler(this.btnShowPropertyPage_Click);
            // 
            // DeviceDashboardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.gbDevice);
            this.Name = "DeviceDashboardView";
            this.Size = new System.Drawing.Size(371, 101);
            this.pnlInputs.ResumeLayout(false);
            this.pnlInputs.PerformLayout();
            this.pnlDeviceInfo.ResumeLayout(false);
            this.pnlDeviceInfo.PerformLayout();
            this.gbDevice.ResumeLayout(false);
            this.gbDevice.PerformLayout();
            this.gbInputs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDeviceStateLabel;
        private System.Windows.Forms.Label lblDeviceState;
        private System.Windows.Forms.Label lblNoInputs;
        private System.Windows.Forms.FlowLayoutPanel pnlDeviceInfo;
        private System.Windows.Forms.Label lblAssemblyLabel;
        private System.Windows.Forms.Label lblAssembly;
        private System.Windows.Forms.Label lblReferenceFileLabel;
        private System.Windows.Forms.Label lblReferenceFile;
        internal System.Windows.Forms.FlowLayoutPanel pnlInputs;
        private System.Windows.Forms.GroupBox gbDevice;
        private System.Windows.Forms.GroupBox gbInputs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnShowPropertyPage;
        private System.Windows.Forms.Button btnShowPreview;
    }
}
