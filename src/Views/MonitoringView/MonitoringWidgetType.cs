namespace ObriVan.Views.MonitoringView
{
    /// <summary>
    /// View types that can be displayed in monitoring view
    /// </summary>
    public enum MonitoringWidgetType
    {
        /// <summary>
        /// Gauge View display the control value as a digit in a gauge from min, max
        /// </summary>
        Gauge = 0,

        /// <summary>
        /// Linear view display the control as a digital strip with a sliding marker.
        /// User Range min, Nominal, Max, and Limit Values displayed as markers over strip
        /// </summary>
        Linear = 1,

        /// <summary>
        /// Digital view display the control value as a digital string
        /// </summary>
        Digital = 2,

        /// <summary>
        /// Digital view display the control value as a digital string without any decimal places
        /// </summary>
        DigitalWithoutDecimals = 3,

        /// <summary>
        /// Text view display the control value as a description ( label value)
        /// </summary>
        Text = 4
    }
}
