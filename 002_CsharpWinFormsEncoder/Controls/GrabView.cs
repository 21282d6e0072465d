/*
 * A WinForms user control that shows and edits the still-image grab settings of one feature
 * object, which it uses as an IGrabber. The second constructor stores that object and fills the
 * image-type combo box from the grabber's known types. UpdateView copies the grabber's state into
 * the controls, and it moves itself onto the UI thread when it is called from another thread. The
 * Leave, Click and selection handlers write user edits back to the grabber. The Browse handler
 * builds a file-name template that contains the "%0" placeholder. Grabber is FeatureObject seen
 * through an as-cast, so it is null unless the object passed to the second constructor implements
 * IGrabber.
 */
using System;
using System.Windows.Forms;
using SampleAppCommon;
using System.Drawing;
using TraceClient;
using System.IO;
using System.Reflection;
using System.Linq;

namespace WinFSampleApp.Controls
{
    /// <summary>
    ///   Represents simple display rendering control.
    /// </summary>
    public class GrabView : UserControl, IGrabberView
    {
        #region Declarations and properties

        private System.ComponentModel.IContainer components = null;
        private Label label11;
        private NumericUpDown edtGrabCounter;
        private TextBox txtStillImagePath;
        private Label label7;
        private Label label6;
        private Button btnGrabBrowse;
        private Label lblGrabberBranchState;
        private Button btnGrab;
        private GroupBox gbItemTitle;
        private ComboBox cbImageType;
        private Label label1;

        /// <summary>
        ///   Gets the associated feature object.
        /// </summary>
        public IFeatureObject FeatureObject { get; private set; }

        /// <summary>
        ///   Event raised when RaiseUpdateEvent is called.
        /// </summary>
        public event EventHandler UpdateControlView;

        /// <summary>
        ///   Gets the associated grabber object.
        /// </summary>
        public IGrabber Grabber { get { return FeatureObject as IGrabber; } }

        #endregion

        #region Methods

        /// <summary>
        ///   Initializes a new instance of the GrabView class.
        /// </summary>
        public GrabView()
        {
            InitializeComponent();
        }

        /// <summary>
        ///   Initializes a new instance of the GrabView class.
        /// </summary>
        public GrabView(IFeatureObject grabber): this()
        {
            FeatureObject = grabber;
            gbItemTitle.Text = grabber.Title;

            // AddRange takes object[], so the image types are cast to object first; the items stay
            // the grabber's own values, and the selection handler can cast them back to
            // StillImageType.
            cbImageType.Items.AddRange(Grabber.KnownImageTypes.Cast<object>().ToArray());
            cbImageType.SelectedItem = Grabber.ImageType;
        }

        /// <summary>
        /// Notifies the window that the state of the engine has changed
        /// </summary>
        /// <param name="eventType"></param>
        public void NotifyEngineStateChanged(EntityEventType eventType)
        {

        }

        /// <summary>
        ///  Updages the control.
        /// </summary>
        public void UpdateView()
        {
            // When UpdateView is called from another thread, BeginInvoke queues the same method on
            // the UI thread and returns at once, so the refresh runs later and does not block.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(UpdateView));
                return;
            }

            // The browse button, the grab button and the counter are enabled only while the
            // grabber reports that its grab is completed, so these settings are locked during a
            // grab.
            btnGrabBrowse.Enabled = btnGrab.Enabled = edtGrabCounter.Enabled = Grabber.IsGrabCompleted;
            cbImageType.SelectedItem = Grabber.ImageType;

            // The path text box is editable exactly when the Grab button is enabled.
            txtStillImagePath.ReadOnly = !btnGrab.Enabled;
            txtStillImagePath.Text = Grabber.StillImageSavePath;

            // The designer sets Minimum to 1; a counter value outside the control's range makes
            // this assignment throw ArgumentOutOfRangeException.
            edtGrabCounter.Value = Grabber.GrabPictureCounter;

            // Current grabber state
            lblGrabberBranchState.Text = string.IsNullOrWhiteSpace(Grabber.StateMessage) ?
                Grabber.Channel.Device.DlHelper.BranchStateName(Grabber.BranchState) :
                string.Format("{0}; {1}", Grabber.Channel.Device.DlHelper.BranchStateName(Grabber.BranchState), Grabber.StateMessage);
        }

