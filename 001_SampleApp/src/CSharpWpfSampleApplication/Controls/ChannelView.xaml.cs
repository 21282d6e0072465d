/*
 * Builds the view for one channel: a preview, an input selector, one tab per encoder and one tab
 * per feature container holding storage, stream and grab views. Selecting a feature tab selects
 * the encoder tab whose name matches the feature's encoder key, copies the feature's audio and CBR
 * settings into that encoder and, for an encoder that names a main encoder, refreshes its
 * dependent properties from that main encoder. Encoder property changes flow back the other way to
 * features in the selected tab. UpdateView, SetEnableView and SetEnableChangeInput re-post
 * themselves to the UI thread when called from elsewhere, and ResizeView always defers its work
 * through a background task.
 */
using SampleAppCommon;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace WpfSampleApp.Controls
{
    /// <summary>
    /// Interaction logic for ChannelView.xaml
    /// </summary>
    public partial class ChannelView : UserControl, IChannelView
    {
        #region Events

        /// <summary>
        /// Show PropertyPage request event
        /// </summary>
        public event EventHandler ShowPPRequest;
        /// <summary>
        /// Like ShowPPRequest, these are raised by their button handlers with this control as
        /// sender and null event args.
        /// </summary>
        public event EventHandler ShowOSDRequest;
        public event EventHandler ShowUpgradeRequest;

        /// <summary>
        /// Update control view event
        /// </summary>
        public event EventHandler UpdateControlView;
        #endregion

        #region Private Fields
        IChannel _channel;
        #endregion

        #region Properties
        public IChannel Channel
        {
            get { return _channel; }
            // Links the channel and preview both ways: PreviewView receives the channel, and the
            // channel's Preview gets this PreviewView back, but only when the channel is not null.
            private set
            {
                _channel = value;
                PreviewView.Channel = _channel;
                if (null != _channel)
                {
                    _channel.Preview.PreviewView = this.PreviewView;
                }
            }
        }

        /// <summary>
        /// Created in the private constructor and hosted inside gbInputs; the selection handler
        /// switches it between showing a combo box and showing the input name.
        /// </summary>
        public IInputView InputView
        {
            get;
            private set;
        }

        /// <summary>
        /// Write-only; it only toggles the property page button.
        /// </summary>
        public bool IsAvailablePropertyPageModule
        {
            set { btnPropertyPage.IsEnabled = value; }
        }

        public bool IsAvailableOSDMenuModule
        {
            set { btnOSDMenu.IsEnabled = value; }
        }
        #endregion

        #region Public & Internal Method

        /// <summary>
        /// Only reachable through the public constructor, which runs this first so the XAML parts
        /// and the input view exist before the channel is attached.
        /// </summary>
        private ChannelView()
        {
            InitializeComponent();
            InputView = new InputView() { ShowInputName = false, ShowComboBox = true };
            gbInputs.Content = InputView;
            tabEncoder.BorderThickness = new Thickness(0);

            // Runs the selection handler once with null args; it returns at once while the channel
            // tab still has no items.
            tabChannel_SelectionChanged(tabChannel, null);
        }

        public ChannelView(IChannel channel)
            : this()
        {
            // Assigned first because the loops below read Channel.Encoders and
            // Channel.FeatureContainers.
            Channel = channel;

            foreach (IEncoder encoder in Channel.Encoders)
            {
                // The view type is chosen by encoder name: "HEVC" gets EncoderHEVCView,
                // "ProxyEncoder" gets EncoderTwinPEGView, and any other name gets the generic
                // EncoderView. ArrangeSlaveEncoderProperties acts only on the twin view.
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
                // Lets encoder-side changes to audio count or CBR be pushed to features in the
                // selected channel tab.
                encoder.ExternalPropertyChanged += encoder_ExternalPropertyChanged;

                // The casts below assume every encoder view is a WPF Control.
                TabItem encoderTabItem = new TabItem() { Header = encoder.Title, Content = encoder.View };
                ((Control)encoder.View).HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                ((Control)encoder.View).VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
                tabEncoder.Items.Add(encoderTabItem);
            }

            foreach (IFeatureContainer container in Channel.FeatureContainers)
            {
                TabItem tabItemFeature = new TabItem() { Header = container.Title };
                // Each feature tab is built as TabItem, then ScrollViewer, then StackPanel; the
                // selection and property-change handlers cast through exactly this nesting to
                // reach the feature views.
                ScrollViewer scrollViewer = new ScrollViewer() { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Height = 232 };
                tabItemFeature.Content = scrollViewer;
                StackPanel stackPanel = new StackPanel();
                scrollViewer.Content = stackPanel;
                foreach (IFeatureObject feature in container.FeatureObjects)
                {
                    // A feature with no title takes its container's title.
                    if (string.IsNullOrEmpty(feature.Title))
                    {
                        feature.Title = container.Title;
                    }

                    if (feature is IStorage)
                    {
                        feature.View = new StorageView(feature);
                    }
                    else if (feature is IStreamer)
                    {
                        // A streamer named "RTSP" gets the RTSP-specific view; every other
                        // streamer gets the generic stream view.
                        feature.View = feature.Name == "RTSP" ? new StreamRTSPView(feature) : (IFeatureObjectView)new StreamView(feature);
                    }
                    else if (feature is IGrabber)
                    {
                        feature.View = new GrabView(feature);
                    }
                    else
                    {
                        // Features of any other kind get no view and are not added to the panel;
                        // ResizeView skips features whose view is null.
                        continue;
                    }

                    stackPanel.Children.Add((UIElement)feature.View);
                }

                tabChannel.Items.Add(tabItemFeature);
            }
        }

        /// <summary>
        /// Notify to engine state has been changed.
        /// </summary>
        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }

        /// <summary>
        /// Update cotrol view's contents
        /// </summary>
        /// <exception cref="InvalidOperationException">When fails to invoke updateView routine</exception>
        public void UpdateView()
        {
            // When called off the UI thread, the update is queued on the dispatcher and this call
            // returns before it has run.
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(UpdateView));
                return;
            }
            // Hidden, unlike Collapsed, keeps the tab control's layout space when there are no
            // feature tabs.
            tabChannel.Visibility = tabChannel.Items.Count > 0 ? Visibility.Visible : Visibility.Hidden;
            PreviewView.UpdateView();
            InputView.UpdateView();
            // Recomputed on each update because feature branch states change while the channel
            // runs.
            SetEnableChangeInput();
            foreach (IEncoder encoder in Channel.Encoders)
            {
                encoder.View.UpdateView();
            }
            foreach (IFeatureObject feature in Channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects))
            {
                feature.View.UpdateView();
            }
        }

        public void RaiseUpdateEvent()
        {
            if (null != UpdateControlView)
            {
                UpdateControlView(this, new EventArgs());
            }
        }

        /// <summary>
        /// Resize cotrol view's contents
        /// </summary>
        /// <exception cref="InvalidOperationException">When fails to invoke resizeView routine</exception>
        public void ResizeView()
        {
            // The task waits 100 ms so layout can settle, then runs the resize synchronously on
            // the UI thread at Background priority; the caller never waits for any of it.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(100);
                tabEncoder.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    PreviewView.ResizeView();
                    InputView.ResizeView();
                    // Widths are set only once layout has measured the top panel. Example: top
                    // panel 800 and preview 300 give an encoder tab of 497 and a channel tab of
                    // 491.
                    if (pnlTopControls.ActualWidth > 0)
                    {
                        tabEncoder.Width = pnlTopControls.ActualWidth - pnlPreviewControl.ActualWidth - 3;
                        tabChannel.Width = tabEncoder.Width - 6;
                    }

                    foreach (IEncoder encoder in Channel.Encoders.Where(encoder => null != encoder.View))
                    {
                        encoder.View.ResizeView();
                    }

                    foreach (IFeatureObject feature in Channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects.Where(featureObject => null != featureObject.View)))
                    {
                        feature.View.ResizeView();
                    }
                }));
            });
        }

        /// <summary>
        /// Get actual height of the control view
        /// </summary>
        /// <returns>actual height</returns>
        public int GetHeight()
        {
            // Convert.ToInt32 rounds to the nearest integer and sends halves to the even one, so
            // 10.5 gives 10 and 11.5 gives 12.
            return Convert.ToInt32(ActualHeight);
        }
        /// <summary>
        /// The interface height goes through GetHeight, so it is the rounded ActualHeight, not the
        /// Height set on the control.
        /// </summary>
        int IChannelView.Height { get { return GetHeight(); } }

        /// <summary>
        /// Set IsEnable value about this view.
        /// </summary>
        /// <param name="isEnable">If true, all control in the view enable. If false, control disable.</param>
        /// <exception cref="InvalidOperationException">When fails to invoke thread control</exception>
        public void SetEnableView(bool isEnable)
        {
            // Same thread rule as UpdateView: off the UI thread the change is queued and applied
            // later.
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        IsEnabled = isEnable;
                    }));
                return;
            }

            IsEnabled = isEnable;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Acts only when the selected encoder tab holds an encoder view whose encoder names a main
        /// encoder, and that encoder's view is the twin view; any other case returns without
        /// change.
        /// </summary>
        private void ArrangeSlaveEncoderProperties()
        {
            // Called from the selection handler right after it sets tabEncoder.SelectedItem, so
            // the selected tab is the matched encoder's tab.
            var selectedTab = (TabItem)tabEncoder.SelectedItem;

            var encoderView = selectedTab.Content as IEncoderView;
            if (null == encoderView)
            {
                return;
            }
            else if (string.IsNullOrWhiteSpace(encoderView.Encoder.MainEncoderName))
            {
                return;
            }

            var slaveEncoder = encoderView.Encoder;
            var twinView = slaveEncoder.View as EncoderTwinPEGView;
            // The main encoder is looked up by name among this channel's encoders; the first match
            // wins.
            var masterEncoder = Channel.Encoders.FirstOrDefault(p => p.Name == slaveEncoder.MainEncoderName);
            if (null == masterEncoder || null == twinView)
            {
                return; // 대장 찾기 실패 혹은 슬레이브 엔코더가 아님
            }

            // 대장의 값을 이용하여 슬레이브 표시
            var slaveEncoderEngine = (ProxyEncoder)twinView.Encoder;
            // Dependent properties come from the main encoder only while the input's video signal
            // is OK; otherwise null is passed.
            slaveEncoderEngine.SetDependentProperties(InputView != null && InputView.Input.VideoInputState.eState == (uint)SignalState.SIGNAL_OK ? masterEncoder : null);
        }

        /// <summary>
        /// Input changes are allowed only when every feature branch is stopped; with no features
        /// the result stays true.
        /// </summary>
        private void SetEnableChangeInput()
        {
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(SetEnableChangeInput));
                return;
            }
            bool enableChangeInput = true;
            foreach (IFeatureObject feature in Channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects))
            {
                // One running branch among three features makes the result false, and the loop
                // stops there.
                enableChangeInput &= feature.BranchState == dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_STATE_STOPPED;

                if (!enableChangeInput)
                {
                    break;
                }
            }

            InputView.EnableChangeInput = enableChangeInput;
        }
        #endregion

        #region Event Handle
        private void btnPropertyPage_Click(object sender, RoutedEventArgs e)
        {
            if (null != ShowPPRequest)
            {
                ShowPPRequest(this, null);
            }
        }

        private void btnOSDMenu_Click(object sender, RoutedEventArgs e)
        {
            if (null != ShowOSDRequest)
            {
                ShowOSDRequest(this, null);
            }
        }

        private void btnUpgrade_Click(object sender, RoutedEventArgs e)
        {
            if (null != ShowUpgradeRequest)
            {
                ShowUpgradeRequest(this, null);
            }
        }


        /// <summary>
        /// Also called by the constructor with null args, which is why the first checks guard
        /// against an empty or missing selection.
        /// </summary>
        private void tabChannel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tabChannel.Items.Count == 0)
            {
                return;
            }
            var selectedTabItem = tabChannel.SelectedItem as TabItem;
            if (null == selectedTabItem)
            {
                return;
            }

            tabChannel.Focus();
            // Only the first feature view in the selected tab decides which encoder tab gets
            // selected.
            var viewInSelectedChannel = ((StackPanel)((ScrollViewer)selectedTabItem.Content).Content).Children.OfType<IFeatureObjectView>().FirstOrDefault();
            if (viewInSelectedChannel != null)
            {
                foreach (TabItem tabItem in tabEncoder.Items.OfType<TabItem>())
                {
                    var encoderView = tabItem.Content as IEncoderView;
                    // Features point at their encoder by EncoderKey, which must equal the
                    // encoder's Name.
                    if (null != encoderView && encoderView.Encoder.Name == viewInSelectedChannel.FeatureObject.EncoderKey)
                    {
                        tabEncoder.SelectedItem = tabItem;

                        // These settings are copied before UpdateView runs below, so the encoder
                        // view shows the selected feature's audio and CBR state.
                        encoderView.Encoder.IsMultipleAudio = viewInSelectedChannel.FeatureObject.IsMultipleAudio;
                        encoderView.Encoder.MultipleAudioCount = viewInSelectedChannel.FeatureObject.MultipleAudioCount;
                        var cbrSupport = viewInSelectedChannel.FeatureObject as ICBRSupport;
                        if (cbrSupport != null)
                        {
                            encoderView.Encoder.UseCBR = cbrSupport.UseCBR;
                            encoderView.Encoder.EnableCBR = cbrSupport.EnableCBR;
                        }
                        if (InputView != null)
                        {
                            // An encoder without a main encoder name lets the user pick the input
                            // from the combo box; one that has a main encoder shows the input name
                            // instead.
                            InputView.ShowComboBox = string.IsNullOrWhiteSpace(encoderView.Encoder.MainEncoderName);
                            InputView.ShowInputName = !InputView.ShowComboBox;
                        }

                        // Only encoders that name a main encoder need their dependent properties
                        // rebuilt.
                        if (string.IsNullOrWhiteSpace(encoderView.Encoder.MainEncoderName))
                        {
                            break;
                        }
                        ArrangeSlaveEncoderProperties();

                        break;
                    }
                }
            }
            // Refresh and resize run after every selection that reaches this point, whether or not
            // an encoder tab matched.
            UpdateView();
            ResizeView();
        }

        /// <summary>
        /// Only feature views in the currently selected channel tab receive the encoder's change;
        /// features in other tabs keep their values.
        /// </summary>
        private void encoder_ExternalPropertyChanged(object sender, ExternalPropertyChangedEventArgs args)
        {
            var selectedTabItem = tabChannel.SelectedItem as TabItem;
            if (null == selectedTabItem)
            {
                return;
            }

            var encoder = sender as IEncoder;
            if (null == encoder)
            {
                return;
            }
            foreach (var featureView in ((StackPanel)((ScrollViewer)selectedTabItem.Content).Content).Children.OfType<IFeatureObjectView>())
            {
                switch (args.PropertyName)
                {
                    case "MultipleAudioCount":
                        // The count is copied only to features with multiple audio on, and only
                        // when it differs, so an equal value triggers no write.
                        if (featureView.FeatureObject.IsMultipleAudio && featureView.FeatureObject.MultipleAudioCount != encoder.MultipleAudioCount)
                        {
                            featureView.FeatureObject.MultipleAudioCount = encoder.MultipleAudioCount;
                        }
                        break;

                    case "EnableCBR":
                        var storage = featureView.FeatureObject as IStorage;
                        var streamer = featureView.FeatureObject as IStreamer;
                        // CBR state is copied only to storage or stream features that use CBR,
                        // again only when it differs.
                        if (storage != null && storage.UseCBR && storage.EnableCBR != encoder.EnableCBR)
                        {
                            storage.EnableCBR = encoder.EnableCBR;
                        }
                        if (streamer != null && streamer.UseCBR && streamer.EnableCBR != encoder.EnableCBR)
                        {
                            streamer.EnableCBR = encoder.EnableCBR;
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
