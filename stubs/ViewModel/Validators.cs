// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: validators that a
// parameter control uses to decide whether its value is Valid.
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    using System;
    using System.Globalization;

    public interface IValidator
    {
        /// <summary>
        /// True when the value is acceptable. The value is a control's value: a number, or a string
        /// holding a number in invariant culture.
        /// </summary>
        bool Validate(object value);
    }

    /// <summary>
    /// Accepts whole numbers from Min to Max (both included).
    /// </summary>
    public class ValidatorNumericRangeSigned : IValidator
    {
        public ValidatorNumericRangeSigned(long min, long max)
        {
            this.Min = min;
            this.Max = max;
        }

        public long Min { get; private set; }

        public long Max { get; private set; }

        public bool Validate(object value)
        {
            decimal number;
            var text = value as string;
            if (text != null)
            {
                if (!decimal.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    return false;
                }
            }
            else if (!NumberConversion.TryToDecimal(value, out number) || number != decimal.Truncate(number))
            {
                return false;
            }

            return number >= this.Min && number <= this.Max;
        }
    }

    /// <summary>
    /// Accepts numbers from Min to Max (both included).
    /// </summary>
    public class ValidatorNumericRangeDouble : IValidator
    {
        public ValidatorNumericRangeDouble(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }

        public double Min { get; private set; }

        public double Max { get; private set; }

        public bool Validate(object value)
        {
            double number;
            var text = value as string;
            if (text != null)
            {
                if (!double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return false;
                }
            }
            else if (!NumberConversion.TryToDouble(value, out number))
            {
                return false;
            }

            return !double.IsNaN(number) && number >= this.Min && number <= this.Max;
        }
    }

    internal static class NumberConversion
    {
        public static bool TryToDecimal(object value, out decimal number)
        {
            number = 0;
            if (!IsNumber(value))
            {
                return false;
            }

            try
            {
                number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        public static bool TryToDouble(object value, out double number)
        {
            number = 0;
            if (!IsNumber(value))
            {
                return false;
            }

            number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return true;
        }

        private static bool IsNumber(object value)
        {
            return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal;
        }
    }
}
