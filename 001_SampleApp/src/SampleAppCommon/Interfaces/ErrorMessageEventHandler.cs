namespace SampleAppCommon
{
    /// <summary>
    /// Handles an error message.
    /// </summary>
    /// <param name="message">
    /// The message
    /// </param>
    public delegate void ErrorMessageEventHandler(string message);
}
