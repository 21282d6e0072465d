namespace SampleAppCommon
{
    /// <summary>
    /// The Storage interface.
    /// </summary>
    public interface IStorage : IFeatureObject, IEventNotify, IEngineStateNotify, IBranchEvent, IStatusMonitor, ICBRSupport
    {
        //---------------------------
        // Features
        //---------------------------
        /// <summary>
        /// Gets the FileWriter component name.
        /// </summary>
        string FileWriterComponentName { get; }

        /// <summary>
        /// Gets the FileWriter path property name.
        /// </summary>
        string FileWriterPathProperty { get; }

        /// <summary>
        /// Gets the FileWriter DefaultPath value.
        /// </summary>
        string FileWriterDefaultPathValue { get; }

        /// <summary>
        /// Gets the FileWriter FilterExtension value.
        /// </summary>
        string FileWriterFilterExtensionValue { get; }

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


        //---------------------------
        // Attributes
        //---------------------------
        /// <summary>
        /// Gets or sets the save path.
        /// </summary>
        string SavePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to auto split storage.
        /// </summary>
        bool AutoSplit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use parts counter or maximum file size.
        /// </summary>
        bool UsePartsCounter { get; set; }

        /// <summary>
        /// Gets the split rest (number of parts).
        /// </summary>
        int SplitRestCounter { get; }

        /// <summary>
        /// Gets or sets the split part counter.
        /// </summary>
        int SplitPartCounter { get; set; }

        /// <summary>
        /// Gets or sets the split part duration.
        /// </summary>
        int SplitPartDuration { get; set; }

        /// <summary>
        /// Gets the switch conf - last switch configuration.
        /// </summary>
        SwitchConf SwitchAncConf { get; }

        /// <summary>
        /// Gets the switch conf - last switch configuration.
        /// </summary>
        SwitchConf SwitchKlvConf { get; }

        //----------------------------
        // Methods
        //----------------------------
        /// <summary>
        /// Starts storage (sets preview active to true).
        /// </summary>
        void Start();

        /// <summary>
        /// Stops storage (sets preview active to false).
        /// </summary>
        void Stop();

        /// <summary>
        /// Pause storage.
        /// </summary>
        void Pause();

        /// <summary>
        /// Resume storage.
        /// </summary>
        void Resume();

        /// <summary>
        /// Split storage
        /// </summary>
        void Split();
    }
}
