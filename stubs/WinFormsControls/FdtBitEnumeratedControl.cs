// Stand-in for FdtBitEnumeratedControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: a check box
// per named bit of a BitEnumeratedControlViewModel; ticking one writes the new number back.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtBitEnumeratedControl : FdtControlBase<BitEnumeratedControlViewModel>
    {
        private readonly Panel _panel;
        private readonly ToolTip _bitToolTip = new ToolTip();

        public FdtBitEnumeratedControl()
        {
            _panel = new Panel { Name = "_panel" };
            SetEditor(_panel);
        }

        protected override void UpdateProperty(string propertyName)
        {
            var vm = ViewModelElement;
            var all = string.IsNullOrEmpty(propertyName);
            if (vm != null && (all || propertyName == "BitEnumerators"))
            {
                RebuildCheckBoxes(vm);
            }

            base.UpdateProperty(propertyName);
            if (vm == null)
            {
                return;
            }

            if (all || propertyName == "BitEnumerators" || propertyName == "Value")
            {
                foreach (CheckBox box in _panel.Controls)
                {
                    var bit = (BitEnumeratorViewModel)box.Tag;
                    box.Checked = bit.Value != 0 && (vm.Value & bit.Value) == bit.Value;
                }
            }
        }

        protected override Color DefaultEditorBackColor
        {
            get { return SystemColors.Control; }
        }

        protected override Size GetEditorDefaultSize()
        {
            return new Size(EditorWidth, System.Math.Max(1, _panel.Controls.Count) * LineHeight);
        }

        private void RebuildCheckBoxes(BitEnumeratedControlViewModel vm)
        {
            foreach (Control old in _panel.Controls)
            {
                old.Dispose();
            }

            _panel.Controls.Clear();
            var y = 0;
            foreach (var bit in vm.BitEnumerators)
            {
                var box = new CheckBox
                {
                    Text = bit.Label ?? string.Empty,
                    Tag = bit,
                    Location = new Point(0, y),
                    Size = new Size(EditorWidth, LineHeight - 2)
                };
                _bitToolTip.SetToolTip(box, bit.Tooltip ?? string.Empty);
                box.CheckedChanged += HandleCheckedChanged;
                _panel.Controls.Add(box);
                y += LineHeight;
            }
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