        /// <summary>
        ///   Raises the UpdateView event from outside the class if any event handler is set.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            // With no subscriber the event is null and nothing is raised.
            if (UpdateControlView != null)
                UpdateControlView(this, new EventArgs());
        }

        /// <summary>
        /// Updates rendering zone according to video output setup.
        /// </summary>
        public void ResizeView()
        {
        }

        /// <summary>
        ///   Gets the height of the control.
        /// </summary>
        /// <returns>Control height</returns>
        public int GetHeight()
        {
            return this.Height;
        }

        #endregion

        #region GUI event handlers

        /// <summary>
        ///   Brows button handler. Invokes Save file dialog, and sets selected filename
        ///   to grabber feature object.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Event arguments</param>
        private void btnGrabBrowse_Click(object sender, EventArgs e)
        {
            // Initialize the SaveFileDialog with the grabber's file filters.
            SaveFileDialog saveFileDialog;
            // The grabber supplies the filter string; the SaveFileDialog.Filter setter throws
            // ArgumentException when that string is malformed.
            var filters = Grabber.GrabWriterFilterExtensionValue;
            // The loop runs at most twice: after a rejected filter it retries with the fixed JPEG
            // filter, which the setter accepts, and then it breaks.
            while (true)
            {
                try
                {
                    saveFileDialog = new SaveFileDialog
                    {
                        Filter = filters,
                        Title = "Select file to save still images",
                    };
                }
                catch (ArgumentException exArgument)
                {
                    TraceHelper.Write(TraceInfoLevel.TRACE, exArgument.ToString());
                    filters = "Image files (*.jpg)|*.jpg";
                    continue;
                }
                break;
            }

            // Default setup
            var currentPath = Grabber.StillImageSavePath;
            // "." means no directory is known; the InitialDirectory line swaps it for the folder
            // of the entry assembly.
            var initialDir = ".";
            if (!string.IsNullOrWhiteSpace(currentPath))
            {
                var directory = Path.GetDirectoryName(currentPath);
                // Example: a stored path "shots\img_%0.jpg" gives the directory "shots", made
                // absolute against the current directory, and preselects the file name
                // "img_%0.jpg".
                initialDir = string.IsNullOrEmpty(directory) ? "." : Path.GetFullPath(directory);
                currentPath = Path.GetFileName(currentPath);
                saveFileDialog.FileName = currentPath;
            }
            saveFileDialog.InitialDirectory = initialDir == "." ? Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) : initialDir;

            // Only Cancel aborts; any other dialog result goes on to build the template.
            if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                return;

            var filename = saveFileDialog.FileName;
            var basepath = Path.GetDirectoryName(filename) ?? "";
            var name = Path.GetFileNameWithoutExtension(filename) ?? "snapshot_%0";
            var ext = Path.GetExtension(filename);
            // Adds the placeholder when it is missing, e.g. "C:\out\shot.png" gives the name
            // "shot_%0".
            if(!name.Contains("%0"))
                name += "_%0";

            // A file name without an extension defaults to .jpg.
            if (string.IsNullOrWhiteSpace(ext))
                ext = ".jpg";

            // Dots are trimmed from the extension so the format's own dot is not doubled: ".png"
            // becomes "png", which gives "C:\out\shot_%0.png".
            name = Path.Combine(basepath, string.Format("{0}.{1}", name, ext.Trim(new []{'.'})));

            // Updates the text box and the grabber in one step, so the two agree without waiting
            // for the Leave handler.
            txtStillImagePath.Text = Grabber.StillImageSavePath = name;
        }

        /// <summary>
        ///   Path text box leave event handler.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Event arguments</param>
        private void txtStillImagePath_Leave(object sender, EventArgs e)
        {
            // The trimmed text is written when focus leaves the box; the path gets no other check
            // here.
            Grabber.StillImageSavePath = txtStillImagePath.Text.Trim();
        }

        /// <summary>
        ///   Event handler for GrabCounter leave event.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Event arguments</param>
        private void edtGrabCounter_Leave(object sender, EventArgs e)
        {
            // The control's Value is a decimal, so it is converted to the grabber's integer
            // counter.
            Grabber.GrabPictureCounter = Convert.ToInt32(edtGrabCounter.Value);
        }

        /// <summary>
        ///   Grab button event handler.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Event arguments</param>
        private void btnGrab_Click(object sender, EventArgs e)
        {
            Grabber.Grab();
        }

        /// <summary>
        /// Image format combo box value changed handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbImageType_SelectedValueChanged(object sender, EventArgs e)
        {
            // The items are the values added in the constructor, so the selected item unboxes back
            // to StillImageType.
            Grabber.ImageType = (StillImageType)cbImageType.SelectedItem;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components only on an explicit Dispose call, not from a finalizer, and
            // then lets the base class release the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.label11 = new System.Windows.Forms.Label();
            this.edtGrabCounter = new System.Windows.Forms.NumericUpDown();
            this.txtStillImagePath = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnGrabBrowse = new System.Windows.Forms.Button();
            this.lblGrabberBranchState = new System.Windows.Forms.Label();
            this.btnGrab = new System.Windows.Forms.Button();
            this.gbItemTitle = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbImageType = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.edtGrabCounter)).BeginInit();
            this.gbItemTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(262, 47);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(40, 13);
            this.label11.TabIndex = 6;
            this.label11.Text = "images";
            // 
            // edtGrabCounter
            // 
            this.edtGrabCounter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.edtGrabCounter.Location = new System.Drawing.Point(206, 44);
            this.edtGrabCounter.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.edtGrabCounter.Name = "edtGrabCounter";
            this.edtGrabCounter.Size = new System.Drawing.Size(50, 20);
            this.edtGrabCounter.TabIndex = 5;
            this.edtGrabCounter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtGrabCounter.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.edtGrabCounter.Leave += new System.EventHandler(this.edtGrabCounter_Leave);
            // 
            // txtStillImagePath
            // 
            this.txtStillImagePath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtStillImagePath.Location = new System.Drawing.Point(132, 16);
            this.txtStillImagePath.Name = "txtStillImagePath";
            this.txtStillImagePath.Size = new System.Drawing.Size(165, 20);
            this.txtStillImagePath.TabIndex = 1;
            this.txtStillImagePath.Leave += new System.EventHandler(this.txtStillImagePath_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(7, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(119, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Still image file template :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label6.Location = new System.Drawing.Point(8, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "State:";
            // 
            // btnGrabBrowse
            // 
            this.btnGrabBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnGrabBrowse.Location = new System.Drawing.Point(304, 14);
            this.btnGrabBrowse.Name = "btnGrabBrowse";
            this.btnGrabBrowse.Size = new System.Drawing.Size(87, 23);
            this.btnGrabBrowse.TabIndex = 2;
            this.btnGrabBrowse.Text = "Browse";
            this.btnGrabBrowse.UseVisualStyleBackColor = true;
            this.btnGrabBrowse.Click += new System.EventHandler(this.btnGrabBrowse_Click);
            // 
            // lblGrabberBranchState
            // 
            this.lblGrabberBranchState.AutoSize = true;
            this.lblGrabberBranchState.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblGrabberBranchState.Location = new System.Drawing.Point(48, 70);
            this.lblGrabberBranchState.Name = "lblGrabberBranchState";
            this.lblGrabberBranchState.Size = new System.Drawing.Size(42, 13);
            this.lblGrabberBranchState.TabIndex = 9;
            this.lblGrabberBranchState.Text = "<state>";
            // 
            // btnGrab
            // 
            this.btnGrab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnGrab.Location = new System.Drawing.Point(304, 41);
            this.btnGrab.Name = "btnGrab";
            this.btnGrab.Size = new System.Drawing.Size(87, 23);
            this.btnGrab.TabIndex = 7;
            this.btnGrab.Text = "Grab";
            this.btnGrab.UseVisualStyleBackColor = true;
            this.btnGrab.Click += new System.EventHandler(this.btnGrab_Click);
            // 
            // gbItemTitle
            // 
            this.gbItemTitle.Controls.Add(this.cbImageType);
            this.gbItemTitle.Controls.Add(this.txtStillImagePath);
            this.gbItemTitle.Controls.Add(this.label11);
            this.gbItemTitle.Controls.Add(this.btnGrab);
            this.gbItemTitle.Controls.Add(this.edtGrabCounter);
            this.gbItemTitle.Controls.Add(this.lblGrabberBranchState);
            this.gbItemTitle.Controls.Add(this.btnGrabBrowse);
            this.gbItemTitle.Controls.Add(this.label6);
            this.gbItemTitle.Controls.Add(this.label1);
            this.gbItemTitle.Controls.Add(this.label7);
            this.gbItemTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbItemTitle.Location = new System.Drawing.Point(0, 0);
            this.gbItemTitle.Margin = new System.Windows.Forms.Padding(0);
            this.gbItemTitle.Name = "gbItemTitle";
            this.gbItemTitle.Padding = new System.Windows.Forms.Padding(0);
            this.gbItemTitle.Size = new System.Drawing.Size(401, 88);
            this.gbItemTitle.TabIndex = 0;
            this.gbItemTitle.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(61, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Image type :";
            // 
            // cbImageType
            // 
            this.cbImageType.FormattingEnabled = true;
            this.cbImageType.Location = new System.Drawing.Point(132, 43);
            this.cbImageType.Name = "cbImageType";
            this.cbImageType.Size = new System.Drawing.Size(68, 21);
            this.cbImageType.TabIndex = 4;
            this.cbImageType.SelectedValueChanged += new System.EventHandler(this.cbImageType_SelectedValueChanged);
            // 
            // GrabView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbItemTitle);
            this.Name = "GrabView";
            this.Size = new System.Drawing.Size(401, 88);
            ((System.ComponentModel.ISupportInitialize)(this.edtGrabCounter)).EndInit();
            this.gbItemTitle.ResumeLayout(false);
            this.gbItemTitle.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
