/*
 * Drives a channel's video preview and audio meter through the device helper, and maps window
 * points into source coordinates and lays out status monitor features. The constructor reads
 * component and branch names from the channel configuration, and every play or stop call needs
 * them. Preview state is two private flags, active and paused. The public properties, PreviewPlay
 * and PreviewStop all go through two internal routines that check those flags and issue the device
 * calls. Those routines raise PreviewStarted or PreviewStopped on a full start or stop, and change
 * the flags only when every device call succeeds.
 */
using System;
using System.Linq;
using System.Drawing;
using TraceClient;
using dlCsharpShell;

namespace SampleAppCommon
{
    public class Preview : IPreview, IEngineStateNotify
    {
        #region IPreview Members

        public IChannel Channel { get; private set; }

        public IPreviewView PreviewView { get; set; }

        public string PreviewComponentName { get; private set; }

        public string PreviewBranchName { get; private set; }

        public string AudioMeterComponentName { get; private set; }

        public string AudioMeterBranchName { get; private set; }

        public string AudioMeterOnOffParam { get; private set; }

        public bool UseStatusMonitor { get; private set; }

        public bool AutoArrange { get; private set; }

        public bool DynamicArrange { get; private set; }

        public VIT_BRANCH_STATE PreviewBranchState { get; set; }

        public VIT_BRANCH_STATE AudioMeterBranchState { get; set; }

        /// <summary>
        /// Forwards engine state changes to the attached view; with no view set, the notification
        /// is dropped.
        /// </summary>
        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
            if (this.PreviewView != null)
            {
                this.PreviewView.NotifyEngineStateChanged(eventType);
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Activate is a full start or stop and Pause is a pause or resume. Both use the same
        /// device calls, but only Activate raises the events and changes previewActive.
        /// </summary>
        private enum PreviewActionType
        {
            Activate,
            Pause
        }

        /// <summary>
        /// previewActive is set by a successful Activate start and cleared by a successful Activate
        /// stop; previewPaused only changes while the preview is active, except when configuration
        /// is missing.
        /// </summary>
        private bool previewActive;
        private bool previewPaused;

        /// <summary>
        /// The setter does not assign the field; the getter reports the outcome of the device
        /// calls, so after a failed set it still returns the old value.
        /// </summary>
        public bool PreviewActive
        {
            get { return this.previewActive; }
            set
            {
                if (value)
                {
                    this.PreviewPlayInternal(PreviewActionType.Activate);
                }
                else
                {
                    this.PreviewStopInternal(PreviewActionType.Activate);
                }
            }
        }

        /// <summary>
        /// True pauses (stop with Pause) and false resumes (play with Pause). Either request is
        /// ignored while the preview is not active, because of the guards in the internal routines.
        /// </summary>
        public bool PreviewPaused
        {
            get { return this.previewPaused; }
            set
            {
                if (value)
                {
                    this.PreviewStopInternal(PreviewActionType.Pause);
                }
                else
                {
                    this.PreviewPlayInternal(PreviewActionType.Pause);
                }
            }
        }

        private bool audioMeterActive;

        /// <summary>
        /// Unlike the preview, there is no state guard here, so setting true twice issues the start
        /// commands twice.
        /// </summary>
        public bool AudioMeterActive
        {
            get { return this.audioMeterActive; }

            set
            {
                if (value)
                {
                    this.AudioMeterPlay();
                }
                else
                {
                    this.AudioMeterStop();
                }
            }
        }

        /// <summary>
        /// Window handle bound as the render surface on each start or resume; changing it while
        /// running has no effect until the next play.
        /// </summary>
        public IntPtr Handle { get; set; }

        public Rectangle Bounds { get; set; }

        public event EventHandler PreviewStarted;

        public event EventHandler PreviewStopped;

        #endregion

        /// <summary>
        /// The status monitor attributes are lower-cased before comparison, so "True" or "TRUE"
        /// enable a switch and any other text disables it.
        /// </summary>
        public Preview(IChannel channel, ConfigSetting channel_cs)
        {
            this.Channel = channel;

            ConfigSetting cs = channel_cs["Previews/Preview"];

            this.PreviewComponentName = cs.GetAttribute("Component");
            this.PreviewBranchName = cs.GetAttribute("Branch");

            ConfigSetting amcs = channel_cs["Previews/AudioMeter"];

            this.AudioMeterComponentName = amcs.GetAttribute("Component");
            this.AudioMeterBranchName = amcs.GetAttribute("Branch");
            this.AudioMeterOnOffParam = amcs.GetAttribute("OnOffParam");

            ConfigSetting statusMonitorCs = channel_cs["Previews/StatusMonitor"];

            this.UseStatusMonitor = statusMonitorCs.GetAttribute("Use").ToLower() == "true";
            this.AutoArrange = statusMonitorCs.GetAttribute("AutoArrange").ToLower() == "true";
            this.DynamicArrange = statusMonitorCs.GetAttribute("DynamicArrange").ToLower() == "true";
        }

        public void PreviewPlay()
        {
            this.PreviewPlayInternal(PreviewActionType.Activate);
        }

        public void PreviewStop()
        {
            this.PreviewStopInternal(PreviewActionType.Activate);
        }

        /// <summary>
        /// Guard trace: active and not paused returns at once; not active with Pause returns, so a
        /// stopped preview cannot be resumed. Active, paused and Activate passes both guards: it
        /// restarts the branch, raises PreviewStarted again and clears the pause.
        /// </summary>
        private void PreviewPlayInternal(PreviewActionType action)
        {
            if (this.previewActive && !this.previewPaused)
            {
                return;
            }

            if (!this.previewActive && action == PreviewActionType.Pause)
            {
                return;
            }

            TraceHelper.Write(TraceInfoLevel.TRACE, (action == PreviewActionType.Activate) ? "PreviewStart()" : "PreviewResume()");

            // Missing configuration resets both flags, so the preview reads as stopped.
            if (string.IsNullOrEmpty(this.PreviewComponentName) || string.IsNullOrEmpty(this.PreviewBranchName))
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, "Preview is not configured: 'PreviewComponentName' of 'PreviewBranchName' is empty.");

                this.previewActive = false;
                this.previewPaused = false;

                return;
            }

