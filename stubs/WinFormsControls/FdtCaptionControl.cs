// Stand-in for FdtCaptionControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: the Label of a
// CaptionControlViewModel as a bold heading.
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtCaptionControl : FdtLabelTextControlBase<CaptionControlViewModel>
    {
        public FdtCaptionControl()
            : base(true)
        {
        }

        protected override Size GetEditorDefaultSize()
        {
            var measured = TextRenderer.MeasureText(TextLabel.Text ?? string.Empty, TextLabel.Font);
            return new Size(System.Math.Max(LabelWidth + Gap + EditorWidth, measured.Width + 8), measured.Height + 6);
        }
    }
}
