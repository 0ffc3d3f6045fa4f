// Stand-in for the shared part of the Fdt...Control controls of
// MmSoftware.DtmManager.DtmUi.WinFormsControls: a label, an editor and a unit side by side, the
// common view-model properties (label, tooltip, enabled, read-only, visible, size, validity) and
// the write-back of a user's edit through ApplyValueFromString.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public abstract class FdtControlBase<TViewModel> : FdtControl, IDtmUiArea<TViewModel>
        where TViewModel : ControlViewModel
    {
        protected const int LabelWidth = 170;
        protected const int EditorWidth = 180;
        protected const int LineHeight = 22;
        protected const int Gap = 4;

        private static readonly Color InvalidBackColor = Color.MistyRose;

        private readonly Label _label;
        private readonly Label _unitLabel;
        private readonly ToolTip _toolTip;
        private Control _editor;

        protected FdtControlBase()
        {
            _toolTip = new ToolTip();
            _label = new Label
            {
                AutoSize = false,
                Location = new Point(0, 3),
                Size = new Size(LabelWidth, LineHeight - 3),
                TextAlign = ContentAlignment.TopLeft,
                Name = "_label"
            };
            _unitLabel = new Label
            {
                AutoSize = true,
                Name = "_unitLabel",
                Visible = false
            };
            Controls.Add(_label);
            Controls.Add(_unitLabel);
            Size = new Size(LabelWidth + Gap + EditorWidth, LineHeight + Gap);
        }

        [Browsable(false)]
        public TViewModel ViewModelElement { get; private set; }

        /// <summary>
        /// True while the control itself writes view-model values into its child controls, so the
        /// resulting change events of those children are not taken for user edits.
        /// </summary>
        protected bool Updating { get; private set; }

        /// <summary>
        /// Whether the label sits left of the editor (false: the label is hidden, e.g. a button).
        /// </summary>
        protected virtual bool ShowsLabel
        {
            get { return true; }
        }

        public void AttachViewModelElement(TViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            OnViewModelAttached();
            RunUpdate(null);
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                OnViewModelReleasing();
                ViewModelElement = null;
            }
        }

        /// <summary>Called after a new element is stored and before the full update.</summary>
        protected virtual void OnViewModelAttached()
        {
        }

        /// <summary>Called before the element is let go (e.g. to leave its sub elements).</summary>
        protected virtual void OnViewModelReleasing()
        {
        }

        /// <summary>
        /// Places the editor right of the label; the derived control creates it once.
        /// </summary>
        protected void SetEditor(Control editor)
        {
            _editor = editor;
            Controls.Add(editor);
            ArrangeChildren();
        }

        /// <summary>
        /// Shows one changed property (null or empty: all of them). Runs on the UI thread.
        /// </summary>
        protected virtual void UpdateProperty(string propertyName)
        {
            var vm = ViewModelElement;
            if (vm == null)
            {
                return;
            }

            var all = string.IsNullOrEmpty(propertyName);
            var parameter = vm as ParameterControlViewModel;

            if (all || propertyName == "Label")
            {
                _label.Text = vm.Label ?? string.Empty;
            }

            if (all || propertyName == "Tooltip" || propertyName == "SemanticError")
            {
                var text = vm.Tooltip ?? string.Empty;
                if (parameter != null && !string.IsNullOrEmpty(parameter.SemanticError))
                {
                    text = string.IsNullOrEmpty(text) ? parameter.SemanticError : text + Environment.NewLine + parameter.SemanticError;
                }

                _toolTip.SetToolTip(_label, text);
                if (_editor != null)
                {
                    _toolTip.SetToolTip(_editor, text);
                }
            }

            if (all || propertyName == "Enabled" || propertyName == "ReadOnly" || propertyName == "Available")
            {
                Enabled = vm.Enabled && (parameter == null || parameter.Available);
                UpdateReadOnly(vm.ReadOnly);
            }

            if (all || propertyName == "Visible")
            {
                Visible = vm.Visible;
            }

            if (all || propertyName == "Modified")
            {
                _label.ForeColor = vm.Modified ? Color.Blue : SystemColors.ControlText;
            }

            if (parameter != null && (all || propertyName == "Unit"))
            {
                _unitLabel.Text = parameter.Unit ?? string.Empty;
                _unitLabel.Visible = !string.IsNullOrEmpty(parameter.Unit);
            }

            if (parameter != null && _editor != null && (all || propertyName == "Valid" || propertyName == "SemanticError"))
            {
                var valid = parameter.Valid && string.IsNullOrEmpty(parameter.SemanticError);
                _editor.BackColor = valid ? DefaultEditorBackColor : InvalidBackColor;
            }

            if (all || propertyName == "ControlWidth" || propertyName == "ControlHeight" || propertyName == "LabelLines"
                || propertyName == "Unit" || propertyName == "Label")
            {
                ArrangeChildren();
            }

            UpdateEditor(vm, propertyName);
        }

        /// <summary>
        /// Shows one changed property (null or empty: all of them) in the editor; called at the end
        /// of UpdateProperty while an element is attached.
        /// </summary>
        protected virtual void UpdateEditor(TViewModel vm, string propertyName)
        {
        }

        /// <summary>The editor's back colour while its value is valid.</summary>
        protected virtual Color DefaultEditorBackColor
        {
            get { return SystemColors.Window; }
        }

        /// <summary>Makes the editor read-only (default: disables it).</summary>
        protected virtual void UpdateReadOnly(bool readOnly)
        {
            if (_editor != null)
            {
                _editor.Enabled = !readOnly;
            }
        }

        /// <summary>
        /// The editor's size when the view model does not overwrite it.
        /// </summary>
        protected virtual Size GetEditorDefaultSize()
        {
            return _editor == null ? Size.Empty : new Size(EditorWidth, _editor.Height);
        }

        /// <summary>
        /// Lays out label, editor and unit and sizes the control around them.
        /// </summary>
        protected void ArrangeChildren()
        {
            var vm = ViewModelElement;
            var labelLines = vm == null ? 1 : Math.Max(1, vm.LabelLines);
            var x = 0;

            _label.Visible = ShowsLabel;
            if (ShowsLabel)
            {
                _label.Size = new Size(LabelWidth, labelLines * (Font.Height + 2) + 2);
                x = LabelWidth + Gap;
            }

            var height = ShowsLabel ? _label.Bottom : 0;
            if (_editor != null)
            {
                var size = GetEditorDefaultSize();
                if (vm != null && vm.ControlWidth > 0)
                {
                    size.Width = vm.ControlWidth;
                }

                if (vm != null && vm.ControlHeight > 0)
                {
                    size.Height = vm.ControlHeight;
                }

                _editor.Location = new Point(x, 0);
                _editor.Size = size;
                x = _editor.Right + Gap;
                height = Math.Max(height, _editor.Bottom);
            }

            if (_unitLabel.Visible)
            {
                _unitLabel.Location = new Point(x, 3);
                x = _unitLabel.Right + Gap;
                height = Math.Max(height, _unitLabel.Bottom);
            }

            Size = new Size(Math.Max(x, 10), height + Gap);
        }

        /// <summary>
        /// Hands a user's edit to the view model. A value it refuses (an exception) is logged to
        /// the trace and the editor shows the view model's value again.
        /// </summary>
        protected void WriteBack(string text)
        {
            var parameter = ViewModelElement as ParameterControlViewModel;
            if (parameter == null || Updating)
            {
                return;
            }

            try
            {
                parameter.ApplyValueFromString(text);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(GetType().Name + ": value '" + text + "' refused: " + e.Message);
            }

            // The view model may have changed the text (e.g. upper case) or kept its old value.
            RunUpdate("Value");
        }

        /// <summary>
        /// Runs UpdateProperty with the Updating flag set.
        /// </summary>
        protected void RunUpdate(string propertyName)
        {
            var wasUpdating = Updating;
            Updating = true;
            try
            {
                UpdateProperty(propertyName);
            }
            finally
            {
                Updating = wasUpdating;
            }
        }

        /// <summary>
        /// Moves a change raised on a pool thread over to the UI thread.
        /// </summary>
        protected void RunUpdateOnUiThread(string propertyName)
        {
            UiThread.RunFor(this, vm => RunUpdate(propertyName));
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RunUpdateOnUiThread(e.PropertyName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseViewModelElement();
                _toolTip.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
