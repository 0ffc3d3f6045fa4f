// Stand-in for FdtComboBoxControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: a drop-down
// list of a ComboBoxControlViewModel's choices; picking one writes the choice's Tag back.
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtComboBoxControl : FdtControlBase<ComboBoxControlViewModel>
    {
        private readonly ComboBox _comboBox;

        public FdtComboBoxControl()
        {
            _comboBox = new ComboBox { Name = "_comboBox", DropDownStyle = ComboBoxStyle.DropDownList };
            _comboBox.SelectionChangeCommitted += HandleSelectionChangeCommitted;
            SetEditor(_comboBox);
        }

        protected override void UpdateEditor(ComboBoxControlViewModel vm, string propertyName)
        {
            var all = string.IsNullOrEmpty(propertyName);
            if (all || propertyName == "Choices")
            {
                _comboBox.BeginUpdate();
                _comboBox.Items.Clear();
                foreach (var choice in vm.Choices)
                {
                    _comboBox.Items.Add(choice);
                }

                _comboBox.EndUpdate();
            }

            if (all || propertyName == "Choices" || propertyName == "Value" || propertyName == "SelectedChoice")
            {
                var selected = vm.SelectedChoice;
                _comboBox.SelectedIndex = selected == null ? -1 : _comboBox.Items.IndexOf(selected);
            }
        }

        protected override Color DefaultEditorBackColor
        {
            get { return SystemColors.Window; }
        }

        private void HandleSelectionChangeCommitted(object sender, System.EventArgs e)
        {
            var choice = _comboBox.SelectedItem as ChoiceViewModel;
            if (choice != null)
            {
                WriteBack(choice.Tag);
            }
        }
    }
}
