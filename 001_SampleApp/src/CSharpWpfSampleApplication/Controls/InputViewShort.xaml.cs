/*
 * Shows one input as a name label and a one-line signal summary giving video resolution, scan type
 * and frame rate, plus audio format and sample rate. The current input is held behind a private
 * property whose setter raises InputChanged when the reference changes. SetInput updates that
 * property and then refreshes. UpdateView runs on the UI thread, maps the video signal state to a
 * label, and calls BuildInputFormat when the signal is OK. The combo box, input name and
 * change-input switches return fixed values and ignore their setters.
 */
namespace WpfSampleApp.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;

    using SampleAppCommon;

    /// <summary>
    /// Interaction logic for InputViewShort.xaml
    /// </summary>
    public partial class InputViewShort : UserControl, IInputView
    {
        #region Audio Format Values

        /// <summary>
        /// Compared against the audio state's eFormatType in BuildInputFormat. Any other value
        /// shows "Unknown audio".
        /// </summary>
        private const UInt32 AUDIO_FORMAT_PCM = 0;
        private const UInt32 AUDIO_FORMAT_AC3 = 257;
        private const UInt32 AUDIO_FORMAT_DTS = 258;

        #endregion

        #region Public Fields

        public IInput Input { get { return this.CurrentInput; } }

        #endregion

        private IInput currentInput;

        #region Private Property

        /// <summary>
        /// The setter compares references, so assigning the same input again raises nothing.
        /// InputChanged passes the new input, not this view, as its sender.
        /// </summary>
        private IInput CurrentInput 
        {
            get
            {
                return this.currentInput;
            }
            set
            {
                if (this.currentInput != value)
                {
                    this.currentInput = value;
                    if (this.InputChanged != null)
                        this.InputChanged(this.currentInput, new EventArgs());
                }
            }
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Fixed answers for this short view. The setters discard values, so callers cannot turn on
        /// a combo box or input changes.
        /// </summary>
        public Boolean ShowComboBox
        {
            get { return false; }
            set { }
        }

        public Boolean ShowInputName
        {
            get { return true; }
            set { }            
        }

        public Boolean EnableChangeInput
        {
            get { return false; }
            set { }
        }        
        #endregion

        #region Public Event
        public event EventHandler UpdateControlView;
        public event EventHandler InputChanged;
        #endregion

        #region Constructor
        public InputViewShort()
        {
            this.InitializeComponent();

            this.lblInputName.Content = "N/A";
            this.lblInputState.Content = "---";
        }

        /// <summary>
        /// No handler can be attached during construction, so setting CurrentInput here raises no
        /// InputChanged. The input must not be null, because its Name is read next.
        /// </summary>
        public InputViewShort(SampleAppCommon.IInput input, List<SampleAppCommon.IInput> list = null)
            : this()
        {
            this.CurrentInput = input;
            this.lblInputName.Content = this.CurrentInput.Name;
            this.lblInputState.Content = "---";
        }
        #endregion

        public void NotifyEngineStateChanged(SampleAppCommon.EntityEventType eventType)
        {
        }

        public void UpdateView()
        {
            if (!this.CheckAccess())
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                {
                    this.UpdateView();
                }));
                return;
            }

            // A null input shows N/A with a "---" state and returns before any input state is
            // read.
            this.lblInputName.Content = this.Input != null ? this.Input.Name : "N/A";
            if (this.Input == null)
            {
                this.lblInputState.Content = "---";
                return;
            }

            // eState is stored as a number and cast to SignalState. Values outside the named
            // states show "---" in grey.
            switch ((SignalState)this.Input.VideoInputState.eState)
            {
                case SignalState.NO_SIGNAL:
                    this.lblInputState.Content = "Unplugged";
                    this.lblInputState.Foreground = Brushes.Black;
                    break;
                case SignalState.UNINIT_SIGNAL:
                    this.lblInputState.Content = "Unknown";
                    this.lblInputState.Foreground = Brushes.Gray;
                    break;
                case SignalState.SIGNAL_OK:
                    this.lblInputState.Content = this.BuildInputFormat();
                    this.lblInputState.Foreground = Brushes.Black;
                    break;
                case SignalState.SIGNAL_DISABLE:
                    this.lblInputState.Content = "Disabled";
                    this.lblInputState.Foreground = Brushes.Gray;
                    break;
                default:
                    this.lblInputState.Content = "---";
                    this.lblInputState.Foreground = Brushes.Gray;
                    break;
            }
        }

        private String BuildInputFormat()
        {            
            // audio
            String audioformat = "";                                               
            // The audio format is named only when the audio signal itself is OK; otherwise it
            // stays empty.
            if( this.Input.AudioInputState.eState == ((UInt32)(SignalState.SIGNAL_OK)) )
            {
                if (this.Input.AudioInputState.eFormatType == AUDIO_FORMAT_PCM)
                    audioformat = "PCM";
                else if (this.Input.AudioInputState.eFormatType == AUDIO_FORMAT_AC3)
                    audioformat = "AC3";
                else if (this.Input.AudioInputState.eFormatType == AUDIO_FORMAT_DTS)
                    audioformat = "DTS";
                else
                    audioformat = "Unknown audio";
            }

            // video format
            String videoformat = "";
            // Video text is built only when width, height and frame rate are all positive.
            // Otherwise the summary is empty, even though the signal is OK.
            if (this.Input.VideoInputState.ulWidth > 0 && this.Input.VideoInputState.ulHeight > 0 && this.Input.VideoInputState.ulFrameRate > 0 )
            {
                // Frame rate is given in thousandths. 59940 formats as 59.940 and trailing zeros
                // trim it to 59.94, while 60000 becomes 60. and then 60. So a 1920x1080
                // progressive signal at 59940 shows 1920x1080p59.94. Both ',' and '.' are trimmed
                // because the current culture decides the decimal separator.
                videoformat = String.Format("{0}x{1}{2}{3}",
                                        this.Input.VideoInputState.ulWidth,
                                        this.Input.VideoInputState.ulHeight,
                                        (this.Input.VideoInputState.ulIsInterlaced != 0) ? "i" : "p",
                                        ((double)this.Input.VideoInputState.ulFrameRate/1000).ToString("#0.000").TrimEnd('0').TrimEnd(',','.'));
            }

            // Audio is appended only to a non-empty video string with a positive sample rate.
            // 48000 gives 48.0, trimmed to 48, giving e.g. 1920x1080p59.94 PCM@48KHz, while 44100
            // gives 44.1.
            if (!string.IsNullOrWhiteSpace(videoformat) && this.Input.AudioInputState.ulSampleRate > 0)
                videoformat += string.Format(" {0}@{1}KHz", audioformat, ((double)this.Input.AudioInputState.ulSampleRate/1000).ToString("#0.0").TrimEnd('0').TrimEnd(',', '.') );

            return videoformat;
        }

        /// <summary>
        /// An UpdateControlView subscriber takes over the refresh. Without one, the view updates
        /// itself.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            if (this.UpdateControlView != null)
                this.UpdateControlView(this, new EventArgs());
            else
                this.UpdateView();
        }

        public void ResizeView()
        {
        }

        /// <summary>
        /// Rounds the last laid-out height to an integer, with no resizing first.
        /// </summary>
        public int GetHeight()
        {
            return Convert.ToInt32(this.ActualHeight);
        }

        /// <summary>
        /// The setter raises InputChanged only for a different input, but the refresh always runs.
        /// </summary>
        public void SetInput(IInput input)
        {
            this.CurrentInput = input;
            this.RaiseUpdateEvent();
        }

        public void PopulateInputList(List<IInput> list)
        {
        }
    }
}
