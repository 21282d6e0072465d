/*
 * Shows one input on a single line, its name and then a status text built from its video and audio
 * signal state. Most IInputView members return fixed values or do nothing. SetInput stores the
 * input through CurrentInput, which raises InputChanged only when the reference changes, and then
 * calls RaiseUpdateEvent. That either leaves the refresh to UpdateControlView subscribers or calls
 * UpdateView, which can be called from any thread.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

namespace WinFSampleApp.Controls
{
    using SampleAppCommon;

    public partial class InputViewShort : UserControl, IInputView
    {
        public InputViewShort()
        {
            InitializeComponent();

            // Placeholders until an input is given; UpdateView writes the same texts when Input is
            // null.
            lblInputName.Text = "N/A";
            lblInputState.Text = "---";
        }

        public InputViewShort( IInput input )
            : this()
        {
            // Nothing can have subscribed to InputChanged yet, so this assignment raises no event.
            CurrentInput = input;
            lblInputName.Text = CurrentInput.Name;
            lblInputState.Text = "---";
        }

        public void NotifyEngineStateChanged( EntityEventType eventType )
        {
        }

        public void UpdateView()
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so a worker-thread
            // caller does not wait for the labels to change.
            if ( InvokeRequired )
            {
                BeginInvoke( new MethodInvoker( UpdateView ) );
                return;
            }

            lblInputName.Text = null == Input ? "N/A" : Input.Name;
            if ( null == Input )
            {
                lblInputState.Text = "---";
                return;
            }

            // Any eState outside the four listed cases falls to the gray "---".
            switch ( ( SignalState ) Input.VideoInputState.eState )
            {
                case SignalState.NO_SIGNAL:
                {
                    lblInputState.Text = "Unplugged";
                    lblInputState.ForeColor = System.Drawing.Color.Black;
                    break;
                }

                case SignalState.UNINIT_SIGNAL:
                {
                    lblInputState.Text = "Unknown";
                    lblInputState.ForeColor = System.Drawing.Color.Gray;
                    break;
                }

                case SignalState.SIGNAL_OK:
                {
                    lblInputState.Text = BuildInputFormat();
                    lblInputState.ForeColor = System.Drawing.Color.Black;
                    break;
                }

                case SignalState.SIGNAL_DISABLE:
                {
                    lblInputState.Text = "Disabled";
                    lblInputState.ForeColor = System.Drawing.Color.Gray;
                    break;
                }

                default:
                {
                    lblInputState.Text = "---";
                    lblInputState.ForeColor = System.Drawing.Color.Gray;
                    break;
                }
            }
        }

        /// <summary>
        /// Example: 1920x1080 interlaced, ulFrameRate 25000, PCM at 48000 gives "1920x1080i25
        /// PCM@48KHz"; 25000/1000 formats as "25.000", trailing zeros trim to "25.", then the
        /// separator, ',' or '.' by culture, is trimmed.
        /// </summary>
        private string BuildInputFormat()
        {
            string audioFormat = "";
            // A non-OK audio state leaves the format name empty.
            if ( Input.AudioInputState.eState == (uint)SignalState.SIGNAL_OK )
            {
                if ( Input.AudioInputState.eFormatType == 0u )
                {
                    audioFormat = "PCM";
                }
                else if ( Input.AudioInputState.eFormatType == 257u )
                {
                    audioFormat = "AC3";
                }
                else if ( Input.AudioInputState.eFormatType == 258u )
                {
                    audioFormat = "DTS";
                }
                else
                {
                    audioFormat = "Unknown audio";
                }
            }

            string videoFormat = "";
            // A zero width, height or frame rate yields an empty string, which also suppresses the
            // audio suffix.
            if ( Input.VideoInputState.ulWidth > 0
                && Input.VideoInputState.ulHeight > 0
                && Input.VideoInputState.ulFrameRate > 0 )
            {
                videoFormat = string.Format( "{0}x{1}{2}{3}",
                    Input.VideoInputState.ulWidth,
                    Input.VideoInputState.ulHeight,
                    Input.VideoInputState.ulIsInterlaced != 0 ? "i" : "p",
                    ( Input.VideoInputState.ulFrameRate / 1000.0 ).ToString( "#0.000" ).TrimEnd( new char[]{ '0' } ).TrimEnd( new char[]{ ',', '.' } )
                    );
            }

            // The suffix depends on the sample rate, not the audio state, so a rate with a non-OK
            // state gives " @48KHz" with no name.
            if ( videoFormat.Length > 0 && Input.AudioInputState.ulSampleRate > 0 )
            {
                videoFormat += string.Format( " {0}@{1}KHz", 
                    audioFormat,
                    ( Input.AudioInputState.ulSampleRate / 1000.0 ).ToString( "#0.0" ).TrimEnd( new char[]{ '0' } ).TrimEnd( new char[]{ ',', '.' } )
                    );
            }

            return videoFormat;
        }

        public void RaiseUpdateEvent()
        {
            // Only when no one has subscribed does the control redraw itself.
            if ( UpdateControlView != null )
            {
                UpdateControlView( this, new EventArgs() );
            }
            else
            {
                UpdateView();
            }
        }

        public void ResizeView()
        {

        }

        public int GetHeight()
        {
            return ( this.Height );
        }

        public void SetInput( IInput input )
        {
            // Refreshes even when the input is unchanged and InputChanged stays silent.
            CurrentInput = input;
            RaiseUpdateEvent();
        }

        public void PopulateInputList( List<IInput> list )
        {
        }
    }
}
