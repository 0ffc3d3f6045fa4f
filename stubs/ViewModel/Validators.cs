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
            return NumberConversion.TryReadWhole(value, out number) && number >= this.Min && number <= this.Max;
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
            return NumberConversion.TryRead(value, out number) && !double.IsNaN(number) && number >= this.Min && number <= this.Max;
        }
    }

    internal static class NumberConversion
    {
        private delegate bool Parser<T>(string text, NumberStyles styles, IFormatProvider provider, out T number);

        /// <summary>A whole number: a string in integer form, or a number without a fraction.</summary>
        public static bool TryReadWhole(object value, out decimal number)
        {
            try
            {
                return TryRead(value, NumberStyles.Integer, decimal.TryParse, Convert.ToDecimal, out number)
                    && number == decimal.Truncate(number);
            }
            catch (OverflowException)
            {
                number = 0;
                return false;
            }
        }

        public static bool TryRead(object value, out double number)
        {
            return TryRead(value, NumberStyles.Float, double.TryParse, Convert.ToDouble, out number);
        }

        private static bool TryRead<T>(object value, NumberStyles styles, Parser<T> parse, Func<object, IFormatProvider, T> convert, out T number)
        {
            number = default(T);
            var text = value as string;
            if (text != null)
            {
                return parse(text.Trim(), styles, CultureInfo.InvariantCulture, out number);
            }

            if (!IsNumber(value))
            {
                return false;
            }

            number = convert(value, CultureInfo.InvariantCulture);
            return true;
        }

        private static bool IsNumber(object value)
        {
            return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal;
        }
    }
}
