// Stand-in for FdtPackedAsciiControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: a text box
// for a PackedAsciiControlViewModel (packed ASCII has no lower case, so typing is upper case).
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtPackedAsciiControl : FdtTextBoxControlBase<PackedAsciiControlViewModel>
    {
        public FdtPackedAsciiControl()
        {
            TextBox.CharacterCasing = CharacterCasing.Upper;
        }
    }
}
