// Stand-in for FdtBitEnumeratedControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: a check box
// per named bit of a BitEnumeratedControlViewModel; ticking one writes the new number back.
using System.Globalization;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtBitEnumeratedControl : FdtButtonListControlBase<BitEnumeratedControlViewModel>
    {
        private readonly ToolTip _bitToolTip = new ToolTip();

        protected override void UpdateProperty(string propertyName)
        {
            var vm = ViewModelElement;
            var all = string.IsNullOrEmpty(propertyName);
            if (vm != null && (all || propertyName == "BitEnumerators"))
            {
                RebuildButtons(vm.BitEnumerators, CreateCheckBox);
            }

            base.UpdateProperty(propertyName);
            if (vm == null)
            {
                return;
            }

            if (all || propertyName == "BitEnumerators" || propertyName == "Value")
            {
                foreach (CheckBox box in Buttons)
                {
                    var bit = (BitEnumeratorViewModel)box.Tag;
                    box.Checked = bit.Value != 0 && (vm.Value & bit.Value) == bit.Value;
                }
            }
        }

        private ButtonBase CreateCheckBox(BitEnumeratorViewModel bit)
        {
            var box = new CheckBox { Text = bit.Label ?? string.Empty };
            _bitToolTip.SetToolTip(box, bit.Tooltip ?? string.Empty);
            box.CheckedChanged += HandleCheckedChanged;
            return box;
        }

        private void HandleCheckedChanged(object sender, System.EventArgs e)
        {
            var vm = ViewModelElement;
            if (Updating || vm == null)
            {
                return;
            }

            var box = (CheckBox)sender;
            var bit = (BitEnumeratorViewModel)box.Tag;
            var value = box.Checked ? vm.Value | bit.Value : vm.Value & ~bit.Value;
            WriteBack(value.ToString(CultureInfo.InvariantCulture));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _bitToolTip.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
