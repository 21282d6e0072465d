namespace WinFSampleApp.Controls
{
    partial class InputViewShort
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SampleAppCommon.IInput currentInput;
        private SampleAppCommon.IInput CurrentInput
        {
            get
            {
                return currentInput;
            }

            set
            {
                if (currentInput == value)
                    return;
                currentInput = value;
                if (InputChanged != null)
                    InputChanged(currentInput, new System.EventArgs());
            }
        }

        public SampleAppCommon.IInput Input
        {
            get
            {
                return CurrentInput;
            }
        }

        /// <summary>
        /// This isn't used. Just to comply with the interface.
        /// </summary>
        public bool ShowComboBox
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public bool ShowInputName
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public bool EnableChangeInput
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public event System.EventHandler UpdateControlView;

        public event System.EventHandler InputChanged;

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
            this.lblInputState = new System.Windows.Forms.Label();
            this.lblInputName = new System.Windows.Forms.Label();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInputState
            // 
            this.lblInputState.AutoSize = true;
            this.lblInputState.Location = new System.Drawing.Point( 98, 0 );
            this.lblInputState.Name = "lblInputState";
            this.lblInputState.Size = new System.Drawing.Size( 42, 13 );
            this.lblInputState.TabIndex = 1;
            this.lblInputState.Text = "<state>";
            // 
            // lblInputName
            // 
            this.lblInputName.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)) );
            this.lblInputName.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblInputName.Location = new System.Drawing.Point( 6, 0 );
            this.lblInputName.Margin = new System.Windows.Forms.Padding( 6, 0, 3, 0 );
            this.lblInputName.Name = "lblInputName";
            this.lblInputName.Size = new System.Drawing.Size( 76, 13 );
            this.lblInputName.TabIndex = 0;
            this.lblInputName.Text = "<Name>";
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel.Controls.Add( this.lblInputName );
            this.flowLayoutPanel.Controls.Add( this.label1 );
            this.flowLayoutPanel.Controls.Add( this.lblInputState );
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.Location = new System.Drawing.Point( 0, 0 );
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding( 0 );
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size( 217, 15 );
            this.flowLayoutPanel.TabIndex = 3;
            this.flowLayoutPanel.WrapContents = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)) );
            this.label1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label1.Location = new System.Drawing.Point( 85, 0 );
            this.label1.Margin = new System.Windows.Forms.Padding( 0 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 10, 13 );
            this.label1.TabIndex = 0;
            this.label1.Text = ":";
            // 
            // InputViewShort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.flowLayoutPanel );
            this.Margin = new System.Windows.Forms.Padding( 3, 3, 9, 3 );
            this.Name = "InputViewShort";
            this.Size = new System.Drawing.Size( 217, 15 );
            this.flowLayoutPanel.ResumeLayout( false );
            this.flowLayoutPanel.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.Label lblInputState;
        private System.Windows.Forms.Label lblInputName;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Label label1;
    }
}
