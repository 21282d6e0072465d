/*
 * Builds the control for one channel: it links the channel's preview, puts an input selector in
 * the "Input State" group box, makes one tab page per encoder in a strip whose headers are hidden,
 * and makes one visible tab per feature container holding storage, streamer or grabber views.
 * Selecting a feature tab selects the encoder page whose name matches the feature's EncoderKey and
 * copies audio and CBR settings onto that encoder, while encoder property changes flow back into
 * the visible feature objects. UpdateView and SetEnableView move themselves onto the UI thread,
 * refresh the child views and recompute the height. The button clicks are only forwarded as
 * request events. The public constructor needs a non-null channel, because it reads
 * Channel.Encoders at once.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SampleAppCommon;
using dlCsharpShell;

namespace WinFSampleApp.Controls
{
    public partial class ChannelView : UserControl, IChannelView
    {
        #region Properties
        private IChannel _channel;
        public IChannel Channel
        {
            get { return _channel; }
            // Setting the channel also gives it to the preview control and, when not null, hands
            // the preview control to the channel's preview object, so each side refers to the
            // other.
            private set
            {
                _channel = value;
                PreviewView.Channel = _channel;
                if (_channel != null)
                {
                    _channel.Preview.PreviewView = PreviewView;
                }
            }
        }

        public IInputView InputView { get; private set; }

        /// <summary>
        /// Write-only switches that enable or disable the Property Page and OSD Menu buttons.
        /// </summary>
        public bool IsAvailablePropertyPageModule { set { btnPropertyPage.Enabled = value; } }
        public bool IsAvailableOSDMenuModule { set { btnOSDMenu.Enabled = value; } }


        #endregion

        /// <summary>
        /// Only builds the designer layout and the input view; the public constructor chains here
        /// before any channel-dependent work.
        /// </summary>
        private ChannelView()
        {
            InitializeComponent();

            // Input
            InputView = new InputView
            {
                ShowComboBox = true,
                ShowInputName = false,
            };
            // The concrete type is used to set the text colour and the position inside the group
            // box.
            var inputView = (InputView)InputView;
            inputView.ForeColor = SystemColors.ControlText;
            inputView.Location = new Point(6, 16);
            gbInputs.Controls.Add((Control)InputView);

            // TabControl Encoder
            tabEncoder.Appearance = TabAppearance.FlatButtons;
            // A fixed one-pixel-high strip of flat buttons hides the encoder tab headers, so the
            // encoder page is changed only in code by tabChannel_SelectedIndexChanged.
            tabEncoder.ItemSize = new Size(0, 1);
            tabEncoder.SizeMode = TabSizeMode.Fixed;
        }

        public ChannelView(IChannel channel)
            : this()
        {
            Channel = channel;

            // Add Encoder Tab-page(s)
            foreach (var encoder in Channel.Encoders)
            {
                // "HEVC" gets EncoderHEVCView, "ProxyEncoder" gets EncoderTwinPEGView, and any
                // other name the generic EncoderView; ArrangeSlaveEncoderProperties acts only on
                // an EncoderTwinPEGView.
                switch (encoder.Name)
                {
                    case "HEVC":
                        encoder.View = new EncoderHEVCView(encoder);
                        break;
                    case "ProxyEncoder":
                        encoder.View = new EncoderTwinPEGView(encoder);
                        break;
                    default:
                        encoder.View = new EncoderView(encoder);
                        break;
                }
                // Lets encoder-side changes to MultipleAudioCount or EnableCBR be copied into the
                // feature objects on the selected tab.
                encoder.ExternalPropertyChanged += encoder_ExternalPropertyChanged;

                var tp = new TabPage();
                tp.Controls.Add((Control)encoder.View);
                ((Control)encoder.View).Dock = DockStyle.Fill;
                tabEncoder.TabPages.Add(tp);
            }
            // Each container becomes one titled tab holding a single top-down, scrolling
            // FlowLayoutPanel; both event handlers depend on this when they read
            // SelectedTab.Controls[0].
            foreach (var container in Channel.FeatureContainers)
            {
                var newTabPage = new TabPage(container.Title)
                {
                    BackColor = SystemColors.Control,
                    Margin = new Padding(0),
                    Padding = new Padding(0),
                };
                var panel = new FlowLayoutPanel()
                {
                    FlowDirection = FlowDirection.TopDown,
                    BackColor = SystemColors.Control,
                    Dock = DockStyle.Fill,
                    WrapContents = false,
                    AutoScroll = true,
                    Margin = new Padding(0),
                    Padding = new Padding(0),
                };
                foreach (var fo in container.FeatureObjects)
                {
                    // A feature object with no title takes the container's title.
                    if (string.IsNullOrEmpty(fo.Title)) fo.Title = container.Title;
                    // Only storage, streamer and grabber objects get a view; any other type is
                    // skipped and is never added to the panel.
                    if (fo is IStorage)
                    {
                        fo.View = new StorageView(fo);

                    }
                    else if (fo is IStreamer)
                    {
                        // A streamer named "RTSP" gets the RTSP view and every other streamer gets
                        // StreamView; the cast gives both branches of the conditional one type.
                        fo.View = fo.Name != "RTSP" ? (IFeatureObjectView)new StreamView(fo) : new StreamRTSPView(fo);
                    }
                    else if (fo is IGrabber)
                    {
                        fo.View = new GrabView(fo);

                    }
                    else continue;
                    panel.Controls.Add((Control)fo.View);
                }
                newTabPage.Controls.Add(panel);
                tabChannel.TabPages.Add(newTabPage);
            }
            // Called once by hand so that the encoder page matches the first feature tab before
            // the user selects anything.
            tabChannel_SelectedIndexChanged(tabChannel, null);
        }

        #region ISubView
        public void NotifyEngineStateChanged(EntityEventType eventType)
		{ }

        public void UpdateView()
        {
            // A call from another thread is queued onto the UI thread with BeginInvoke, and this
            // call returns at once.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker) UpdateView);
                return;
            }

            // The feature tabs are hidden when the channel has no feature containers.
            tabChannel.Visible = tabChannel.TabCount > 0;
            PreviewView.UpdateView();
            InputView.UpdateView();
            SetEnableChangeInput();
            var maxFeatureHeight = 0;
            // Encoder
            foreach (var encoder in Channel.Encoders)
            {
                encoder.View.UpdateView();
            }
            // Features
            foreach (var fo in Channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects))
            {
                fo.View.UpdateView();
                // set height for Tab
                maxFeatureHeight = Math.Max(maxFeatureHeight, fo.View.GetHeight());
            }

            // resize form
            var inputHeight = ((Control)InputView).Height + 2 * ((Control)InputView).Top;
            // Example: with the 95-pixel top panel, an input view 200 high at top 16 (232) and a
            // tallest feature view of 180, the height is 95 + 232 + 9 = 336.
            Height = flowLayoutPanel1.Height + Math.Max(inputHeight, maxFeatureHeight) + 9;
        }


        public event EventHandler UpdateControlView;
        /// <summary>
        /// Raises UpdateControlView with empty arguments; nothing happens when there are no
        /// subscribers.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            if (UpdateControlView != null)
            {
                UpdateControlView(this, new EventArgs());
            }
        }

        public void ResizeView()
        {
            // Keeps the encoder strip as wide as the feature tabs below it; encoders and features
            // without a view are skipped.
            tabEncoder.Width = tabChannel.Width;
            PreviewView.ResizeView();
            InputView.ResizeView();
            foreach (var encoder in Channel.Encoders.Where(encoder => encoder.View != null))
            {
                encoder.View.ResizeView();
            }
            foreach (var fo in Channel.FeatureContainers
                .SelectMany(obj => obj.FeatureObjects
                .Where(fo => fo.View != null)))
            {
                fo.View.ResizeView();
            }
        }

        public int GetHeight()
        {
            return Height;
        }
        #endregion

        #region public funtion(s)
        /// <summary>
        /// Enables or disables the whole control, queuing the change onto the UI thread when called
        /// from another thread.
        /// </summary>
        public void SetEnableView(bool isEnable)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() =>
                {
                    Enabled = isEnable;
                }));
                return;
            }
            Enabled = isEnable;
        }
        #endregion

        #region private funtion(s)
        /// <summary>
        /// Acts only when the selected encoder page names a main encoder; it looks up that master
        /// by name among the channel's encoders and stops if the master is missing or the view is
        /// not an EncoderTwinPEGView.
        /// </summary>
        private void ArrangeSlaveEncoderProperties()
        {
            var selectedEncoderView = tabEncoder.SelectedTab.Controls.OfType<IEncoderView>().FirstOrDefault();
            if (selectedEncoderView == null || 
                string.IsNullOrWhiteSpace(selectedEncoderView.Encoder.MainEncoderName))
                return;

            var slaveEncoder = selectedEncoderView.Encoder;
            var slaveEncoderView = slaveEncoder.View as EncoderTwinPEGView;
            var masterEncoder = Channel.Encoders.FirstOrDefault(p => p.Name == slaveEncoder.MainEncoderName);

            if (masterEncoder == null || slaveEncoderView == null)
                return;

            var proxyEncoder = (ProxyEncoder)slaveEncoderView.Encoder;

            // Null is passed in place of the master when there is no input view or the input
            // signal is not SIGNAL_OK.
            proxyEncoder.SetDependentProperties(((InputView == null) || (InputView.Input.VideoInputState.eState != (uint)SignalState.SIGNAL_OK)) ? null : masterEncoder);
        }
        /// <summary>
        /// Input may be changed only when every feature branch is stopped; the loop ends at the
        /// first one that is not, and with no feature objects the state stays true.
        /// </summary>
        private void SetEnableChangeInput()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker) SetEnableChangeInput);
                return;
            }
            var state = true;
            foreach (var fo in Channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects))
            {
                state &= (fo.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_STATE_STOPPED);
                if (!state) break;
            }
            InputView.EnableChangeInput = state;
        }
        #endregion

        #region Event handler(s)
        /// <summary>
        /// The click handlers only raise the matching request event; the OSD and Upgrade requests
        /// pass null arguments.
        /// </summary>
        private void btnPropertyPage_Click(object sender, EventArgs e)
        {
            if (ShowPPRequest != null)
            {
                ShowPPRequest(this, new EventArgs());
            }
        }

        private void btnUpgradePage_Click(object sender, EventArgs e)
        {
            if (ShowUpgradeRequest != null)
            {
                ShowUpgradeRequest(this, null);
            }
        }

        private void btnOSDMenu_Click(object sender, EventArgs e)
        {
            if (ShowOSDRequest != null)
            {
                ShowOSDRequest(this, null);
            }
        }
        
        /// <summary>
        /// Takes the first feature view on the new tab, selects the encoder page whose Name equals
        /// its EncoderKey, and copies multiple-audio settings, plus CBR settings for an ICBRSupport
        /// feature, onto that encoder. UpdateView still runs when nothing matches.
        /// </summary>
        private void tabChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabChannel.TabCount == 0 || tabChannel.SelectedTab == null)
            {
                return;
            }
            var fov = tabChannel.SelectedTab.Controls[0].Controls.OfType<IFeatureObjectView>().FirstOrDefault();
            if (fov != null)
            {
                foreach (var tp in tabEncoder.TabPages.OfType<TabPage>())
                {
                    var encv = tp.Controls.OfType<IEncoderView>().FirstOrDefault();
                    if (encv != null)
                    {
                        if (encv.Encoder.Name == fov.FeatureObject.EncoderKey)
                        {
                            tabEncoder.SelectedTab = tp;
                            encv.Encoder.IsMultipleAudio = fov.FeatureObject.IsMultipleAudio;
                            encv.Encoder.MultipleAudioCount = fov.FeatureObject.MultipleAudioCount;
                            if (fov.FeatureObject is ICBRSupport)
                            {
                                encv.Encoder.UseCBR = ((ICBRSupport)fov.FeatureObject).UseCBR;
                                encv.Encoder.EnableCBR = ((ICBRSupport)fov.FeatureObject).EnableCBR;
                            }
                            if (InputView != null)
                            {
                                // An encoder that names a main encoder shows the input name in
                                // place of the combo box.
                                InputView.ShowComboBox = string.IsNullOrWhiteSpace(encv.Encoder.MainEncoderName);
                                InputView.ShowInputName = !InputView.ShowComboBox;
                            }
                            
                            if (!string.IsNullOrWhiteSpace(encv.Encoder.MainEncoderName))
                            {
                                ArrangeSlaveEncoderProperties();
                            }
                            // Only the first matching encoder page is used.
                            break;
                        }

                        
                    }
                    
                }
            }
            UpdateView();
        }

        /// <summary>
        /// Copies encoder changes into the feature objects on the selected tab: MultipleAudioCount
        /// only into features with IsMultipleAudio, and EnableCBR only into storage or streamer
        /// objects with UseCBR. A value is written only when it differs, and other property names
        /// are ignored.
        /// </summary>
        private void encoder_ExternalPropertyChanged(object sender, ExternalPropertyChangedEventArgs args)
        {
            if (tabChannel.SelectedTab == null)
            {
                return;
            }
            var encoder = sender as IEncoder;

            if (encoder != null)
            {
                foreach(var fov in tabChannel.SelectedTab.Controls[0].Controls.OfType<IFeatureObjectView>())
                {
                    switch (args.PropertyName)
                    {
                        case "MultipleAudioCount":
                            if (fov.FeatureObject.IsMultipleAudio && fov.FeatureObject.MultipleAudioCount != encoder.MultipleAudioCount)
                                fov.FeatureObject.MultipleAudioCount = encoder.MultipleAudioCount;
                            break;

                        case "EnableCBR":
                            var storage = fov.FeatureObject as IStorage;
                            var streamer = fov.FeatureObject as IStreamer;
                            if ((storage != null) && (storage.UseCBR) && (storage.EnableCBR != encoder.EnableCBR))
                                storage.EnableCBR = encoder.EnableCBR;
                            if ((streamer != null) && (streamer.UseCBR) && (streamer.EnableCBR != encoder.EnableCBR))
                                streamer.EnableCBR = encoder.EnableCBR;
                            break;

                    }
                }
            }
        }



        public event EventHandler ShowPPRequest;
		public event EventHandler ShowOSDRequest;
        public event EventHandler ShowUpgradeRequest;
        #endregion
    }
}