            // The surface is bound before the branch starts. The && short-circuits, so a failed
            // SetRenderSurface skips StartBranch. Stop runs these steps in the reverse order.
            bool bRes = (this.Channel.Device.DlHelper.DorsaLista.SetRenderSurface(this.PreviewComponentName, this.Handle) &&
                this.Channel.Device.DlHelper.StartBranch(this.PreviewBranchName));

            // A failure is traced and reported through DlError, and the flags stay as they were,
            // so a failed Activate leaves previewActive false.
            if (!bRes)
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Unable to perform command 'Start' for branch '{0}' ", this.PreviewBranchName));
                DlError.NotifyAboutError("Unable to start or resume Preview");
            }
            else
            {
                if (action == PreviewActionType.Activate && this.PreviewStarted != null)
                {
                    this.PreviewStarted(this, new EventArgs());
                }
            }

            // On success Activate marks the preview active, and both actions clear the pause.
            if (bRes)
            {
                if (action == PreviewActionType.Activate)
                {
                    this.previewActive = true;
                }

                this.previewPaused = false;
            }
        }

        /// <summary>
        /// Returns when not active, or when asked to pause an already paused preview. An Activate
        /// stop while paused still runs: it stops the branch again and raises PreviewStopped.
        /// </summary>
        private void PreviewStopInternal(PreviewActionType action)
        {
            if (!this.previewActive || (this.previewPaused && action == PreviewActionType.Pause))
            {
                return;
            }

            TraceHelper.Write(TraceInfoLevel.TRACE, (action == PreviewActionType.Activate) ? "PreviewStop()" : "PreviewPause()");

            if (string.IsNullOrEmpty(this.PreviewComponentName) || string.IsNullOrEmpty(this.PreviewBranchName))
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, "Preview is not configured: 'PreviewComponentName' of 'PreviewBranchName' is empty.");

                this.previewActive = false;
                this.previewPaused = false;

                return;
            }

            // The branch is stopped first, then the surface is detached by passing IntPtr.Zero; if
            // StopBranch fails the surface stays bound.
            bool bRes = (this.Channel.Device.DlHelper.StopBranch(this.PreviewBranchName) &&
                this.Channel.Device.DlHelper.DorsaLista.SetRenderSurface(this.PreviewComponentName, IntPtr.Zero));

            if (!bRes)
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Unable to perform command 'Stop' for branch '{0}' ", this.PreviewBranchName));
                DlError.NotifyAboutError("Unable to stop or pause Preview");
            }
            else
            {
                if (action == PreviewActionType.Activate && this.PreviewStopped != null)
                {
                    this.PreviewStopped(this, new EventArgs());
                }
            }

            // A full stop clears both flags; a pause sets paused and keeps active true, so a later
            // resume is allowed.
            if (bRes)
            {
                if (action == PreviewActionType.Activate)
                {
                    this.previewActive = false;
                    this.previewPaused = false;
                }
                else
                {
                    this.previewPaused = true;
                }
            }
        }

        /// <summary>
        /// Switches the on/off parameter to 1 before starting the branch; if the parameter call
        /// fails, the branch is not started. Only the component and branch names are checked for
        /// empty, not AudioMeterOnOffParam.
        /// </summary>
        public void AudioMeterPlay()
        {
            TraceHelper.Write(TraceInfoLevel.TRACE, "AudioMeterPlay()");

            if (string.IsNullOrEmpty(this.AudioMeterComponentName) || string.IsNullOrEmpty(this.AudioMeterBranchName))
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, "AudioMeter is not configured: 'AudioMeterComponentName' of 'AudioMeterBranchName' is empty.");

                this.audioMeterActive = false;

                return;
            }

            bool bRes = (this.Channel.Device.DlHelper.SetComponentParameter(this.AudioMeterComponentName, this.AudioMeterOnOffParam, 1) &&
                this.Channel.Device.DlHelper.StartBranch(this.AudioMeterBranchName));

            if (!bRes)
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Unable to perform command 'Start' for branch '{0}' ", this.AudioMeterBranchName));
                DlError.NotifyAboutError("Unable to start AudioMeter");
            }

            if (bRes)
            {
                this.audioMeterActive = true;
            }
        }

        /// <summary>
        /// Reverse of AudioMeterPlay: stops the branch, then sets the parameter to 0; the flag
        /// clears only if both calls succeed.
        /// </summary>
        public void AudioMeterStop()
        {
            TraceHelper.Write(TraceInfoLevel.TRACE, "AudioMeterStop()");

            if (string.IsNullOrEmpty(this.AudioMeterComponentName) || string.IsNullOrEmpty(this.AudioMeterBranchName))
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, "AudioMeter is not configured: 'AudioMeterComponentName' of 'AudioMeterBranchName' is empty.");

                this.audioMeterActive = false;

                return;
            }

            bool bRes = (this.Channel.Device.DlHelper.StopBranch(this.AudioMeterBranchName) &&
                this.Channel.Device.DlHelper.SetComponentParameter(this.AudioMeterComponentName, this.AudioMeterOnOffParam, 0));

            if (!bRes)
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Unable to perform command 'Stop' for branch '{0}' ", this.AudioMeterBranchName));
                DlError.NotifyAboutError("Unable to stop AudioMeter");
            }

            if (bRes)
            {
                this.audioMeterActive = false;
            }
        }

        #region Coordinates between Engine resolution and Window

        /// <summary>
        /// All eight area bounds are read from the preview component on every call. The result is
        /// relative to the original area's origin; Original Area Left and Top are used only for the
        /// width and height.
        /// </summary>
        public Point GetPointInPreview(Point location)
        {
            int textureAreaLeftIn = this.Channel.Device.DlHelper.DorsaLista.GetComponentParameter(this.PreviewComponentName, "Texture Area Left");
            int textureAreaTopIn = this.Channel.Device.DlHelper.DorsaLista.GetComponentParameter(this.PreviewComponentName, "Texture Area Top");
            int textureAreaRightIn = this.Channel.Device.DlHelper.DorsaLista.GetComponentParameter(this.PreviewComponentName, "Texture Area Right");
            int textureAreaBottomIn = this.Channel.Device.DlHelper.DorsaLista.GetComponentParameter(this.PreviewComponentName, "Texture Area Bottom");

            int originalAreaLeftIn = this.Channel.Device.DlHelper.DorsaLista.GetComponentParameter(this.PreviewComponentName, "Original Area Left");
            int originalAreaTopIn = this.Channel.Device.DlHelper.DorsaLista.GetComponentParameter(this.PreviewComponentName, "Original Area Top");
            int originalAreaRightIn = this.Channel.Device.DlHelper.DorsaLista.GetComponentParameter(this.PreviewComponentName, "Original Area Right");
            int originalAreaBottomIn = this.Channel.Device.DlHelper.DorsaLista.GetComponentParameter(this.PreviewComponentName, "Original Area Bottom");

            int textureAreaWidth = textureAreaRightIn - textureAreaLeftIn;

            int textureAreaHeight = textureAreaBottomIn - textureAreaTopIn;

            int originalAreaWidth = originalAreaRightIn - originalAreaLeftIn;

            int originalAreaHeight = originalAreaBottomIn - originalAreaTopIn;

            int locationX = location.X;
            int locationY = location.Y;

            // Rectangle.Contains excludes the right and bottom edges. A zero-width or zero-height
            // texture area contains no point, so the scale divisions below are never reached with
            // a zero divisor.
            Rectangle rcTextureArea = new Rectangle(textureAreaLeftIn, textureAreaTopIn, textureAreaWidth, textureAreaHeight);

            if (rcTextureArea.Contains(locationX, locationY))
            {
                // calculate location of cursor within preview

                double scaleX = (double)originalAreaWidth / (double)textureAreaWidth;

                // Example: a texture area from 100 to 740 (width 640) over an original width of
                // 1920 gives scaleX 3, so x=420 maps to (420-100)*3 = 960. Convert.ToInt32 rounds
                // .5 values to the nearest even number.
                locationX = Convert.ToInt32((locationX - textureAreaLeftIn) * scaleX);

                // Rounding can push the value past the width, so it is clamped; the lower bound
                // needs no clamp because Contains keeps the offset non-negative.
                if (locationX > originalAreaWidth)
                {
                    locationX = originalAreaWidth;
                }

                double scaleY = (double)originalAreaHeight / (double)textureAreaHeight;

                locationY = Convert.ToInt32((locationY - textureAreaTopIn) * scaleY);

                if (locationY > originalAreaHeight)
                {
                    locationY = originalAreaHeight;
                }
            }
            else
            {
                // cursor is outside preview

                locationX = locationX < textureAreaRightIn ? 0 : originalAreaWidth;
                // Each axis is decided alone against the far edge. Example: with the area spanning
                // 100..740 by 60..420, the point (420, 50) lies above the area and maps to (0, 0).
                // The point (800, 200) maps to (originalAreaWidth, 0), because 200 is below the
                // bottom edge of 420.
                locationY = locationY < textureAreaBottomIn ? 0 : originalAreaHeight;
            }

            return new Point(locationX, locationY);
        }

        #endregion

        /// <summary>
        /// Chooses a start position and a vertical step from the input height. 1080 interlaced uses
        /// exactly half the progressive y values (8 and 18 versus 16 and 36). Below 720 lines, the
        /// smallest values apply.
        /// </summary>
        public void SetStatusMonitorActivity()
        {
            int xPos;
            int yPos;
            int ySpan;

            if (this.Channel.Input.VideoInputState.ulHeight >= 1080)
            {
                xPos = 8;

                if (this.Channel.Input.VideoInputState.ulIsInterlaced == 1)
                {
                    yPos = 8;
                    ySpan = 18;
                }
                else
                {
                    yPos = 16;
                    ySpan = 36;
                }
            }
            else if (this.Channel.Input.VideoInputState.ulHeight >= 720)
            {
                xPos = 10;
                yPos = 20;
                ySpan = 36;
            }
            else
            {
                xPos = 6;
                yPos = 6;
                ySpan = 18;
            }

            // Visits every feature object of every container that implements IStatusMonitor, in
            // container order; that order decides the vertical stacking.
            foreach (IStatusMonitor sm in this.Channel.FeatureContainers.SelectMany(
                container => container.FeatureObjects).OfType<IStatusMonitor>())
            {
                if (this.AutoArrange)
                {
                    sm.StatusMonitorPositionXValue = xPos;

                    // In dynamic mode, a monitor whose branch is in a transition state or in
                    // VIT_BRANCH_ACTION keeps its old Y and takes no slot, so later monitors move
                    // up. Each such monitor must also implement IFeatureObject, or the cast throws
                    // InvalidCastException.
                    if (this.DynamicArrange)
                    {
                        IFeatureObject featureObject = (IFeatureObject)sm;

                        if (!this.Channel.Device.DlHelper.IsTransitionState(featureObject.BranchState) && featureObject.BranchState != VIT_BRANCH_STATE.VIT_BRANCH_ACTION)
                        {
                            sm.StatusMonitorPositionYValue = yPos;
                            yPos += ySpan;
                        }
                    }
                    else
                    {
                        sm.StatusMonitorPositionYValue = yPos;
                        yPos += ySpan;
                    }
                }

                // Applied to every monitor whether or not AutoArrange positioned it.
                sm.StatusMonitorActive = this.UseStatusMonitor;
            }
        }
    }
}
