namespace SampleAppCommon
{
    /// <summary>
    /// The Still image type enum.
    /// </summary>
    public enum StillImageType
    {
        /// <summary>
        /// The image bmp.
        /// </summary>
        BMP,

        /// <summary>
        /// The image jpg.
        /// </summary>
        JPEG
    }
}
