// Stand-in for FdtIpAddressControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: an IPv4
// address of an IpAddressControlViewModel as dotted text in a text box.
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtIpAddressControl : FdtTextBoxControlBase<IpAddressControlViewModel>
    {
        protected override int GetMaxLength()
        {
            return 15;
        }
    }
}
