// Stand-in for FdtStaticTextControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: the Label of a
// StaticTextControlViewModel shown as plain text.
using System;
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtStaticTextControl : FdtLabelTextControlBase<StaticTextControlViewModel>
    {
        public FdtStaticTextControl()
            : base(false)
        {
        }

        protected override Size GetEditorDefaultSize()
        {
            var vm = ViewModelElement;
            var lines = vm == null ? 1 : Math.Max(1, vm.LabelLines);
            var measured = TextRenderer.MeasureText(TextLabel.Text ?? string.Empty, TextLabel.Font);
            var width = Math.Min(Math.Max(measured.Width + 8, 20), LabelWidth + Gap + EditorWidth);
            return new Size(width, Math.Max(measured.Height, lines * (TextLabel.Font.Height + 2)) + 4);
        }
    }
}
