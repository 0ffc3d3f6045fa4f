// Stand-in for FdtOptionControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: the choices of an
// OptionControlViewModel as option buttons one below the other; choosing one writes its Tag back.
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtOptionControl : FdtButtonListControlBase<OptionControlViewModel>
    {
        protected override void UpdateProperty(string propertyName)
        {
            var vm = ViewModelElement;
            var all = string.IsNullOrEmpty(propertyName);
            if (vm != null && (all || propertyName == "Choices"))
            {
                RebuildButtons(vm.Choices, CreateButton);
            }

            base.UpdateProperty(propertyName);
            if (vm == null)
            {
                return;
            }

            if (all || propertyName == "Choices" || propertyName == "Value" || propertyName == "SelectedChoice")
            {
                var selected = vm.SelectedChoice;
                foreach (RadioButton button in Buttons)
                {
                    button.Checked = ReferenceEquals(button.Tag, selected);
                }
            }
        }

        private ButtonBase CreateButton(ChoiceViewModel choice)
        {
            var button = new RadioButton { Text = choice.Caption ?? string.Empty, AutoCheck = true };
            button.CheckedChanged += HandleCheckedChanged;
            return button;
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
