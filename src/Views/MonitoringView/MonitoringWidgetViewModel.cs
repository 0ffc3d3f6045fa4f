/*
 * View model for one widget inside a monitoring control. It holds range, unit, description, type
 * and placement data as plain strings. InvalidValues maps raw values to labels, and a value that
 * is a key is displayed as its label. When a value is applied, the widget writes its tag, modified
 * flag, widget type and location into a small XML buffer. It hands that buffer to its parent
 * MonitoringControlViewModel, which stores it as its own value.
 */
namespace ObriVan.Views.MonitoringView
{
    using System;
    using System.Collections.Generic;
    using MmSoftware.DtmManager.DtmUi.ViewModel;
    using  ObriVan.Constants;
    using System.Diagnostics;
    using System.IO;
    using System.Xml;
    public class MonitoringWidgetViewModel : TypedParameterControlViewModel<string>
    {
        private bool toggle;
        private Type dataType = typeof(string);
        private string dataTypeAsString = string.Empty;
        private string minimumValue = string.Empty;
        private string maximumValue = string.Empty;
        private string paramDescription = string.Empty;
        private string unitname = string.Empty;
        private string unitScaling = "1";
        private string currentDisplayValue = string.Empty;
        private  bool isInvalidValue = false;
        private string widgetType=string.Empty;
        private string location_x=string.Empty;
        private string location_y=string.Empty;
        private  ParameterEntryType entryType;
        /// <summary>
        /// Maps raw value strings to the labels shown in their place. It starts empty, so values
        /// display unchanged until entries are added.
        /// </summary>
        private Dictionary<string, string> invalidValues = new Dictionary<string, string>();

        public MonitoringWidgetViewModel(ParameterEntryType entryType)
        {
            this.entryType = entryType;
        }

        /// <summary>
        /// Unlike the other properties of this class, Toggle is stored through SetProperty under
        /// its PropertyNames entry.
        /// </summary>
        public bool Toggle
        {
            get
            {
                return toggle;
            }
            set
            {
                SetProperty(ref toggle, value, PropertyNames.Toggle);
            }
        }

        public string CurrentDisplayValue
        {
            // The text is derived from Value on each read through GetDisplayValue, which also
            // updates isInvalidValue. For example, if Value is "-1" and InvalidValues maps "-1" to
            // "n/a", the getter returns "n/a".
            get { return this.GetDisplayValue(this.Value, true); }
            set { currentDisplayValue = value; }
        }

        public bool IsInvalidValue
        {
            get
            {
                // This is checked against the dictionary on each read rather than taken from the
                // isInvalidValue field. A null Value makes ContainsKey throw
                // ArgumentNullException.
                if (invalidValues.ContainsKey(this.Value))
                {
                    return true;
                }
                return false;
            }
        }
          

        public Dictionary<string, string> InvalidValues
        {
            get
            {
                return this.invalidValues;
            }
            // The setter replaces the whole dictionary. A null dictionary would make
            // IsInvalidValue and the display getters throw.
            set
            {
                this.invalidValues = value;
            }
        }

        public Type DataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }

        public string DataTypeAsString
        {
            get { return this.dataTypeAsString; }
            set { this.dataTypeAsString = value; }
        }

        /// <summary>
        /// MinimumValue and MaximumValue return the label when a raw bound is a key in
        /// InvalidValues. ActualMinimumValue and ActualMaximumValue return the raw string. Each
        /// pair shares one field, so writing either property changes both.
        /// </summary>
        public string MinimumValue
        {
            get { return GetDisplayValue(minimumValue, false); }
            set { minimumValue = value; }
        }
        public  string UnitName
        {
            get
            {
                return this.unitname;
            }
            set 
            {
                this.unitname = value;
            }
        }
        public string MaximumValue
        {
            get { return this.GetDisplayValue(maximumValue, false); }
            set { maximumValue = value; }
        }

        public string UnitScaling
        {
            get
            {
                return unitScaling;
            }

            set
            {
                if (unitScaling != value)
                {
                    unitScaling = value;
                }
            }
        }
        /// <summary>
        /// Location and widget type are written verbatim into the exchange buffer by
        /// CreateExchangeBuffer.
        /// </summary>
        public string Location_X
        {
            get
            {
                return this.location_x;
            }
            set
            {
                this.location_x = value;
            }
        }

        public string Location_Y
        {
            get
            {
                return this.location_y;
            }
            set
            {
                this.location_y = value;
            }
        }

