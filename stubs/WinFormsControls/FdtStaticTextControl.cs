// Stand-in for FdtStaticTextControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: the Label of a
// StaticTextControlViewModel shown as plain text.
using System;
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtStaticTextControl : FdtControlBase<StaticTextControlViewModel>
    {
        private readonly Label _text;

        public FdtStaticTextControl()
        {
            _text = new Label { Name = "_text", AutoSize = false };
            SetEditor(_text);
        }

        protected override bool ShowsLabel
        {
            get { return false; }
        }

        protected Label TextLabel
        {
            get { return _text; }
        }

        protected override void UpdateProperty(string propertyName)
        {
            var vm = ViewModelElement;
            if (vm != null && (string.IsNullOrEmpty(propertyName) || propertyName == "Label"))
            {
                _text.Text = vm.Label ?? string.Empty;
            }

            base.UpdateProperty(propertyName);
        }

        protected override Color DefaultEditorBackColor
        {
            get { return SystemColors.Control; }
        }

        protected override void UpdateReadOnly(bool readOnly)
        {
        }

        protected override Size GetEditorDefaultSize()
        {
            var vm = ViewModelElement;
            var lines = vm == null ? 1 : Math.Max(1, vm.LabelLines);
            var measured = TextRenderer.MeasureText(_text.Text ?? string.Empty, _text.Font);
            var width = Math.Min(Math.Max(measured.Width + 8, 20), LabelWidth + Gap + EditorWidth);
            return new Size(width, Math.Max(measured.Height, lines * (_text.Font.Height + 2)) + 4);
        }
    }
}
