// Stand-in for the range helper of the offline UI helpers (PTKGenericOfflineUI.Helpers.MinMaxHelper):
// the smallest and largest value of an IEC 61131-3 elementary type, as invariant-culture text like
// the view model's MinimumValue and MaximumValue.
using System.Globalization;

namespace PTKGenericOfflineUI.Helpers
{
    public static class MinMaxHelper
    {
        /// <summary>
        /// The range of an IEC type name such as INT, UDINT, WORD or REAL (any case). For a name that
        /// is not an elementary numeric type (STRING, BitString, ...) both texts are empty, which the
        /// monitoring view reads as "no limit".
        /// </summary>
        public static (string Min, string Max) GetRangeforIECType(string iecType)
        {
            switch ((iecType ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "BOOL":
                    return ("0", "1");
                case "SINT":
                    return Range(sbyte.MinValue, sbyte.MaxValue);
                case "INT":
                    return Range(short.MinValue, short.MaxValue);
                case "DINT":
                    return Range(int.MinValue, int.MaxValue);
                case "LINT":
                    return Range(long.MinValue, long.MaxValue);
                case "USINT":
                case "BYTE":
                    return Range(byte.MinValue, byte.MaxValue);
                case "UINT":
                case "WORD":
                    return Range(ushort.MinValue, ushort.MaxValue);
                case "UDINT":
                case "DWORD":
                    return Range(uint.MinValue, uint.MaxValue);
                case "ULINT":
                case "LWORD":
                    return Range(ulong.MinValue, ulong.MaxValue);
                case "REAL":
                    return (float.MinValue.ToString("R", CultureInfo.InvariantCulture),
                            float.MaxValue.ToString("R", CultureInfo.InvariantCulture));
                case "LREAL":
                    return (double.MinValue.ToString("R", CultureInfo.InvariantCulture),
                            double.MaxValue.ToString("R", CultureInfo.InvariantCulture));
                default:
                    return (string.Empty, string.Empty);
            }
        }

        private static (string Min, string Max) Range(decimal min, decimal max)
        {
            return (min.ToString(CultureInfo.InvariantCulture), max.ToString(CultureInfo.InvariantCulture));
        }
    }
}
