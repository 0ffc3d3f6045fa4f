// Stand-in for FdtCaptionControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: the Label of a
// CaptionControlViewModel as a bold heading.
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtCaptionControl : FdtControlBase<CaptionControlViewModel>
    {
        private readonly Label _text;

        public FdtCaptionControl()
        {
            _text = new Label { Name = "_text", AutoSize = false };
            _text.Font = new Font(Font, FontStyle.Bold);
            SetEditor(_text);
        }

        protected override bool ShowsLabel
        {
            get { return false; }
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
            var measured = TextRenderer.MeasureText(_text.Text ?? string.Empty, _text.Font);
            return new Size(System.Math.Max(LabelWidth + Gap + EditorWidth, measured.Width + 8), measured.Height + 6);
        }
    }
}
