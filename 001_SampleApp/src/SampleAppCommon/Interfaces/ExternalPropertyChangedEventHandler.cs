namespace SampleAppCommon
{
    /// <summary>
    /// Handles the change of a property that other objects show.
    /// </summary>
    public delegate void ExternalPropertyChangedEventHandler(object sender, ExternalPropertyChangedEventArgs args);
}
