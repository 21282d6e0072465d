namespace SampleAppCommon
{
    /// <summary>
    /// The IResizeView interface.
    /// </summary>
    public interface IResizeView
    {
        /// <summary>
        /// Resizes the view.
        /// </summary>
        void ResizeView();

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <returns>
        /// Heigth of the user control.
        /// </returns>
        int GetHeight();
    }
}
