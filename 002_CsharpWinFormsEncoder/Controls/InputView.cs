using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SampleAppCommon;

namespace WinFSampleApp.Controls
{
    /// <summary>
    /// Represents control to monitor an input
    /// </summary>
    public partial class InputView : UserControl, IInputView
    {
        #region Declarations and properties
        private IInput currentInput;
        private bool _showComboBox;
        private bool _showInputName;

        /// <summary>
        /// Gets the IInput object associated with this control
        /// </summary>
        public IInput Input { get { return CurrentInput; } }

        private IInput CurrentInput
        {
            get { return currentInput; }
            set
            {
                // The equality guard keeps InputChanged from firing when the same input is
                // assigned again, for example when SetInput or the combo box reselects the current
                // input.
                if (currentInput == value)
                    return;

                currentInput = value;
                // The new input is passed as the sender, not this control, and it may be null.
                if (InputChanged != null) InputChanged(currentInput, new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets whether this control is enabling switching the associated input
        /// </summary>
        private bool _enableChangeInput { get; set; }

        /// <summary>
        /// Gets or sets whether this object is enabling switching the associated input
        /// </summary>
        public bool EnableChangeInput
        {
            get { return _enableChangeInput; }
            set
            {
                if (_enableChangeInput == value) 
                    return;
                
                _enableChangeInput = value;
                // UpdateView applies the new flag to cbInputList.Enabled, but only while
                // ShowComboBox is true and an input is set.
                UpdateView();
            }
        }

        /// <summary>
        /// Gets or sets whether the combo box is visible. This should be set to false when using this control within a Router window
        /// </summary>
        public bool ShowComboBox
        {
            get { return _showComboBox; }
            set
            {
                if (_showComboBox == value)
                    return;

                _showComboBox = value;
                UpdateView();
                // The height depends on which panels are shown, so it is recomputed after every
                // visibility change.
                UpdateHeight();
            }
        }

        /// <summary>
        /// Gets or sets whether the Input name is visible. This should be set to true when using this control within a Router window
        /// </summary>
        public bool ShowInputName
        {
            get { return _showInputName; }
            set
            {
                if (_showInputName == value)
                    return;

                _showInputName = value;
                UpdateView();
                UpdateHeight();
            }
        }

        /// <summary>
        ///   Event raised when RaiseUpdateEvent is called.
        /// </summary>
        public event EventHandler UpdateControlView;

        /// <summary>
        /// Event raised when the input is changed
        /// </summary>
        public event EventHandler InputChanged;
        #endregion Declarations and properties

        #region Methods

        /// <summary>
        /// Initialize a new instance of the InputView class
        /// </summary>
        public InputView()
        {
            InitializeComponent();
            // The fields already default to false, so these setters return at the guard and
            // neither UpdateView nor UpdateHeight runs here.
            ShowComboBox = false;
            ShowInputName = false;
            lblInputName.Text = "N/A";
            lblInputState.Text = "---";
        }

        /// <summary>
        ///   Initializes a new instance of the InputView class.
        /// </summary>
        public InputView(IInput input, List<IInput> list = null): this()
        {
            CurrentInput = input;
            // A null input throws here, because Name is read without a check.
            lblInputName.Text = CurrentInput.Name;
            lblInputState.Text = "---";
            if (list != null)
            {
                PopulateInputList(list);
                // Selecting the item raises the combo box selection change. If
                // cbInputList_SelectedIndexChanged is attached to it, the input is activated
                // during construction.
                cbInputList.SelectedItem = input;
            }
        }

        /// <summary>
        /// Notifies the window that the state of the engine has changed
        /// </summary>
        /// <param name="eventType">EventType that happened</param>
        public void NotifyEngineStateChanged(EntityEventType eventType)
        {

        }

        /// <summary>
        ///  Updages the control.
        /// </summary>
        public void UpdateView()
        {
            if (this.InvokeRequired) 
            { 
                // BeginInvoke queues the refresh on the UI thread and returns at once, so callers
                // on other threads see the labels change later.
                this.BeginInvoke(new MethodInvoker(UpdateView)); 
                return;
            }  

            // With no input only the values are cleared; panel visibility and the combo box keep
            // their previous state.
            if (Input == null)
            {
                lblInputState.Text = "---";
                tbPictureWidth.Text = "";
                tbPictureHeight.Text = "";
                tbFrameRate.Text = "";
                tbInputMode.Text = "";
                tbAudioType.Text = "";
                tbAudioSampleRate.Text = "";
                return;
            }

            pnlInputName.Visible = ShowInputName;
            pnlInputList.Visible = ShowComboBox;

            if (ShowComboBox)
            {
                // Reassigning SelectedItem only when the shown text differs avoids a selection
                // change, which would call Activate again.
                if (cbInputList.Text != Input.ToString())
                    cbInputList.SelectedItem = Input;
                cbInputList.Enabled = EnableChangeInput;
            }

            // Video Input State
            switch ((SignalState)Input.VideoInputState.eState)
            {
                case SignalState.NO_SIGNAL:
                    lblInputState.Text = "Unplugged";
                    tbPictureWidth.Text = "";
                    tbPictureHeight.Text = "";
                    tbFrameRate.Text = "";
                    tbInputMode.Text = "";
                    break;
                case SignalState.UNINIT_SIGNAL:
                    lblInputState.Text = "Unknown";
                    tbPictureWidth.Text = "";
                    tbPictureHeight.Text = "";
                    tbFrameRate.Text = "";
                    tbInputMode.Text = "";
                    break;
                case SignalState.SIGNAL_OK:
                    lblInputState.Text = "Plugged";
                    tbPictureWidth.Text = Input.VideoInputState.ulWidth.ToString();
                    tbPictureHeight.Text = Input.VideoInputState.ulHeight.ToString();
                    // ulFrameRate is in thousandths of a frame per second, e.g. 29970 gives
                    // "29.970", then "29.97". 25000 gives "25.000", then "25.", then "25".
                    var frameRateStr = (((double)Input.VideoInputState.ulFrameRate) / 1000).ToString("#0.000").TrimEnd(new char[] { '0' });
                    // The separator depends on the current culture, so both ',' and '.' are
                    // trimmed after the trailing zeros.
                    tbFrameRate.Text = frameRateStr.TrimEnd(new char[] {',', '.'});
                    tbInputMode.Text = Input.VideoInputState.ulIsInterlaced != 0 ? "Interlaced" : "Progressive";
                    break;
                case SignalState.SIGNAL_DISABLE:
                    lblInputState.Text = "Disabled";
                    tbPictureWidth.Text = "";
                    tbPictureHeight.Text = "";
                    tbFrameRate.Text = "";
                    tbInputMode.Text = "";
                    break;
                default:
                    lblInputState.Text = "---";
                    tbPictureWidth.Text = "";
                    tbPictureHeight.Text = "";
                    tbFrameRate.Text = "";
                    tbInputMode.Text = "";
                    break;
            }

            // Audio Input State
            if (Input.AudioInputState.eState == (uint)SignalState.SIGNAL_OK)
            {
                // These format codes must stay in step with BuildInputFormat in InputViewShort,
                // which writes the same values in decimal (257, 258).
                if (Input.AudioInputState.eFormatType == 0)
                    tbAudioType.Text = "PCM";
                else if (Input.AudioInputState.eFormatType == 0x101)
                    tbAudioType.Text = "AC3";
                else if (Input.AudioInputState.eFormatType == 0x102)
                    tbAudioType.Text = "DTS";
                else
                    tbAudioType.Text = "Unknown";
                tbAudioSampleRate.Text = Input.AudioInputState.ulSampleRate.ToString();
            }
            else
            {
                tbAudioType.Text = "";
                tbAudioSampleRate.Text = "";
            }
        }

        /// <summary>
        ///   Raises the UpdateView event from outside the class if any event handler is set.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            // Without a subscriber nothing is refreshed, unlike InputViewShort, which falls back
            // to UpdateView.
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

        /// <summary>
        /// Set the input object for this view
        /// </summary>
        /// <param name="input">IInput object to associate with this view</param>
        public void SetInput(IInput input)
        {
            CurrentInput = input;
            // A null input clears the reference but skips the refresh, so the labels keep showing
            // the previous input.
            if (input != null)
            {
                cbInputList.SelectedItem = input;
                UpdateView();
                UpdateHeight();
            }
        }

        /// <summary>
        /// Populate Input list
        /// </summary>
        /// <param name="list">List of IInput objects</param>
        public void PopulateInputList(List<IInput> list)
        {
            // Clearing the items empties the selection, and the handler's null check then keeps
            // the current input.
            cbInputList.Items.Clear();
            foreach (var input in list)
            {
                cbInputList.Items.Add(input);
            }
        }
        #endregion

        #region Control Handlers
        /// <summary>
        /// Updates the height of the control based on the current display settings
        /// </summary>
        private void UpdateHeight()
        {
            // Example: state panel 100, list panel 27, name panel hidden gives 100 + 27 + 0 + 6 =
            // 133 pixels.
            this.Height = pnlInputState.Height + (ShowComboBox ? pnlInputList.Height : 0) + (ShowInputName ? pnlInputName.Height : 0) + 6;
        }

        /// <summary>
        /// Input list selection changed event handler
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Event arguments</param>
        private void cbInputList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection occurs when the list is cleared; returning here keeps the current
            // input instead of setting it to null.
            if (cbInputList.SelectedItem == null)
                return;
            CurrentInput = cbInputList.SelectedItem as IInput;
            if (CurrentInput != null)
            {
                // Activate runs on every selection change, including ones made in code by the
                // constructor, SetInput or UpdateView.
                CurrentInput.Activate();
                lblInputName.Text = CurrentInput.Name;
            }
        }
        #endregion
    }
}
