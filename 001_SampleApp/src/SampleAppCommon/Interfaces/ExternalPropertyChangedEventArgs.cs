using System;

namespace SampleAppCommon
{
    /// <summary>
    /// Arguments of the change of a property that other objects show.
    /// </summary>
    public class ExternalPropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The name is stored as given; it is not checked for null.
        /// </summary>
        public ExternalPropertyChangedEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the name of the changed property.
        /// </summary>
        public string PropertyName { get; private set; }
    }
}
