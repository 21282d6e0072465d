using System;
namespace SampleAppCommon
{

    /// <summary>
    ///  The IUpdateView interface.
    /// </summary>
    public interface IUpdateView
    {
        //-----------------------------
        // Methods
        //-----------------------------
        /// <summary>
        /// Updates the view.
        /// </summary>
        void UpdateView();

        /// <summary>
        /// Raises the UpdateContent event.
        /// </summary>
        void RaiseUpdateEvent();

        //-----------------------------
        // Events
        //-----------------------------
        /// <summary>
        /// Occurs when content is updated.
        /// </summary>   
        event EventHandler UpdateControlView;
    }
}
