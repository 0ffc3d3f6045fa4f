// Stand-in for the text box part shared by FdtTextControl, FdtPackedAsciiControl and
// FdtIpAddressControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: the value as text, a
// user's edit written back with ApplyValueFromString on Enter or when the box loses the focus.
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public abstract class FdtTextBoxControlBase<TViewModel> : FdtControlBase<TViewModel>
        where TViewModel : ParameterControlViewModel
    {
        private readonly TextBox _textBox;
        private bool _edited;

        protected FdtTextBoxControlBase()
        {
            _textBox = new TextBox { Name = "_textBox" };
            _textBox.TextChanged += HandleTextChanged;
            _textBox.KeyDown += HandleKeyDown;
            _textBox.Leave += HandleLeave;
            SetEditor(_textBox);
        }

        protected TextBox TextBox
        {
            get { return _textBox; }
        }

        /// <summary>Maximum number of characters (a text view model's StringLength); 0 for none.</summary>
        protected virtual int GetMaxLength()
        {
            var text = ViewModelElement as StringControlViewModel;
            return text == null ? 0 : text.StringLength;
        }

        protected override void UpdateEditor(TViewModel vm, string propertyName)
        {
            var all = string.IsNullOrEmpty(propertyName);
            if (all || propertyName == "Value")
            {
                // A value arriving while the user is typing does not wipe the unfinished edit.
                if (!(_edited && _textBox.Focused))
                {
                    _textBox.Text = vm.ConvertValueToString() ?? string.Empty;
                    _edited = false;
                }
            }

            if (all || propertyName == "StringLength")
            {
                var maxLength = GetMaxLength();
                _textBox.MaxLength = maxLength > 0 ? maxLength : 32767;
            }
        }

        protected override void UpdateReadOnly(bool readOnly)
        {
            _textBox.ReadOnly = readOnly;
        }

        protected override Color DefaultEditorBackColor
        {
            get { return _textBox.ReadOnly ? SystemColors.Control : SystemColors.Window; }
        }

        private void HandleTextChanged(object sender, System.EventArgs e)
        {
            if (!Updating)
            {
                _edited = true;
            }
        }

        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Commit();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                _edited = false;
                RunUpdate("Value");
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void HandleLeave(object sender, System.EventArgs e)
        {
            Commit();
        }

        private void Commit()
        {
            if (!_edited || _textBox.ReadOnly)
            {
                return;
            }

            _edited = false;
            WriteBack(_textBox.Text);
        }
    }
}
