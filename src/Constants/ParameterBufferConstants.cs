/*
 * Holds the element and attribute names for the XML exchange buffers of parameters and monitoring
 * widgets. MonitoringWidgetViewModel takes its Monitoring, Par, Id, Modified, WidgetType and
 * location names from here when it builds its buffer.
 */
namespace ObriVan.Constants
{
    public class ParameterBufferConstants
    {
        public const string PARAMETER_ID = "Id";
        public const string PARAMETER_NAME = "Name";
        public const string PARAMETER_UNIT = "Unit";
        public const string PARAMETER_SCALE = "Scale";
        public const string PARAMETER_MINRANGE = "Min";
        public const string PARAMETER_MAXRANGE = "Max";
        public const string PARAMETER_CURRENT_VALUE = "Val";
        public const string PARAMETER_DESCRIPTION = "Desc";
        public const string PARAMETER_DATATYPE = "Type";
        public const string PARAMETER_MODIFIED = "Modified";
        public const string PARAMETER_CHOICES = "Choices";
        /// <summary>
        /// The element for one parameter. In the monitoring buffer it sits inside the Monitoring
        /// element.
        /// </summary>
        public const string PARAMETER_XMLNODE = "Par";
        public const string PARAMETER_TIMER_INTERVAL = "TimerVal";
        /// <summary>
        /// The written name is ValueLabels, not the constant's name, so code that reads or writes
        /// this attribute must use the constant.
        /// </summary>
        public const string PARAMETER_INVALIDVALUE = "ValueLabels";
        public const string MONITORING_XMLNODE = "Monitoring";
        public const string MONITORING_WIDGETS_XMLNODE = "MonitoringWidgets";
        public const string MONITORING_LOCATION_X = "Location_X";
        public const string MONITORING_LOCATION_Y = "Location_Y";
        public const string MONITORING_WIDGET_TYPE = "WidgetType";
        public const string PARAMETER_SIZE="Size";
        public const string PARAMETER_DEF_VAL = "DefVal";
        public const string PARAMETER_PARAMETER_GROUP_XMLNODE = "ParamGroup";
     
    }
}
