using System;

namespace SampleAppCommon
{
    /// <summary>
    /// Arguments of the change of the assembly container's initialization.
    /// </summary>
    public class AssemblyContainerInitializeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The flag is fixed at construction and tells handlers whether the container became
        /// initialized.
        /// </summary>
        public AssemblyContainerInitializeChangedEventArgs(bool isInitialize)
        {
            IsInitialize = isInitialize;
        }

        /// <summary>
        /// Gets a value indicating whether the assembly container is initialized.
        /// </summary>
        public bool IsInitialize { get; private set; }
    }
}
