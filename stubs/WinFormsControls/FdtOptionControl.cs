// Stand-in for FdtOptionControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: the choices of an
// OptionControlViewModel as option buttons one below the other; choosing one writes its Tag back.
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtOptionControl : FdtControlBase<OptionControlViewModel>
    {
        private readonly Panel _panel;

        public FdtOptionControl()
        {
            _panel = new Panel { Name = "_panel" };
            SetEditor(_panel);
        }

        protected override void UpdateProperty(string propertyName)
        {
            var vm = ViewModelElement;
            var all = string.IsNullOrEmpty(propertyName);
            if (vm != null && (all || propertyName == "Choices"))
            {
                RebuildButtons(vm);
            }

            base.UpdateProperty(propertyName);
            if (vm == null)
            {
                return;
            }

            if (all || propertyName == "Choices" || propertyName == "Value" || propertyName == "SelectedChoice")
            {
                var selected = vm.SelectedChoice;
                foreach (RadioButton button in _panel.Controls)
                {
                    button.Checked = ReferenceEquals(button.Tag, selected);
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

        private void RebuildButtons(OptionControlViewModel vm)
        {
            foreach (Control old in _panel.Controls)
            {
                old.Dispose();
            }

            _panel.Controls.Clear();
            var y = 0;
            foreach (var choice in vm.Choices)
            {
                var button = new RadioButton
                {
                    Text = choice.Caption ?? string.Empty,
                    Tag = choice,
                    Location = new Point(0, y),
                    Size = new Size(EditorWidth, LineHeight - 2),
                    AutoCheck = true
                };
                button.CheckedChanged += HandleCheckedChanged;
                _panel.Controls.Add(button);
                y += LineHeight;
            }
        }

        private void HandleCheckedChanged(object sender, System.EventArgs e)
        {
            var button = (RadioButton)sender;
            var choice = button.Tag as ChoiceViewModel;
            if (!Updating && button.Checked && choice != null)
            {
                WriteBack(choice.Tag);
            }
        }
    }
}
