namespace SampleAppCommon
{
    /// <summary>
    /// The Streamer interface.
    /// </summary>
    public interface IStreamer : IFeatureObject, IEventNotify, IEngineStateNotify, IBranchEvent, IStatusMonitor, ICBRSupport
    {
        //---------------------------
        // Features
        //---------------------------
        /// <summary>
        /// Gets the Streaming component name.
        /// </summary>
        string StreamingComponentName { get; }

        /// <summary>
        /// Gets the Streaming address property name.
        /// </summary>
        string StreamingAddressProperty { get; }

        /// <summary>
        /// Gets the Streaming port property name.
        /// </summary>
        string StreamingPortProperty { get; }

        /// <summary>
        /// Gets the Streaming address label.
        /// </summary>
        string StreamingAddressLabel { get; }

        /// <summary>
        /// Gets the Streaming port label.
        /// </summary>
        string StreamingPortLabel { get; }

        /// <summary>
        /// Gets the Streaming AuthUser property name.
        /// </summary>
        string StreamingAuthUserProperty { get; }

        /// <summary>
        /// Gets the Streaming AuthPass property name.
        /// </summary>
        string StreamingAuthPassProperty { get; }

        /// <summary>
        /// Gets the SlaveStreams component name.
        /// </summary>
        string SlaveStreamsComponentName { get; }

        /// <summary>
        /// Gets the SlaveStreams block map property name.
        /// </summary>
        string SlaveStreamsBlockMapProperty { get; }

        /// <summary>
        /// Gets the SlaveStreams shift property name.
        /// </summary>
        string SlaveStreamsShiftProperty { get; }

        /// <summary>
        /// Gets the Multiplexer component name.
        /// </summary>
        string MultiplexerComponentName { get; }

        /// <summary>
        /// Gets the Multiplexer RateControlMode property name.
        /// </summary>
        string MultiplexerRCMProperty { get; }

        /// <summary>
        /// Gets the Multiplexer RateControlMode VBR value.
        /// </summary>
        string EncodingModeVBRValue { get; }

        /// <summary>
        /// Gets the Multiplexer RateControlMode CBR value.
        /// </summary>
        string EncodingModeCBRValue { get; }


        //---------------------------------------------------------------------
        // Attributes
        //---------------------------------------------------------------------
        /// <summary>
        /// Gets or sets the stream address.
        /// </summary>
        string StreamAddress { get; set; }

        /// <summary>
        /// Gets or sets the stream port.
        /// </summary>
        string StreamPort { get; set; }

        /// <summary>
        /// Gets the switch conf - last switch configuration .
        /// </summary>
        SwitchConf SwitchAncConf { get; }

        /// <summary>
        /// Gets the switch conf - last switch configuration .
        /// </summary>
        SwitchConf SwitchKlvConf { get; }

        //---------------------------------------------------------------------
        // Methods
        //---------------------------------------------------------------------
        /// <summary>
        /// Starts Streamer (sets preview active to true).
        /// </summary>
        void Start();
        /// <summary>
        /// Stops Streamer (sets preview active to false).
        /// </summary>
        void Stop();
        /// <summary>
        /// Pause Streamer.
        /// </summary>
        void Pause();
        /// <summary>
        /// Resume Streamer.
        /// </summary>
        void Resume();
    }
}
