using System;
using dlCsharpShell;
using System.Drawing;
using WpfSampleApp.Annotations;

namespace SampleAppCommon
{
    /// <summary>
    /// The IPreview interface.
    /// </summary>
    public interface IPreview : IEngineStateNotify
    {
        //--------------------------------------------
        // Attributes/Properties
        //--------------------------------------------
        /// <summary>
        /// Gets Channel.
        /// </summary>
        IChannel Channel { get; }

        /// <summary>
        /// Gets or sets the preview view.
        /// </summary>
        IPreviewView PreviewView { get; set; }
        
        /// <summary>
        /// Gets the preview component name.
        /// </summary>
        string PreviewComponentName { get; }
	
	    /// <summary>
	    /// Gets the preview branch name.
	    /// </summary>
	    string PreviewBranchName { get; }

        /// <summary>
        /// Gets or sets the preview branch state.
        /// </summary>
        VIT_BRANCH_STATE PreviewBranchState { get; set; }

        /// <summary>
        /// Gets the AudioMeter component name.
        /// </summary>
        string AudioMeterComponentName { get; }

        /// <summary>
        /// Gets the AudioMeter branch name.
        /// </summary>
        string AudioMeterBranchName { get; }

        /// <summary>
        /// Gets the AudioMeter on/off parametr name.
        /// </summary>
        string AudioMeterOnOffParam { get; }

        /// <summary>
        /// Gets or sets the AudioMeter branch state.
        /// </summary>
        VIT_BRANCH_STATE AudioMeterBranchState { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to preview active.
        /// </summary>
        bool PreviewActive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to preview paused.
        /// </summary>
        bool PreviewPaused { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to AudioMeter active.
        /// </summary>
        bool AudioMeterActive { get; set; }

        /// <summary>
        /// Gets a value indicating whether to use the status monitor.
        /// </summary>
        bool UseStatusMonitor { get; }

        /// <summary>
        /// Gets a value indicating whether auto arrange is on
        /// </summary>
        bool AutoArrange { get; }

        /// <summary>
        /// Gets a value indicating whether dynamic preview arrangement is on
        /// </summary>
        bool DynamicArrange { get; }

        /// <summary>
        /// Gets or sets a native handle. 
        /// </summary>
        IntPtr Handle { get; set; }

        /// <summary>
        /// Gets or sets the bounds.
        /// </summary>
        Rectangle Bounds { get; set; }

        //--------------------------------------------
        //Events
        //--------------------------------------------

        /// <summary>
        /// Occurs when preview is started.
        /// </summary>
        event EventHandler PreviewStarted;

        /// <summary>
        /// Occurs when preview is stopped.
        /// </summary>
        event EventHandler PreviewStopped;


        /// <summary>
        /// Plays preview (sets preview active to true).
        /// </summary>
        void PreviewPlay();

        /// <summary>
        /// Stops preview (sets preview active to false).
        /// </summary>
        void PreviewStop();

        /// <summary>
        /// Plays AudioMeter (sets AudioMeter active to true).
        /// </summary>
        void AudioMeterPlay();

        /// <summary>
        /// Stops AudioMeter (sets AudioMeter active to false).
        /// </summary>
        void AudioMeterStop();

        /// <summary>
        /// Gets the point in preview.
        /// </summary>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <returns>
        /// Point in preview
        /// </returns>
        Point GetPointInPreview(Point location);

        /// <summary>
        /// Sets the status monitor activity.
        /// </summary>
        void SetStatusMonitorActivity();
    }
}
