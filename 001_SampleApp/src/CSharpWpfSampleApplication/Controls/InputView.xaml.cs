/*
 * Shows the signal state of one capture input in a WPF user control and can let the user switch
 * inputs through a combo box. UpdateView reads the current input's video and audio state and
 * writes it into labels and text boxes. When it is called from another thread, it first moves
 * itself onto the UI thread. The ShowComboBox, ShowInputName and EnableChangeInput setters each
 * refresh the view only when their value actually changes. The input comes from the constructor,
 * from SetInput, or from the user's combo box choice, and a combo box choice also activates that
 * input.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using dlCsharpShell;
using SampleAppCommon;

namespace WpfSampleApp.Controls
{
    /// <summary>
    /// Interaction logic for InputView.xaml
    /// </summary>
    public partial class InputView : UserControl, IInputView, IUpdateView, IResizeView, IEngineStateNotify
    {
        /// <summary>
        /// Current input. It is null until the constructor, SetInput or a combo box selection sets
        /// it, and while it is null UpdateView shows only blank fields.
        /// </summary>
        private IInput _input;
        private bool _showComboBox;
        private bool _showInputName;

        public IInput Input { get { return _input; } }

        public bool ShowComboBox {
            get {
                return _showComboBox;
            }
            set {
                // Equal values return early, so assigning the same value again does not trigger a
                // redraw. ShowInputName and EnableChangeInput use the same pattern.
                if (_showComboBox == value)
                {
                    return;
                }
                _showComboBox = value;
                UpdateView();
            }
        }

        public bool ShowInputName {
            get {
                return _showInputName;
            }
            set {
                if (_showInputName == value)
                {
                    return;
                }
                _showInputName = value;
                UpdateView();
            }
        }

        public bool EnableChangeInput {
            get {
                return _enableChangeInput;
            }
            set {
                if (_enableChangeInput == value)
                {
                    return;
                }
                _enableChangeInput = value;
                UpdateView();
            }
        }
        /// <summary>
        /// Backing storage for EnableChangeInput. It starts false, so when the combo box is shown,
        /// UpdateView keeps it disabled until a caller sets EnableChangeInput to true.
        /// </summary>
        private bool _enableChangeInput { get; set; }
        public event System.EventHandler UpdateControlView;
        public event System.EventHandler InputChanged;

        public InputView()
        {
            InitializeComponent();
            // Both fields already default to false, so these assignments hit the early return in
            // their setters and do not call UpdateView before the labels below are set.
            ShowComboBox = false;
            ShowInputName = false;
            lblInputName.Content = "N/A";
            lblInputState.Content = "---";
        }

        public InputView(IInput input, List<IInput> list = null) : this()
        {
            _input = input;

            lblInputName.Content = _input.Name;
            lblInputState.Content = "---";

            if (list != null)
            {
                // The list is filled before the input is selected, because SelectedItem can only
                // match an item that is already in Items.
                PopulateInputList(list);
                cbInputList.SelectedItem = input;
            }
        }

        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }

        /// <summary>
        /// Update view by current Input's state
        /// </summary>
        public void UpdateView()
        {
            // A call from a non-UI thread is queued on the dispatcher and returns at once, so the
            // refresh happens later and asynchronously.
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => UpdateView()));
                return;
            }

            // With no input, the fields are cleared and the method returns before panel visibility
            // and the combo box are touched, so those keep their previous state.
            if (Input == null)
            {
                // Signal is unknown
                lblInputState.Content = "---";
                tbPictureWidth.Text = "";
                tbPictureHeight.Text = "";
                tbFrameRate.Text = "";
                tbInputMode.Text = "";

                tbAudioType.Text = "";
                tbAudioSampleRate.Text = "";
                return;
            }

            pnlInputName.Visibility = ShowInputName ? Visibility.Visible : Visibility.Collapsed;

            pnlInputList.Visibility = ShowComboBox ? Visibility.Visible : Visibility.Collapsed;
            if (ShowComboBox) {
                // ComboBox.Text shows the selected item's string. A mismatch means the box shows a
                // different input than Input, and reselecting brings the two back in line.
                if (cbInputList.Text != Input.ToString()) {
                    cbInputList.SelectedItem = Input;
                }

                cbInputList.IsEnabled = EnableChangeInput;
            }

            // Signal info
            switch ((SignalState)Input.VideoInputState.eState)
            {
                case SignalState.NO_SIGNAL:
                    // No signal
                    lblInputState.Content = "Unplugged";
                    tbPictureWidth.Text = "";
                    tbPictureHeight.Text = "";
                    tbFrameRate.Text = "";
                    tbInputMode.Text = "";
                    break;
                case SignalState.UNINIT_SIGNAL:
                    // Unknown signal
                    lblInputState.Content = "Unknown";
                    tbPictureWidth.Text = "";
                    tbPictureHeight.Text = "";
                    tbFrameRate.Text = "";
                    tbInputMode.Text = "";
                    break;
                case SignalState.SIGNAL_OK:
                    // Signal OK
                    lblInputState.Content = "Plugged";
                    tbPictureWidth.Text = Input.VideoInputState.ulWidth.ToString();
                    tbPictureHeight.Text = Input.VideoInputState.ulHeight.ToString();
                    // The frame rate is stored in thousandths. For example, 29970 becomes "29.970"
                    // and then "29.97", and 25000 becomes "25.000", then "25.", then "25" after
                    // the trim below. The comma covers cultures that use it as the decimal
                    // separator.
                    string frameRateStr = (Input.VideoInputState.ulFrameRate / 1000.0).ToString("#0.000").TrimEnd(new[] { '0' });
                    tbFrameRate.Text = frameRateStr.TrimEnd(new[] { ',', '.' });
                    tbInputMode.Text = Input.VideoInputState.ulIsInterlaced != 0 ? "Interlaced" : "Progressive";
                    break;
                case SignalState.SIGNAL_DISABLE:
                    lblInputState.Content = "Disabled";
                    tbPictureWidth.Text = "";
                    tbPictureHeight.Text = "";
                    tbFrameRate.Text = "";
                    tbInputMode.Text = "";
                    break;
                default:
                    lblInputState.Content = "---";
                    tbPictureWidth.Text = "";
                    tbPictureHeight.Text = "";
                    tbFrameRate.Text = "";
                    tbInputMode.Text = "";
                    break;
            }

            // Audio info
            if (Input.AudioInputState.eState == (uint)SignalState.SIGNAL_OK)
            {
                // Format codes map to labels exactly as listed here, and any code not listed shows
                // "Unknown".
                if (Input.AudioInputState.eFormatType == 0)
                {
                    tbAudioType.Text = "PCM";
                }
                else if (Input.AudioInputState.eFormatType == 257)
                {
                    tbAudioType.Text = "AC3";
                }
                else if (Input.AudioInputState.eFormatType == 258)
                {
                    tbAudioType.Text = "DTS";
                }
                else
                {
                    tbAudioType.Text = "Unknown";
                }
                tbAudioSampleRate.Text = Input.AudioInputState.ulSampleRate.ToString();
            }
            else
            {
                tbAudioType.Text = "";
                tbAudioSampleRate.Text = "";
            }
        }

        public void RaiseUpdateEvent()
        {
            // The null check skips the call when nothing has subscribed.
            if (UpdateControlView != null)
            {
                UpdateControlView(this, new System.EventArgs());
            }
        }


        public  void ResizeView()
        {
        }

        public int GetHeight()
        {
            // Convert.ToInt32 rounds ActualHeight to the nearest integer with ties to even, so
            // 120.5 gives 120 and 121.5 gives 122.
            return System.Convert.ToInt32(ActualHeight);
        }

        public void SetInput(IInput input)
        {
            _input = input;
            // A null input is stored, but the view is not refreshed and the combo box selection is
            // left as it was.
            if (input == null)
            {
                return;
            }

            cbInputList.SelectedItem = input;
            UpdateView();
        }

        public void PopulateInputList(List<IInput> list)
        {
            // Existing items are cleared first, so calling this again replaces the list rather
            // than appending to it.
            cbInputList.Items.Clear();
            foreach (var item in list)
            {
                cbInputList.Items.Add(item);
            }
        }

        private void cbInputList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbInputList.SelectedItem == null)
            {
                return;
            }

            // The selected item becomes the current input and is activated immediately. UpdateView
            // is not called here, so the other fields refresh on the next update.
            _input = cbInputList.SelectedItem as IInput;
            if (_input != null)
            {
                _input.Activate();
                lblInputName.Content = _input.Name;
            }
        }
    }
}
