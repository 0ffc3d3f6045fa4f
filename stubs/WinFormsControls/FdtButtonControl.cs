// Stand-in for FdtButtonControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: a push button
// with the Label of a ButtonControlViewModel; a click calls the view model's Click (which raises
// ActionControlClicked on the DtmUiViewModel).
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtButtonControl : FdtControlBase<ButtonControlViewModel>
    {
        private readonly Button _button;

        public FdtButtonControl()
        {
            _button = new Button { Name = "_button", UseVisualStyleBackColor = true };
            _button.Click += HandleClick;
            SetEditor(_button);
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
                _button.Text = vm.Label ?? string.Empty;
            }

            base.UpdateProperty(propertyName);
        }

        protected override Color DefaultEditorBackColor
        {
            get { return SystemColors.Control; }
        }

        protected override Size GetEditorDefaultSize()
        {
            var measured = TextRenderer.MeasureText(_button.Text ?? string.Empty, _button.Font);
            return new Size(System.Math.Max(90, measured.Width + 24), 25);
        }

        private void HandleClick(object sender, System.EventArgs e)
        {
            var vm = ViewModelElement;
            if (vm != null)
            {
                vm.Click();
            }
        }
    }
}
