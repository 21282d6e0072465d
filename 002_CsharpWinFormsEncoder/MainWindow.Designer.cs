namespace WinFSampleApp
{
    partial class MainWindow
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.tabCntrlMain = new System.Windows.Forms.TabControl();
            this.tabDashboard = new System.Windows.Forms.TabPage();
            this.gbDevices = new System.Windows.Forms.GroupBox();
            this.pnlDevices = new System.Windows.Forms.FlowLayoutPanel();
            this.lblNoDevices = new System.Windows.Forms.Label();
            this.btnBrowseAppConfigFile = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.edtAppConfigFile = new System.Windows.Forms.TextBox();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.tabCntrlMain.SuspendLayout();
            this.tabDashboard.SuspendLayout();
            this.gbDevices.SuspendLayout();
            this.pnlDevices.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.tabCntrlMain);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlMain.Location = new System.Drawing.Point(0, 445);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(810, 374);
            this.pnlMain.TabIndex = 0;
            // 
            // tabCntrlMain
            // 
            this.tabCntrlMain.Controls.Add(this.tabDashboard);
            this.tabCntrlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCntrlMain.Location = new System.Drawing.Point(0, 0);
            this.tabCntrlMain.Name = "tabCntrlMain";
            this.tabCntrlMain.SelectedIndex = 0;
            this.tabCntrlMain.Size = new System.Drawing.Size(810, 374);
            this.tabCntrlMain.TabIndex = 0;
            this.tabCntrlMain.SelectedIndexChanged += new System.EventHandler(this.tabCntrlMain_SelectedIndexChanged);
            // 
            // tabDashboard
            // 
            this.tabDashboard.BackColor = System.Drawing.SystemColors.Control;
            this.tabDashboard.Controls.Add(this.gbDevices);
            this.tabDashboard.Controls.Add(this.btnBrowseAppConfigFile);
            this.tabDashboard.Controls.Add(this.label3);
            this.tabDashboard.Controls.Add(this.edtAppConfigFile);
            this.tabDashboard.Location = new System.Drawing.Point(4, 22);
            this.tabDashboard.Name = "tabDashboard";
            this.tabDashboard.Padding = new System.Windows.Forms.Padding(3);
            this.tabDashboard.Size = new System.Drawing.Size(802, 348);
            this.tabDashboard.TabIndex = 0;
            this.tabDashboard.Text = "Dashboard";
            // 
            // gbDevices
            // 
            this.gbDevices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDevices.AutoSize = true;
            this.gbDevices.Controls.Add(this.pnlDevices);
            this.gbDevices.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.gbDevices.Location = new System.Drawing.Point(8, 38);
            this.gbDevices.Name = "gbDevices";
            this.gbDevices.Size = new System.Drawing.Size(786, 302);
            this.gbDevices.TabIndex = 6;
            this.gbDevices.TabStop = false;
            this.gbDevices.Text = "Devices";
            // 
            // pnlDevices
            // 
            this.pnlDevices.AutoScroll = true;
            this.pnlDevices.Controls.Add(this.lblNoDevices);
            this.pnlDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDevices.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlDevices.Location = new System.Drawing.Point(3, 16);
            this.pnlDevices.Name = "pnlDevices";
            this.pnlDevices.Size = new System.Drawing.Size(780, 283);
            this.pnlDevices.TabIndex = 0;
            // 
            // lblNoDevices
            // 
            this.lblNoDevices.AutoSize = true;
            this.lblNoDevices.Location = new System.Drawing.Point(3, 0);
            this.lblNoDevices.Name = "lblNoDevices";
            this.lblNoDevices.Size = new System.Drawing.Size(99, 13);
            this.lblNoDevices.TabIndex = 0;
            this.lblNoDevices.Text = "No devices defined";
            // 
            // btnBrowseAppConfigFile
            // 
            this.btnBrowseAppConfigFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseAppConfigFile.Enabled = false;
            this.btnBrowseAppConfigFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBrowseAppConfigFile.Location = new System.Drawing.Point(709, 9);
            this.btnBrowseAppConfigFile.Name = "btnBrowseAppConfigFile";
            this.btnBrowseAppConfigFile.Size = new System.Drawing.Size(87, 23);
            this.btnBrowseAppConfigFile.TabIndex = 5;
            this.btnBrowseAppConfigFile.Text = "Browse";
            this.btnBrowseAppConfigFile.UseVisualStyleBackColor = true;
            this.btnBrowseAppConfigFile.Click += new System.EventHandler(this.btnBrowseAppConfigFile_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(8, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Configuration file:";
            // 
            // edtAppConfigFile
            // 
            this.edtAppConfigFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtAppConfigFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtAppConfigFile.Location = new System.Drawing.Point(102, 11);
            this.edtAppConfigFile.Name = "edtAppConfigFile";
            this.edtAppConfigFile.ReadOnly = true;
            this.edtAppConfigFile.Size = new System.Drawing.Size(601, 20);
            this.edtAppConfigFile.TabIndex = 4;
            // 
            // pnlTop
            // 
            this.pnlTop.AutoSize = true;
            this.pnlTop.Controls.Add(this.pnlPreview);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.pnlTop.Size = new System.Drawing.Size(810, 445);
            this.pnlTop.TabIndex = 0;
            // 
            // pnlPreview
            // 
            this.pnlPreview.AutoSize = true;
            this.pnlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPreview.Location = new System.Drawing.Point(6, 6);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(798, 439);
            this.pnlPreview.TabIndex = 0;
            // 
            // MainWindow
            // 
            this.ClientSize = new System.Drawing.Size(810, 819);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(826, 600);
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "C# Windows Forms Sample Application";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_Closing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainWindow_Closed);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Shown += new System.EventHandler(this.MainWindow_Shown);
            this.Resize += new System.EventHandler(this.MainWindow_SizeChanged);
            this.pnlMain.ResumeLayout(false);
            this.tabCntrlMain.ResumeLayout(false);
            this.tabDashboard.ResumeLayout(false);
            this.tabDashboard.PerformLayout();
            this.gbDevices.ResumeLayout(false);
            this.pnlDevices.ResumeLayout(false);
            this.pnlDevices.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.TabControl tabCntrlMain;
        private System.Windows.Forms.TabPage tabDashboard;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlPreview;
        private System.Windows.Forms.Button btnBrowseAppConfigFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox edtAppConfigFile;
        private System.Windows.Forms.GroupBox gbDevices;
        private System.Windows.Forms.FlowLayoutPanel pnlDevices;
        private System.Windows.Forms.Label lblNoDevices;
    }
}
