/*
 * Provides built-in English texts for numeric UI text IDs. The constructor fills a dictionary from
 * the ID constants below, and GetString looks an ID up. When an ID has no text, GetString returns
 * a visible placeholder instead of throwing.
 */
using System.Collections.Generic;

namespace ObriVan.DtmIntegration
{
    public class DefaultStrings
    {
        /// <summary>
        /// Text IDs used as dictionary keys. They need not be contiguous (2 and 12 have no
        /// constant), but each must be distinct, because LoadDefaultStrings adds every one with
        /// Dictionary.Add, which throws ArgumentException on a repeated key.
        /// </summary>
        public const int SB_TEXT_CONNECTED = 0;
        public const int SB_TEXT_DISCONNECTED = 1;
        public const int SB_TIPTEXT_VALIDMODIFIED = 3;
        public const int SB_TIPTEXT_INVALIDMODIFIED = 4;
        public const int SB_TIPTEXT_ALLDATALOADED = 5;
        public const int SB_TIPTEXT_DEFAULT = 6;
        public const int SB_TIPTEXT_COMMUNICATING = 7;
        public const int SB_TEXT_DATASET = 8;
        public const int SB_TEXT_DATASET_LOCKED = 9;
        public const int SB_TEXT_DEVICE = 10;
        public const int SB_TEXT_DEVICE_LOCKED = 11;
        public const int SB_TIPTEXT_FAILURE = 13;
        public const int SB_TIPTEXT_FUNCTIONAL_CHECK = 14;
        public const int SB_TIPTEXT_OFF_SPECIFICATION = 15;
        public const int SB_TIPTEXT_MAINENANCE_REQUIRED = 16;
        public const int SB_TIPTEXT_OK = 17;
        public const int SB_TIPTEXT_DIAGNOSIS_DEACTIVATED = 18;
        public const int VALIDATION_UNKNOWN = 19;
        public const int VALIDATION_OUT_OF_NUMERIC_RANGE = 20;
        public const int VALIDATION_OUT_OF_STRINGLENTH_RANGE = 21;
        public const int VALIDATION_INVALID_INTEGER_FORMAT = 22;
        public const int VALIDATION_INVALID_DOUBLE_FORMAT = 23;
        public const int VALIDATION_INVALID_STEP = 24;
        public const int SB_TIPTEXT_MODIFIED_IN_DEVICE = 25;
        public const int SB_TIPTEXT_DIRECT_MODE = 26;
        public const int TB_ACTION_DISABLED = 27;
        public const int ICON_TOOLTIP_INSECUREVALUE = 28;
        public const int ICON_TOOLTIP_DYNAMICVALUE = 29;
        public const int ICON_TOOLTIP_VALIDMODIFIED = 30;
        public const int POPUP_COLLAPSE_ALL = 31;
        public const int POPUP_EXPAND_ALL = 32;
        public const int SB_TEXT_STANDBY = 33;
        public const int SB_TEXT_CONNECTING = 34;
        public const int SB_TEXT_DISCONNECTING = 35;
        public const int SB_TEXT_DISTURBED = 36;
        public const int SB_TEXT_DEVICE_AND_DATASET_LOCKED = 37;
        public const int BTN_TEXT_OK = 38;
        public const int BTN_TEXT_CANCEL = 39;
        public const int BTN_TEXT_APPLY = 40;
        public const int BTN_TEXT_DISCARD = 41;
        public const int BTN_TEXT_CLOSE = 42;
        public const int PARAMSTATE_TOOLTIP_INSECUREVALUE = 43;
        public const int PARAMSTATE_TOOLTIP_INVALIDVALUE = 44;
        public const int PARAMSTATE_TOOLTIP_MODIFIED = 45;
        public const int PARAMSTATE_TOOLTIP_REFRESHING = 46;

        /// <summary>
        /// Maps ID to text. It is filled once in the constructor and afterwards only read by
        /// GetString.
        /// </summary>
        private readonly Dictionary<int, string> _defaultStrings;

        /// <summary>
        /// The table is built eagerly, so every instance holds its own full copy, and a duplicate
        /// ID surfaces here as an exception from the constructor.
        /// </summary>
        public DefaultStrings()
        {
            _defaultStrings = new Dictionary<int, string>();
            LoadDefaultStrings();
        }

        /// <summary>
        /// ContainsKey plus the indexer means two lookups, but no exception is thrown for an
        /// unknown ID. For example, GetString(9) returns "Data Set locked", while GetString(99)
        /// returns "##UI_TEXT_99", so a missing text shows up on screen rather than failing.
        /// </summary>
        public string GetString(int id)
        {
            if(_defaultStrings.ContainsKey(id))
            {
                return _defaultStrings[id];
            }

            return string.Format("##UI_TEXT_{0}", id);
        }

