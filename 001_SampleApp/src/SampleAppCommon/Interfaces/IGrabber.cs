using System;
using System.Collections.Generic;

namespace SampleAppCommon
{
    /// <summary>
    /// The IGrabber interface: grabs still images.
    /// </summary>
    public interface IGrabber : IFeatureObject
    {
        /// <summary>
        /// Occurs when a grab is completed.
        /// </summary>
        event EventHandler GrabCompleted;

        /// <summary>
        /// Gets or sets the image type.
        /// </summary>
        StillImageType ImageType { get; set; }

        /// <summary>
        /// Gets the configured image types.
        /// </summary>
        List<StillImageType> KnownImageTypes { get; }

        /// <summary>
        /// Gets or sets the number of pictures to grab.
        /// </summary>
        int GrabPictureCounter { get; set; }

        /// <summary>
        /// Gets or sets the path of the still images.
        /// </summary>
        string StillImageSavePath { get; set; }

        /// <summary>
        /// Gets the default path of the still images.
        /// </summary>
        string GrabWriterDefaultPathValue { get; }

        /// <summary>
        /// Gets the file filter of the still images.
        /// </summary>
        string GrabWriterFilterExtensionValue { get; }

        /// <summary>
        /// Gets the files of the last grab.
        /// </summary>
        List<string> CapturedFiles { get; }

        /// <summary>
        /// Gets a value indicating whether the grab is completed.
        /// </summary>
        bool IsGrabCompleted { get; }

        /// <summary>
        /// Grabs the still images.
        /// </summary>
        void Grab();
    }
}
