using System;
using System.Collections.Generic;
namespace SampleAppCommon
{
    /// <summary>
    /// The IInputView interface.
    /// </summary>
    public interface IInputView : IUpdateView, IResizeView, IEngineStateNotify
    {
        /// <summary>
        /// Gets Input.
        /// </summary>
        IInput Input { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to show ComboBox
        /// </summary>
        bool ShowComboBox { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show ShowInputName in ComboBOX
        /// </summary>
        bool ShowInputName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to disables switching input.
        /// </summary>
        bool EnableChangeInput { get; set; }

        //----------------------------
        // Events
        //----------------------------
        /// <summary>
        /// Occurs when input changed.
        /// </summary>
        event EventHandler InputChanged;

        //----------------------------
        // Methods
        //----------------------------
        /// <summary>
        /// Sets the input.
        /// </summary>
        /// <param name="input">
        /// IInput object
        /// </param>
        void SetInput(IInput input);

        /// <summary>
        /// Populates the input list.
        /// </summary>
        /// <param name="list">
        /// IInput list
        /// </param>
        void PopulateInputList(List<IInput> list);
    }
}
