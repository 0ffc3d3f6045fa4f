// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: the control view
// models the layout XML can name, each converting its value to and from the driver's string.
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// The part the two text controls share: the driver's string is the value.
    /// </summary>
    public abstract class StringControlViewModel : TypedParameterControlViewModel<string>
    {
        private bool autoSize;
        private int stringLength;

        public bool AutoSize
        {
            get { return this.autoSize; }
            set { this.SetProperty(ref this.autoSize, value, "AutoSize"); }
        }

        /// <summary>Maximum number of characters; 0 means no limit.</summary>
        public int StringLength
        {
            get { return this.stringLength; }
            set { this.SetProperty(ref this.stringLength, value, "StringLength"); }
        }

        public override void ApplyValueFromString(string value)
        {
            this.Value = value;
        }

        public override string ConvertValueToString()
        {
            return this.Value;
        }
    }

    /// <summary>
    /// Free text; the driver's string is the value.
    /// </summary>
    public class TextControlViewModel : StringControlViewModel
    {
    }

    /// <summary>
    /// Text in packed ASCII, which has no lower case letters: lower case is stored upper case.
    /// </summary>
    public class PackedAsciiControlViewModel : StringControlViewModel
    {
        public override void ApplyValueFromString(string value)
        {
            this.Value = value == null ? null : value.ToUpperInvariant();
        }
    }

    /// <summary>
    /// One entry of a combo box or option control: the Caption shown and the Tag sent as value.
    /// </summary>
    public class ChoiceViewModel : ViewModelElement
    {
        private string caption;
        private string tag;

        public string Caption
        {
            get { return this.caption; }
            set { this.SetProperty(ref this.caption, value, "Caption"); }
        }

        public string Tag
        {
            get { return this.tag; }
            set { this.SetProperty(ref this.tag, value, "Tag"); }
        }

        public override string ToString()
        {
            return this.caption ?? string.Empty;
        }
    }

    /// <summary>
    /// A control that picks one of its choices; the value is the Tag of the chosen choice.
    /// </summary>
    public abstract class ChoiceControlViewModel : TypedParameterControlViewModel<string>
    {
        private ReadOnlyCollection<ChoiceViewModel> choices = new ReadOnlyCollection<ChoiceViewModel>(new ChoiceViewModel[0]);

        public ReadOnlyCollection<ChoiceViewModel> Choices
        {
            get { return this.choices; }
        }

        /// <summary>
        /// The choice whose Tag is the value (or, failing that, whose Caption is); null when none.
        /// Setting it sets the value to the choice's Tag.
        /// </summary>
        public ChoiceViewModel SelectedChoice
        {
            get
            {
                return this.choices.FirstOrDefault(c => c.Tag == this.Value)
                    ?? this.choices.FirstOrDefault(c => c.Caption == this.Value);
            }
            set
            {
                this.Value = value == null ? null : value.Tag;
            }
        }

        /// <summary>Replaces the choices (null gives none), keeping their order.</summary>
        public void SetChoices(IEnumerable<ChoiceViewModel> newChoices)
        {
            var list = newChoices == null ? new List<ChoiceViewModel>() : newChoices.ToList();
            foreach (var choice in this.choices)
            {
                if (choice.Parent == this)
                {
                    choice.Parent = null;
                }
            }

            foreach (var choice in list)
            {
                choice.Parent = this;
            }

            this.SetProperty(ref this.choices, new ReadOnlyCollection<ChoiceViewModel>(list), "Choices");
            this.RaisePropertyChanged("SelectedChoice");
        }

        public override void ApplyValueFromString(string value)
        {
            this.Value = value;
        }

        public override string ConvertValueToString()
        {
            return this.Value;
        }

        protected override void OnValueChanged()
        {
            this.RaisePropertyChanged("SelectedChoice");
        }
    }

    public class ComboBoxControlViewModel : ChoiceControlViewModel
    {
    }

    /// <summary>
    /// Choices shown as option (radio) buttons.
    /// </summary>
    public class OptionControlViewModel : ChoiceControlViewModel
    {
    }

    /// <summary>
    /// One named bit of a bit-enumerated control. IsSet follows the control's value, and setting
    /// it sets or clears the bit in the control's value.
    /// </summary>
    public class BitEnumeratorViewModel : ViewModelElement
    {
        private string label;
        private string tooltip;
        private ulong value;
        private bool isSet;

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

        /// <summary>The bit mask of this entry (e.g. 4 for bit 2).</summary>
        public ulong Value
        {
            get { return this.value; }
            set { this.SetProperty(ref this.value, value, "Value"); }
        }

        public bool IsSet
        {
            get { return this.isSet; }
            set
            {
                if (this.SetProperty(ref this.isSet, value, "IsSet"))
                {
                    var control = this.Parent as BitEnumeratedControlViewModel;
                    if (control != null)
                    {
                        control.ApplyBit(this);
                    }
                }
            }
        }

        internal void UpdateFromControl(ulong controlValue)
        {
            this.SetProperty(ref this.isSet, this.value != 0 && (controlValue & this.value) == this.value, "IsSet");
        }

        public override string ToString()
        {
            return this.label ?? string.Empty;
        }
    }

    /// <summary>
    /// A value made of named bits. The driver's string is the number in decimal, or in hex with a
    /// 0x prefix; text that is no number leaves the value and makes the control not Valid.
    /// </summary>
    public class BitEnumeratedControlViewModel : TypedParameterControlViewModel<ulong>
    {
        private ReadOnlyCollection<BitEnumeratorViewModel> bitEnumerators = new ReadOnlyCollection<BitEnumeratorViewModel>(new BitEnumeratorViewModel[0]);

        public ReadOnlyCollection<BitEnumeratorViewModel> BitEnumerators
        {
            get { return this.bitEnumerators; }
        }

        public void SetBitEnumerators(IEnumerable<BitEnumeratorViewModel> newBitEnumerators)
        {
            var list = newBitEnumerators == null ? new List<BitEnumeratorViewModel>() : newBitEnumerators.ToList();
            foreach (var bit in this.bitEnumerators)
            {
                if (bit.Parent == this)
                {
                    bit.Parent = null;
                }
            }

            foreach (var bit in list)
            {
                bit.Parent = this;
                bit.UpdateFromControl(this.Value);
            }

            this.SetProperty(ref this.bitEnumerators, new ReadOnlyCollection<BitEnumeratorViewModel>(list), "BitEnumerators");
        }

        public override void ApplyValueFromString(string value)
        {
            ulong number;
            if (TryParseNumber(value, out number))
            {
                this.Value = number;
                this.RefreshValid();
            }
            else
            {
                this.Valid = false;
            }
        }

        public override string ConvertValueToString()
        {
            return this.Value.ToString(CultureInfo.InvariantCulture);
        }

        internal void ApplyBit(BitEnumeratorViewModel bit)
        {
            this.Value = bit.IsSet ? this.Value | bit.Value : this.Value & ~bit.Value;
        }

        protected override void OnValueChanged()
        {
            foreach (var bit in this.bitEnumerators)
            {
                bit.UpdateFromControl(this.Value);
            }
        }

        private static bool TryParseNumber(string text, out ulong number)
        {
            number = 0;
            if (text == null)
            {
                return false;
            }

            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return ulong.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out number);
            }

            if (ulong.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return true;
            }

            // A negative number keeps its bit pattern (two's complement).
            long signed;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out signed))
            {
                number = unchecked((ulong)signed);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// An IPv4 address as dotted text ("192.168.0.1"). A well-formed address is stored in its
    /// plain form (no leading zeros); any other text is kept as it is and is not Valid.
    /// </summary>
    public class IpAddressControlViewModel : TypedParameterControlViewModel<string>
    {
        public override void ApplyValueFromString(string value)
        {
            byte[] octets;
            this.Value = TryParseOctets(value, out octets) ? string.Join(".", octets) : value;
        }

        public override string ConvertValueToString()
        {
            return this.Value;
        }

        protected override bool CheckValue()
        {
            byte[] octets;
            return TryParseOctets(this.Value, out octets) && base.CheckValue();
        }

        private static bool TryParseOctets(string text, out byte[] octets)
        {
            octets = null;
            if (text == null)
            {
                return false;
            }

            var parts = text.Trim().Split('.');
            if (parts.Length != 4)
            {
                return false;
            }

            var result = new byte[4];
            for (var i = 0; i < 4; i++)
            {
                if (parts[i].Length == 0 || !parts[i].All(char.IsDigit)
                    || !byte.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out result[i]))
                {
                    return false;
                }
            }

            octets = result;
            return true;
        }
    }

    /// <summary>
    /// Text shown as it is (the Label); it has no value.
    /// </summary>
    public class StaticTextControlViewModel : ControlViewModel
    {
    }

    /// <summary>
    /// A heading (the Label) above a group of controls.
    /// </summary>
    public class CaptionControlViewModel : ControlViewModel
    {
    }

    /// <summary>
    /// A picture from a file (ImagePath) or a resource (ResourceId).
    /// </summary>
    public class ImageControlViewModel : ControlViewModel
    {
        private int actionId;
        private int height;
        private int width;
        private string imagePath;
        private string resourceId;

        public int ActionId
        {
            get { return this.actionId; }
            set { this.SetProperty(ref this.actionId, value, "ActionId"); }
        }

        public int Height
        {
            get { return this.height; }
            set { this.SetProperty(ref this.height, value, "Height"); }
        }

        public int Width
        {
            get { return this.width; }
            set { this.SetProperty(ref this.width, value, "Width"); }
        }

        public string ImagePath
        {
            get { return this.imagePath; }
            set { this.SetProperty(ref this.imagePath, value, "ImagePath"); }
        }

        public string ResourceId
        {
            get { return this.resourceId; }
            set { this.SetProperty(ref this.resourceId, value, "ResourceId"); }
        }
    }

    /// <summary>
    /// A button that triggers the action ActionId. Click() raises ActionControlClicked on the
    /// DtmUiViewModel that holds the button (found through the Parent chain).
    /// </summary>
    public class ButtonControlViewModel : ControlViewModel
    {
        private int actionId;

        public int ActionId
        {
            get { return this.actionId; }
            set { this.SetProperty(ref this.actionId, value, "ActionId"); }
        }

        public void Click()
        {
            var dtmUiViewModel = this.FindAncestor<DtmUiViewModel>();
            if (dtmUiViewModel != null)
            {
                dtmUiViewModel.RaiseActionControlClicked(new ActionControlClickedEventArgs(this, this.actionId));
            }
        }
    }
}