        private void LoadDefaultStrings()
        {
            // The Count check makes a second call on an already filled table add nothing, instead
            // of throwing on the first duplicate key.
            if(_defaultStrings.Count == 0)
            {
                _defaultStrings.Add(SB_TEXT_CONNECTED, "Connected");
                _defaultStrings.Add(SB_TEXT_DISCONNECTED, "Disconnected");
                _defaultStrings.Add(SB_TEXT_STANDBY, "Stand by");
                _defaultStrings.Add(SB_TEXT_CONNECTING, "Connecting");
                _defaultStrings.Add(SB_TEXT_DISCONNECTING, "Disconnecting");
                _defaultStrings.Add(SB_TEXT_DISTURBED, "Disturbed");
                _defaultStrings.Add(SB_TIPTEXT_VALIDMODIFIED, "ValidModified");
                _defaultStrings.Add(SB_TIPTEXT_INVALIDMODIFIED, "InvalidModified");
                _defaultStrings.Add(SB_TIPTEXT_ALLDATALOADED, "AllDataLoaded");
                _defaultStrings.Add(SB_TIPTEXT_DEFAULT, "Default");
                _defaultStrings.Add(SB_TIPTEXT_COMMUNICATING, "Communication with device is in progress");
                _defaultStrings.Add(SB_TEXT_DATASET, "Data Set");
                _defaultStrings.Add(SB_TEXT_DATASET_LOCKED, "Data Set locked");
                _defaultStrings.Add(SB_TEXT_DEVICE, "Device");
                _defaultStrings.Add(SB_TEXT_DEVICE_LOCKED, "Device locked");
                _defaultStrings.Add(SB_TEXT_DEVICE_AND_DATASET_LOCKED, "Data Set/Device locked");
                _defaultStrings.Add(SB_TIPTEXT_FAILURE, "Failure");
                _defaultStrings.Add(SB_TIPTEXT_FUNCTIONAL_CHECK, "Functional check");
                _defaultStrings.Add(SB_TIPTEXT_OFF_SPECIFICATION, "Off specification");
                _defaultStrings.Add(SB_TIPTEXT_MAINENANCE_REQUIRED, "Maintenance required");
                // SB_TIPTEXT_OK and BTN_TEXT_OK share the text "OK" under different keys, which is
                // allowed; only duplicate keys would fail.
                _defaultStrings.Add(SB_TIPTEXT_OK, "OK");
                _defaultStrings.Add(SB_TIPTEXT_DIAGNOSIS_DEACTIVATED, "Diagnosis deactivated");
                _defaultStrings.Add(VALIDATION_UNKNOWN, "Unknown validation error");
                // The named tokens {min}, {max} and {step} are not numeric format items. Passing
                // these texts to string.Format would throw FormatException, so the tokens have to
                // be replaced by name.
                _defaultStrings.Add(VALIDATION_OUT_OF_NUMERIC_RANGE, "Numeric value must be within {min} and {max}");
                _defaultStrings.Add(VALIDATION_OUT_OF_STRINGLENTH_RANGE, "String length must be within {min} and {max}");
                _defaultStrings.Add(VALIDATION_INVALID_INTEGER_FORMAT, "Input is not a valid whole number");
                _defaultStrings.Add(VALIDATION_INVALID_DOUBLE_FORMAT, "Input is not a valid floating number");
                _defaultStrings.Add(VALIDATION_INVALID_STEP, "Input value must be divisible by {step}");
                _defaultStrings.Add(SB_TIPTEXT_MODIFIED_IN_DEVICE, "Data modified in device");
                _defaultStrings.Add(SB_TIPTEXT_DIRECT_MODE, "Direct mode");
                _defaultStrings.Add(TB_ACTION_DISABLED, "This button is currently disabled!");
                _defaultStrings.Add(ICON_TOOLTIP_INSECUREVALUE, "Value is not available!");
                _defaultStrings.Add(ICON_TOOLTIP_DYNAMICVALUE, "This value is read from device periodically!");
                _defaultStrings.Add(ICON_TOOLTIP_VALIDMODIFIED, "This value is modified!");
                _defaultStrings.Add(POPUP_COLLAPSE_ALL, "Collapse");
                _defaultStrings.Add(POPUP_EXPAND_ALL, "Expand");
                _defaultStrings.Add(BTN_TEXT_OK, "OK");
                _defaultStrings.Add(BTN_TEXT_CANCEL, "Cancel");
                _defaultStrings.Add(BTN_TEXT_APPLY, "Apply");
                _defaultStrings.Add(BTN_TEXT_DISCARD, "Discard");
                _defaultStrings.Add(BTN_TEXT_CLOSE, "Close");
                _defaultStrings.Add(PARAMSTATE_TOOLTIP_INSECUREVALUE, "Insecure Value");
                _defaultStrings.Add(PARAMSTATE_TOOLTIP_INVALIDVALUE, "Invalid Value");
                _defaultStrings.Add(PARAMSTATE_TOOLTIP_MODIFIED, "Modified");
                _defaultStrings.Add(PARAMSTATE_TOOLTIP_REFRESHING, "Cyclic Refresh");
            }
        }
    }
}
