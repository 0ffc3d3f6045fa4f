// Stand-in for FdtTextControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: label, text box
// and unit of a TextControlViewModel.
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtTextControl : FdtTextBoxControlBase<TextControlViewModel>
    {
    }
}
