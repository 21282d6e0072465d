/*
 * A WinForms control that shows and edits the settings of one storage model and sends it Start,
 * Stop, Pause, Resume and Split commands. The model comes from the one-argument constructor, and
 * Storage is that model cast to IStorage. UpdateView copies the model's values into the controls
 * and moves itself onto the UI thread when needed. The handlers write edits back on Leave or
 * CheckedChanged. Browse builds a full file path from a save dialog and stores it in both the text
 * box and SavePath.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SampleAppCommon;
using dlCsharpShell;
using TraceClient;

namespace WinFSampleApp.Controls
{
    /// <summary>
    /// Provides control view for storages
    /// </summary>
    public class StorageView : UserControl, IStorageView
    {
        private IContainer components;
        private Label label19;
        private NumericUpDown edtPartDuration;
        private Label label1;
        private Button btnSplit;
        private NumericUpDown edtPartCounter;
        private Label label2;
        private Label lblBranchState;
        private TextBox edtPath;
        private Button btnBrowse;
        private CheckBox chbEnableCBR;
        private Label label4;
        private Button btnResume;
        private Button btnStart;
        private Button btnPause;
        private Button btnStop;
        private CheckBox chbAutoSplit;
        private CheckBox chbTakeParts;
        private Label lblRestCounter;
        private GroupBox gbItemTitle;

        /// <summary>
        /// Gets model for the control
        /// </summary>
        public IFeatureObject FeatureObject { get; private set; }
        /// <summary>
        /// Yields null when the model is not an IStorage, so UpdateView and every handler need the
        /// model to implement it.
        /// </summary>
        public IStorage Storage { get { return FeatureObject as IStorage; } }

        /// <summary>
        /// Provides control update event
        /// </summary>
        public event EventHandler UpdateControlView;

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageView"/> class.
        /// </summary>
        public StorageView()
        {
            // Must run first, since edtPartDuration only exists after InitializeComponent.
            InitializeComponent();

            // Wired here rather than in InitializeComponent, and caps typed text at five
            // characters.
            edtPartDuration.TextChanged += new EventHandler(edtPartDuration_TextChanged);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageView"/> class.
        /// </summary>
        /// <param name="storage">The storage.</param>
        public StorageView(IFeatureObject storage)
            : this()
        {
            FeatureObject = storage;

            // Needs a non-null storage, because its Title becomes the group box caption.
            gbItemTitle.Text = storage.Title;

            // Cleared so the designer text "Taken N of M" never shows; UpdateView decides the
            // visibility afterwards.
            lblRestCounter.Text = "";
            lblRestCounter.Visible = true;
        }

        /// <summary>
        /// Notifies the state of the engine changed.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }

        /// <summary>
        /// Performs redrawing the control
        /// </summary>
        public void UpdateView()
        {
            // Safe to call from any thread; off the UI thread it queues itself with BeginInvoke
            // and returns at once without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateView));
                return;
            }

            // Settings are editable only while the branch is created and not yet started.
            var isWritable = Storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_CREATED;

            chbEnableCBR.Visible = Storage.UseCBR && !Storage.HideCBRInView;
            chbEnableCBR.Checked = Storage.EnableCBR;
            chbEnableCBR.Enabled = isWritable;

            edtPath.Text = Storage.SavePath;
            edtPath.ReadOnly = !isWritable;
            btnBrowse.Enabled = isWritable;

            // NumericUpDown.Value throws ArgumentOutOfRangeException outside its range, which is 1
            // to 1000 here and 10 to 99999 for duration.
            edtPartCounter.Value = Storage.SplitPartCounter;
            edtPartCounter.Enabled = isWritable;
            edtPartDuration.Value = Storage.SplitPartDuration;
            edtPartDuration.Enabled = isWritable;

            chbAutoSplit.Checked = Storage.AutoSplit;
            chbAutoSplit.Enabled = isWritable;
            chbTakeParts.Checked = Storage.UsePartsCounter;
            // The take-parts box is editable only when auto split is checked and the branch is
            // writable.
            chbTakeParts.Enabled = chbAutoSplit.Checked && isWritable;

            // A null Input counts as not isSdInput, so an MPEG storage with no input gets every
            // command button disabled.
            var isSdInput = Storage.Channel.Input != null && Storage.Channel.Input.VideoInputState.ulWidth <= 720;

            // Example: name "MPEG-2" with an input 1920 wide disables all five buttons, whatever
            // the branch state.
            if (Storage.Name.StartsWith("MPEG") && !isSdInput)
            {
                btnStart.Enabled = false;
                btnStop.Enabled = false;
                btnPause.Enabled = false;
                btnResume.Enabled = false;
                btnSplit.Enabled = false;
            }
            else
            {
                // Created enables Start; started enables Stop, Pause and Split; paused enables
                // Stop and Resume.
                btnStart.Enabled = Storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_CREATED;
                btnStop.Enabled = Storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_STARTED || Storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_PAUSED;
                btnPause.Enabled = Storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_STARTED;
                btnResume.Enabled = Storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_PAUSED;
                btnSplit.Enabled = Storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_STARTED;
            }

            // The state name from DlHelper is followed by "; " and the message when the message is
            // not blank.
            lblBranchState.Text = !string.IsNullOrWhiteSpace(Storage.StateMessage)
                ? string.Format("{0}; {1}", Storage.Channel.Device.DlHelper.BranchStateName(Storage.BranchState), Storage.StateMessage)
                : Storage.Channel.Device.DlHelper.BranchStateName(Storage.BranchState);

            // The counter shows only while started or paused, and only with both AutoSplit and
            // UsePartsCounter set.
            var canShowTakenParts = Storage.AutoSplit && Storage.UsePartsCounter &&
                 (Storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_STARTED || Storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_PAUSED);

            lblRestCounter.Visible = canShowTakenParts;

            if (canShowTakenParts)
            {
                // Taken equals the counter minus the rest; counter 5 and rest 2 give "Taken 3 of
                // 5".
                lblRestCounter.Text = string.Format("Taken {0} of {1}", Storage.SplitPartCounter - Storage.SplitRestCounter, Storage.SplitPartCounter);
            }
        }

        /// <summary>
        /// Raises the event to update model linked with the control.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            // With no subscribers the event is null, so the check avoids a NullReferenceException.
            if (UpdateControlView != null)
            {
                UpdateControlView(this, new EventArgs());
            }
        }

        /// <summary>
        /// Performs redrawing the control due to the size control change.
        /// </summary>
        public void ResizeView()
        {
            
        }

        /// <summary>
        /// Gets the height of the control.
        /// </summary>
        /// <returns>The height of the control.</returns>
        public int GetHeight()
        {
            return Height;
        }

        private void txtPath_Leave(object sender, EventArgs e)
        {
            // The path is committed, trimmed, only when the text box loses focus.
            Storage.SavePath = edtPath.Text.Trim();
        }

        private void chbEnableCBR_CheckedChanged(object sender, EventArgs e)
        {
            Storage.EnableCBR = chbEnableCBR.Checked;
        }

        private void edtPartCounter_Leave(object sender, EventArgs e)
        {
            // The value reaches Storage only on Leave, so a spin change without a focus change is
            // not yet stored.
            Storage.SplitPartCounter = Convert.ToInt32(edtPartCounter.Value);
        }

        private void edtPartDuration_Leave(object sender, EventArgs e)
        {
            Storage.SplitPartDuration = Convert.ToInt32(edtPartDuration.Value);
        }

        private void edtPartDuration_TextChanged(object sender, EventArgs e)
        {
            String val = edtPartDuration.Text;
            // The maximum of 99999 has five digits, so typing "123456" becomes "12345". The
            // control's second child is cast to TextBox to put the caret after the fifth
            // character.
            if (val.Length > 5)
            {
                edtPartDuration.Text = val.Substring(0, 5);
                (edtPartDuration.Controls[1] as TextBox).SelectionStart = 5;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog;

            // The storage's filter is used unless dialog construction fails.
            var filter = Storage.FileWriterFilterExtensionValue;
            var tpl_file = "";
            var tpl_ext = "";

            // Each ArgumentException from building the dialog is traced, sets a template name,
            // extension and filter from the storage name, and retries. On success the templates
            // stay empty.
            while (true)
            {
                try
                {
                    saveFileDialog = new SaveFileDialog { Title = "Select file to save stream" };
                }
                catch (ArgumentException ex)
                {
                    TraceHelper.Write(TraceInfoLevel.TRACE, ex.ToString());
                    // "MPEG-2" maps to a ts extension. The default case leaves tpl_ext unchanged.
                    switch (Storage.Name)
                    {
                        case "TS":
                            tpl_file = "stream_%d_%t";
                            tpl_ext = "ts";
                            filter = "Video Files (*.ts)|*.ts";
                            break;
                        case "MP4":
                            tpl_file = "stream_%d_%t";
                            tpl_ext = "mp4";
                            filter = "Video Files (*.mp4)|*.mp4";
                            break;
                        case "MPEG-1":
                            tpl_file = "mp1_stream_%d_%t";
                            tpl_ext = "mpg";
                            filter = "Video Files (*.mpg)|*.mpg";
                            break;
                        case "MPEG-2":
                            tpl_file = "mp2_stream_%d_%t";
                            tpl_ext = "ts";
                            filter = "Video Files (*.ts)|*.ts";
                            break;
                        default:
                            tpl_file = "";
                            filter = "All Files (*.*)|*.*";
                            break;
                    }
                    continue;
                }

                break;
            }

            #region Define default save dir, file name and filter

            // The current SavePath seeds the dialog's folder and file name. GetFullPath resolves a
            // relative path against the current directory.
            string name = Storage.SavePath;
            var dir = ".";

            if (!string.IsNullOrWhiteSpace(name))
            {
                // GetDirectoryName returns null for a root path, which becomes an empty string.
                dir = Path.GetDirectoryName(Path.GetFullPath(name)) ?? "";  //dir is full
                name = Path.GetFileName(name);  //name is only file
                saveFileDialog.FileName = name;  //default file name including extension
            }

            // With no SavePath, dir stays "." and the dialog opens in the entry assembly's folder.
            saveFileDialog.InitialDirectory = dir == "."
                                              ? Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)
                                              : dir;

            // The Filter setter throws ArgumentException on a malformed string, and all files is
            // the fallback.
            try
            {
                saveFileDialog.Filter = filter;
            }
            catch
            {
                saveFileDialog.Filter = "All Files (*.*)|*.*";
            }

            #endregion Define default save dir, file name and filter

            #region Get file name

            // Cancel disposes the dialog and returns, leaving SavePath unchanged.
            if (saveFileDialog.ShowDialog() == DialogResult.Cancel) { saveFileDialog.Dispose(); return; }

            string fileName = saveFileDialog.FileName;
            saveFileDialog.Dispose();

            // The chosen name is split apart so that a missing extension can be filled in.
            string filePath = Path.GetDirectoryName(fileName) ?? "";
            string fileBase = Path.GetFileNameWithoutExtension(fileName) ?? tpl_file;
            string fileExt = Path.GetExtension(fileName);

            // With no extension typed, tpl_ext is used, and it may be empty.
            if (string.IsNullOrWhiteSpace(fileExt))
            {
                fileExt = tpl_ext;
            }

            // Leading and trailing dots are trimmed, so "C:\rec\clip" with tpl_ext "ts" becomes
            // "C:\rec\clip.ts", and "clip.mp4" keeps ".mp4".
            string file = Path.Combine(filePath, string.Format("{0}.{1}", fileBase, fileExt.Trim(new[] { '.' })));
            // The chained assignment updates the model and the text box together.
            edtPath.Text = Storage.SavePath = file;

            #endregion Get file name
        }

        /// <summary>
        /// Unchecking auto split also unchecks take parts, whose handler clears UsePartsCounter.
        /// UpdateView then recomputes which controls are enabled.
        /// </summary>
        private void chbAutoSplit_CheckedChanged(object sender, EventArgs e)
        {
            Storage.AutoSplit = chbAutoSplit.Checked;
            if (!chbAutoSplit.Checked) { chbTakeParts.Checked = false; }
            UpdateView();
        }

        private void chbTakeParts_CheckedChanged(object sender, EventArgs e)
        {
            Storage.UsePartsCounter = chbTakeParts.Checked;
        }

        // ==============[Callbacks for the Engine]==============

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Commands go straight to the storage; UpdateView's button states limit which ones can
            // be clicked in each branch state.
            Storage.Start();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            Storage.Stop();
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            Storage.Pause();
        }

        private void btnResume_Click(object sender, EventArgs e)
        {
            Storage.Resume();
        }

        private void btnSplit_Click(object sender, EventArgs e)
        {
            Storage.Split();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true. The base class runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls. It sets duration to 10–99999 and counter to
        /// 1–1000, makes edtPath read-only until UpdateView runs, and wires every handler except
        /// TextChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.label19 = new Label();
            this.edtPartDuration = new NumericUpDown();
            this.label1 = new Label();
            this.btnSplit = new Button();
            this.edtPartCounter = new NumericUpDown();
            this.label2 = new Label();
            this.lblBranchState = new Label();
            this.edtPath = new TextBox();
            this.btnBrowse = new Button();
            this.chbEnableCBR = new CheckBox();
            this.label4 = new Label();
            this.btnResume = new Button();
            this.btnStart = new Button();
            this.btnPause = new Button();
            this.btnStop = new Button();
            this.chbAutoSplit = new CheckBox();
            this.chbTakeParts = new CheckBox();
            this.lblRestCounter = new Label();
            this.gbItemTitle = new GroupBox();
            ((ISupportInitialize)(this.edtPartDuration)).BeginInit();
            ((ISupportInitialize)(this.edtPartCounter)).BeginInit();
            this.gbItemTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.ForeColor = SystemColors.ControlText;
            this.label19.Location = new Point(542, 38);
            this.label19.Name = "label19";
            this.label19.Size = new Size(32, 13);
            this.label19.TabIndex = 31;
            this.label19.Text = "secs.";
            // 
            // edtPartDuration
            // 
            this.edtPartDuration.Location = new Point(490, 36);
            this.edtPartDuration.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.edtPartDuration.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.edtPartDuration.Name = "edtPartDuration";
            this.edtPartDuration.Size = new Size(52, 20);
            this.edtPartDuration.TabIndex = 30;
            this.edtPartDuration.TextAlign = HorizontalAlignment.Right;
            this.edtPartDuration.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.edtPartDuration.Leave += new EventHandler(this.edtPartDuration_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = SystemColors.ControlText;
            this.label1.Location = new Point(542, 58);
            this.label1.Name = "label1";
            this.label1.Size = new Size(33, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "parts.";
            // 
            // btnSplit
            // 
            this.btnSplit.ForeColor = SystemColors.ControlText;
            this.btnSplit.Location = new Point(300, 45);
            this.btnSplit.Name = "btnSplit";
            this.btnSplit.Size = new Size(87, 23);
            this.btnSplit.TabIndex = 28;
            this.btnSplit.Text = "Split";
            this.btnSplit.UseVisualStyleBackColor = true;
            this.btnSplit.Click += new EventHandler(this.btnSplit_Click);
            // 
            // edtPartCounter
            // 
            this.edtPartCounter.Location = new Point(490, 58);
            this.edtPartCounter.Margin = new Padding(0);
            this.edtPartCounter.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.edtPartCounter.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.edtPartCounter.Name = "edtPartCounter";
            this.edtPartCounter.Size = new Size(52, 20);
            this.edtPartCounter.TabIndex = 27;
            this.edtPartCounter.TextAlign = HorizontalAlignment.Right;
            this.edtPartCounter.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.edtPartCounter.Leave += new EventHandler(this.edtPartCounter_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = SystemColors.GrayText;
            this.label2.Location = new Point(2, 71);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "State:";
            // 
            // lblBranchState
            // 
            this.lblBranchState.AutoSize = true;
            this.lblBranchState.ForeColor = SystemColors.GrayText;
            this.lblBranchState.Location = new Point(42, 71);
            this.lblBranchState.Name = "lblBranchState";
            this.lblBranchState.Size = new Size(42, 13);
            this.lblBranchState.TabIndex = 25;
            this.lblBranchState.Text = "<state>";
            // 
            // edtPath
            // 
            this.edtPath.ForeColor = SystemColors.ControlText;
            this.edtPath.Location = new Point(68, 16);
            this.edtPath.Name = "edtPath";
            this.edtPath.ReadOnly = true;
            this.edtPath.Size = new Size(226, 20);
            this.edtPath.TabIndex = 18;
            this.edtPath.Leave += new EventHandler(this.txtPath_Leave);
            // 
            // btnBrowse
            // 
            this.btnBrowse.ForeColor = SystemColors.ControlText;
            this.btnBrowse.Location = new Point(300, 14);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(87, 23);
            this.btnBrowse.TabIndex = 19;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // chbEnableCBR
            // 
            this.chbEnableCBR.AutoSize = true;
            this.chbEnableCBR.ForeColor = SystemColors.ControlText;
            this.chbEnableCBR.Location = new Point(393, 18);
            this.chbEnableCBR.Name = "chbEnableCBR";
            this.chbEnableCBR.Size = new Size(84, 17);
            this.chbEnableCBR.TabIndex = 26;
            this.chbEnableCBR.Text = "Enable CBR";
            this.chbEnableCBR.UseVisualStyleBackColor = true;
            this.chbEnableCBR.CheckedChanged += new EventHandler(this.chbEnableCBR_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = SystemColors.ControlText;
            this.label4.Location = new Point(3, 19);
            this.label4.Name = "label4";
            this.label4.Size = new Size(58, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "File name :";
            // 
            // btnResume
            // 
            this.btnResume.ForeColor = SystemColors.ControlText;
            this.btnResume.Location = new Point(228, 45);
            this.btnResume.Name = "btnResume";
            this.btnResume.Size = new Size(67, 23);
            this.btnResume.TabIndex = 23;
            this.btnResume.Text = "Resume";
            this.btnResume.UseVisualStyleBackColor = true;
            this.btnResume.Click += new EventHandler(this.btnResume_Click);
            // 
            // btnStart
            // 
            this.btnStart.ForeColor = SystemColors.ControlText;
            this.btnStart.Location = new Point(9, 45);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(67, 23);
            this.btnStart.TabIndex = 20;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnPause
            // 
            this.btnPause.ForeColor = SystemColors.ControlText;
            this.btnPause.Location = new Point(155, 45);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new Size(67, 23);
            this.btnPause.TabIndex = 22;
            this.btnPause.Text = "Pause";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new EventHandler(this.btnPause_Click);
            // 
            // btnStop
            // 
            this.btnStop.ForeColor = SystemColors.ControlText;
            this.btnStop.Location = new Point(82, 45);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(67, 23);
            this.btnStop.TabIndex = 21;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // chbAutoSplit
            // 
            this.chbAutoSplit.AutoSize = true;
            this.chbAutoSplit.ForeColor = SystemColors.ControlText;
            this.chbAutoSplit.Location = new Point(393, 37);
            this.chbAutoSplit.Name = "chbAutoSplit";
            this.chbAutoSplit.Size = new Size(95, 17);
            this.chbAutoSplit.TabIndex = 32;
            this.chbAutoSplit.Text = "AutoSplit each";
            this.chbAutoSplit.UseVisualStyleBackColor = true;
            this.chbAutoSplit.CheckedChanged += new EventHandler(this.chbAutoSplit_CheckedChanged);
            // 
            // chbTakeParts
            // 
            this.chbTakeParts.AutoSize = true;
            this.chbTakeParts.ForeColor = SystemColors.ControlText;
            this.chbTakeParts.Location = new Point(393, 56);
            this.chbTakeParts.Margin = new Padding(0);
            this.chbTakeParts.Name = "chbTakeParts";
            this.chbTakeParts.Size = new Size(51, 17);
            this.chbTakeParts.TabIndex = 33;
            this.chbTakeParts.Text = "Take";
            this.chbTakeParts.UseVisualStyleBackColor = true;
            this.chbTakeParts.CheckedChanged += new EventHandler(this.chbTakeParts_CheckedChanged);
            // 
            // lblRestCounter
            // 
            this.lblRestCounter.ForeColor = Color.SteelBlue;
            this.lblRestCounter.Location = new Point(230, 73);
            this.lblRestCounter.Name = "lblRestCounter";
            this.lblRestCounter.Size = new Size(160, 13);
            this.lblRestCounter.TabIndex = 34;
            this.lblRestCounter.Text = "Taken N of M";
            this.lblRestCounter.TextAlign = ContentAlignment.TopRight;
            // 
            // gbItemTitle
            // 
            this.gbItemTitle.Controls.Add(this.edtPath);
            this.gbItemTitle.Controls.Add(this.lblRestCounter);
            this.gbItemTitle.Controls.Add(this.btnStop);
            this.gbItemTitle.Controls.Add(this.chbTakeParts);
            this.gbItemTitle.Controls.Add(this.btnPause);
            this.gbItemTitle.Controls.Add(this.chbAutoSplit);
            this.gbItemTitle.Controls.Add(this.btnStart);
            this.gbItemTitle.Controls.Add(this.label19);
            this.gbItemTitle.Controls.Add(this.btnResume);
            this.gbItemTitle.Controls.Add(this.edtPartDuration);
            this.gbItemTitle.Controls.Add(this.label4);
            this.gbItemTitle.Controls.Add(this.label1);
            this.gbItemTitle.Controls.Add(this.chbEnableCBR);
            this.gbItemTitle.Controls.Add(this.btnSplit);
            this.gbItemTitle.Controls.Add(this.btnBrowse);
            this.gbItemTitle.Controls.Add(this.edtPartCounter);
            this.gbItemTitle.Controls.Add(this.lblBranchState);
            this.gbItemTitle.Controls.Add(this.label2);
            this.gbItemTitle.Dock = DockStyle.Fill;
            this.gbItemTitle.Location = new Point(0, 0);
            this.gbItemTitle.Margin = new Padding(0);
            this.gbItemTitle.Name = "gbItemTitle";
            this.gbItemTitle.Padding = new Padding(0);
            this.gbItemTitle.Size = new Size(582, 96);
            this.gbItemTitle.TabIndex = 35;
            this.gbItemTitle.TabStop = false;
            // 
            // StorageView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gbItemTitle);
            this.Name = "StorageView";
            this.Size = new Size(582, 96);
            ((ISupportInitialize)(this.edtPartDuration)).EndInit();
            ((ISupportInitialize)(this.edtPartCounter)).EndInit();
            this.gbItemTitle.ResumeLayout(false);
            this.gbItemTitle.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
