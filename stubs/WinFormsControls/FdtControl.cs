// Stand-in for FdtControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: the plain UserControl
// that every control shown in a generic application view derives from (MonitoringControl too).
using System.Windows.Forms;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtControl : UserControl
    {
        public FdtControl()
        {
            Margin = new Padding(2);
        }
    }
}
