/*
 * Monitoring-view control type that reuses the control XML mapping unchanged.
 */
using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.Views.MonitoringView
{
    public class MonitoringControlXmlEntity : FdtControlInfo
    {
        public MonitoringControlXmlEntity()
        {
        }
    }
}
