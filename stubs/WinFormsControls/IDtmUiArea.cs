// Stand-in for IDtmUiArea / IDtmUiArea<T> of MmSoftware.DtmManager.DtmUi.WinFormsControls: a
// Windows Forms control that shows one view model element and follows its changes.
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The part every area shares whatever its view model type: letting go of the element.
    /// </summary>
    public interface IDtmUiArea
    {
        /// <summary>
        /// Stops following the attached element; does nothing when none is attached.
        /// </summary>
        void ReleaseViewModelElement();
    }

    /// <summary>
    /// A control showing a view model element of type T.
    /// </summary>
    public interface IDtmUiArea<T> : IDtmUiArea where T : ViewModelElement
    {
        /// <summary>
        /// The attached element, or null.
        /// </summary>
        T ViewModelElement { get; }

        /// <summary>
        /// Releases any earlier element, then shows this one and follows its changes.
        /// </summary>
        void AttachViewModelElement(T viewModelElement);
    }
}
