// Stand-in for the F1 handling of MmSoftware.DtmManager.DtmUi.WinFormsControls: F1 inside an area
// asks the UI's help provider for the help of the view shown.
using System.Windows.Forms;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    internal static class HelpKey
    {
        /// <summary>
        /// Raises the help request through the UiManager owning the control; false when there is none.
        /// </summary>
        public static bool RequestHelp(Control control)
        {
            var manager = UiManager.FindFor(control);
            if (manager == null || manager.HelpProvider == null)
            {
                return false;
            }

            manager.HelpProvider.RequestHelp(manager.CurrentHelpContextId());
            return true;
        }
    }
}
