// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: the base classes of
// the control view models (layout attributes, parameter value and its validity).
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    using System.Collections.Generic;

    /// <summary>
    /// A control of an application view: what the layout says about it and its common state.
    /// </summary>
    public abstract class ControlViewModel : ViewModelElement
    {
        private string tag;
        private string label;
        private string tooltip;
        private bool readOnly;
        private bool enabled = true;
        private bool visible = true;
        private bool modified;
        private int column;
        private int locationX;
        private int locationY;
        private bool newRow = true;
        private int controlHeight;
        private int controlWidth;
        private int labelLines = 1;

        /// <summary>The key the driver's control data uses for this control.</summary>
        public string Tag
        {
            get { return this.tag; }
            set { this.SetProperty(ref this.tag, value, "Tag"); }
        }

        public string Label
        {
            get { return this.label; }
            set { this.SetProperty(ref this.label, value, "Label"); }
        }

        public string Tooltip
        {
            get { return this.tooltip; }
            set { this.SetProperty(ref this.tooltip, value, "Tooltip"); }
        }

        public bool ReadOnly
        {
            get { return this.readOnly; }
            set { this.SetProperty(ref this.readOnly, value, "ReadOnly"); }
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.SetProperty(ref this.enabled, value, "Enabled"); }
        }

        public bool Visible
        {
            get { return this.visible; }
            set { this.SetProperty(ref this.visible, value, "Visible"); }
        }

        /// <summary>
        /// The value differs from the applied one; any Modified control makes its view's State
        /// NotAppliedWithPendingAction.
        /// </summary>
        public bool Modified
        {
            get { return this.modified; }
            set { this.SetProperty(ref this.modified, value, "Modified"); }
        }

        public int Column
        {
            get { return this.column; }
            set { this.SetProperty(ref this.column, value, "Column"); }
        }

        public int LocationX
        {
            get { return this.locationX; }
            set { this.SetProperty(ref this.locationX, value, "LocationX"); }
        }

        public int LocationY
        {
            get { return this.locationY; }
            set { this.SetProperty(ref this.locationY, value, "LocationY"); }
        }

        public bool NewRow
        {
            get { return this.newRow; }
            set { this.SetProperty(ref this.newRow, value, "NewRow"); }
        }

        /// <summary>Height of the control in pixels; 0 means the control's own size.</summary>
        public int ControlHeight
        {
            get { return this.controlHeight; }
            set { this.SetProperty(ref this.controlHeight, value, "ControlHeight"); }
        }

        /// <summary>Width of the control in pixels; 0 means the control's own size.</summary>
        public int ControlWidth
        {
            get { return this.controlWidth; }
            set { this.SetProperty(ref this.controlWidth, value, "ControlWidth"); }
        }

        /// <summary>Number of lines the label takes (1 by default).</summary>
        public int LabelLines
        {
            get { return this.labelLines; }
            set { this.SetProperty(ref this.labelLines, value, "LabelLines"); }
        }
    }

    /// <summary>
    /// A control that shows and edits a device parameter. Its value travels to and from the driver
    /// as a string (ApplyValueFromString / ConvertValueToString); ToString() gives that string.
    /// </summary>
    public abstract class ParameterControlViewModel : ControlViewModel
    {
        private string unit;
        private bool refreshing;
        private bool available = true;
        private string semanticError;
        private bool enableIconTooltip;
        private IValidator validator;
        private bool valid = true;

        public string Unit
        {
            get { return this.unit; }
            set { this.SetProperty(ref this.unit, value, "Unit"); }
        }

        public bool Refreshing
        {
            get { return this.refreshing; }
            set { this.SetProperty(ref this.refreshing, value, "Refreshing"); }
        }

        public bool Available
        {
            get { return this.available; }
            set { this.SetProperty(ref this.available, value, "Available"); }
        }

        /// <summary>Error text from the driver for an inconsistent value; null or empty when none.</summary>
        public string SemanticError
        {
            get { return this.semanticError; }
            set { this.SetProperty(ref this.semanticError, value, "SemanticError"); }
        }

        public bool EnableIconTooltip
        {
            get { return this.enableIconTooltip; }
            set { this.SetProperty(ref this.enableIconTooltip, value, "EnableIconTooltip"); }
        }

        /// <summary>Checks the value; setting it checks the current value again.</summary>
        public IValidator Validator
        {
            get { return this.validator; }
            set
            {
                if (this.SetProperty(ref this.validator, value, "Validator"))
                {
                    this.RefreshValid();
                }
            }
        }

        /// <summary>
        /// True unless the validator refuses the value. Updated whenever the value or the validator
        /// changes, before PropertyChanged "Value" is raised.
        /// </summary>
        public bool Valid
        {
            get { return this.valid; }
            set { this.SetProperty(ref this.valid, value, "Valid"); }
        }

        /// <summary>Sets the value from the string the driver sends.</summary>
        public abstract void ApplyValueFromString(string value);

        /// <summary>The value as the string the driver takes.</summary>
        public abstract string ConvertValueToString();

        public override string ToString()
        {
            return this.ConvertValueToString() ?? string.Empty;
        }

        /// <summary>The value handed to the validator.</summary>
        protected abstract object ValueForValidation { get; }

        /// <summary>True when the current value is acceptable.</summary>
        protected virtual bool CheckValue()
        {
            return this.validator == null || this.validator.Validate(this.ValueForValidation);
        }

        protected void RefreshValid()
        {
            this.Valid = this.CheckValue();
        }
    }

    /// <summary>
    /// A parameter control whose value has the type T. Setting Value raises PropertyChanging and
    /// PropertyChanged "Value" (nothing when equal) and refreshes Valid in between.
    /// </summary>
    public abstract class TypedParameterControlViewModel<T> : ParameterControlViewModel
    {
        private T value;

        public T Value
        {
            get { return this.value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    return;
                }

                this.RaisePropertyChanging("Value");
                this.value = value;
                this.RefreshValid();
                this.OnValueChanged();
                this.RaisePropertyChanged("Value", () => EqualityComparer<T>.Default.Equals(this.value, value));
            }
        }

        protected override object ValueForValidation
        {
            get { return this.value; }
        }

        /// <summary>Called after the value is stored and before PropertyChanged "Value".</summary>
        protected virtual void OnValueChanged()
        {
        }
    }
}