        public string Widgettype
        {
           get
            {
                return this.widgetType;
            }
           set
            {
                this.widgetType = value;
            }
        }

        public string ParameterDescription
        {
            get
            {
                return paramDescription;
            }

            set { paramDescription = value; }
        }

        public string ActualMinimumValue
        {
            get
            {
                return minimumValue;
            }

            set { minimumValue = value; }
        }

        public string ActualMaximumValue
        {
            get
            {
                return maximumValue;
            }

            set { maximumValue = value; }
        }

        /// <summary>
        /// The argument is ignored. When the widget is valid and its parent is a
        /// MonitoringControlViewModel, the widget builds the buffer from its own fields, applies it
        /// to the parent and marks the parent valid. Nothing happens when the buffer comes back
        /// null or empty, as it does after a write error.
        /// </summary>
        public override void ApplyValueFromString(string value)
        {
            if (this.Valid && this.Parent is MonitoringControlViewModel)
            {
                string exchangeBuffer = CreateExchangeBuffer();
                if (!string.IsNullOrEmpty(exchangeBuffer))
                {
                    MonitoringControlViewModel parentViewModel = this.Parent as MonitoringControlViewModel;
                    parentViewModel.ApplyValueFromString(exchangeBuffer);
                    parentViewModel.Valid = true;
                }
            }
        }

        public override string ConvertValueToString()
        {
            return this.Value;
        }

        /// <summary>
        /// Builds a Monitoring element holding one Par element with the attributes Id (the tag),
        /// Modified, WidgetType, Location_X and Location_Y. The outer element is left open, but
        /// disposing the XmlWriter closes open elements and flushes, so ToString is read only after
        /// the inner using block ends. With default writer settings the text begins with an XML
        /// declaration naming utf-16, the StringWriter's encoding.
        /// </summary>
        private string CreateExchangeBuffer()
        {
            try
            {
                using (StringWriter stringWriter = new StringWriter())
                {
                    using (XmlWriter xw = XmlWriter.Create(stringWriter))
                    {
                        xw.WriteStartElement(ParameterBufferConstants.MONITORING_XMLNODE);

                        xw.WriteStartElement(ParameterBufferConstants.PARAMETER_XMLNODE);

                        //write parameter attributes
                        xw.WriteAttributeString(ParameterBufferConstants.PARAMETER_ID, this.Tag);

                        // Modified is written as the invariant strings 1 or 0 rather than True or
                        // False.
                        xw.WriteAttributeString(ParameterBufferConstants.PARAMETER_MODIFIED, (this.Modified ? 1 : 0).ToString(System.Globalization.CultureInfo.InvariantCulture));

                        xw.WriteAttributeString(ParameterBufferConstants.MONITORING_WIDGET_TYPE, this.widgetType);

                        xw.WriteAttributeString(ParameterBufferConstants.MONITORING_LOCATION_X, location_x);

                        xw.WriteAttributeString(ParameterBufferConstants.MONITORING_LOCATION_Y, location_y);
                
                        xw.WriteEndElement();
                    }
                    return stringWriter.ToString();
                }

            }
            catch (Exception e)
            {
                // Any write error is traced, and the method returns null, which
                // ApplyValueFromString treats as nothing to apply.
                Trace.WriteLine(e.Message);
            }
            return null;
        }

        /// <summary>
        /// Returns the label for a value that is a key in InvalidValues, otherwise the value
        /// itself. As a side effect it records the outcome in isInvalidValue, so that field
        /// reflects the most recent call, whichever property made it.
        /// </summary>
        public string GetDisplayValue(string value, bool iscurrentValue)
        {
            if (this.invalidValues.ContainsKey(value))
            {
                this.isInvalidValue = true;
                return this.invalidValues[value];
            }
            else
            {
                this.isInvalidValue = false;
                return value;
            }
        }

        internal static class PropertyNames
        {
            public const string MinimumValue = "MinimumValue";
            public const string MaximumValue = "MaximumValue";
            public const string UnitScaling = "UnitScaling";
            public const string UnitName = "UnitName";
            public const string CurrentDisplayValue = "CurrentDisplayValue";
            public const string Widgettype = "WidgetType";
            public const string Location_X = "Location_X";
            public const string Location_Y = "Location_Y";
            public const string InvalidValues = "InvalidValues";
            public const string Toggle = "Toggle";
        }
    }
}
