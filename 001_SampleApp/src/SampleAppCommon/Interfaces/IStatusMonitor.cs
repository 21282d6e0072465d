namespace SampleAppCommon
{
    /// <summary>
    /// The IStatusMonitor interface.
    /// </summary>
    public interface IStatusMonitor
    {
        //--------------------
        // Features
        //--------------------
        /// <summary>
        /// Gets the status monitor component name.
        /// </summary>
        string StatusMonitorComponentName { get; }

        /// <summary>
        /// Gets the status monitor UseBackBuffer property name.
        /// </summary>
        string StatusMonitorProperty { get; }

        /// <summary>
        /// Gets the status monitor PositionX property name.
        /// </summary>
        string StatusMonitorPositionXProperty { get; }

        /// <summary>
        /// Gets the status monitor PositionY property name.
        /// </summary>
        string StatusMonitorPositionYProperty { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to status monitor active.
        /// </summary>
        bool StatusMonitorActive { get; set; }

        /// <summary>
        /// Gets or sets the status monitor PositionX value.
        /// </summary>
        int StatusMonitorPositionXValue { get; set; }

        /// <summary>
        /// Gets or sets the status monitor PositionY value.
        /// </summary>
        int StatusMonitorPositionYValue { get; set; }
    }
}
