// Stand-in for the part shared by FdtStaticTextControl and FdtCaptionControl of
// MmSoftware.DtmManager.DtmUi.WinFormsControls: the view model's Label as text, nothing to edit.
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public abstract class FdtLabelTextControlBase<TViewModel> : FdtControlBase<TViewModel>
        where TViewModel : ControlViewModel
    {
        private readonly Label _text;

        protected FdtLabelTextControlBase(bool bold)
        {
            _text = new Label { Name = "_text", AutoSize = false };
            if (bold)
            {
                _text.Font = new Font(Font, FontStyle.Bold);
            }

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
    }
}
