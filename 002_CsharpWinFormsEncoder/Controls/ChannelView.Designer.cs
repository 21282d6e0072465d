namespace WinFSampleApp.Controls
{
    partial class ChannelView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.gbInputs = new System.Windows.Forms.GroupBox();
            this.btnOSDMenu = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlPreviewControl = new System.Windows.Forms.Panel();
            this.pnlChbsPreview = new System.Windows.Forms.Panel();
            this.btnPropertyPage = new System.Windows.Forms.Button();
            this.btnUpgradePage = new System.Windows.Forms.Button();
            this.tabEncoder = new System.Windows.Forms.TabControl();
            this.tabChannel = new System.Windows.Forms.TabControl();
            this.PreviewView = new PreviewView();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlPreviewControl.SuspendLayout();
            this.pnlChbsPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbInputs
            // 
            this.gbInputs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbInputs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbInputs.BackColor = System.Drawing.SystemColors.Control;
            this.gbInputs.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.gbInputs.Location = new System.Drawing.Point(0, 101);
            this.gbInputs.Name = "gbInputs";
            this.gbInputs.Size = new System.Drawing.Size(175, 241);
            this.gbInputs.TabIndex = 22;
            this.gbInputs.TabStop = false;
            this.gbInputs.Text = "Input State";
            // 
            // btnOSDMenu
            // 
            this.btnOSDMenu.Location = new System.Drawing.Point(93, 42);
            this.btnOSDMenu.Name = "btnOSDMenu";
            this.btnOSDMenu.Size = new System.Drawing.Size(75, 23);
            this.btnOSDMenu.TabIndex = 1;
            this.btnOSDMenu.Text = "OSD Menu";
            this.btnOSDMenu.UseVisualStyleBackColor = true;
            this.btnOSDMenu.Click += new System.EventHandler(this.btnOSDMenu_Click);
            // 
            // btnPropertyPage
            // 
            this.btnPropertyPage.Location = new System.Drawing.Point(2, 42);
            this.btnPropertyPage.Name = "btnPropertyPage";
            this.btnPropertyPage.Size = new System.Drawing.Size(88, 23);
            this.btnPropertyPage.TabIndex = 5;
            this.btnPropertyPage.Text = "Property Page";
            this.btnPropertyPage.UseVisualStyleBackColor = true;
            this.btnPropertyPage.Click += new System.EventHandler(this.btnPropertyPage_Click);
            // 
            // btnUpgradePage
            // 
            this.btnUpgradePage.Location = new System.Drawing.Point(55, 66);
            this.btnUpgradePage.Name = "btnUpgradePage";
            this.btnUpgradePage.Size = new System.Drawing.Size(75, 23);
            this.btnUpgradePage.TabIndex = 6;
            this.btnUpgradePage.Text = "Upgrade";
            this.btnUpgradePage.UseVisualStyleBackColor = true;
            this.btnUpgradePage.Click += new System.EventHandler(this.btnUpgradePage_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.pnlPreviewControl);
            this.flowLayoutPanel1.Controls.Add(this.tabEncoder);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(737, 95);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // pnlPreviewControl
            // 
            this.pnlPreviewControl.Controls.Add(this.pnlChbsPreview);
            this.pnlPreviewControl.Location = new System.Drawing.Point(3, 3);
            this.pnlPreviewControl.Name = "pnlPreviewControl";
            this.pnlPreviewControl.Size = new System.Drawing.Size(172, 95);
            this.pnlPreviewControl.TabIndex = 0;
            // 
            // pnlChbsPreview
            // 
            this.pnlChbsPreview.Controls.Add(this.PreviewView);
            this.pnlChbsPreview.Controls.Add(this.btnPropertyPage);
            this.pnlChbsPreview.Controls.Add(this.btnOSDMenu);
            this.pnlChbsPreview.Controls.Add(this.btnUpgradePage);
            this.pnlChbsPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChbsPreview.Location = new System.Drawing.Point(0, 0);
            this.pnlChbsPreview.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.pnlChbsPreview.Name = "pnlChbsPreview";
            this.pnlChbsPreview.Size = new System.Drawing.Size(172, 95);
            this.pnlChbsPreview.TabIndex = 0;
            // 
            // tabEncoder
            // 
            this.tabEncoder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabEncoder.Location = new System.Drawing.Point(181, 0);
            this.tabEncoder.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.tabEncoder.Name = "tabEncoder";
            this.tabEncoder.SelectedIndex = 0;
            this.tabEncoder.Size = new System.Drawing.Size(553, 73);
            this.tabEncoder.TabIndex = 23;
            // 
            // tabChannel
            // 
            this.tabChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabChannel.Location = new System.Drawing.Point(181, 85);
            this.tabChannel.Name = "tabChannel";
            this.tabChannel.SelectedIndex = 0;
            this.tabChannel.Size = new System.Drawing.Size(553, 258);
            this.tabChannel.TabIndex = 3;
            this.tabChannel.SelectedIndexChanged += new System.EventHandler(this.tabChannel_SelectedIndexChanged);
            // 
            // PreviewView
            // 
            this.PreviewView.Channel = null;
            this.PreviewView.Location = new System.Drawing.Point(3, 0);
            this.PreviewView.Name = "PreviewView";
            this.PreviewView.Size = new System.Drawing.Size(164, 39);
            this.PreviewView.TabIndex = 7;
            // 
            // ChannelView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabChannel);
            this.Controls.Add(this.gbInputs);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "ChannelView";
            this.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.Size = new System.Drawing.Size(737, 351);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.pnlPreviewControl.ResumeLayout(false);
            this.pnlChbsPreview.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel pnlPreviewControl;
        private System.Windows.Forms.Button btnOSDMenu;
        private System.Windows.Forms.Panel pnlChbsPreview;
        private System.Windows.Forms.GroupBox gbInputs;
        private System.Windows.Forms.Button btnPropertyPage;
        private System.Windows.Forms.Button btnUpgradePage;
        private System.Windows.Forms.TabControl tabChannel;
        private System.Windows.Forms.TabControl tabEncoder;
        private PreviewView PreviewView;
    }
}
